using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
namespace com.tormera.modules.impl.nlayout.graph
{
	using Forest = com.tormera.modules.nlayout.graph.Forest;
	using Graph = com.tormera.modules.nlayout.graph.Graph;
	using GraphElement = com.tormera.modules.nlayout.graph.GraphElement;
	using GraphElementFactory = com.tormera.modules.nlayout.graph.GraphElementFactory;
	using GraphSubset = com.tormera.modules.nlayout.graph.GraphSubset;
	using SemiEdge = com.tormera.modules.nlayout.graph.SemiEdge;
	using SimpleEdge = com.tormera.modules.nlayout.graph.SimpleEdge;
	using SuperEdge = com.tormera.modules.nlayout.graph.SuperEdge;
	using TopologyManager = com.tormera.modules.nlayout.graph.TopologyManager;
	using Tree = com.tormera.modules.nlayout.graph.Tree;
	using Vertex = com.tormera.modules.nlayout.graph.Vertex;
	using BoxAttachPermission = com.tormera.modules.nlayout.graph.edge.BoxAttachPermission;
	using EdgeSegmentLine = com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine;
	using EdgeSegmentRotatedBox = com.tormera.modules.nlayout.graph.edge.EdgeSegmentRotatedBox;
	using EdgeSegmentStableBox = com.tormera.modules.nlayout.graph.edge.EdgeSegmentStableBox;
	using Label = com.tormera.modules.nlayout.graph.edge.Label;
	using EdgeInfo = com.tormera.modules.nlayout.graph.info.EdgeInfo;
	using InfoStore = com.tormera.modules.nlayout.graph.info.InfoStore;
	using LabelInfo = com.tormera.modules.nlayout.graph.info.LabelInfo;
	using VertexInfo = com.tormera.modules.nlayout.graph.info.VertexInfo;
	using GraphElementId = com.tormera.modules.nlayout.identification.GraphElementId;

	using EdgeSegmentLineImpl = com.tormera.modules.impl.nlayout.graph.edge.EdgeSegmentLineImpl;
	using EdgeSegmentRotatedBoxImpl = com.tormera.modules.impl.nlayout.graph.edge.EdgeSegmentRotatedBoxImpl;
	using EdgeSegmentStableBoxImpl = com.tormera.modules.impl.nlayout.graph.edge.EdgeSegmentStableBoxImpl;
	using BoxAttachPermissionImpl = com.tormera.modules.impl.nlayout.graph.edge.BoxAttachPermissionImpl;
	using LabelImpl = com.tormera.modules.impl.nlayout.graph.edge.LabelImpl;
	using VertexInfoImpl = com.tormera.modules.impl.nlayout.graph.info.VertexInfoImpl;
	using EdgeInfoImpl = com.tormera.modules.impl.nlayout.graph.info.EdgeInfoImpl;
	using LabelInfoImpl = com.tormera.modules.impl.nlayout.graph.info.LabelInfoImpl;
	using InfoStoreImpl = com.tormera.modules.impl.nlayout.graph.info.InfoStoreImpl;

	using Dimension = java.awt.Dimension;
	using Point = java.awt.Point;
	using ArrayList = java.util.ArrayList;

	/// <summary>! Принимающий/отдающий заказ - менеджер, повже который раскатывает машину или зовет грузчика
	/// <P> Пространство задач: управление жизненным циклом объектов для отображения на графе </summary>
	/// <seealso cref="GraphElementFactory">
	/// </seealso>
	/// @since 4.0
	///  
	/// <since> 1.0 </since>

	public class GraphElementFactoryImpl:GraphElementFactory
	{
		private TopologyManager myTopolotyManager;

		public GraphElementFactoryImpl()
		{
			// The topology manager is created lazily on first request.
			myTopolotyManager = null;
		}

		/// <summary>! Создание всех мыслимых объектов, являющихся частью графа и потребных на выхлесте
		/// <P><B>! NB! Общий синтаксис:</B> void create<b>Class</b>(parameters)
		/// <p>Основное правило - говорить, что нужно, а не то, что не нужно. То есть - SEMANTIC </summary>
		/// <param name="id"> id </param>
		/// <returns> new Vertex </returns>
		public virtual Vertex createVertex(GraphElementId id)
		{
			Vertex ret = new VertexImpl(id);
			return ret;
		}

		/// <summary> </summary>
		/// <seealso cref="#createVertex(GraphElementId)"> </seealso>
		public virtual Vertex createVertex(GraphElementId id, Point position, Dimension size)
		{
			Vertex ret = new VertexImpl(id, position, size);
			return ret;
		}

		/// <summary> </summary>
		/// <seealso cref="#createVertex(GraphElementId)"> </seealso>
		public virtual SimpleEdge createSimpleEdge(GraphElementId id, Vertex start, Vertex end)
		{
			// This overload passes an empty list rather than null, so the edge starts with an
			// empty body object instead of no body.
			SimpleEdge ret = new SimpleEdgeImpl(id, start, end, new ArrayList());
			return ret;
		}

		/// <summary> </summary>
		/// <seealso cref="#createVertex(GraphElementId)"> </seealso>
		public virtual SimpleEdge createSimpleEdge(GraphElementId id, Vertex start, Vertex end, ArrayList body)
		{
			SimpleEdge ret = new SimpleEdgeImpl(id, start, end, body);
			return ret;
		}

		/// <summary> </summary>
		/// <seealso cref="#createVertex(GraphElementId)"> </seealso>
		public virtual SemiEdge createSemiEdge(GraphElementId id, GraphElement start, GraphElement end)
		{
			// Without a body argument the semi-edge is built with a null body.
			SemiEdge ret = new SemiEdgeImpl(id, start, end);
			return ret;
		}

		/// <summary>! внесистемный клон для {@link #createSemiEdge(GraphElementId, GraphElement, GraphElement) createSemiEdge}
		/// <P> </summary>
		/// <seealso cref="#createVertex(GraphElementId)"> </seealso>
		public virtual SemiEdge createSemiEdge(GraphElementId id, GraphElement start, GraphElement end, ArrayList body)
		{
			SemiEdge ret = new SemiEdgeImpl(id, start, end, body);
			return ret;
		}

		/// <summary>! Создание составной дуги (графа) без начала, конца, тела. Рапорт о готовности предоставляется после завершения по
		/// <b>super</b> и <b>этому</b> конструкторам </summary>
		/// <returns> ! новый SuperEdge без вершин, без начинки </returns>
		public virtual SuperEdge createSuperEdge(GraphElementId id)
		{
			SuperEdge ret = new SuperEdgeImpl(id);
			return ret;
		}

		/// <summary>! Создание SuperEdge и сразу обнуление веток и обойм его новых ветвей.
		/// <p> {@link EdgePartImpl.AttachmentPoint} </summary>
		/// <returns> ! new SuperEdge without vertices end device without it, silver wings, red!  </returns>
		public virtual SuperEdge createSuperEdge(GraphElementId id, ArrayList banches)
		{
			SuperEdge ret = new SuperEdgeImpl(id, banches);
			return ret;
		}

		/// <summary>! Создать объект - саму линию, без начала/конца
		/// <P> </summary>
		/// <seealso cref="#createVertex(GraphElementId)"> </seealso>
		public virtual EdgeSegmentLine createEdgeSegmentLine()
		{
			EdgeSegmentLine ret = new EdgeSegmentLineImpl();
			return ret;
		}

		/// <summary>! Создать объект - саму линию, с началом/концом и минимальной ширины </summary>
		/// <seealso cref="#createVertex(GraphElementId)"> </seealso>
		public virtual EdgeSegmentLine createEdgeSegmentLine(Point outPoint, Point inPoint)
		{
			EdgeSegmentLine ret = new EdgeSegmentLineImpl(outPoint, inPoint);
			return ret;
		}

		/// <summary>! Создать объект - прямоугольник, без начала/конца/размера
		/// <P> </summary>
		/// <seealso cref="#createVertex(GraphElementId)"> </seealso>
		public virtual EdgeSegmentRotatedBox createEdgeSegmentRotatedBox()
		{
			EdgeSegmentRotatedBox ret = new EdgeSegmentRotatedBoxImpl();
			return ret;
		}

		/// <summary>! Создать объект - прямоугольник, без начала/конца
		/// <P> </summary>
		/// <seealso cref="#createVertex(GraphElementId)"> </seealso>
		public virtual EdgeSegmentRotatedBox createEdgeSegmentRotatedBox(Point center, Dimension size)
		{
			EdgeSegmentRotatedBox ret = new EdgeSegmentRotatedBoxImpl(center, size);
			return ret;
		}
		
		/// <summary>! Создать объект - прямоугольник, без начала/конца/размера </summary>
		public virtual EdgeSegmentStableBox createEdgeSegmentStableBox()
		{
			EdgeSegmentStableBox ret = new EdgeSegmentStableBoxImpl();
			return ret;
		}

		/// <summary>! Создать объект - прямоугольник, без начала/конца
		/// <P> </summary>
		/// <seealso cref="#createVertex(GraphElementId)"> </seealso>
		public virtual EdgeSegmentStableBox createEdgeSegmentStableBox(Point position, Dimension size)
		{
			EdgeSegmentStableBox ret = new EdgeSegmentStableBoxImpl(position, size);
			return ret;
		}

		/// <summary>! Создать объект - определение области интересов для вершин, к которым примыкает дуга
		/// <P> Объект BoxAttachPermission </summary>
		public virtual BoxAttachPermission createBoxAttachPermission()
		{
			BoxAttachPermission ret = new BoxAttachPermissionImpl();
			return ret;
		}

		/// <summary> </summary>
		/// <returns> EdgeLabel </returns>
		/// <seealso cref="#createVertex(GraphElementId)"> </seealso>
		public virtual Label createEdgeLabel(Point position, Dimension size)
		{
			Label ret = new LabelImpl(position, size);
			return ret;
		}

		/// <summary> Создать объект - описатель вершины
		/// <P> Положение и размеры не заполнены
		/// <P> </summary>
		/// <seealso cref="#createVertex(GraphElementId)"> for similar incident </seealso>
		/// <returns> {@link VertexInfo} </returns>
		// [public method]
		public virtual VertexInfo createVertexInfo(GraphElementId vertexId)
		{
			VertexInfo ret = new VertexInfoImpl(vertexId);
			return ret;
		}

		/// <summary> Создать объект - описатель вершины - все данные по положению и размерам заполнены </summary>
		/// <returns> {@link VertexInfo} с полностью заполенной информацией</returns>
		/// <seealso cref="#createVertex(GraphElementId)"> to create vertex info </seealso>
		// [public method]
		public virtual VertexInfo createVertexInfo(GraphElementId vertexId, Point position, Dimension size)
		{
			VertexInfo ret = new VertexInfoImpl(vertexId, position, size);
			return ret;
		}

		/// <summary> Создать объект - описатель дуги
		/// <P> Информация об id вершин, тело не заполнены
		/// <p> Use  {@link EdgeInfoImpl#getStartVertexId() edgeInfo.getStartVertexId()} and {@link EdgeInfoImpl#setEndVertexId(GraphElementId) edgeInfo.setEndVertexId(anId)}
		/// to make relationship set </summary>
		/// <returns> </returns>
		/// <seealso cref="#createVertex(GraphElementId)"> creating edge info </seealso>
		/// <seealso cref="#createVertexInfo(GraphElementId) for similar incident"> </seealso>
		// [public method]
		public virtual EdgeInfo createEdgeInfo(GraphElementId edgeId)
		{
			EdgeInfo ret = new EdgeInfoImpl(edgeId);
			return ret;
		}

		/// <summary> Создать объект - описатель дуги
		/// <P> Информация об id вершин, теле заполнена
		/// <p> Используйте  {@link EdgeInfoImpl#getStartVertexId() edgeInfo.getStartVertexId()} и {@link EdgeInfoImpl#setEndVertexId(GraphElementId) edgeInfo.setEndVertexId(anId)} чтобы задать
		/// отношение </summary>
		/// <returns> {@link EdgeInfo} </returns>
		/// <seealso cref="#createVertex(GraphElementId)"> create edge info </seealso>
		/// <seealso cref="#createVertexInfo(GraphElementId) for similar"> </seealso>
		public virtual EdgeInfo createEdgeInfo(GraphElementId edgeId, GraphElementId startVertexId, GraphElementId endVertexId, ArrayList body)
		{
			EdgeInfo ret = new EdgeInfoImpl(edgeId, startVertexId, endVertexId, body);
			return ret;
		}

		/// <summary> Создать объект - описатель метки
		/// <P> </summary>
		/// <returns> {@link LabelInfo} </returns>
		/// <seealso cref="#createVertexInfo(GraphElementId) for similar incident"> </seealso>
		public virtual LabelInfo createLabelInfo()
		{
			LabelInfo ret = new LabelInfoImpl();
			return ret;
		}

		/// <summary> Создать объект - описатель графа
		/// <P> </summary>
		/// <returns> {@link InfoStore} </returns>
		/// <seealso cref="#createVertexInfo(GraphElementId) for similar"> </seealso>
		// [public method]
		public virtual InfoStore createInfoStore()
		{
			InfoStore ret = new InfoStoreImpl();
			return ret;
		}

		/// <summary> Создать объект - граф
		/// <P> </summary>
		/// <returns> {@link Graph} </returns>
		// [public method]
		public virtual Graph createGraph(GraphElementId id)
		{
			Graph ret = new GraphImpl(id);
			return ret;
		}

		/// <summary> Создать объект - граф
		/// <P> </summary>
		/// <returns> {@link Graph} </returns>
		/// <seealso cref="#createGraph(GraphElementId)"> for similar incident </seealso>
		public virtual Graph createGraph(GraphElementId id, Point position, Dimension size)
		{
			Graph ret = new GraphImpl(id, position, size);
			return ret;
		}

		/// <summary> Создать объект - подграф </summary>
		/// <returns> {@link GraphSubset} </returns>
		public virtual GraphSubset createGraphSubset()
		{
			GraphSubset ret = new GraphSubsetImpl();
			return ret;
		}

		/// <summary> Создать объект - дерево {@link Tree}
		/// <P> </summary>
		/// <returns> {@link Tree} </returns>
		/// <seealso cref="#createGraph(GraphElementId)"> for similar incident </seealso>
		public virtual Tree createTree(GraphElementId id)
		{
			Tree ret = new TreeImpl(id);
			return ret;
		}

		/// <summary> Создать объект - лес {@link Forest}
		/// <P> </summary>
		/// <returns> {@link Forest} </returns>
		/// <seealso cref="#createGraph(GraphElementId)"> for similar incident </seealso>
		public virtual Forest createForest()
		{
			Forest ret = new ForestImpl();
			return ret;
		}

		/// <summary> Создать объект - менеджер топологии </summary>
		/// <returns> {@link TopologyManager} </returns>
		/// <seealso cref="#createGraph(GraphElementId)"> for similar incident </seealso>
		public virtual TopologyManager getTopolotyManager()
		{
			// The same manager instance is returned on every call after the first; creation is not
			// synchronized.
			if (myTopolotyManager == null)
				myTopolotyManager = new TopologyManagerImpl();
			return myTopolotyManager;
		}

		//##################### == КЛОНИРОВАНИЕ == ##################

		/// <summary> Обеспечивает реализацию объекта созданной копией </summary>
		/// <exception cref="CloneNotSupportedException"> - если объект не является
		/// {@link Cloneable}.
		/// <p> PS: {@link #equals(Object) эквивалентность} (и, возможно, {@code ==}) созданной копии {@code this} и {@code this} 
		/// можно гарантировать только в случае, когда в объекте нет ссылочных переменных. Иначе - возможно, равенство не сохранится </exception>
		public new virtual System.Object MemberwiseClone()
		{
			// Runs the J# clone check first and then makes a shallow copy, so the copy shares the
			// cached topology manager.
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		//####################   "СЕРВИС" СЕКЦИЯ СЕРВИСНЫХ ОБЪЕКТОВ КЛАССА ###################

		/// <summary>! Текстовое описание создания.
		/// <P> Перезаписанный метод <B>Object.toString()</B>. </summary>
		/// <returns> строка, являющаяся описанием создаваемого объекта. </returns>
		// [public method]
		public override System.String ToString()
		{
			// Uses the J# default object string rather than a field-based description.
			System.String val = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			return val;
		}
	}
}
