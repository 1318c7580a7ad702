/*
 * A unary operator node that holds a single operand expression. Its kind identifies the operator,
 * a checked flag is stored in the inherited mask, and visiting descends into the operand.
 */
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt {

    public class AptUnaryExpressionImpl : AptExpressionImpl, AptUnaryExpression {

        public AptExpression operand;

        public virtual AptExpression getOperand() {
            return operand;
        }

        public override void visit(AptVisitor visitor) {
            visitor.visitUnaryExpression(this);
        }

        public override void visitChildren(AptVisitor visitor) {
            visitor.visitExpression(operand);
        }

        /// <summary>
        /// Only the four increment and decrement forms count as having a side effect; the operand's
        /// own side effects are not consulted.
        /// </summary>
        public override bool hasSideEffect() {
            return kind == Expression.PRE_INCREMENT || kind == Expression.PRE_DECREMENT
              || kind == Expression.POST_INCREMENT || kind == Expression.POST_DECREMENT;
        }

        public AptUnaryExpressionImpl(AptSourceAccessor sourceAccessor,
          int kind, object ast, AptType type, AptExpression operand, bool @checked)
          : base(sourceAccessor, kind, ast, type) {
            this.operand = operand;

            if (@checked) {
                mask |= CHECKED;
            }
        }

        /// <summary>
        /// Equality uses only the operator kind and the operand, so the expression type and the
        /// checked flag do not affect it. GetHashCode mixes the same two parts.
        /// </summary>
        public override bool Equals(object o) {
            if (o is AptUnaryExpression) {
                AptUnaryExpression tmp = (AptUnaryExpression) o;
                return kind == tmp.getKind() && operand.Equals(tmp.getOperand());
            }
            return false;
        }

        public override int GetHashCode() {
            return kind ^ operand.GetHashCode();
        }

    }
}
