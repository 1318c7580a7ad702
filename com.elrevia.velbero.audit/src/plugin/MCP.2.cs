using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.@internal.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin
{

	public class MCP : AuditRule
	{
		public MCP()
			: base(6)
		{
		}

		private class ExternalAccess : AptAuditData
		{
			public ExternalAccess()
			{
			}

			public override System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}

			public override System.String ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
		}

		private class AnyAccess : AptAuditData
		{
			public AnyAccess()
			{
			}

			public override System.Object MemberwiseClone()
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
			if ((System.Object) decl != null)
			{
				// Marker AnyAccess records that the declaration is referenced at all.
				if (decl.getAuditData(java.lang.Class.FromType(typeof(AnyAccess))) == null)
					decl.setAuditData(new AnyAccess());
				// Marker ExternalAccess records a reference from a class other than the declaring one, which
				// means the member must stay visible.
				if (decl.getAuditData(java.lang.Class.FromType(typeof(ExternalAccess))) == null && (System.Object) ((AptObject) decl).getDeclaringClass() != (System.Object) expr.getDeclaringClass())
				{
					decl.setAuditData(new ExternalAccess());
				}
			}
		}

		public override void  analyzeVariable(AptVariable var)
		{
			// A non-private field used only inside its own class (AnyAccess set, ExternalAccess absent) is reported as
			// able to become private.
			if (var.isObjectField() && !var.isPrivate() && Util.hasFullInfo(var) && ((System.Object) var.getAuditData(java.lang.Class.FromType(typeof(ExternalAccess))) == null && (System.Object) var.getAuditData(java.lang.Class.FromType(typeof(AnyAccess))) != null))
			{
				fix(var, message(var, "AuditMCP.2", new System.Object[]{var}));
			}
		}
		
		public override void  analyzeMethod(AptMethod method)
		{
			// Same test for methods, except overriding or polymorphic methods and the main method,
			// whose visibility is fixed elsewhere.
			if (!method.isPrivate() && Util.hasFullInfo(method) && !Util.isPolymorpic(method) && !Util.isMainMethod(method) && ((System.Object) method.getAuditData(java.lang.Class.FromType(typeof(ExternalAccess))) == null && (System.Object) method.getAuditData(java.lang.Class.FromType(typeof(AnyAccess))) != null))
			{
				fix(method, message(method, "AuditMCP.1", new System.Object[]{method}));
			}
		}
		
		/// <summary>
		/// Offers an autofix that prepends "private " at the declaration and removes its public,
		/// protected and internal modifiers; with no message nothing is changed.
		/// </summary>
		private void  fix(AptDeclaration decl, IAuditMessage msg)
		{
			if ((System.Object) msg != null)
			{
				ESAutoFix af = new ESAutoFix(msg, getAutoFixName(msg));
				AptModifier[] mods = decl.getModifiersList();
				af.insert(((AptObject) decl).getPosition(), "private ");
				for (int i = 0; i < mods.Length; i++)
				{
					if ((mods[i].getModifier() & 13) != 0)
					{
						af.removeWithSpace(mods[i].getPosition());
					}
				}
			}
		}
	}
}
