using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.core;
using com.elrevia.velbero.util;
namespace com.elrevia.velbero.audit.plugin
{
	public class ITCOC : AuditRule
	{
		private bool errorsOnly;
		
		public ITCOC()
			: base(2)
		{
		}
		
		public override bool requiresDataFlowAnalysis()
		{
			return true;
		}
		
		public override void  setParameters(IParameterRegistry registry)
		{
			// Defaults to false; when true the subtype test also searches the derived-class tree,
			// so fewer casts are reported.
			errorsOnly = registry.getBooleanValue("ErrorsOnly", false);
		}
		
		// Returns true if atype is _really_ a subtype of btype
		bool isDerivedFrom(AptType atype, AptType btype)
		{
			if (btype.isDerivedFrom(atype))
				return true;
			// Array types are excluded because getReferencedClass is only used for plain class
			// types here.
			if (errorsOnly && !atype.isArray() && !btype.isArray())
				return isDerivedFrom(atype.getReferencedClass(), btype.getReferencedClass());
			else
				return false;
		}
		
		// Returns true if atype is _really_ a subtype of btype
		bool isDerivedFrom(AptClass atype, AptClass btype)
		{
			// Walks every derived class of btype recursively, so a cast is accepted when any known
			// subclass of the target derives from the runtime type.
			if (btype.isDerivedFrom(atype))
				return true;
			AptClass[] derivedParts = btype.getDerived();
			for (int i = 0; i < derivedParts.Length; i++)
				if (isDerivedFrom(atype, derivedParts[i]))
					return true;
			
			return false;
		}
		
		public override void  visitCastExpression(AptCastExpression expr)
		{
			AptExpression castedExpr = expr.getOperand();
			AptType runtimeType = castedExpr.getRuntimeType();
			AptType targetType = expr.getType();

			// If this is a language implicit cast, there's nothing we can do
			if (expr.isImplicitCast())
			    return;

			// Do not report a message if a non-exact type is assignable to the target type
			if (isCastable(runtimeType, targetType) && !castedExpr.getType().isAssignableTo(targetType))
			{
				if (!isDerivedFrom(runtimeType, targetType))
				{
					// Class cast exception expected
					message(expr, "AuditITCOC.2", new Object[]{runtimeType, targetType});
				}
				else if (castedExpr is AptMethodCallExpression)
				{
					AptMethodCallExpression mce = (AptMethodCallExpression) castedExpr;
					AptMethod meth = mce.getMethod();
					// For a one-argument clone call the runtime type of the argument is used
					// instead, since the call's own runtime type is not informative.
					if (meth != null && "clone".Equals(meth.getName()))
					{
						AptExpression[] emptyArgs = mce.getArguments();
						if (emptyArgs.Length == 1)
						{
							runtimeType = emptyArgs[0].getRuntimeType();
							// When hitting an unknown type, runtime type is marked as undefined
							if (runtimeType.getKind() != 108 && !isDerivedFrom(runtimeType, targetType) && !runtimeType.isAssignableTo(targetType))
							{
								// Class cast exception expected
								message(expr, "AuditITCOC.2", new Object[]{runtimeType, targetType});
							}
						}
					}
				}
			}
		}
		
		public override void  visitInstanceofExpression(AptInstanceofExpression expr)
		{
			AptType runtimeType = expr.getExpression().getRuntimeType();
			AptType checkedType = expr.getCheckedType();
			
			if (isCastable(runtimeType, checkedType))
			{
				// An instanceof whose result is already certain gets message 1; when the kind is
				// 50 this also needs the static type to derive from the checked type.
				if (runtimeType.isAssignableTo(checkedType))
				{
					if (expr.getKind() != 50 || expr.getExpression().getType().isDerivedFrom(checkedType))
					{
						// Expected result is Right and no exception was found
						message(expr, "AuditITCOC.1", new Object[]{runtimeType, checkedType});
						return ;
					}
				}
				// Reached either when the test is not certain or kind 50 is not statically
				// derived; an unrelated runtime type means the check can never succeed.
				if (!isDerivedFrom(runtimeType, checkedType))
				{
					message(expr, "AuditITCOC.2", new Object[]{runtimeType, checkedType});
				}
			}
		}
		
		// Returns true if it's possible for exprType to be castable or instanceof to chkType
		static bool isCastable(AptType exprType, AptType chkType)
		{
			// If it's an exact type, no checking is necessary; the compiler will handle it.
			return (chkType == null || exprType == null || chkType.isString() || (chkType.getKind() != 123 && chkType.getKind() != 125) || exprType.getKind() == 108)?false:true;
		}
	}
}
