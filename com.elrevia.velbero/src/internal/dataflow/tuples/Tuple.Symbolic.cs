namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	public abstract partial class Tuple
	{
		/// <summary>
		/// Records v as a symbolic value of the operand; false when the operand already is v or
		/// already has it (or v is no trackable variable), so copy chains end.
		/// </summary>
		public virtual bool addOperandSymbolicValue(com.elrevia.velbero.dataflow.flowgraph.IVar v, int operandNumber)
		{
			if (hasSymbolicValue(v, operandNumber) || v.getVariableKind() == 6)
				return false;
			if (symbolicValueArray == null)
				symbolicValueArray = new com.elrevia.velbero.dataflow.flowgraph.IVar[operandArray.Length][];
			com.elrevia.velbero.dataflow.flowgraph.IVar[] old = symbolicValueArray[operandNumber];
			int n = old == null ? 0 : old.Length;
			com.elrevia.velbero.dataflow.flowgraph.IVar[] values = new com.elrevia.velbero.dataflow.flowgraph.IVar[n + 1];
			if (old != null)
				System.Array.Copy(old, values, n);
			values[n] = v;
			symbolicValueArray[operandNumber] = values;
			return true;
		}
	}
}
