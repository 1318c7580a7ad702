/*
 * Variable operand with a name, a kind code and a temporary flag.
 */
namespace com.elrevia.velbero.dataflow.flowgraph
{
	[com.ms.vjsharp.cor.JavaInterface]
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/flowgraph/IVal;")]
	public interface IVar : IVal
	{
		string getName();
		int getVariableKind();
		bool isTemp();
	}

	/// <summary>
	/// Variable kinds numbered 1 to 7 in sequence, not bit flags. TEMPORARY is 1.
	/// </summary>
	public static class IVar_Fields
	{
		public const int TEMPORARY = 1;
		public const int LOCAL = 2;
		public const int PARAMETER = 3;
		public const int THIS = 4;
		public const int SUPER = 5;
		public const int EXTERNAL = 6;
		public const int MEMBER = 7;
	}
}
