/*
 * Value-kind codes of dataflow operands: a variable picks its value from the table (1), a
 * constant carries it (2).
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	public static class ValueKind
	{
		public const int PICKLIST = 1;
		public const int CONSTANT = 2;
	}
}
