/*
 * Base for all flow-graph nodes. Tuples form a doubly linked list through prev and next, set by
 * the constructor via insertAfter and undone by removeFromList. Each tuple keeps its operands in
 * operandArray, their value domains in the parallel array operandValueArray, optional symbolic values per operand in symbolicValueArray,
 * its basic block in block and status flags in mask. Subclasses store operands with setupOperand or
 * setupOperands first, then fill operandValueArray through updateOperandValue during value propagation, which
 * reads current variable values from block; the constraint, reachability and debug-print passes read
 * these arrays afterwards.
 */
namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	using System;

	/// <summary>
	/// Tuples contain the elementary operations of the flow graph.
	/// </summary>
	public abstract partial class Tuple : com.elrevia.velbero.@internal.dataflow.tuples.ReferenceToApt, com.elrevia.velbero.dataflow.flowgraph.ITuple
	{
		public abstract int getCode();


		public abstract com.elrevia.velbero.dataflow.flowgraph.ITuple[] targets();


		public abstract com.elrevia.velbero.dataflow.flowgraph.ITuple getTarget(int targetNumber);


		public abstract com.elrevia.velbero.dataflow.flowgraph.IVar result();


		public abstract com.elrevia.velbero.dataflow.values.AptValueDomain resultValue();


		public abstract bool isTarget();


		public abstract bool transfersControl();


		public abstract string mnemo();


		public abstract void  propagateValues();


		public virtual com.elrevia.velbero.dataflow.flowgraph.IVal[] operands()
		{
			return operandArray;
		}


		public virtual int nOperands()
		{
			if (operandArray == null)
				return 0;
			return operandArray.Length;
		}


		public virtual com.elrevia.velbero.dataflow.flowgraph.IVal operand(int operandNumber)
		{
			return operandArray[operandNumber];
		}


		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain[] operandValues()
		{
			return operandValueArray;
		}


		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain operandValue(int operandNumber)
		{
			return operandValueArray[operandNumber];
		}


		public virtual com.elrevia.velbero.dataflow.flowgraph.IVar[][] operandsSymbolicValues()
		{
			return symbolicValueArray;
		}


		public virtual com.elrevia.velbero.dataflow.flowgraph.IVar[] operandSymbolicValues(int operandNumber)
		{
			if (symbolicValueArray == null)
				return null;
			return symbolicValueArray[operandNumber];
		}


		/// <summary>
		/// Returns true when v is the operand itself or one of that operand's recorded symbolic
		/// values. Non-variables and variables of kind 6 never count, and a null result from
		/// operandSymbolicValues ends the search with false.
		/// </summary>
		public virtual bool hasSymbolicValue(com.elrevia.velbero.dataflow.flowgraph.IVal v, int operandNumber)
		{
            
			if (!(v is com.elrevia.velbero.dataflow.flowgraph.IVar))
				return false;
			if (((com.elrevia.velbero.dataflow.flowgraph.IVar) v).getVariableKind() == 6)
				return false;
			if (v == operandArray[operandNumber])
				return true;
            
			com.elrevia.velbero.dataflow.flowgraph.IVar[] values = operandSymbolicValues(operandNumber);
            
			if (values != null) {
				for (int i = 0; i < values.Length; i++)
					if (v == values[i])
						return true;
			}
            
			return false;
		}


		/// <summary>
		/// Returns null rather than failing when no symbolic values are recorded at all or none for
		/// this operand; valueNumber is not range-checked.
		/// </summary>
		public virtual com.elrevia.velbero.dataflow.flowgraph.IVar operandSymbolicValue(int operandNumber, int valueNumber)
		{
			if (symbolicValueArray == null || symbolicValueArray[operandNumber] == null)
				return null;
			return symbolicValueArray[operandNumber][valueNumber];
		}


		/// <summary>
		/// Drops all symbolic values at once, so afterwards hasSymbolicValue can only match an
		/// operand against itself.
		/// </summary>
		public virtual void  clearOperandsSymbolicValues()
		{
			symbolicValueArray = null;
		}


		public virtual com.elrevia.velbero.dataflow.flowgraph.IBasicBlock basicBlock()
		{
			return block;
		}


		public virtual com.elrevia.velbero.dataflow.flowgraph.ITuple getNext()
		{
			return next;
		}


		public virtual com.elrevia.velbero.dataflow.flowgraph.ITuple getPrev()
		{
			return prev;
		}


		/// <summary>
		/// Splices this tuple between prevTuple and its current successor: with A followed by B,
		/// inserting T after A gives A, T, B. prevTuple must be a Tuple because of the casts. This
		/// tuple's old links are overwritten without unlinking, so a tuple already in a list is
		/// expected to be removed first.
		/// </summary>
		public virtual void  insertAfter(com.elrevia.velbero.dataflow.flowgraph.ITuple prevTuple)
		{
			this.prev = (com.elrevia.velbero.@internal.dataflow.tuples.Tuple) prevTuple;
			this.next = (com.elrevia.velbero.@internal.dataflow.tuples.Tuple) prev.getNext();
            
			prev.next = this;
			if (next != null)
				next.prev = this;
		}


		/// <summary>
		/// Joins the neighbours to each other and clears this tuple's links so it can be inserted
		/// elsewhere; on an unlinked tuple it only resets links that are already null.
		/// </summary>
		public virtual void  removeFromList()
		{
			if (prev != null)
				prev.next = next;
			if (next != null)
				next.prev = prev;
			this.next = null;
			this.prev = null;
		}
		
		
		/// <summary>
		/// Builds a one-line description from the short class name and the id, adding the
		/// expression type name when the associated object is an expression, then the associated
		/// object's class and underlying object.
		/// </summary>
		public override string ToString()
		{
			com.elrevia.velbero.apt.AptObject aptObject = getAptObject();
			java.lang.StringBuffer text = new java.lang.StringBuffer();
			text.append(getClassName(this)).append(" #").append(tupleId);

			if (aptObject != null) {
				if (aptObject is com.elrevia.velbero.apt.AptExpression) {
					com.elrevia.velbero.apt.AptExpression expression = (com.elrevia.velbero.apt.AptExpression) aptObject;
					text.append(" type[").append(expression.getType() != null ? expression.getType().getTypeName(expression.getLanguage()) : null).append("]");
				}
				text.append(" ").append(getClassName(aptObject)).append(" <").append(aptObject.getUnderlyingObject()).append(">");
			}
			else
				text.append("### astObject == null !!!###");
			return text.ToString();
		}


		/// <summary>
		/// Keeps the text after the last dot of the runtime class name, so "a.b.SwitchTuple"
		/// becomes "SwitchTuple"; a name without a dot is kept whole because LastIndexOf returns
		/// -1.
		/// </summary>
		private string getClassName(object tuple)
		{
			string name = com.ms.vjsharp.lang.ObjectImpl.getClass(tuple).getName();
			name = name.Substring(name.LastIndexOf('.') + 1);
			return name;
		}


		/// <summary>
		/// Produces a multi-line debug dump of position, neighbour ids, code, mnemonic, flags,
		/// operands, operand values and symbolic values; SwitchTuple.markReachableBlocks appends it
		/// to its log messages.
		/// </summary>
		public virtual string printBrief()
		{
			java.lang.StringBuffer buffer = new java.lang.StringBuffer();
			com.elrevia.velbero.apt.AptObject aptObject = getAptObject();
			buffer.append("Tuple #").append(tupleId).append(" runtime type =");

			// Defaults printed when the associated object or its position is missing.
			int line = 0;
			string file = "???";

			if (aptObject != null) {
				if (aptObject is com.elrevia.velbero.apt.AptExpression) {
					com.elrevia.velbero.apt.AptExpression expression = (com.elrevia.velbero.apt.AptExpression) aptObject;
					if (expression.getType() != null)
						buffer.append(" ").append(expression.getType().getTypeName(expression.getLanguage()));
					else
						buffer.append("### astObject has null Runtime type !!!###");
				}
				else
					buffer.append("[no value]");

				com.elrevia.velbero.apt.AptPosition position = aptObject.getPosition();
				if (position != null) {
					line = position.getStartLine();
					file = position.getFilePath();
				}
			}
			else
				buffer.append("### astObject == null !!!###");

			// A missing neighbour prints as id -1.
			buffer.append(" prev =").append(prev != null ? prev.getTupleId() : -1).append(" next =").append(next != null ? next.getTupleId() : -1).append(" at line ").append(line).append(" file = ").append(file).append("\n");
			buffer.append("Code = ").append(getCode()).append(" (").append(mnemo()).append(") used = ").append(isUsed()).append(" side effect = ").append(hasSideEffect()).append("\n");
			buffer.append(printValues(operandArray, "Operands:"));
			buffer.append(printValues(operandValueArray, "Operands Values"));

			if (symbolicValueArray != null) {
				buffer.append("Operands Symbolic Values:\n");
				for (int i = 0; i < symbolicValueArray.Length; i++) {
					com.elrevia.velbero.dataflow.flowgraph.IVar[] values = symbolicValueArray[i];
					buffer.append(" . For operand[").append(i).append("] ");
					if (values != null) {
						for (int j = 0; j < values.Length; j++) {
							if (j != 0)
								buffer.append(",");
							if (values[j] != null)
								buffer.append(((com.elrevia.velbero.@internal.dataflow.flowgraph.Var) values[j]).printBrief());
							else
								buffer.append("########### NULL  ").append(j).append(" VALUE !\n");
						}
						buffer.append("\n");
					}
					else
						buffer.append("<EMPTY>\n");
				}
				buffer.append("\n");
			}
			return buffer.ToString();
		}


		private string printValues(com.elrevia.velbero.dataflow.flowgraph.IVal[] value, string text)
		{
			java.lang.StringBuffer buffer = new java.lang.StringBuffer();
			if (value != null) {
				buffer.append(text).append("\n");
				for (int i = 0; i < value.Length; i++) {
					if (i != 0)
						buffer.append(",");
					if (value[i] is com.elrevia.velbero.@internal.dataflow.flowgraph.Var)
						buffer.append(((com.elrevia.velbero.@internal.dataflow.flowgraph.Var) value[i]).printBrief());
					else if (value[i] != null)
						buffer.append(value[i]);
					else
						buffer.append("########### NULL OPERAND ").append(i).append("\n");
				}
				buffer.append("\n");
			}
			return buffer.ToString();
		}


		/// <summary>
		/// Each non-null value is printed in the language of the associated object, so that object
		/// must be present whenever a value exists; null entries print a marker with their index.
		/// </summary>
		private string printValues(com.elrevia.velbero.dataflow.values.AptValueDomain[] value, string text)
		{
			com.elrevia.velbero.apt.AptObject aptObject = getAptObject();
			java.lang.StringBuffer buffer = new java.lang.StringBuffer();
			if (value != null) {
				buffer.append(text).append("\n");
				for (int i = 0; i < value.Length; i++) {
					if (i != 0)
						buffer.append(",");
					if (value[i] != null)
						buffer.append(value[i].printBrief(aptObject.getLanguage()));
					else
						buffer.append("########### NULL OPERAND ").append(i).append("\n");
				}
				buffer.append("\n");
			}
			return buffer.ToString();
		}


		/// <exclude/>
		[com.ms.vjsharp.cor.JavaFlags(0x11)]
		public int getTupleId()
		{
			return tupleId;
		}


		/// <exclude/>
		[com.ms.vjsharp.cor.JavaFlags(0x11)]
		public bool isUsed()
		{
			// Tests the TUPLE_IS_USED bit of mask, which the constructor sets.
			return ( ((mask & com.elrevia.velbero.@internal.dataflow.tuples.Tuple.TUPLE_IS_USED) != 0)?1:0 )!=0;
		}


		public virtual bool isConstant()
		{
			com.elrevia.velbero.apt.AptObject @object = getAptObject();
			if (@object is com.elrevia.velbero.apt.AptExpression)
				return ((com.elrevia.velbero.apt.AptExpression) @object).isConstant();
			else
				return false;
		}


		public virtual bool hasSideEffect()
		{
			return false;
		}


		/// <summary>
		/// A null operandValueArray means no values have been computed; that counts as all-constant only when the
		/// tuple has no operands. Any entry still null counts as not constant: a two-operand tuple
		/// whose operandValueArray holds one constant and one null yields false.
		/// </summary>
		public virtual bool allOperandValuesAreConstant()
		{
			if (operandValueArray != null) {
				for (int i = 0; i < operandValueArray.Length; i++)
					if (operandValueArray[i] == null || !operandValueArray[i].isConstant())
						return false;
			}
			else
				return operandArray == null;
			return true;
		}


		/// <summary>
		/// Clears the used state both on the associated object (bit value 16) and in mask, keeping
		/// the two in step; setAsUsed sets both.
		/// </summary>
		public virtual void  setAsUnused()
		{
			com.elrevia.velbero.@internal.apt.AptObjectImpl @object = (com.elrevia.velbero.@internal.apt.AptObjectImpl) getAptObject();
			if (@object != null)
				@object.clearBits(16);
			this.mask &= ~com.elrevia.velbero.@internal.dataflow.tuples.Tuple.TUPLE_IS_USED;
		}
		
		
		public virtual void  setAsUsed()
		{
			com.elrevia.velbero.@internal.apt.AptObjectImpl @object = (com.elrevia.velbero.@internal.apt.AptObjectImpl) getAptObject();
			if (@object != null)
				@object.setBits(16);
			this.mask |= com.elrevia.velbero.@internal.dataflow.tuples.Tuple.TUPLE_IS_USED;
		}


		public virtual bool isAssertGenerated()
		{
			return ( ((mask & com.elrevia.velbero.@internal.dataflow.tuples.Tuple.ASSERT_GENERATED) != 0)?1:0 )!=0;
		}


		public virtual void  setAsAssertGenerated()
		{
			this.mask |= Tuple.ASSERT_GENERATED;
		}

		/// <exclude/>
		[com.ms.vjsharp.cor.JavaFlags(0x11)]
		public void  setTupleId(int idValue)
		{
			tupleId = idValue;
		}


		public virtual void  setBasicBlock(com.elrevia.velbero.dataflow.flowgraph.IBasicBlock basicBlockValue)
		{
			block = basicBlockValue;
		}

		/// <summary>
		/// Iterate over operands to generate constraints 
		/// or to send located information to operands. 
		/// </summary>
		public virtual void  computeConstraints(com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintTable table)
		{
            
		}


		/// <summary>
		/// Iterate over targets to say that they will be reachable or not. 
		/// </summary>
		public virtual void  markReachableBlocks()
		{
			// Default reachability for tuples that fall through: the next tuple's block is marked,
			// and nothing is marked when this is the last tuple.
			com.elrevia.velbero.dataflow.flowgraph.ITuple next = getNext();
            
			if (next != null)
				next.basicBlock().setAsReachable();
		}


		public virtual com.elrevia.velbero.apt.AptType getTypeReference()
		{
			return null;
		}


		/// <exclude/>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain updateOperandValue(int operandNumber)
		{
			// For a Var operand of value kind 1, the current value comes from this tuple's basic
			// block, falling back to the variable's default domain when the block has none, so block
			// must be set before this call. Any other operand is itself a value domain and is
			// stored as is. operandValueArray is created on first use with the length of operandArray, so operands must be
			// set up first.
			com.elrevia.velbero.dataflow.flowgraph.IVal op = operand(operandNumber);
			com.elrevia.velbero.dataflow.values.AptValueDomain value = null;
            
			if (op.getValueKind() == 1) {
				if (op is com.elrevia.velbero.@internal.dataflow.flowgraph.Var) {
					com.elrevia.velbero.@internal.dataflow.flowgraph.Var var = (com.elrevia.velbero.@internal.dataflow.flowgraph.Var) op;
                
					value = ((com.elrevia.velbero.@internal.dataflow.flowgraph.BasicBlock) block).getCurrentValue(var);
					if (value == null)
						value = var.defaultDomain();
				}
                else
                {
					if (com.elrevia.velbero.util.ErrorLog.debug)
						com.elrevia.velbero.util.ErrorLog.log(1, "IVal doesn't instance of Var:" + (com.ms.vjsharp.lang.ObjectImpl.getClass(op)).getName());
					value = (com.elrevia.velbero.dataflow.values.AptValueDomain) op;
                }
			}
			else
				value = (com.elrevia.velbero.dataflow.values.AptValueDomain) op;
			if (operandValueArray == null)
				this.operandValueArray = new com.elrevia.velbero.dataflow.values.AptValueDomain[operandArray.Length];
			operandValueArray[operandNumber] = value;
			return value;
		}


		/// <exclude/>
		[com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual com.elrevia.velbero.dataflow.values.AptValueDomain updateOperandValue(int operandNumber, com.elrevia.velbero.dataflow.values.AptValueDomain value)
		{
			
			// Stores a value chosen by the caller without consulting the block; operandValueArray is allocated
			// the same way as in the other overload.
			if (operandValueArray == null)
				this.operandValueArray = new com.elrevia.velbero.dataflow.values.AptValueDomain[operandArray.Length];
			operandValueArray[operandNumber] = value;
			return value;
		}


		

		/// <exclude/>
		[com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual void  setupOperands(com.elrevia.velbero.dataflow.flowgraph.IVal leftOperand, com.elrevia.velbero.dataflow.flowgraph.IVal rightOperand)
		{
			// Replaces the operand array without touching operandValueArray, so values computed earlier keep
			// their old slots and length.
			this.operandArray = new com.elrevia.velbero.dataflow.flowgraph.IVal[2];
			this.operandArray[0] = leftOperand;
			this.operandArray[1] = rightOperand;
		}
		/// <exclude/>
		[com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual void  setupOperand(com.elrevia.velbero.dataflow.flowgraph.IVal operandVal)
		{
			this.operandArray = new com.elrevia.velbero.dataflow.flowgraph.IVal[1];
			this.operandArray[0] = operandVal;
		}





		/// <summary>
		/// Flag bits kept in mask.
		/// </summary>
		const int TUPLE_IS_USED = 0x1;
		const int ASSERT_GENERATED = 0x2;

		/// <summary>
		/// Identifier shown in debug output; zero until setTupleId assigns it.
		/// </summary>
		int tupleId;
		Tuple prev;
		Tuple next;
		/// <exclude/>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public com.elrevia.velbero.dataflow.flowgraph.IBasicBlock block;
		/// <exclude/>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public com.elrevia.velbero.dataflow.flowgraph.IVal[] operandArray;
		/// <summary>
		/// Operand value domains, index-aligned with operandArray, and null until updateOperandValue first
		/// runs.
		/// </summary>
		com.elrevia.velbero.dataflow.values.AptValueDomain[] operandValueArray;
		/// <summary>
		/// Symbolic values per operand, index-aligned with operandArray; this class only reads and clears it.
		/// </summary>
		com.elrevia.velbero.dataflow.flowgraph.IVar[][] symbolicValueArray;
		int mask;


		/// <summary>
		/// prevTuple - (Tuple) If not null, the new tuple will be inserted after prevTuple. 
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public Tuple(com.elrevia.velbero.dataflow.flowgraph.ITuple prevTuple, com.elrevia.velbero.apt.AptObject associatedObject) : base(associatedObject)
		{
			// Without prevTuple the tuple starts unlinked; with one, it is spliced into the list
			// immediately.
			if ( prevTuple == null)
			{
				this.prev = null;
				this.next = null;
			}
			else
                insertAfter(prevTuple);
			// Every new tuple starts marked as used and without the assert flag.
			mask = TUPLE_IS_USED;
		}
	}
}
