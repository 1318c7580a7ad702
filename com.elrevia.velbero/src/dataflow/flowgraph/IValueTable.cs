/*
 * Holds a graph's variables: finds user variables by key and adds user or temporary variables.
 */
namespace com.elrevia.velbero.dataflow.flowgraph
{
	[com.ms.vjsharp.cor.JavaInterface]
	public interface IValueTable
	{
		IUserVariable findUserVariable(object key);
		IUserVariable addUserVariable(com.elrevia.velbero.apt.AptVariable var, int varKind);
		ITempVariable addTempVariable(int type, ITuple source);
	}
}
