/*
 * Reports pointer or array formal parameters that a function never writes through or hands on for
 * writing, and attaches an autofix that changes the parameter's modifiers. The three visit methods
 * tag each such parameter as MODIFIED through its audit data when it is written through,
 * reassigned or passed where it could be written. analyzeVariable reads those tags and reports, as
 * AuditPCC.1, any parameter that is still untagged and passes its other filters.
 */
using System;

namespace com.elrevia.velbero.audit.plugin
{
	public partial class PCC : com.elrevia.velbero.audit.impl.AuditRuleImpl
	{
		
		/// <summary>
		/// Serves as the class key when analyzeVariable looks up a parameter's audit data.
		/// </summary>
		private class VariableAccess:com.elrevia.velbero.apt.AptAuditData
		{
			[com.ms.vjsharp.cor.JavaFlags(2)]
			public VariableAccess()
			{
				return ;
			}
			[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			[com.ms.vjsharp.cor.JavaFlags(4227077)]
			public new virtual System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			[com.ms.vjsharp.cor.JavaFlags(4227073)]
			public override System.String ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
		}
		private static readonly VariableAccess MODIFIED = new VariableAccess();
		public PCC()
			: base(6)
		{
			return ;
		}
		/// <summary>
		/// Marks in this order: a parameter dereferenced on the left side, which ends the method;
		/// the parameter assigned directly on the left; or the parameter on the right when the left
		/// type is not a pointer to const, since it then escapes into a writable alias. Example: q
		/// = p with a non-const element type for q marks p.
		/// </summary>
		public override void  visitAssignmentExpression(com.elrevia.velbero.apt.AptAssignmentExpression expr)
		{
PCC this_Renamed = this;
			com.elrevia.velbero.apt.AptExpression left = ((com.elrevia.velbero.apt.AptBinaryExpression) expr).getLeftOperand();
			com.elrevia.velbero.apt.AptVariable var = this_Renamed.getDereferencedParameter(left);
			if (var != null)
			{
				var.setAuditData(MODIFIED);
				return ;
			}
			var = left.getReferencedVariable();
			if (this_Renamed.isIndirectFormalParameter(var))
				var.setAuditData(MODIFIED);
			com.elrevia.velbero.apt.AptExpression expression = ((com.elrevia.velbero.apt.AptBinaryExpression) expr).getRightOperand();
			var = expression.getReferencedVariable();
			if (this_Renamed.isIndirectFormalParameter(var) && !this_Renamed.isConstantPointerType(left.getType()))
				var.setAuditData(MODIFIED);
			return ;
		}
		public override void  visitUnaryExpression(com.elrevia.velbero.apt.AptUnaryExpression expr)
		{
PCC this_Renamed = this;
			
			// Only unary kinds 150 to 153 are examined; every other unary expression returns
			// without marking anything.
			switch (((com.elrevia.velbero.apt.AptObject) expr).getKind())
			{
				
				case com.elrevia.velbero.apt.AptObject.PRE_INC_EXPRESSION:
				case com.elrevia.velbero.apt.AptObject.PRE_DEC_EXPRESSION:
				case com.elrevia.velbero.apt.AptObject.POST_INC_EXPRESSION:
				case com.elrevia.velbero.apt.AptObject.POST_DEC_EXPRESSION: 
					break;
				
				default:
					return;
				
			}
			com.elrevia.velbero.apt.AptVariable var = this_Renamed.getDereferencedParameter(expr.getOperand());
			if (var != null)
				var.setAuditData(MODIFIED);
			return ;
		}
		public override void  visitMethodCallExpression(com.elrevia.velbero.apt.AptMethodCallExpression expr)
		{
PCC this_Renamed = this;
			com.elrevia.velbero.apt.AptMethod method = expr.getMethod();
			com.elrevia.velbero.apt.AptVariable[] parameters = null;
			com.elrevia.velbero.apt.AptExpression target = expr.getTarget();
			// The call target is marked when the method is unresolved, is not const, or is
			// virtual.
			if (target != null)
			{
				com.elrevia.velbero.apt.AptVariable var = target.getReferencedVariable();
				if (this_Renamed.isIndirectFormalParameter(var))
					if (method == null || !method.isConst() || method.isVirtual())
						var.setAuditData(MODIFIED);
			}
			if (method != null)
				parameters = method.getParameters();
			com.elrevia.velbero.apt.AptExpression[] arguments = expr.getArguments();
			// An argument is marked when the method is unresolved, or when its matching formal is
			// not a pointer to const. Arguments beyond a resolved parameter list stay unmarked,
			// for example the third argument passed to a two-parameter method.
			for (int i = 0; i < arguments.Length; i++)
			{
				com.elrevia.velbero.apt.AptVariable var = arguments[i].getReferencedVariable();
				if (this_Renamed.isIndirectFormalParameter(var))
					if (parameters == null || (i < parameters.Length && !this_Renamed.isConstantPointerType(parameters[i].getType())))
						var.setAuditData(MODIFIED);
			}
			return ;
		}
		
		/// <summary>
		/// True only when the type has an element type and that element type is const. A type with
		/// no element type gives false.
		/// </summary>
		private bool isConstantPointerType(com.elrevia.velbero.apt.AptType type)
		{
			return !(type.getElementType() == null || !type.getElementType().isConst());
		}
		
		/// <summary>
		/// True for a non-null formal parameter whose type is a pointer or an array. Null, locals
		/// and fields give false.
		/// </summary>
		private bool isIndirectFormalParameter(com.elrevia.velbero.apt.AptVariable var)
		{
			return !(var == null || !var.isFormalParameter() || (!var.getType().isPointer() && !var.getType().isArray()));
		}
		
		/// <summary>
		/// Takes the reference of a variable access, the base of an array access or the pointer of
		/// an indirect expression. Returns that inner expression's variable only if it is a pointer
		/// or array formal parameter. Any other kind, a null inner expression or a different
		/// variable gives null.
		/// </summary>
		private com.elrevia.velbero.apt.AptVariable getDereferencedParameter(com.elrevia.velbero.apt.AptExpression expr)
		{
PCC this_Renamed = this;
			com.elrevia.velbero.apt.AptExpression inner = null;
			switch (((com.elrevia.velbero.apt.AptObject) expr).getKind())
			{
				
				case com.elrevia.velbero.apt.AptObject.FIELD_ACCESS_EXPRESSION:
					inner = ((com.elrevia.velbero.apt.AptVariableAccessExpression) expr).getReference();
					break;
				
				case com.elrevia.velbero.apt.AptObject.ARRAY_ACCESS_EXPRESSION:
					inner = ((com.elrevia.velbero.apt.AptArrayAccessExpression) expr).getBase();
					break;
				
				case com.elrevia.velbero.apt.AptObject.INDIRECT_EXPRESSION:
					inner = ((com.elrevia.velbero.apt.AptIndirectExpression) expr).getPointer();
					break;
				
				default: 
					return null;
				
			}
			if (inner != null)
			{
				com.elrevia.velbero.apt.AptVariable var = inner.getReferencedVariable();
				if (this_Renamed.isIndirectFormalParameter(var))
					return var;
			}
			return null;
		}
		
		public override void  analyzeVariable(com.elrevia.velbero.apt.AptVariable var)
		{
			PCC this_Renamed = this;
			if (((com.elrevia.velbero.apt.AptObject) var).getDeclaringMethod() == null)
				return ;
			// Reports only when every filter holds. The variable belongs to a method and has no
			// VariableAccess audit data. It has a non-empty name, modifier bit 67108864 is clear,
			// and it is a formal parameter not already pointing to const. Its method is not
			// virtual or native, has a body and is not the main method.
			if (var.getAuditData(java.lang.Class.FromType(typeof(PCC.VariableAccess))) == null && var.getName() != null && var.getName().Length != 0 && (var.getModifiers() & 67108864) == 0 && var.isFormalParameter() && !this_Renamed.isConstantPointerType(var.getType()) && !((com.elrevia.velbero.apt.AptObject) var).getDeclaringMethod().isVirtual() && !((com.elrevia.velbero.apt.AptObject) var).getDeclaringMethod().isNative() && ((com.elrevia.velbero.apt.AptObject) var).getDeclaringMethod().getBody() != null && !Util.isMainMethod(((com.elrevia.velbero.apt.AptObject) var).getDeclaringMethod()))
			{
				com.elrevia.velbero.audit.plugin.PCC this_1 = this_Renamed;
				com.elrevia.velbero.core.audit.IAuditMessage autofix = null;
				autofix = this_1.message(var, "AuditPCC.1", new com.elrevia.velbero.apt.AptObject[]{var});
				if (autofix != null)
					com.elrevia.velbero.core.misc.audit.RefactoringAutofixFactory.changeModifiers(autofix, getAutoFixName(autofix), var, 0, 2048);
			}
			return ;
		}
	}
}
