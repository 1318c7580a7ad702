/*
 * Reports method calls whose target has the qualified name java.lang.System.getenv (key
 * AuditNPC.1) or java.lang.Runtime.exec (key AuditNPC.2). Names are matched by exact string
 * equality against getQualifiedName.
 */
using System;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.core;
using com.elrevia.velbero.dataflow.values;

using com.elrevia.velbero.util;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary>
	/// <p>No Platform Check audit plugin looks for calls of platform dependent methods:
	/// <c>java.lang.System.getenv</c> and <c>java.lang.Runtime.exec</c>.</p>
	/// <h2>When is it OK to ignore</h2>
	/// <p>There are some instances when it is OK to ignore this message.</p>
	/// 
	/// <h2>Parameters</h2>
	/// There are no specific parameters for this rule.
	/// 
	/// <h2><a name="AuditMessage">Audit messages</a></h2>
	/// <table border="0" cols="2" width="95%">
	///   <tr bgcolor="#CCCCFF" class="TableHeadingColor">
	///     <td width="10%"><b>Message key</b></td>
	///     <td width="60%"><b>When reported</b></td>
	///   </tr>
	///   <tr>
	///     <td><strong>AuditNPC.1</strong></td>
	///     <td>The method java.lang.System.getenv is called.</td>
	///   </tr>
	///   <tr>
	///     <td><strong>AuditNPC.2</strong></td>
	///     <td>The method java.lang.Runtime.exec is called.</td>
	///   </tr>
	/// </table>
	/// </summary>
	public class NPC : AuditRuleImpl
	{
		///  
		///      Constructor.
		///      
		public NPC() : base(2)
		{
		}

		public override void visitMethodCallExpression(AptMethodCallExpression expr)
		{
			AptMethod method = expr.getMethod();
			// A call with no AptMethod is skipped without a message.
			if (method != null)
			{
				// The two tests are independent, but because the two names differ, at most one of
				// them can match a given call.
				if (isSystemGetenv(method))
					message(expr, "AuditNPC.1", null);
				if (isIntValue(method))
					message(expr, "AuditNPC.2", null);
			}
		}

		private bool isSystemGetenv(AptMethod method)
		{
			// The string literal is the receiver, so a null qualified name compares unequal
			// instead of throwing.
			return "java.lang.System.getenv".Equals(method.getQualifiedName());
		}

		private bool isIntValue(AptMethod method)
		{
			return "java.lang.Runtime.exec".Equals(method.getQualifiedName());
		}
	}
}
