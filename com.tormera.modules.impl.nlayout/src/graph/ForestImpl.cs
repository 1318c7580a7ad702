using System;
using System.Windows.Forms;
namespace com.tormera.modules.impl.nlayout.graph
{
	using Forest = com.tormera.modules.nlayout.graph.Forest;
	using Graph = com.tormera.modules.nlayout.graph.Graph;
	using GraphElement = com.tormera.modules.nlayout.graph.GraphElement;
	using Tree = com.tormera.modules.nlayout.graph.Tree;
	using GraphElementId = com.tormera.modules.nlayout.identification.GraphElementId;

	using Iterator = java.util.Iterator;
	using TreeMap = java.util.TreeMap;
	/// <summary>! Модель леса
	/// <P> Требования для построения - исключительно общий план: существуют деревья, и они несвязаны друг с другом - если
	/// видно что-либо, что разрешает выйти за пределы всех возможных, то они - лес. </summary>
	/// <seealso cref="Forest">
	/// </seealso>
	/// @since 4.0
	///  
	/// <since> 1.0 </since>

	public class ForestImpl:Forest
	{
		/// <summary>
		/// Trees are keyed by entry vertex id in a sorted map, so ids must be mutually comparable
		/// and iteration follows their order.
		/// </summary>
		private TreeMap myTrees;

		public ForestImpl()
		{
			myTrees = new TreeMap();
		}

		/// <summary>! Добавить дерево, когда его конструирование завершено </summary>
		/// <param name="tree"> завершенное дерево </param>
		public virtual void addTree(Tree tree)
		{
			// A second tree with the same entry vertex id replaces the first one. The tree must
			// already have an entry vertex, or this throws.
			myTrees.put((GraphElementId) ((GraphElement) tree.getEntryVertex()).getId(), tree);
		}

		/// <summary>! Выдача ссылки дерева - по когда-то вместе с ним указанному id </summary>
		/// <param name="entryVertexId"> id компонента, находящегося на вершине дерева, id входной вершины </param>
		/// <returns> null - Если дерева для этого id не существует, иначе - искомое </returns>
		public virtual Tree getTree(GraphElementId entryVertexId)
		{
			return (Tree) myTrees.get((GraphElementId) entryVertexId);
		}

		/// <summary>! Выдача Iterator'а по входным вершинам переданного леса </summary>
		/// <returns> итератор по id входных вершин </returns>
		public virtual Iterator getEntryVerticesIds()
		{
			// The iterator runs over the live key set, so adding trees during iteration will break
			// it.
			Iterator ret = myTrees.keySet().iterator();
			return ret;
		}

		//#################### СЕКЦИЯ `СЕРВИСНЫХ' МЕТОДОВ НАЧИНАЕТСЯ (пользователю - немного) ##################### 

		/// <summary>! Текстовое описание создания.
		/// <P> Перезаписанный метод <B>Object.toString()</B>. </summary>
		/// <returns> строка, являющаяся описанием создаваемого объекта. </returns>
		// [public method]
		public override System.String ToString()
		{
			// Always returns an empty string.
			System.String val = "";
			return val;
		}

		//##################### == КЛОНИРОВАНИЕ == ##################

		/// <summary> Обеспечивает реализацию объекта созданной копией </summary>
		/// <exception cref="CloneNotSupportedException"> - если объект не является
		/// {@link Cloneable}.
		/// <p> PS: {@link #equals(Object) эквивалентность} (и, возможно, {@code ==}) созданной копии {@code this} и {@code this} 
		/// можно гарантировать только в случае, когда в объекте нет ссылочных переменных. Иначе - возможно, равенство не сохранится </exception>
		public new virtual System.Object MemberwiseClone()
		{
			// Runs the J# clone check first, so a class that is not Cloneable fails there before
			// any copy is made; the copy is shallow.
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
