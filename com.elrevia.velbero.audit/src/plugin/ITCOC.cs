/*
 * Reports casts and instanceof checks whose outcome is already fixed. An instanceof that is always
 * true gets AuditITCOC.1, and a cast or instanceof that can never succeed gets AuditITCOC.2. The
 * operand's runtime type is compared with the target type. isOkTypes filters out null targets,
 * string targets and target kinds other than 500, 502 and 507. The two isConvertableTo overloads
 * then decide whether any subtype can link the two types. Setting ErrorsOnly widens what counts as
 * convertible, so fewer casts get reported.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;

namespace com.elrevia.velbero.audit.plugin
{
	public class ITCOC : AuditRuleImpl
	{
		private const int CppLanguage = 16;

		/// <summary>
		/// When true, isConvertableTo also tries unwrapped pointer element types and referenced
		/// classes before giving up.
		/// </summary>
		private bool errorsOnly;

		public ITCOC() : base(4098)
		{
		}

		public override void setParameters(IParameterRegistry registry)
		{
			this.errorsOnly = registry.getBooleanValue("ErrorsOnly", false);
		}

		/// <summary>
		/// Return true, if type expr can be converted to target.
		/// </summary>
		private bool isConvertableTo(AptType exprType, AptType targetType)
		{
			if (targetType.isDerivedFrom(exprType) || exprType.isDerivedFrom(targetType))
			{
				return true;
			}
			// This runs only with ErrorsOnly set and neither type an array. A C++ pointer whose
			// element type differs from itself is unwrapped when the target is not a pointer.
			// Otherwise the comparison moves to the referenced classes.
			if (this.errorsOnly && !exprType.isArray() && !targetType.isArray())
			{
				if (exprType.isPointer() && exprType.getLanguage() == CppLanguage && (!targetType.isPointer()) && exprType != exprType.getElementType())
				{
					return this.isConvertableTo(exprType.getElementType(), targetType);
				}
				return this.isConvertableTo(exprType.getReferencedClass(), targetType.getReferencedClass());
			}
			return false;
		}

		/// <summary>
		/// Return true, if class expr can be converted to target.
		/// </summary>
		private bool isConvertableTo(AptClass exprClass, AptClass targetClass)
		{
			// A missing referenced class counts as not convertible.
			if (exprClass == null || targetClass == null)
			{
				return false;
			}
			if (targetClass.isDerivedFrom(exprClass))
			{
				return true;
			}
			// A true result also comes when some descendant of the target derives from exprClass,
			// for example a class that extends exprClass and also implements a target interface.
			AptClass[] targetDescendants = targetClass.getDescendants();
			for (int i = 0; i < targetDescendants.Length; i++)
			{
				if (this.isConvertableTo(exprClass, targetDescendants[i]))
				{
					return true;
				}
			}
			return false;
		}

		public override void visitCastExpression(AptCastExpression expr)
		{
			AptExpression operand = expr.getOperand();
			if (operand == null)
			{
				return;
			}
			AptType exprType = operand.getRuntimeType();
			AptType resultType = expr.getType();
			// This skips implicit casts, filtered types and casts whose static operand type is
			// already assignable to the result.
			if (!expr.isImplicitCast() && isOkTypes(exprType, resultType) && (!operand.getType().isAssignableTo(resultType)))
			{
				if (!this.isConvertableTo(exprType, resultType))
				{
					this.message(expr, "AuditITCOC.2", new object[] { exprType, resultType });
				}
				else if (operand is AptMethodCallExpression)
				{
					// For a cast of a one-argument clone call, the runtime type of the argument is
					// checked again.
					AptMethodCallExpression call = (AptMethodCallExpression) operand;
					AptMethod method = call.getMethod();
					if (method != null && "clone".Equals(method.getName()))
					{
						AptExpression[] args = call.getArguments();
						if (args.Length == 1)
						{
							exprType = args[0].getRuntimeType();
							if (exprType.getKind() != AptObject.BAD_TYPE && !this.isConvertableTo(exprType, resultType) && !exprType.isAssignableTo(resultType))
							{
								this.message(expr, "AuditITCOC.2", new object[] { exprType, resultType });
							}
						}
					}
				}
			}
		}

		public override void visitInstanceofExpression(AptInstanceofExpression expr)
		{
			AptType exprType = expr.getExpression().getRuntimeType();
			AptType resultType = expr.getCheckedType();
			if (isOkTypes(exprType, resultType))
			{
				if (exprType.isAssignableTo(resultType))
				{
					// An assignable runtime type is reported as always true unless the kind is 124
					// and the static type does not derive from the checked type. In that case the
					// check falls through to the never-true test.
					if (expr.getKind() != AptObject.AS_EXPRESSION || expr.getExpression().getType().isDerivedFrom(resultType))
					{
						this.message(expr, "AuditITCOC.1", new object[] { exprType, resultType });
						return;
					}
				}
				// Reached when the always-true case did not fire.
				if (!this.isConvertableTo(exprType, resultType))
				{
					this.message(expr, "AuditITCOC.2", new object[] { exprType, resultType });
				}
			}
		}

		private static bool applicableType(AptType type)
		{
			if (type.getKind() != AptObject.CLASS_TYPE && type.getKind() != AptObject.INTERFACE_TYPE && type.getKind() != AptObject.POINTER_TYPE)
			{
				return false;
			}
			return true;
		}

		private static bool isOkTypes(AptType exprType, AptType targetType)
		{
			if (targetType == null || exprType == null || targetType.isString() || !applicableType(targetType) || exprType.getKind() == AptObject.BAD_TYPE)
			{
				return false;
			}
			return true;
		}
	}
}
