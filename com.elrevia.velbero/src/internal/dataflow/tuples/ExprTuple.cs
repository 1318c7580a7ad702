/*
 * Holds the shared behaviour of expression tuples, which compute a value into a result variable. A
 * subclass's propagateValues reads its operand values and uses voidValues to cut short undefined
 * or empty inputs. It then stores its outcome with setResultValue, which writes the value into the
 * basic block's current values and also keeps it for resultValue. constrain runs in the other
 * direction: given a value the tuple must produce, it narrows the operands. constrainOperand sends
 * each narrowing either back into the tuple that produced a temporary or onto a
 * ConstraintCollection. The static type-name table is filled once when the class loads and only
 * feeds debug messages.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Reflection;
using com.elrevia.velbero;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.util;
using com.elrevia.velbero.@internal;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.values;
namespace com.elrevia.velbero.@internal.dataflow.tuples
{

	using BasicBlock = com.elrevia.velbero.@internal.dataflow.flowgraph.BasicBlock;
	using ConstraintCollection = com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection;
	using Var = com.elrevia.velbero.@internal.dataflow.flowgraph.Var;

	using BadDomain = com.elrevia.velbero.@internal.dataflow.values.BadDomain;
	using ValueDomain = com.elrevia.velbero.@internal.dataflow.values.ValueDomain;
	using AptExpression = com.elrevia.velbero.apt.AptExpression;
	using AptMethod = com.elrevia.velbero.apt.AptMethod;
	using AptMethodCallExpression = com.elrevia.velbero.apt.AptMethodCallExpression;
	using AptObject = com.elrevia.velbero.apt.AptObject;
	using AptType = com.elrevia.velbero.apt.AptType;
	using AptVariable = com.elrevia.velbero.apt.AptVariable;
	using StringBuffer = System.Text.StringBuilder;
	
	
	public abstract class ExprTuple:Tuple
	{
		
		
		
		
		/// <summary>
		/// resultVariable is where setResultValue writes in the basic block, and resultDomain is
		/// the value last written there. Both are NonSerialized, so a deserialized tuple has
		/// neither until setResultVar and setResultValue run again.
		/// </summary>
		[System.NonSerialized()]  private IVar resultVariable;
		[System.NonSerialized()]  private AptValueDomain resultDomain;
		
		// This value reflects the low level compiler type (byte, short, etc.) of the
		// operation.  That is, it is especially needed for Switch statements because
		// switch (aByte) and switch (anInteger) produce different code.
		
		private int backEndTypeValue;
		
		
		
		
		
		private static System.Collections.Hashtable ourAptDomainTypes = null; // Needed for debugging output
		
		
		// This operation constrains another value domain at this tuple.  Beware "constrain"
		// can mean restrain or relax.
		
		public abstract void  constrain(AptValueDomain value, ConstraintCollection coll);
		
		// What is the test for isTraget?
		
		public override bool isTarget()
		{
			return false;
		}
		
		// Does a control transfer always due?  This test says no.
		
		public override bool transfersControl()
		{
			return false;
		}
		
		// Transfers control will be to addition tuple locations, but which exit points
		// transfer control?
		
		public override ITuple[] targets()
		{
			return null;
		}
		
		// Find the new exit that this exit points to.
		
		public override ITuple getTarget(int targetNumber)
		{
			return null;
		}
		
		// What does this tuple evaluate to?
		
		public override IVar result()
		{
			return resultVariable;
		}
		
		// ``Result'' provides the tuple (or other kind of operand) that evaluates
		// to the the value of the expression.
		//
		public override AptValueDomain resultValue()
		{
			return resultDomain;
		}
		
		// A tuple has a side effect when it writes a variable other than its own
		// temporary, or when it is a method call.
		
		public override bool hasSideEffect()
		{
			if (resultVariable != null)
			{
				// Kinds 1, 2 and 3 are the only result kinds that can count as free of side
				// effects; any other kind returns true at once.
				int kind = resultVariable.getVariableKind();
				if (kind != 2 && kind != 3 && kind != 1)
					return true;
				if (kind == 1)
				{
					// A kind 1 result is cast to TempVariable and counts as a side effect only
					// when another tuple produced it.
					TempVariable temp = (TempVariable) resultVariable;
					if (temp.sourceTuple() != this)
						return true;
				}
			}
			
			// For codes 27 and 29, a call with no resolvable method returns true, a tuple not yet
			// in a basic block returns false, and any other case returns true; all other codes
			// return false here.
			if (getCode() == 27 || getCode() == 29)
			{
				AptObject aptObj = getAptObject();
				AptMethod method = null;
				if (aptObj is AptMethodCallExpression)
					method = ((AptMethodCallExpression) aptObj).getMethod();
				if (method == null)
					return true;
				if (basicBlock() == null)
					return false;
				return true;
			}
			return false;
		}
		
		public override String printBrief()
		{
			// Printing resultDomain needs a non-null getAptObject(), because its language selects
			// the formatting.
			StringBuffer buf = new StringBuffer();
			buf.Append(base.printBrief());
			buf.Append("low level result type = " + backEndTypeValue + "\n");
			if (resultVariable != null)
			{
				buf.Append("Result:\n");
				buf.Append(((Var) resultVariable).printBrief());
				buf.Append("\n");
			}
			if (resultDomain != null)
			{
				AptObject aptObj = getAptObject();
				buf.Append("Result value:\n");
				buf.Append(resultDomain.printBrief(aptObj.getLanguage()));
				buf.Append("\n");
			}
			return buf.ToString();
		}
		
		// Set the variable into which the result is evaluated
		
		public void  setResultVar(IVar var)
		{
			resultVariable = var;
		}
		
		public static bool isBadAssignment(IVar var, AptValueDomain val)
		{
			int valueType = val.getValueType();
			int varType = var.getValueType();
			
			// Equal type codes are never flagged, including non-numeric ones.
			if (valueType == varType)
				return false;
			
			// Codes 15, 14, 21, 16 and 19 form the numeric set. Example: value 15 into a variable
			// of type 19 returns false, value 15 into type 20 is allowed below, and value 15 into
			// any other type outside the set returns true. Two different types that are both
			// outside the set fall through to false.
			bool valIsNum = valueType == 15 || valueType == 14 || valueType == 21 || valueType == 16 || valueType == 19;
			bool varIsNum = varType == 15 || varType == 14 || varType == 21 || varType == 16 || varType == 19;
			
			if (valIsNum)
			{
				if (varIsNum)
					// We can convert one size of number to another
					// fine.  We can also convert some float types to
					// others fine too.  We can also convert float
					// types to int types. 
					return false;
			}
			
			// Allow a number to be coerced to an "Any" type.
			if (varType==20)
				if (valIsNum)
					return false;
			
			// We don't allow a number to be assigned to a non-number.
			if (valIsNum && !varIsNum)
				return true;
			
			// Nor on the other hand do we allow a non-number to be
			// assigned to a number!
			if (!valIsNum && varIsNum)
				return true;
			
			return false;
		}
		
		// This function sets the value of the result variable in the basic block
		// and remembers it as the value of the tuple.
		
		public   void  setResultValue(AptValueDomain value)
		{
			// isBadAssignment runs on every call, before ErrorLog.debug is tested, so setResultVar
			// must have been called first; only the building and logging of the message depend on
			// debugging.
			if (isBadAssignment(resultVariable, value) && ErrorLog.debug) 
			{
				System.Int32 valueT = (System.Int32) value.getValueType() , varT = (System.Int32) resultVariable.getValueType();
				// A code with a name in ourAptDomainTypes prints as the name followed by the code
				// in parentheses; an unnamed code prints as the bare number.
				String vS = (String) ourAptDomainTypes[valueT];
				if (vS == null)
					vS = "" + valueT;
				else
					vS = vS + " (" + valueT + ")";
				if (value is ValueDomain)
					vS = vS + " " + ((ValueDomain) value).printBrief(getAptObject().getLanguage());
				
				String vT = (String) ourAptDomainTypes[varT];
				if (vT == null)
					vT = "" + varT;
				else
					vT = vT + " (" + varT + ")";
				if (resultVariable is Var)
					vT = vT + " " + ((Var) resultVariable).printBrief();
				String errMess = "Bad var assignment:\n  var type=" + vT + "\n  val type=" + vS + "\n  expression=" + printBrief();
				ErrorLog.log(1, errMess);
			}
			
			// The type-0 replacement happens after the check above. A logged message therefore
			// shows the original type, while the block and resultDomain receive the default domain
			// of the variable's type.
			if (value.getValueType()==0)
				value = ValueDomain.getDefault(resultVariable.getValueType(),null);
			((BasicBlock) basicBlock()).setCurrentValue(resultVariable, value);
			
			//Set the symbolic value of the variable to the symbolic value of the node
			AptObject aptObj = (AptObject)getAptObject();
			// Only expression objects set a symbolic value on the stored domain, and for them the
			// value is used as a ValueDomain.
			if (aptObj is AptExpression)
			{
				((ValueDomain)value).setSymbolicValue((AptExpression)aptObj);
			}
			
			// resultDomain keeps the value after any type-0 replacement, not the argument as it
			// was passed.
			resultDomain = value;
		}
		
		// Provides the current value of the result variable in the basic block.
		
		public  AptValueDomain getResultValue()
		{
			// This reads the block's entry for the variable at call time, not the value kept by
			// setResultValue, so the two can differ once something else sets the variable in the
			// block.
			AptValueDomain value = ((BasicBlock) basicBlock()).getCurrentValue(resultVariable);
			return value;
		}
		
		// This function is a common action of many tuples.  When an operand has an
		// undefined value the result becomes bad, and when an operand is empty the
		// result becomes empty.  Returns true when the result was set this way.
		public virtual   bool voidValues()
		{
			// Check for a void reference tuple.  If the operands are
			// void, then just return.
			bool sawVoid = false;
			bool sawEmpty = false;
			
			// Operands are scanned from last to first and null values are skipped. A type-0 value
			// anywhere outranks an empty one: for example, operands (empty, type 0) produce
			// BadDomain, not an empty result.
			for (int i = nOperands(); (--i) >= 0; )
			{
				AptValueDomain opv = operandValue(i);
				if (opv == null)
				{
					continue;
				}
				/* If this is a data value and no value has ever been
				* set, pass undefined on as the value of the tuple.
				*/
				if (opv.getValueType() == 0)
					sawVoid = true;
				else if (opv.isEmpty())
					sawEmpty = true;
			}
			
			if (sawVoid)
			{
				setResultValue(BadDomain.get());
				return true;
			}
			else if (sawEmpty)
			{
				// The empty result takes its types from this tuple's backend type and source type,
				// not from the operands.
				setResultValue(ValueDomain.getEmpty(backEndTypeValue, getTypeReference()));
				return true;
			}
			return false;
		}
		
		// This function tests whether the evaluation of an expression got valid
		// values.  Return true when all of the values worked.
		
		public virtual   bool goodResult()
		{
			// Returns false before any setResultValue call, while resultDomain is still null, and
			// also when the stored value has type 0.
			return !(resultValue() == null || resultValue().getValueType() == 0);
		}

		// The APT objecttells us the type of expression as used in the source program.
		// But now we want to know what type the expression *has* in the datafow analysis
		// phase.

		public override AptType getTypeReference()
		{
			// Returns null when there is no associated object, or when the object is neither an
			// expression nor a variable.
			AptObject obj = getAptObject();
			if (obj != null)
			{
				if (obj is AptExpression)
					return ((AptExpression) obj).getType();
				else if (obj is AptVariable)
				{
					AptVariable var = (AptVariable) obj;
					return var.getType();
				}
			}
			
			return null;
		}
		
		// This function returns the backend type of the tuple.  The backend type is
		// used for switch statements and bit-masks.
		
		virtual public int backEndType()
		{
			return backEndTypeValue;
		}
		
		// This function is a utility that subclasses can use to push a value via
		// a constraint push on an operand that can be constrained.  Don't exercise
		// this operation on operands that are constants.
		
		public static void  constrainOperand(IVar op, AptValueDomain value, ConstraintCollection coll)
		{
			// A kind 1 operand is a temporary. Its narrowing goes to the ExprTuple that computed
			// it, so constraining a comparison's result in turn constrains that comparison's own
			// operands. Kind 6 operands are skipped, and every other kind is pushed onto coll.
			int kind = op.getVariableKind();
			if (kind == 1)
			{
				ExprTuple t = (ExprTuple) ((ITempVariable) op).sourceTuple();
				t.constrain(value, coll);
			}
			else if (kind != 6)
			{
				coll.push(op, value);
			}
		}
		
		// This function sets the backEndType for the tuple from the given value.
		
		protected internal ExprTuple(int backEndTypeValue, ITuple prevTuple, AptObject associatedObject):base(prevTuple, associatedObject)
		{
			
			this.backEndTypeValue = backEndTypeValue;
			setAsUnused();
		}
		
		// This function sets the backEndType for the tuple from the compile-time type.

	    protected internal ExprTuple(ITuple prevTuple, AptExpression associatedObject):base(prevTuple, associatedObject)
		{
			// The backend type comes from ValueTable.translateType of the expression's
			// compile-time type, so associatedObject must not be null here.
			this.backEndTypeValue = ValueTable.translateType(associatedObject.getType());
			setAsUnused();
		}
		static ExprTuple()
		{
			{
				// Maps the value of each public static field of ValueDomain to the field's name,
				// skipping names that end in W; fields whose value is not an Int32 are all keyed
				// as 1. The loop runs from the last field to the first, so when two fields share a
				// key, the one earlier in GetFields order wins.
				ourAptDomainTypes = new System.Collections.Hashtable();
				FieldInfo[] fields;
				fields = typeof(ValueDomain).GetFields(BindingFlags.Static | BindingFlags.Public);

				for (int i = fields.Length; (--i) >= 0; )
				{
					String n = fields[i].Name;
					if (!n.EndsWith("W"))
					{
						int val = fields[i].GetValue(null) is System.Int32? (int) fields[i].GetValue(null): 1;

					    ourAptDomainTypes[val] = n;
					}
				}
			}
		}
	}
}
