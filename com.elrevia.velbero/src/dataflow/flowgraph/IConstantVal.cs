/*
 * Constant operand whose value can be read back as a plain object.
 */
namespace com.elrevia.velbero.dataflow.flowgraph
{
	[com.ms.vjsharp.cor.JavaInterface]
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/flowgraph/IVal;")]
	public interface IConstantVal : IVal
	{
		object asObject();
	}
}
