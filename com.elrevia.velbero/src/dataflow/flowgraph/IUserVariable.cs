/*
 * Named source variable with a key object, the same kind of key that IValueTable.findUserVariable
 * takes.
 */
namespace com.elrevia.velbero.dataflow.flowgraph
{
	[com.ms.vjsharp.cor.JavaInterface]
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/flowgraph/IVar;")]
	public interface IUserVariable : IVar
	{
		string getName();
		object getKey();
	}
}
