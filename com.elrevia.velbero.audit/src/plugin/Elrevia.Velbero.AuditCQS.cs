using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.core.project;
using com.elrevia.velbero.util;
using com.ms.vjsharp.io;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.util;
using com.ms.vjsharp.util.zip;

namespace com.elrevia.velbero.audit.plugin
{
///<remarks>
/// <p>The CQS rule reports on methods which both modify and return the
/// fields of their own object.</p>
///</remarks>
public class CQS
 //extends 
	: AuditRule
{
	AptClass throwable;

	private class VariableEffects : AptAuditData
	{
		public java.util.HashSet defs;
		public java.util.HashSet uses;

		///<exclude/>
		public VariableEffects()
		{
			defs = new java.util.HashSet();
			uses = new java.util.HashSet();
		}

		///<exclude/>
		public override Object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		///<exclude/>
		public override String ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}

	///<exclude/>
	public override void visitVariableAccessExpression(AptVariableAccessExpression expr)
	{
		if (expr.isSelfVariable())
		{
			AptVariable v = expr.getReferencedVariable();
			if (v != null)
			{
				AptMethod m = ((AptObject) expr).getDeclaringMethod();
				if (m == null)
					return;
				// Per-method record of fields of this object that were read and written, created
				// on first access.
				CQS.VariableEffects ve = (CQS.VariableEffects) m.getAuditData(java.lang.Class.FromType(typeof(CQS.VariableEffects)));
				if (ve == null)
				{
					ve = new CQS.VariableEffects();
					m.setAuditData(ve);
				}
				// Writes are added to uses and returned reads to defs, so the naming is the reverse
				// of the usual meaning.
				if (expr.isLValue())
				{
					// A write after a return of the same field is reported, and so is a return of a
					// field that was written.
					if (ve.defs.contains(v))
						message(expr, "AuditCQS.1", null);
					ve.uses.add(v);
				}
				else
				{
					AptObject parent = ((AptObject) expr).getParent();
					// Only a read whose direct parent is a return statement is checked.
					if ((parent is AptReturnStatement) && ve.uses.contains(v))
					{
						message(expr, "AuditCQS.1", null);
					}
					if (parent is AptReturnStatement)
						ve.defs.add(v);
				}
			}
		}
	}

	///<exclude/>
	public CQS()
		: base(2)
	{
	}
}

}
