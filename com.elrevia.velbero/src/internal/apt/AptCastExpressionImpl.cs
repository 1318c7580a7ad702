/*
 * Represents a cast as a unary expression over one operand, either written explicitly or created
 * implicitly with kind 145 by the three-argument constructor. For implicit casts, the runtime and
 * declared types are mostly taken from the operand rather than the cast's target type. Equality
 * and hashing combine kind, operand and target type.
 */
using System;

using AptCastExpression = com.elrevia.velbero.apt.AptCastExpression;
using AptExpression = com.elrevia.velbero.apt.AptExpression;
using AptType = com.elrevia.velbero.apt.AptType;
using AptVariable = com.elrevia.velbero.apt.AptVariable;
using AptVisitor = com.elrevia.velbero.apt.AptVisitor;
using AptIntegralDomain = com.elrevia.velbero.dataflow.values.AptIntegralDomain;


namespace com.elrevia.velbero.@internal.apt
{
	public class AptCastExpressionImpl : AptUnaryExpressionImpl, AptCastExpression
	{
		public virtual bool isImplicitCast()
		{
			return kind == com.elrevia.velbero.apt.AptObject.IMPLICIT_CAST_EXPRESSION;
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitCastExpression(this);
		}

		public override AptType getRuntimeType()
		{
			if (kind == com.elrevia.velbero.apt.AptObject.IMPLICIT_CAST_EXPRESSION)
			{
                // In language 32, an implicit cast whose operand has a constant integral domain
                // with high value 0 keeps the cast's own runtime type. Every other implicit cast
                // reports the operand's runtime type.
                if (getLanguage() == 32 && operand.getDomain() is AptIntegralDomain)
                {
                    AptIntegralDomain t = (AptIntegralDomain)operand.getDomain();
                    if (t.getHighValue() == 0 && t.isConstant())
                    {
                        return base.getRuntimeType();
                    }
                }
                return operand.getRuntimeType();
			}
			else
			{
				return base.getRuntimeType();
			}
		}

		public override com.elrevia.velbero.apt.AptType getDeclaredType()
		{
            // Implicit casts report the operand's type, and explicit casts report the cast's
            // target type.
            return (isImplicitCast() ? operand.getType() : getType());
		}

		public override bool Equals(System.Object o)
		{
			if (o is AptCastExpressionImpl)
			{
				AptCastExpressionImpl other = (AptCastExpressionImpl) o;
				return kind == other.kind &&
                    operand.Equals(other.operand) &&
                    type.Equals(other.type);
			}
			return false;
		}

		public override int GetHashCode()
		{
			return kind ^ ((operand is System.String)?operand.GetHashCode():(operand != null) ? operand.GetHashCode() : 0) ^ ((type is System.String)?type.GetHashCode():(type != null) ? type.GetHashCode() : 0);
		}

		public AptCastExpressionImpl(AptSourceAccessor sourceAccessor, int kind, System.Object ast, AptType type, AptExpression expr):base(sourceAccessor, kind, ast, type, expr, false)
		{
		}

        public AptCastExpressionImpl(AptSourceAccessor sourceAccessor, AptType type, AptExpression expr)
            : this(sourceAccessor, 145, expr.getUnderlyingObject(), type, expr)
        {
            // Copies the cached information from the wrapped expression, whose underlying object
            // the new cast node also shares.
            copyInfo((AptObjectWithCachedComment)(object)expr);
        }

		public override AptVariable getReferencedVariable()
		{
			// A cast to a type for which isBuitlinType is true references no variable. Otherwise
			// the operand's referenced variable is passed through.
			return (getType().isBuitlinType())?null:getOperand().getReferencedVariable();
		}

		public override AptExpression getExpressionBeforeCast()
		{
			return getOperand();
		}

		public override bool isConstant()
		{
            AptType underlyingType = getType();
            // For a nullable target, the first template parameter is checked instead. A nullable
            // of a builtin type therefore still counts as constant when the operand is constant.
            if (underlyingType.isNullable())
            {
                underlyingType = (AptType)getType().getTemplateParameters()[0];
            }
			return (underlyingType.isBuitlinType() || underlyingType.getKind() == com.elrevia.velbero.apt.AptObject.ENUM_TYPE) &&
                operand.isConstant();
		}
	}
}
