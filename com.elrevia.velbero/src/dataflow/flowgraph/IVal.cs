/*
 * Base of all operand values, separating variables from constants by kind. The kind codes are 1
 * and 2; zero is not used.
 */
namespace com.elrevia.velbero.dataflow.flowgraph
{
	[com.ms.vjsharp.cor.JavaInterface]
	public interface IVal
	{
		int getValueType();
		int getValueKind();
		bool isConstant();
		bool isVariable();
	}

	public static class IVal_Fields
	{
		public const int VARIABLE = 1;
		public const int CONSTANT = 2;
	}
}
