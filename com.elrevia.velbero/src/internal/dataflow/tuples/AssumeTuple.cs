/*
 * Represents an assumed condition: a node with no result and no targets that still reports
 * transferring control. Its only effect is to tell the constraint table that its operand is true
 * on entry to the following tuple's block. propagateValues merely refreshes the operand value, and
 * computeConstraints does the work.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.values;

namespace com.elrevia.velbero.@internal.dataflow.tuples {

/**
 * Assume tuple represents a "controlling" tuple in a conditional constraint.
 * It contains a constraint on its operand's value, which cannot be checked,
 * but has to be assumed... Communicates the resulting constraints to the
 * constraint table.
 * -All the value methods do nothing.
 */
public class AssumeTuple : Tuple {

	private const int VariableValueKind = 1;
	private const int TempVariable = 1;
	private const int LocalVariable = 2;
	private const int StaticVariable = 3;

// ----------- public contructors

	public AssumeTuple(IVal operandVal, ITuple prevTuple,
							AptObject associatedObject) : base(prevTuple, associatedObject) {
		this.setupOperand(operandVal);
	}

// ------------ public API

	public override int getCode() {
		return 60;
	}

	public override ITuple[] targets() {
		return null;
	}

	public override ITuple getTarget(int targetNumber) {
		return null;
	}

	public override IVar result() {
		return null;
	}

	public override AptValueDomain resultValue() {
		return null;
	}

	public override bool isTarget() {
		return false;
	}

	public override bool transfersControl() {
		return true;
	}

	public override string mnemo() {
		return "ASSUME";
	}

	public override void propagateValues() {
		// Only the operand value is refreshed; no result value is ever set.
		updateOperandValue(0);
	}

	/*
		Tag the edge to the next tuple's block with the constraint that the
		operand is true.
	*/
	public override void computeConstraints(ConstraintTable table) {
		// Without a following tuple there is no block to attach the constraint to, so nothing is
		// recorded.
		if (this.getNext() == null) {
			return;
		}
		IBasicBlock targetBlock = this.getNext().basicBlock();

		IVal val = this.operand(0);
		if (val.getValueKind() == VariableValueKind) {
			IVar var = (IVar) val;
			int kind = var.getVariableKind();
			if (kind == TempVariable) {
				// A temporary holds the output of another expression tuple. That tuple's constrain
				// is asked what must hold for its result to be true, and the collected constraints
				// go to the next block.
				ExprTuple sourceTuple = (ExprTuple) ((ITempVariable) var).sourceTuple();
				ConstraintCollection coll = new ConstraintCollection();
				sourceTuple.constrain(BooleanConstant.forTrue(), coll);
				table.include(targetBlock, coll);
			} else if (kind == LocalVariable || kind == StaticVariable) {
				// A local or static variable is constrained to true directly by its index. Other
				// variable kinds and non-variable operands add nothing.
				int index = ((Var) var).getVarIndex();
				table.include(targetBlock, index, (AptValueDomain) BooleanConstant.forTrue());
			}
		}
	}

} // class

} // namespace
