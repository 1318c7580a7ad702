/*
 * Lowers expression nodes of a program tree into a linear chain of dataflow tuples and returns,
 * for each expression, the value that holds its result: a constant, a user or member variable, a
 * temporary or a pseudo variable. translate dispatches on node type and kind to one method per
 * expression form. Each method translates its operands first, builds its own tuple linked after
 * the current linkAfter, moves linkAfter to that tuple and usually wraps the result in a temporary
 * from the shared ValueTable. The yesBranch and noBranch labels let boolean expressions drive
 * conditional jumps: branch appends an IfTuple, while && and || short-circuit through labels.
 * Calls and object creation ask the statement translator for exception handler labels and append
 * parallel gotos to them, and callers read getLinkAfter afterwards to continue the chain.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
	/// <summary>
	/// Every translate method follows the same contract. valueUsed tells whether the caller needs
	/// the result value, and a non-null yesBranch asks for control to pass to yesBranch or noBranch
	/// depending on that value. All methods read and advance the single linkAfter cursor. Operands
	/// must therefore be translated in evaluation order before the tuple that consumes them is
	/// built; otherwise the operand's tuples would be linked after the tuple that uses them.
	/// </summary>
	[JavaFlags(32)]
	public class APT_Expr_Translator
	{
		/// <summary>
		/// Source of every variable handed out here: a temporary per result tuple, user and member
		/// variables for declared variables, the this and super variables, and pseudo variables for
		/// expressions with no tracked value.
		/// </summary>
		private ValueTable valueTable;

		/// <summary>
		/// Tail of the tuple chain built so far. Each new tuple is constructed with this as its
		/// predecessor and then becomes the new tail. It starts as the tuple given to the
		/// constructor and is what getLinkAfter reports.
		/// </summary>
		private ITuple linkAfter;

		/// <summary>
		/// Provides the exception handler labels used when translating calls: findHandler per
		/// declared exception, findAllHandlers, and findErrorHandler on its exceptions field.
		/// </summary>
		private APT_Stmt_Translator stmtTranslator;

		/// <summary>
		/// The type tests come first, and their order matters. translateCast reads its operand
		/// through AptUnaryExpression, and translateAssignment reads its operands through
		/// AptBinaryExpression, so casts and assignments are also unary and binary nodes. Testing
		/// the broader types first would send them to translateUnary or translateBinary. All other
		/// nodes are dispatched on getKind, several kinds share one method, and any unlisted kind
		/// raises java.lang.Error naming that kind.
		/// </summary>
		[JavaFlags(0)]
		public virtual IVal translate(AptExpression expr, bool valueUsed, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
		{
			// The local alias is the same object as this; the two forms are used interchangeably
			// throughout the class.
			APT_Expr_Translator expr_Translator = this;
			if (expr is AptCastExpression)
			{
				return expr_Translator.translateCast((AptCastExpression)expr, valueUsed, yesBranch, noBranch);
			}
			if (expr is AptUnaryExpression)
			{
				return expr_Translator.translateUnary((AptUnaryExpression)expr, valueUsed, yesBranch, noBranch);
			}
			if (expr is AptAssignmentExpression)
			{
				return expr_Translator.translateAssignment((AptAssignmentExpression)expr, valueUsed, yesBranch, noBranch);
			}
			if (expr is AptBinaryExpression)
			{
				return expr_Translator.translateBinary((AptBinaryExpression)expr, valueUsed, yesBranch, noBranch);
			}
			if (expr is AptLiteralExpression)
			{
				return expr_Translator.translateLiteral((AptLiteralExpression)expr, valueUsed, yesBranch, noBranch);
			}
			switch (((AptObject)expr).getKind())
			{
				// These five kinds are all translated as method calls, and the node is cast to
				// AptMethodCallExpression for each of them.
				case 72:
				case 140:
				case 141:
				case 142:
				case 143:
					return expr_Translator.translateMethodCall((AptMethodCallExpression)expr, valueUsed, yesBranch, noBranch);
				case 73:
					return expr_Translator.translateObjectCreation((AptObjectCreationExpression)expr, valueUsed, yesBranch, noBranch);
				case 26:
					return expr_Translator.translateConstructorInvocation((AptConstructorInvocationExpression)expr, valueUsed, yesBranch, noBranch);
				// Kinds 77 and 78 return the table's super or this variable without emitting any
				// tuple. When the table has no such variable, a fresh pseudo variable with a null
				// type is returned instead.
				case 77:
					IVar superVar = expr_Translator.valueTable.getSuperVar();
					if (superVar == null)
					{
						superVar = expr_Translator.valueTable.pseudo(null);
					}
					return superVar;
				case 78:
					IVar thisVar = expr_Translator.valueTable.getThisVar();
					if (thisVar == null)
					{
						thisVar = expr_Translator.valueTable.pseudo(null);
					}
					return thisVar;
				// Both kinds 76 and 75 take the plain variable path; member access with a
				// qualifying reference is kind 74 below.
				case 76:
				case 75:
					return expr_Translator.translateVariableAccess((AptVariableAccessExpression)expr, valueUsed, yesBranch, noBranch);
				case 90:
					return expr_Translator.translateLengthAccess((AptAccessExpression)expr, valueUsed, yesBranch, noBranch);
				case 49:
				case 50:
					return expr_Translator.translateTypeCheck((AptInstanceofExpression)expr, valueUsed, yesBranch, noBranch);
				case 27:
					return expr_Translator.translateArrayCreation((AptArrayCreationExpression)expr, valueUsed, yesBranch, noBranch);
				case 28:
					return expr_Translator.translateArrayAccess((AptArrayAccessExpression)expr, valueUsed, yesBranch, noBranch);
				case 62:
					return expr_Translator.translateConditional((AptConditionalExpression)expr, valueUsed, yesBranch, noBranch);
				// Kind 91 goes to translateArrayInitializer, which takes none of the valueUsed or
				// branch arguments.
				case 91:
					return expr_Translator.translateArrayInitializer((AptArrayInitializerExpression)expr);
				// These three kinds yield a fresh null-typed pseudo variable. Nothing is
				// translated or emitted for them.
				case 139:
				case 144:
				case 89:
					return expr_Translator.valueTable.pseudo(null);
				case 74:
					return expr_Translator.translateMemberAccess((AptVariableAccessExpression)expr, valueUsed, yesBranch, noBranch);
				default:
					throw new java.lang.Error(new java.lang.StringBuffer().append("AST_Expr_Translator.Unknown_expression_object_kind__1: ").append(((AptObject)expr).getKind()).ToString());
			}
		}

		/// <summary>
		/// When a conditional target is given, appends an IfTuple that tests value and jumps to
		/// yesBranch or noBranch, attaches it to the expression's parent node and makes it the new
		/// tail. Without yesBranch nothing is emitted. The value is returned unchanged in both
		/// cases, so a caller can both use the result and branch on it.
		/// </summary>
		private IVal branch(IVal value, AptExpression expr, bool valueUsed, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
		{
			if (yesBranch != null)
			{
				this.linkAfter = new com.elrevia.velbero.@internal.dataflow.tuples.IfTuple(value, yesBranch, noBranch, this.linkAfter, ((AptObject)expr).getParent());
			}
			return value;
		}

		/// <summary>
		/// Translates the tested operand first. It then builds an InstanceofTuple for kind 49, or
		/// an AsTuple that also carries the checked type for kind 50. The result goes into a fresh
		/// temporary, which is then passed to branch.
		/// </summary>
		private IVal translateTypeCheck(AptInstanceofExpression expr, bool valueUsed, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
		{
			APT_Expr_Translator expr_Translator = this;
			IVal operand = this.translate(expr.getExpression(), true, null, null);
			com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple tuple;
			IVal result;
			// The kind is checked again because translate routes both 49 and 50 here. Any other
			// kind reaching this method raises java.lang.Error.
			switch(((AptObject)expr).getKind())
			{
				case 49:
					tuple = new com.elrevia.velbero.@internal.dataflow.tuples.InstanceofTuple(operand, this.linkAfter, expr);
					result = expr_Translator.newTempVariable(tuple);
					break;
				case 50:
					tuple = new com.elrevia.velbero.@internal.dataflow.tuples.AsTuple(operand, expr.getCheckedType(), this.linkAfter, expr);
					result = expr_Translator.newTempVariable(tuple);
					break;
				default:
					throw new java.lang.Error(new java.lang.StringBuffer().append("AST_Expr_Translator.Bad_kind_of_check_type_expression: ").append(((AptObject)expr).getKind()).ToString());
			}
			// Set after the switch so that the check tuple, not the operand's last tuple, is the
			// tail before branch appends any IfTuple.
			this.linkAfter = tuple;
			return expr_Translator.branch(result, (com.elrevia.velbero.apt.AptExpression)expr, valueUsed, yesBranch, noBranch);
		}

		/// <summary>
		/// Kinds 81 to 84 each build one tuple on the already translated operand and give it a
		/// fresh temporary. Kinds 85 to 88 update the operand itself when it is a variable: they
		/// make it the tuple's result variable, so the new value lands in that variable rather than
		/// in a temporary. Kinds 87 and 88 may first copy the operand's current value into a
		/// temporary.
		/// </summary>
		private IVal translateUnary(AptUnaryExpression expr, bool valueUsed, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
		{
			APT_Expr_Translator expr_Translator = this;
			IVal operand = this.translate(((AptUnaryExpression)expr).getOperand(), true, null, null);
			com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple tuple;
			IVal result;
			switch (((AptObject)expr).getKind())
			{
				case 81:
					tuple = new com.elrevia.velbero.@internal.dataflow.tuples.UplTuple(operand, this.linkAfter, expr);
					result = expr_Translator.newTempVariable(tuple);
					break;
				case 82:
					tuple = new com.elrevia.velbero.@internal.dataflow.tuples.NegTuple(operand, this.linkAfter, expr);
					result = expr_Translator.newTempVariable(tuple);
					break;
				case 83:
					tuple = new com.elrevia.velbero.@internal.dataflow.tuples.ComTuple(operand, this.linkAfter, expr);
					result = expr_Translator.newTempVariable(tuple);
					break;
				case 84:
					tuple = new com.elrevia.velbero.@internal.dataflow.tuples.NotTuple(operand, this.linkAfter, expr);
					result = expr_Translator.newTempVariable(tuple);
					break;
				// When the operand is a variable, the IncTuple writes into it and the operand is
				// the result. Otherwise a temporary receives the tuple's result and is returned.
				case 85:
					tuple = new com.elrevia.velbero.@internal.dataflow.tuples.IncTuple(operand, this.linkAfter, expr);
					result = operand;
					if (operand is IVar)
					{
						tuple.setResultVar((IVar)operand);
					}
					else
					{
						result = expr_Translator.newTempVariable(tuple);
					}
					break;
				case 86:
					tuple = new com.elrevia.velbero.@internal.dataflow.tuples.DecTuple(operand, this.linkAfter, expr);
					result = operand;
					if (operand is IVar)
					{
						tuple.setResultVar((IVar)operand);
					}
					else
					{
						result = expr_Translator.newTempVariable(tuple);
					}
					break;
				// The current value is copied only when something reads it, either a used value or
				// a branch. The AssignmentTuple takes the operand and the argument 1, its result
				// goes into a temporary, and it becomes the tail so the IncTuple follows it.
				// Example: for a variable x with valueUsed true, the chain is a copy of x into t
				// and then an increment of x, and t is returned.
				case 87:
					if (valueUsed || yesBranch != null)
					{
						com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple oldValue = new com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple(operand, 1, this.linkAfter, (com.elrevia.velbero.apt.AptExpression)expr);
						result = expr_Translator.newTempVariable(oldValue);
						this.linkAfter = oldValue;
					}
					else
					{
						// With no use and no branch, no copy is made. The result stays null unless
						// the operand is not a variable, in which case the IncTuple's temporary
						// becomes the result.
						result = null;
					}
					tuple = new com.elrevia.velbero.@internal.dataflow.tuples.IncTuple(operand, this.linkAfter, expr);
					if (operand is IVar)
					{
						tuple.setResultVar((IVar)operand);
					}
					else
					{
						result = expr_Translator.newTempVariable(tuple);
					}
					break;
				// Same as kind 87, but the copy takes the argument 2 and the update is a DecTuple.
				case 88:
					if (valueUsed || yesBranch != null)
					{
						com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple oldValue = new com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple(operand, 2, this.linkAfter, (com.elrevia.velbero.apt.AptExpression)expr);
						result = expr_Translator.newTempVariable(oldValue);
						this.linkAfter = oldValue;
					}
					else
					{
						result = null;
					}
					tuple = new com.elrevia.velbero.@internal.dataflow.tuples.DecTuple(operand, this.linkAfter, expr);
					if (operand is IVar)
					{
						tuple.setResultVar((IVar)operand);
					}
					else
					{
						result = expr_Translator.newTempVariable(tuple);
					}
					break;
				default:
					throw new java.lang.Error(new java.lang.StringBuffer().append("AST_Expr_Translator.Bad_kind_of_unary_expression__2: ").append(((AptObject)expr).getKind()).ToString());
			}
			// Applies to every kind. For 87 and 88 this replaces the copy as the tail; the copy
			// was already the predecessor of the Inc or Dec tuple.
			this.linkAfter = tuple;
			return expr_Translator.branch(result, (com.elrevia.velbero.apt.AptExpression)expr, valueUsed, yesBranch, noBranch);
		}

		/// <summary>
		/// Kinds 56 and 57 are sent to the short-circuit methods before any operand is translated,
		/// because those methods place labels between the two operands. Every other kind translates
		/// the left and then the right operand with valueUsed true and no branch targets. It then
		/// maps the kind to one arithmetic, shift, bitwise or comparison tuple, whose result
		/// becomes a fresh temporary.
		/// </summary>
		private IVal translateBinary(AptBinaryExpression expr, bool valueUsed, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
		{
			APT_Expr_Translator expr_Translator = this;
			switch (((AptObject)expr).getKind())
			{
				case 56:
					return expr_Translator.translateLogicalAnd(expr, valueUsed, yesBranch, noBranch);
				case 57:
					return expr_Translator.translateLogicalOr(expr, valueUsed, yesBranch, noBranch);
				default:
					// The left operand is translated before the right so its tuples come earlier
					// in the chain, which keeps left-to-right evaluation order.
					IVal left = this.translate(((AptBinaryExpression)expr).getLeftOperand(), true, null, null);
					IVal right = this.translate(((AptBinaryExpression)expr).getRightOperand(), true, null, null);
					com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple tuple;
					// The kind is switched on a second time here. Any kind not listed, including
					// none of the short-circuit kinds, raises java.lang.Error.
					switch (((AptObject)expr).getKind())
					{
						case 41:
							tuple = new com.elrevia.velbero.@internal.dataflow.tuples.MulTuple(left, right, this.linkAfter, expr);
							break;
						case 42:
							tuple = new com.elrevia.velbero.@internal.dataflow.tuples.DivTuple(left, right, this.linkAfter, expr);
							break;
						case 43:
							tuple = new com.elrevia.velbero.@internal.dataflow.tuples.ModTuple(left, right, this.linkAfter, expr);
							break;
						case 44:
							tuple = new com.elrevia.velbero.@internal.dataflow.tuples.AddTuple(left, right, this.linkAfter, expr);
							break;
						case 45:
							tuple = new com.elrevia.velbero.@internal.dataflow.tuples.SubTuple(left, right, this.linkAfter, expr);
							break;
						case 46:
							tuple = new com.elrevia.velbero.@internal.dataflow.tuples.ShiftLeftTuple(left, right, this.linkAfter, expr);
							break;
						case 47:
							tuple = new com.elrevia.velbero.@internal.dataflow.tuples.ShiftRightTuple(left, right, this.linkAfter, expr);
							break;
						case 48:
							tuple = new com.elrevia.velbero.@internal.dataflow.tuples.UnsignedShiftRightTuple(left, right, this.linkAfter, expr);
							break;
						case 53:
							tuple = new com.elrevia.velbero.@internal.dataflow.tuples.BitAndTuple(left, right, this.linkAfter, expr);
							break;
						case 54:
							tuple = new com.elrevia.velbero.@internal.dataflow.tuples.BitXorTuple(left, right, this.linkAfter, expr);
							break;
						case 55:
							tuple = new com.elrevia.velbero.@internal.dataflow.tuples.BitOrTuple(left, right, this.linkAfter, expr);
							break;
						case 51:
							tuple = new com.elrevia.velbero.@internal.dataflow.tuples.LT_Tuple(left, right, this.linkAfter, expr);
							break;
						case 52:
							tuple = new com.elrevia.velbero.@internal.dataflow.tuples.GT_Tuple(left, right, this.linkAfter, expr);
							break;
						case 58:
							tuple = new com.elrevia.velbero.@internal.dataflow.tuples.LE_Tuple(left, right, this.linkAfter, expr);
							break;
						case 59:
							tuple = new com.elrevia.velbero.@internal.dataflow.tuples.GE_Tuple(left, right, this.linkAfter, expr);
							break;
						case 60:
							tuple = new com.elrevia.velbero.@internal.dataflow.tuples.EQ_Tuple(left, right, this.linkAfter, expr);
							break;
						case 61:
							tuple = new com.elrevia.velbero.@internal.dataflow.tuples.NE_Tuple(left, right, this.linkAfter, expr);
							break;
						default:
							throw new java.lang.Error(new java.lang.StringBuffer().append("AST_Expr_Translator.Unknown_binary_expression_kind__3: ").append(((AptObject)expr).getKind()).ToString());
					}
					// The tuple becomes the tail before branch runs, so any IfTuple follows the
					// operation it tests.
					this.linkAfter = tuple;
					return expr_Translator.branch(expr_Translator.newTempVariable(tuple), (com.elrevia.velbero.apt.AptExpression)expr, valueUsed, yesBranch, noBranch);
			}
		}

		/// <summary>
		/// Works in two modes. In pure control-flow mode (a branch target is given and the value is
		/// not needed), the left operand's true target is redirected to rightLabel, so a true left
		/// operand falls into the right operand and a false one jumps straight to noBranch. The
		/// right operand then branches to the caller's labels, and null is returned. Otherwise the
		/// boolean value is built: true and false constants are assigned at separate labels and
		/// merged by a PhiTuple.
		/// </summary>
		private IVal translateLogicalAnd(AptBinaryExpression expr, bool valueUsed, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
		{
			APT_Expr_Translator expr_Translator = this;
			if (yesBranch != null && !valueUsed)
			{
				com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple rightLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(this.linkAfter, expr);
				this.translate(((AptBinaryExpression)expr).getLeftOperand(), false, rightLabel, noBranch);
				// rightLabel becomes the tail so the right operand's tuples are linked after it,
				// which is where the left operand's true jump lands.
				this.linkAfter = rightLabel;
				this.translate(((AptBinaryExpression)expr).getRightOperand(), false, yesBranch, noBranch);
				return null;
			}
			com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple joinLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(this.linkAfter, expr);
			com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple trueLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(this.linkAfter, expr);
			com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple falseLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(this.linkAfter, expr);
			com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple nextLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(this.linkAfter, expr);
			// Example for a && b with valueUsed true: a branches to nextLabel or falseLabel, then
			// b, translated after nextLabel, branches to trueLabel or falseLabel. Both operands
			// are translated with valueUsed false, because only their jumps matter here.
			this.translate(((AptBinaryExpression)expr).getLeftOperand(), false, nextLabel, falseLabel);
			this.linkAfter = nextLabel;
			this.translate(((AptBinaryExpression)expr).getRightOperand(), false, trueLabel, falseLabel);
			// The false constant is assigned after falseLabel into a temporary. A GotoTuple then
			// sends that path to joinLabel.
			com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple falseAssign = new com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple(com.elrevia.velbero.@internal.dataflow.values.BooleanConstant.forFalse(), falseLabel, (com.elrevia.velbero.apt.AptExpression)expr);
			IVar falseValue = expr_Translator.newTempVariable(falseAssign);
			new com.elrevia.velbero.@internal.dataflow.tuples.GotoTuple(joinLabel, falseAssign, (com.elrevia.velbero.apt.AptExpression)expr);
			// The true constant is assigned after trueLabel into a second temporary. Both
			// temporaries feed the phi below.
			com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple trueAssign = new com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple(com.elrevia.velbero.@internal.dataflow.values.BooleanConstant.forTrue(), trueLabel, (com.elrevia.velbero.apt.AptExpression)expr);
			IVar trueValue = expr_Translator.newTempVariable(trueAssign);
			IVal[] arrayOfIVal = new IVal[2];
			arrayOfIVal[0] = falseValue;
			arrayOfIVal[1] = trueValue;
			// The phi operands are ordered false value first and true value second.
			// translateLogicalOr uses the same order.
			com.elrevia.velbero.@internal.dataflow.tuples.PhiTuple phi = new com.elrevia.velbero.@internal.dataflow.tuples.PhiTuple(arrayOfIVal, joinLabel, expr);
			this.linkAfter = phi;
			// The phi becomes the tail, and its temporary is the result. If a branch target was
			// also given together with a used value, branch then tests this merged value.
			return expr_Translator.branch(expr_Translator.newTempVariable(phi), (com.elrevia.velbero.apt.AptExpression)expr, valueUsed, yesBranch, noBranch);
		}

		/// <summary>
		/// Mirrors translateLogicalAnd with the roles swapped: a true left operand goes straight to
		/// the true target, and only a false one falls through to the right operand. Example for a
		/// || b in control-flow mode: a branches to yesBranch or rightLabel, then b, after
		/// rightLabel, branches to yesBranch or noBranch, and null is returned.
		/// </summary>
		private IVal translateLogicalOr(AptBinaryExpression expr, bool valueUsed, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
		{
			APT_Expr_Translator expr_Translator = this;
			if (yesBranch != null && !valueUsed)
			{
				com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple rightLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(this.linkAfter, expr);
				this.translate(((AptBinaryExpression)expr).getLeftOperand(), false, yesBranch, rightLabel);
				this.linkAfter = rightLabel;
				this.translate(((AptBinaryExpression)expr).getRightOperand(), false, yesBranch, noBranch);
				return null;
			}
			com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple joinLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(this.linkAfter, expr);
			com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple trueLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(this.linkAfter, expr);
			com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple falseLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(this.linkAfter, expr);
			com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple nextLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(this.linkAfter, expr);
			// In value mode, the left operand jumps to trueLabel when true and to nextLabel when
			// false. The right operand then decides between trueLabel and falseLabel.
			this.translate(((AptBinaryExpression)expr).getLeftOperand(), false, trueLabel, nextLabel);
			this.linkAfter = nextLabel;
			this.translate(((AptBinaryExpression)expr).getRightOperand(), false, trueLabel, falseLabel);
			com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple falseAssign = new com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple(com.elrevia.velbero.@internal.dataflow.values.BooleanConstant.forFalse(), falseLabel, (com.elrevia.velbero.apt.AptExpression)expr);
			IVar falseValue = expr_Translator.newTempVariable(falseAssign);
			new com.elrevia.velbero.@internal.dataflow.tuples.GotoTuple(joinLabel, falseAssign, (com.elrevia.velbero.apt.AptExpression)expr);
			com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple trueAssign = new com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple(com.elrevia.velbero.@internal.dataflow.values.BooleanConstant.forTrue(), trueLabel, (com.elrevia.velbero.apt.AptExpression)expr);
			IVar trueValue = expr_Translator.newTempVariable(trueAssign);
			IVal[] arrayOfIVal = new IVal[2];
			arrayOfIVal[0] = falseValue;
			arrayOfIVal[1] = trueValue;
			com.elrevia.velbero.@internal.dataflow.tuples.PhiTuple phi = new com.elrevia.velbero.@internal.dataflow.tuples.PhiTuple(arrayOfIVal, joinLabel, expr);
			this.linkAfter = phi;
			return expr_Translator.branch(expr_Translator.newTempVariable(phi), (com.elrevia.velbero.apt.AptExpression)expr, valueUsed, yesBranch, noBranch);
		}

		/// <summary>
		/// Translates the target first, so its access tuples come before the source. A simple
		/// assignment (kind 29) of an array initializer to a target whose value type is 15 is
		/// expanded into element stores by initializeArray, and the target is returned without
		/// branching. Otherwise the source is translated and one tuple computes the new value. For
		/// kind 29 that tuple is the source itself; for kinds 30 to 40 it is the target combined
		/// with the source. Its result variable is set to the target, so the tuple writes that
		/// variable.
		/// </summary>
		private IVal translateAssignment(AptAssignmentExpression expr, bool valueUsed, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
		{
			APT_Expr_Translator expr_Translator = this;
			IVal target = this.translate(((AptBinaryExpression)expr).getLeftOperand(), true, null, null);
			if (((AptObject)expr).getKind() == 29 && target.getValueType() == 15 && ((AptBinaryExpression)expr).getRightOperand() is AptArrayInitializerExpression)
			{
				expr_Translator.initializeArray((AptArrayInitializerExpression)((AptBinaryExpression)expr).getRightOperand(), target);
				return target;
			}
			IVal source = this.translate(((AptBinaryExpression)expr).getRightOperand(), true, null, null);
			IVar targetVar;
			if (target is IVar)
			{
				targetVar = (IVar)target;
			}
			else
			{
				// A target that is not a variable gets a fresh pseudo variable of the expression's
				// runtime type, so the result tuple still has a variable to write.
				targetVar = expr_Translator.valueTable.pseudo(((AptExpression)expr).getRuntimeType());
			}
			com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple tuple;
			switch(((AptObject)expr).getKind())
			{
				case 29:
					// A plain assignment copies the source. The compound cases below read the
					// current target variable as their left operand.
					tuple = new com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple(source, this.linkAfter, (com.elrevia.velbero.apt.AptExpression)expr);
					break;
				case 33:
					tuple = new com.elrevia.velbero.@internal.dataflow.tuples.AddTuple(targetVar, source, this.linkAfter, expr);
					break;
				case 34:
					tuple = new com.elrevia.velbero.@internal.dataflow.tuples.SubTuple(targetVar, source, this.linkAfter, expr);
					break;
				case 30:
					tuple = new com.elrevia.velbero.@internal.dataflow.tuples.MulTuple(targetVar, source, this.linkAfter, expr);
					break;
				case 31:
					tuple = new com.elrevia.velbero.@internal.dataflow.tuples.DivTuple(targetVar, source, this.linkAfter, expr);
					break;
				case 32:
					tuple = new com.elrevia.velbero.@internal.dataflow.tuples.ModTuple(targetVar, source, this.linkAfter, expr);
					break;
				case 36:
					tuple = new com.elrevia.velbero.@internal.dataflow.tuples.ShiftRightTuple(targetVar, source, this.linkAfter, expr);
					break;
				case 37:
					tuple = new com.elrevia.velbero.@internal.dataflow.tuples.UnsignedShiftRightTuple(targetVar, source, this.linkAfter, expr);
					break;
				case 35:
					tuple = new com.elrevia.velbero.@internal.dataflow.tuples.ShiftLeftTuple(targetVar, source, this.linkAfter, expr);
					break;
				case 38:
					tuple = new com.elrevia.velbero.@internal.dataflow.tuples.BitAndTuple(targetVar, source, this.linkAfter, expr);
					break;
				case 39:
					tuple = new com.elrevia.velbero.@internal.dataflow.tuples.BitXorTuple(targetVar, source, this.linkAfter, expr);
					break;
				case 40:
					tuple = new com.elrevia.velbero.@internal.dataflow.tuples.BitOrTuple(targetVar, source, this.linkAfter, expr);
					break;
				default:
					throw new java.lang.Error(new java.lang.StringBuffer().append("AST_Expr_Translator.Bad_assignment_expression_kind__4: ").append(((AptObject)expr).getKind()).ToString());
			}
			// No temporary is created here. The target variable itself is the result, so in a = b
			// = c the inner assignment returns b, which becomes the outer source.
			tuple.setResultVar(targetVar);
			this.linkAfter = tuple;
			return expr_Translator.branch((com.elrevia.velbero.dataflow.flowgraph.IVal)targetVar, (com.elrevia.velbero.apt.AptExpression)expr, valueUsed, yesBranch, noBranch);
		}

		/// <summary>
		/// Maps each literal kind to a constant value object and records the literal node as that
		/// constant's symbolic value. The node is then given bits 17, and the constant is stored as
		/// its value domain, so the constant can be reached from the tree node. No tuple is
		/// emitted; only branch may append an IfTuple.
		/// </summary>
		private IVal translateLiteral(AptLiteralExpression expr, bool valueUsed, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
		{
			APT_Expr_Translator expr_Translator = this;
			IVal constant;
			switch (((AptObject)expr).getKind())
			{
				case 70:
					constant = com.elrevia.velbero.@internal.dataflow.values.ObjectConstant.forNull(((AptExpression)expr).getType());
					break;
				case 71:
					constant = com.elrevia.velbero.@internal.dataflow.values.BooleanConstant.forValue(expr.getBooleanValue());
					break;
				case 63:
					constant = new com.elrevia.velbero.@internal.dataflow.values.StringConstant(((AptExpression)expr).getType(), expr.getStringValue());
					break;
				case 64:
					constant = new com.elrevia.velbero.@internal.dataflow.values.CharConstant(expr.getCharValue());
					break;
				case 66:
					constant = new com.elrevia.velbero.@internal.dataflow.values.I4Constant(expr.getIntValue());
					break;
				// Kind 137 widens the int to a long and masks it to its low 32 bits, which turns a
				// negative int into its unsigned value. For example, -1 becomes 4294967295 and 5
				// stays 5.
				case 137:
					constant = new com.elrevia.velbero.@internal.dataflow.values.U4Constant(expr.getIntValue() & 0xFFFFFFFFL);
					break;
				case 67:
					constant = new com.elrevia.velbero.@internal.dataflow.values.I8Constant(expr.getLongValue());
					break;
				case 138:
					constant = new com.elrevia.velbero.@internal.dataflow.values.U8Constant(expr.getLongValue());
					break;
				// Kind 68 narrows the stored double to float, so any precision beyond float is
				// lost here.
				case 68:
					constant = new com.elrevia.velbero.@internal.dataflow.values.FloatConstant((float)expr.getDoubleValue());
					break;
				case 69:
					constant = new com.elrevia.velbero.@internal.dataflow.values.DoubleConstant(expr.getDoubleValue());
					break;
				default:
					throw new java.lang.Error(new java.lang.StringBuffer().append("AST_Expr_Translator.Bad_kind_of_literal_expression__5: ").append(((AptObject)expr).getKind()).ToString());
			}
			((com.elrevia.velbero.@internal.dataflow.values.ValueDomain)constant).setSymbolicValue((com.elrevia.velbero.apt.AptExpression)expr);
			// The value domain and bits are set on the implementation class, so the node must be
			// an AptExpressionImpl or this cast throws.
			com.elrevia.velbero.@internal.apt.AptExpressionImpl impl = (com.elrevia.velbero.@internal.apt.AptExpressionImpl)expr;
			((com.elrevia.velbero.@internal.apt.AptObjectImpl)impl).setBits(17);
			impl.setValueDomain((com.elrevia.velbero.dataflow.values.AptValueDomain)constant);
			return expr_Translator.branch(constant, (com.elrevia.velbero.apt.AptExpression)expr, valueUsed, yesBranch, noBranch);
		}

		/// <summary>
		/// Translates the base and then the index. It then builds an IndexingTuple on both and
		/// returns a temporary holding the element value.
		/// </summary>
		private IVal translateArrayAccess(AptArrayAccessExpression expr, bool valueUsed, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
		{
			APT_Expr_Translator expr_Translator = this;
			IVal baseValue = this.translate(expr.getBase(), true, null, null);
			IVal index = this.translate(expr.getIndex(), true, null, null);
			com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple tuple = new com.elrevia.velbero.@internal.dataflow.tuples.IndexingTuple(baseValue, index, this.linkAfter, expr);
			this.linkAfter = tuple;
			return expr_Translator.branch(expr_Translator.newTempVariable(tuple), (com.elrevia.velbero.apt.AptExpression)expr, valueUsed, yesBranch, noBranch);
		}

		/// <summary>
		/// Translates the operand, then builds a CastTuple to the expression's own type and returns
		/// its temporary. The cast to AptUnaryExpression relies on cast nodes also being unary
		/// nodes.
		/// </summary>
		private IVal translateCast(AptCastExpression expr, bool valueUsed, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
		{
			APT_Expr_Translator expr_Translator = this;
			IVal operand = this.translate(((AptUnaryExpression)expr).getOperand(), true, null, null);
			com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple tuple = 
				new com.elrevia.velbero.@internal.dataflow.tuples.CastTuple(operand, ((AptExpression)expr).getType(), this.linkAfter, (com.elrevia.velbero.apt.AptExpression)expr);
			this.linkAfter = tuple;
			return expr_Translator.branch(expr_Translator.newTempVariable(tuple), (com.elrevia.velbero.apt.AptExpression)expr, valueUsed, yesBranch, noBranch);
		}

		/// <summary>
		/// The test expression only branches, to trueLabel or falseLabel. The three labels are
		/// chained: trueLabel after the current tail, falseLabel after trueLabel, and joinLabel
		/// after falseLabel. The true arm is translated after trueLabel and ends with a GotoTuple
		/// to joinLabel. The false arm is translated after falseLabel. A PhiTuple at joinLabel
		/// merges the two arm values, true first.
		/// </summary>
		private IVal translateConditional(AptConditionalExpression expr, bool valueUsed, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
		{
			APT_Expr_Translator expr_Translator = this;
			com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple trueLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(this.linkAfter, expr);
			com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple falseLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(trueLabel, expr);
			com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple joinLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(falseLabel, expr);
			this.translate(((AptConditionalExpression)expr).getTestExpression(), false, trueLabel, falseLabel);
			this.linkAfter = trueLabel;
			// Both arms are translated with valueUsed true and no branch targets. The caller's
			// branch is applied once, to the merged value.
			IVal trueValue = this.translate(((AptConditionalExpression)expr).getTrueExpression(), true, null, null);
			// The goto is linked after whatever tuple the true arm left as the tail, so it ends
			// that arm rather than following trueLabel directly.
			new com.elrevia.velbero.@internal.dataflow.tuples.GotoTuple(joinLabel, this.linkAfter, expr);
			this.linkAfter = falseLabel;
			IVal falseValue = this.translate(((AptConditionalExpression)expr).getFalseExpression(), true, null, null);
			com.elrevia.velbero.@internal.dataflow.tuples.PhiTuple phi;
			phi = new com.elrevia.velbero.@internal.dataflow.tuples.PhiTuple(new IVal[]
			{
				trueValue,
				falseValue
			}, joinLabel, expr);
			this.linkAfter = phi;
			return expr_Translator.branch(expr_Translator.newTempVariable(phi), (com.elrevia.velbero.apt.AptExpression)expr, valueUsed, yesBranch, noBranch);
		}

		/// <summary>
		/// Returns a new array with first's elements followed by second's. Example: two
		/// declared-exception handlers and one error handler give length 3, with slots 0 and 1 from
		/// first and slot 2 from second.
		/// </summary>
		private ITuple[] concat(ITuple[] first, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple[] second)
		{
			ITuple[] tuples = new ITuple[first.Length + second.Length];
			java.lang.System.arraycopy(first, 0, tuples, 0, first.Length);
			java.lang.System.arraycopy(second, 0, tuples, first.Length, second.Length);
			return tuples;
		}

		/// <summary>
		/// The operand array holds the call target first, when there is one, and then the arguments
		/// in order. A CallTuple consumes it. Exception edges follow as a PGotoTuple after the
		/// call. When the method is resolved and declares exceptions, the PGotoTuple lists their
		/// handlers plus the error handlers. When it declares none, it lists only the error
		/// handlers, and only if there are any. When the method is unresolved, it lists every
		/// handler from findAllHandlers, again only if there are any.
		/// </summary>
		private IVal translateMethodCall(AptMethodCallExpression expr, bool valueUsed, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
		{
			APT_Expr_Translator expr_Translator = this;
			AptExpression[] callArgs = expr.getArguments();
			// A null argument array counts as zero arguments, so a target-only call still builds a
			// one-element operand array.
			int num = ((callArgs != null) ? callArgs.Length : 0);
			AptExpression target = expr.getTarget();
			if (target != null)
			{
				num++;
			}
			IVal[] arrayOfIVal = new IVal[num];
			int j = 0;
			if (target != null)
			{
				arrayOfIVal[j++] = this.translate(target, true, null, null);
			}
			// j counts operand slots and i counts arguments; j starts at 1 when the target took
			// slot 0. Example: a target with arguments (x, y) gives num 3, with slot 0 for the
			// target, slot 1 for x (i 0) and slot 2 for y (i 1).
			for (int i = 0; j < num; j++)
			{
				arrayOfIVal[j] = this.translate(callArgs[i], true, null, null);
				i++;
			}
			com.elrevia.velbero.@internal.dataflow.tuples.CallTuple call = new com.elrevia.velbero.@internal.dataflow.tuples.CallTuple(arrayOfIVal, this.linkAfter, expr);
			this.linkAfter = call;
			AptMethod method = expr.getMethod();
			if (method != null)
			{
				com.elrevia.velbero.apt.AptClass[] declaredExceptions = method.getDeclaredExceptions();
				if (declaredExceptions != null && declaredExceptions.Length != 0)
				{
					// One handler lookup per declared exception, kept in the same order as the
					// declarations.
					ITuple[] tuples = new ITuple[declaredExceptions.Length];
					for (int k = 0; k < tuples.Length; k++)
					{
						tuples[k] = this.stmtTranslator.findHandler(declaredExceptions[k]);
					}
					// The error handler labels are appended after the declared-exception handlers
					// through concat.
					com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple[] errorHandlers = expr_Translator.stmtTranslator.exceptions.findErrorHandler();
					this.linkAfter = new com.elrevia.velbero.@internal.dataflow.tuples.PGotoTuple(expr_Translator.concat(tuples, errorHandlers), 
						this.linkAfter, expr);
				}
				else
				{
					com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple[] errorHandlers = expr_Translator.stmtTranslator.exceptions.findErrorHandler();
					if (errorHandlers != null && errorHandlers.Length != 0)
					{
						this.linkAfter = new com.elrevia.velbero.@internal.dataflow.tuples.PGotoTuple(
							errorHandlers, this.linkAfter, expr);
					}
				}
			}
			else
			{
				com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple[] allHandlers = expr_Translator.stmtTranslator.findAllHandlers();
				if (allHandlers != null && allHandlers.Length != 0)
				{
					this.linkAfter = new com.elrevia.velbero.@internal.dataflow.tuples.PGotoTuple(allHandlers, this.linkAfter, expr);
				}
			}
			// The result temporary comes from the CallTuple, not from the PGotoTuple. The
			// PGotoTuple, when present, is still the tail, so any IfTuple from branch follows it.
			return expr_Translator.branch(expr_Translator.newTempVariable(call), (com.elrevia.velbero.apt.AptExpression)expr, valueUsed, yesBranch, noBranch);
		}

		/// <summary>
		/// Translates the arguments in order (there is no target) and builds a CallTuple. Handler
		/// edges are added only when the method is resolved and declares exceptions, and only for
		/// those declared handlers; error handlers and all-handler lookups are not consulted here.
		/// </summary>
		private IVal translateConstructorInvocation(AptConstructorInvocationExpression expr, bool valueUsed, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
		{
			APT_Expr_Translator expr_Translator = this;
			AptExpression[] callArgs = expr.getArguments();
			int num = ((callArgs != null) ? callArgs.Length : 0);
			IVal[] arrayOfIVal = new IVal[num];
			for (int i = 0; i < num; i++)
			{
				arrayOfIVal[i] = this.translate(callArgs[i], true, null, null);
			}
			com.elrevia.velbero.@internal.dataflow.tuples.CallTuple call = new com.elrevia.velbero.@internal.dataflow.tuples.CallTuple(arrayOfIVal, this.linkAfter, expr);
			this.linkAfter = call;
			AptMethod method = expr.getMethod();
			if (method != null)
			{
				com.elrevia.velbero.apt.AptClass[] declaredExceptions = method.getDeclaredExceptions();
				if (declaredExceptions != null && declaredExceptions.Length != 0)
				{
					ITuple[] tuples = new ITuple[declaredExceptions.Length];
					for (int j = 0; j < tuples.Length; j++)
					{
						tuples[j] = expr_Translator.stmtTranslator.findHandler(declaredExceptions[j]);
					}
					this.linkAfter = new com.elrevia.velbero.@internal.dataflow.tuples.PGotoTuple(tuples, this.linkAfter, expr);
				}
			}
			return expr_Translator.branch(expr_Translator.newTempVariable(call), (com.elrevia.velbero.apt.AptExpression)expr, valueUsed, yesBranch, noBranch);
		}

		/// <summary>
		/// Lays out the target and arguments exactly as translateMethodCall does, but builds a
		/// NewTuple whose temporary is the created object. As in translateConstructorInvocation,
		/// only declared-exception handlers produce a PGotoTuple.
		/// </summary>
		private IVal translateObjectCreation(AptObjectCreationExpression expr, bool valueUsed, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
		{
			APT_Expr_Translator expr_Translator = this;
			AptExpression[] callArgs = expr.getArguments();
			int num = ((callArgs != null) ? callArgs.Length : 0);
			AptExpression target = expr.getTarget();
			if (target != null)
			{
				num++;
			}
			IVal[] arrayOfIVal = new IVal[num];
			int j = 0;
			if (target != null)
			{
				arrayOfIVal[j++] = this.translate(target, true, null, null);
			}
			for (int i = 0; j < num; j++)
			{
				arrayOfIVal[j] = this.translate(callArgs[i], true, null, null);
				i++;
			}
			com.elrevia.velbero.@internal.dataflow.tuples.NewTuple creation = new com.elrevia.velbero.@internal.dataflow.tuples.NewTuple(arrayOfIVal, this.linkAfter, expr);
			this.linkAfter = creation;
			AptMethod method = expr.getMethod();
			if (method != null)
			{
				com.elrevia.velbero.apt.AptClass[] declaredExceptions = method.getDeclaredExceptions();
				if (declaredExceptions != null && declaredExceptions.Length != 0)
				{
					ITuple[] tuples = new ITuple[declaredExceptions.Length];
					for (int k = 0; k < tuples.Length; k++)
					{
						tuples[k] = expr_Translator.stmtTranslator.findHandler(declaredExceptions[k]);
					}
					this.linkAfter = new com.elrevia.velbero.@internal.dataflow.tuples.PGotoTuple(tuples, this.linkAfter, expr);
				}
			}
			return expr_Translator.branch(expr_Translator.newTempVariable(creation), (com.elrevia.velbero.apt.AptExpression)expr, valueUsed, yesBranch, noBranch);
		}

		/// <summary>
		/// Translates the dimension expressions in order; a null dimension array gives an empty
		/// operand list. The NewArrayTuple's temporary holds the array. linkAfter is moved to the
		/// allocation before initializeArray runs, so the element stores are chained after the
		/// array is created.
		/// </summary>
		private IVal translateArrayCreation(AptArrayCreationExpression expr, bool valueUsed, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
		{
			APT_Expr_Translator expr_Translator = this;
			AptExpression[] dimension = expr.getDimensions();
			int num = ((dimension != null) ? dimension.Length : 0);
			IVal[] operands = new IVal[num];
			for (int j = 0; j < num; j++)
			{
				operands[j] = this.translate(dimension[j], true, null, null);
			}
			com.elrevia.velbero.@internal.dataflow.tuples.NewArrayTuple newArray;
			newArray = new com.elrevia.velbero.@internal.dataflow.tuples.NewArrayTuple(operands, this.linkAfter, expr);
			IVar arrayVar = expr_Translator.newTempVariable(newArray);
			com.elrevia.velbero.apt.AptArrayInitializerExpression initializer;
			initializer = expr.getInitializer();
			this.linkAfter = newArray;
			if (initializer != null)
			{
				expr_Translator.initializeArray(initializer, arrayVar);
			}
			return expr_Translator.branch(arrayVar, (com.elrevia.velbero.apt.AptExpression)expr, valueUsed, yesBranch, noBranch);
		}

		/// <summary>
		/// Resolves the declared variable through findUserVariable, registering it with
		/// addMemberVariable when the table has no entry yet. An unresolved node (null variable)
		/// yields a pseudo variable of the expression's type and emits nothing.
		/// </summary>
		private IVal translateVariableAccess(AptVariableAccessExpression expr, bool valueUsed, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
		{
			APT_Expr_Translator expr_Translator = this;
			AptVariable variable = expr.getVariable();
			IVal value;
			if (variable != null)
			{
				value = expr_Translator.valueTable.findUserVariable(variable);
				if (value == null)
				{
					value = expr_Translator.valueTable.addMemberVariable(variable);
				}
				bool constantFolded = false;
				// Constant folding: for a const object field whose initial value is a constant
				// expression, the initializer is translated in place and its value is returned. No
				// read of the field is recorded in that case.
				if (((AptDeclaration)variable).isConst() && variable.isObjectField())
				{
					AptExpression initValue = variable.getInitValue();
					AptExpression expression = initValue;
					if (initValue != null && expression.isConstant())
					{
						value = this.translate(expression, true, null, null);
						constantFolded = true;
					}
				}
				if (!constantFolded)
				{
					// Records the read of the variable in the chain and marks the node with bits
					// 16. The value is a table variable here, so the cast to IVar holds.
					this.linkAfter = new com.elrevia.velbero.@internal.dataflow.tuples.VariableAccessTuple((IVar)value, this.linkAfter, expr);
					((com.elrevia.velbero.@internal.apt.AptObjectImpl)expr).setBits(16);
				}
			}
			else
			{
				value = expr_Translator.valueTable.pseudo(((AptExpression)expr).getType());
			}
			return expr_Translator.branch(value, (com.elrevia.velbero.apt.AptExpression)expr, valueUsed, yesBranch, noBranch);
		}

		private IVal translateLengthAccess(AptAccessExpression expr, bool valueUsed, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
		{
			APT_Expr_Translator expr_Translator = this;
			AptExpression reference = expr.getReference();
			IVal array = this.translate(reference, true, null, null);
			com.elrevia.velbero.@internal.dataflow.tuples.LengthTuple length = new com.elrevia.velbero.@internal.dataflow.tuples.LengthTuple(array, this.linkAfter, expr);
			this.linkAfter = length;
			return expr_Translator.newTempVariable(length);
		}

		/// <summary>
		/// Handles a qualified variable access. A const object field with a constant initializer is
		/// folded as in translateVariableAccess. Without a qualifying reference, the member is read
		/// like a plain variable through a VariableAccessTuple. With a reference, the reference is
		/// translated and a MemberAccessTuple pairs it with a pseudo variable for the member, and
		/// its temporary is the result.
		/// </summary>
		private IVal translateMemberAccess(AptVariableAccessExpression expr, bool valueUsed, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
		{
			APT_Expr_Translator expr_Translator = this;
			AptAccessExpression accessExpression = (AptAccessExpression)expr;
			AptExpression reference = accessExpression.getReference();
			AptVariable variable = expr.getVariable();
			IVal value;
			if (variable != null)
			{
				if (((AptDeclaration)variable).isConst() && variable.isObjectField())
				{
					AptExpression initValue = variable.getInitValue();
					AptExpression expression = initValue;
					if (initValue != null && expression.isConstant())
					{
						return expr_Translator.branch(this.translate(expression, true, null, null), (com.elrevia.velbero.apt.AptExpression)expr, valueUsed, yesBranch, noBranch);
					}
					// A const object field whose initializer is not constant is treated as an
					// unqualified variable. Clearing reference means the qualifying expression is
					// not translated at all.
					reference = null;
				}
				if (reference == null)
				{
					value = expr_Translator.valueTable.findUserVariable(variable);
					if (value == null)
					{
						value = expr_Translator.valueTable.addMemberVariable(variable);
					}
				}
				else
				{
					// With a qualifying reference, the member gets a pseudo variable of the
					// expression's type rather than a table variable.
					value = expr_Translator.valueTable.pseudo(((AptExpression)expr).getType());
				}
			}
			else
			{
				value = expr_Translator.valueTable.pseudo(((AptExpression)expr).getType());
			}
			if (reference != null)
			{
				// The reference is translated only here, after the member value is chosen, so its
				// tuples precede the MemberAccessTuple.
				IVal referenceValue = this.translate(reference, true, null, null);
				com.elrevia.velbero.@internal.dataflow.tuples.MemberAccessTuple memberAccess = new com.elrevia.velbero.@internal.dataflow.tuples.MemberAccessTuple(referenceValue, value, this.linkAfter, expr);
				this.linkAfter = memberAccess;
				value = expr_Translator.branch(expr_Translator.newTempVariable(memberAccess), (com.elrevia.velbero.apt.AptExpression)expr, valueUsed, yesBranch, noBranch);
			}
			else
			{
				this.linkAfter = new com.elrevia.velbero.@internal.dataflow.tuples.VariableAccessTuple((IVar)value, this.linkAfter, expr);
				((com.elrevia.velbero.@internal.apt.AptObjectImpl)expr).setBits(16);
				value = expr_Translator.branch(value, (com.elrevia.velbero.apt.AptExpression)expr, valueUsed, yesBranch, noBranch);
			}
			return value;
		}

		/// <summary>
		/// Handles an initializer that is not assigned to an array. Each element is translated in
		/// order and marked with bits 16. When an element's result is a temporary, its defining
		/// tuple is marked used through setAsUsed, since nothing in this method reads that
		/// temporary. No array or stores are created, and the result is a pseudo variable of the
		/// initializer's type.
		/// </summary>
		private IVal translateArrayInitializer(AptArrayInitializerExpression expr)
		{
			AptExpression[] initializers = expr.getInitializers();
			((com.elrevia.velbero.@internal.apt.AptObjectImpl)expr).setBits(16);
			for (int i = 0; i < initializers.Length; i++)
			{
				IVal init = this.translate(initializers[i], true, null, null);
				if (init is TempVariable)
				{
					TempVariable tempVariable = (TempVariable)init;
					com.elrevia.velbero.@internal.dataflow.tuples.Tuple tuple = (com.elrevia.velbero.@internal.dataflow.tuples.Tuple)tempVariable.sourceTuple();
					tuple.setAsUsed();
				}
				((com.elrevia.velbero.@internal.apt.AptObjectImpl)initializers[i]).setBits(16);
			}
			return this.valueTable.pseudo(((AptExpression)expr).getType());
		}

		/// <summary>
		/// Stores each element into the given array. For element i it translates the value, builds
		/// an IndexingTuple on the array with constant index i and a temporary for that slot, then
		/// an AssignmentTuple from the value into the slot linked after the IndexingTuple. Example:
		/// {a, b} produces an index 0 slot assigned a, then an index 1 slot assigned b, in that
		/// order.
		/// </summary>
		private void initializeArray(AptArrayInitializerExpression expr, IVal array)
		{
			APT_Expr_Translator expr_Translator = this;
			AptExpression[] initializers = expr.getInitializers();
			((com.elrevia.velbero.@internal.apt.AptObjectImpl)expr).setBits(16);
			for (int i = 0; i < initializers.Length; i++)
			{
				IVal val = this.translate(initializers[i], true, null, null);
				com.elrevia.velbero.@internal.dataflow.tuples.IndexingTuple element = new com.elrevia.velbero.@internal.dataflow.tuples.IndexingTuple(array, new com.elrevia.velbero.@internal.dataflow.values.I4Constant(i), this.linkAfter, initializers[i]);
				IVar elementVar = expr_Translator.newTempVariable(element);
				com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple assignment = new com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple(elementVar, 
					val, element, initializers[i]);
				// The assignment becomes the tail, so the next element's value and index tuples
				// are chained after this store.
				this.linkAfter = assignment;
			}
		}

		/// <summary>
		/// Creates a temporary whose type is the tuple's backEndType and makes it the tuple's
		/// result variable. This links both ways: the tuple writes the temporary, and the temporary
		/// can be traced back to its tuple, as translateArrayInitializer does through sourceTuple.
		/// </summary>
		private ITempVariable newTempVariable(com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple tuple)
		{
			ITempVariable tempVariable = this.valueTable.addTempVariable(tuple.backEndType(), tuple);
			tuple.setResultVar((IVar)tempVariable);
			return tempVariable;
		}

		/// <summary>
		/// Returns the tail after the most recent translation. Callers use it as the predecessor
		/// for whatever they emit next.
		/// </summary>
		[JavaFlags(16)]
		public ITuple getLinkAfter()
		{
			return this.linkAfter;
		}

		/// <summary>
		/// linkAfter is the tuple after which the first translated tuple will be linked.
		/// </summary>
		[JavaFlags(0)]
		public APT_Expr_Translator(APT_Stmt_Translator stmtTrans, ValueTable vt, ITuple linkAfter)
		{
			this.valueTable = vt;
			this.stmtTranslator = stmtTrans;
			this.linkAfter = linkAfter;
		}

		/// <summary>
		/// base.MemberwiseClone makes a shallow copy, so the copy shares the value table, the
		/// statement translator and the current tail with this instance. The value returned by
		/// ObjectImpl.clone is not used.
		/// </summary>
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(4227076)]
		public virtual object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		/// <summary>
		/// Delegates string formatting to ObjectImpl.jloToString.
		/// </summary>
		[JavaFlags(4227073)]
		public override string ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}
}
