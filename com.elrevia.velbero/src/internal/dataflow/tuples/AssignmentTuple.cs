/*
 * Models an assignment as a dataflow node whose single operand value becomes the result. Only one
 * constructor binds a result variable. propagateValues copies the operand's range forward and
 * records in ASSIGN_TO_ZERO whether the value assigned is a null object. constrain works the
 * other way: it hands a known result back to the operand variable, first stepping it by one for
 * post-increment or post-decrement of local and static variables.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.dataflow.flowgraph;

namespace com.elrevia.velbero.@internal.dataflow.tuples {

/*
  Generic assignment tuple class.
  Has an operand that the assignee is assigned to, and a result
  variable which is the assignee. The result value of the tuple
  is always the operand value.
  Special operations are: "post (++|--)" and "assign <value> zero"
*/

public class AssignmentTuple : ExprTuple {

// ------------ public constructors

	// result is the leftOperand
	public AssignmentTuple(IVar leftOperand, IVal rightOperand,
	                       ITuple prevTuple, AptExpression associatedObject) :
					base(prevTuple, associatedObject) {
		this.setupOperand(rightOperand);
		// Only this constructor binds a result variable; the others leave that to the base class
		// and take just an operand.
		this.setResultVar(leftOperand);
		flags = 0;
	}

	public AssignmentTuple(IVal operandVal, ITuple prevTuple,
						AptExpression associatedObject) :
					base(prevTuple, associatedObject) {
		this.setupOperand(operandVal);
		this.flags = 0;
	}

	public AssignmentTuple(int resultType, IVal operandVal, ITuple prevTuple,
						AptExpression associatedObject) :
					base(resultType, prevTuple, (AptObject) associatedObject) {
		this.setupOperand(operandVal);
		this.flags = 0;
	}

	public AssignmentTuple(IVal operandVal, int specialFlags,
						ITuple prevTuple, AptExpression associatedObject) :
					base(prevTuple, associatedObject) {
		this.setupOperand(operandVal);
		// specialFlags is stored as given; constrain matches it against POST_INC or POST_DEC by
		// exact equality.
		this.flags = specialFlags;
	}


// ------------ constants 

	public const int POST_INC = 0x00000001;
	public const int POST_DEC = 0x00000002;
	public const int ASSIGN_TO_ZERO = 0x00000004;

	private const int LocalVariable = 2;
	private const int StaticVariable = 3;

	private int flags;

// ------------ public API

	public override string mnemo() {
		return "ASG";
	}

	/*
		Computes and sets the result value.
	*/
	public override void propagateValues() {

		AptValueDomain leftValue = updateOperandValue(0);

		if (voidValues()) {
			return;
		}

		AptValueDomain newResult = leftValue;
		// The flag is cleared first so it reflects only this pass. The value tested is the new
		// result that setResultValue below stores.
		this.flags &=~ ASSIGN_TO_ZERO;
		AptValueDomain resultValue = newResult;

		if (resultValue is AptObjectDomain &&
				((AptObjectDomain)resultValue).isNull()) {
			this.flags |= ASSIGN_TO_ZERO;
		}

		this.setResultValue(newResult);
	}

	/*
		Propagates the tuple's result value backwards to its operands.
	*/
	public override void constrain(AptValueDomain valueArg, ConstraintCollection coll) {
		if (!this.goodResult()) {
			return;
		}

		IVal operand = this.operand(0);
		AptValueDomain ops0value = valueArg;

		if (operand is Var) {
			Var var = (Var) operand;
			int kind = var.getVariableKind();

			// Only local and static variables get the one-step adjustment; any other Var receives
			// the value unchanged.
			if (kind == LocalVariable || kind == StaticVariable) {
				// This is exact equality, so the step is skipped whenever another bit is also set,
				// such as ASSIGN_TO_ZERO from propagateValues.
				if (this.flags == POST_INC) {
					if (ops0value is AptIntegralDomain) {
						ops0value = ((AptIntegralDomain) ops0value).doINC();
					} else if (ops0value is AptFloatingPointDomain) {
						ops0value = ((AptFloatingPointDomain) ops0value).doINC();
					}
				} else if (this.flags == POST_DEC) {
					if (ops0value is AptIntegralDomain) {
						ops0value = ((AptIntegralDomain) ops0value).doDEC();
					} else if (ops0value is AptFloatingPointDomain) {
						ops0value = ((AptFloatingPointDomain) ops0value).doDEC();
					}
				}
			}

			ExprTuple.constrainOperand(var, ops0value, coll);
		}
	}

	public override int getCode() {
		return 31;
	}

	public virtual int getFlags() {
		return this.flags;
	}

}

} //namespace
