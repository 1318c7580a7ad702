using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.@internal.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin
{

	public class MNUI : com.elrevia.velbero.audit.impl.AuditRuleImpl
	{
		public MNUI()
			: base(6)
		{
		}

		private class InstanceAccess : AptAuditData
		{
			public InstanceAccess()
			{
			}

			public new virtual System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}

			public override System.String ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
		}

		public override void  visitAccessExpression(AptAccessExpression expr)
		{
			AptDeclaration decl = expr.getReferencedDeclaration();
			// Instance member reached without an explicit object, so it relies on this.
			if ((System.Object) decl != null && !decl.isStatic() && !decl.isConst() && expr.getReference() == null && ((System.Object) ((AptObject) decl).getParent() is AptClass))
			{
				// Variable belongs to a class, and accessed with no explicit object
				AptMethod md = ((AptObject) expr).getDeclaringMethod();
				if ((System.Object) md != null && md.getAuditData(java.lang.Class.FromType(typeof(InstanceAccess))) == null)
					md.setAuditData(new InstanceAccess());
			}
		}
		// visitAccessExpression
		public override void  visitSelfExpression(AptSelfExpression expr)
		{
			AptMethod md = ((AptObject) expr).getDeclaringMethod();
			if ((System.Object) md != null && md.getAuditData(java.lang.Class.FromType(typeof(InstanceAccess))) == null)
				md.setAuditData(new InstanceAccess());
		}
		
		public override void  visitMethodCallExpression(AptMethodCallExpression expr)
		{
			AptDeclaration decl = expr.getReferencedDeclaration();
			// Calls of kind 106 do not count as using this.
			if ((System.Object) decl != null && !decl.isStatic() && expr.getTarget() == null && ((AptObject) decl).getKind() != 106)
			{
				// A call to a method with no explicit object
				AptMethod md = ((AptObject) expr).getDeclaringMethod();
				if ((System.Object) md != null && md.getAuditData(java.lang.Class.FromType(typeof(InstanceAccess))) == null)
					md.setAuditData(new InstanceAccess());
			}
		}
		// visitMethodCallExpression
		public override void  visitObjectCreationExpression(AptObjectCreationExpression expr)
		{
			AptClass cl = expr.getClassBody();
			// An anonymous class body can capture the enclosing instance.
			if ((System.Object) cl != null && !cl.isStatic())
			{
				// Creation of an anonymous inner class - possibly not qualified
				AptMethod md = ((AptObject) expr).getDeclaringMethod();
				if ((System.Object) md != null && md.getAuditData(java.lang.Class.FromType(typeof(InstanceAccess))) == null)
					md.setAuditData(new InstanceAccess());
			}
		}
		
		public override void  analyzeMethod(AptMethod method)
		{
			// A method that never sets InstanceAccess uses no instance state and may become static; overrides,
			// accessors and default constructors must stay instance methods. A property, indexer or
			// event accessor cannot be static on its own; bodiless methods (kind 309) are left out too.
			if (method.isStatic() || method.isDelegate() || (((AptObject) method).getKind() == AptObject.METHOD_DECLARATION && method.getBody() == null) || ((AptObject) method).getParent() is AptProperty || ((AptObject) method).getParent() is AptEvent || Util.isPolymorpic(method) || Util.isDefaultConstructor(method) || Util.isReadWriteMethod(method))
				return ;
			if (method.getAuditData(java.lang.Class.FromType(typeof(InstanceAccess))) == null)
			{
				IAuditMessage msg = message(method, "AuditMNUI.1", new System.Object[]{method});
				if ((System.Object) msg != null)
				{
					ESAutoFix af = new ESAutoFix(msg, getAutoFixName(msg));
					// The fix prepends "static " to the declaration.
					af.insert(((AptObject) method).getPosition(), "static ");
				}
			}
		}
	}
}
