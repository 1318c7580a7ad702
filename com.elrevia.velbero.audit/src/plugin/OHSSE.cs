/*
 * Collects every variable access in a method, grouped per variable, and reports references to one
 * variable that share the same outermost expression when a side effect makes their order matter.
 * visitVariableAccessExpression attaches a VariableReferences record to each variable through its
 * audit data and links the records into the rule's list. visitMethod pushes a MethodContext whose
 * pop runs checkReferences for each record, then detaches the records and empties the list. The
 * strictness comes from the level parameter and is 1 by default.
 */
using System.Collections;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary>
	/// <p>
	/// Looks for side effects expressions where order of operations is implementation-dependent.
	/// </p>
	/// <p>
	/// The following code will not generate warnings:<br>
	/// <font face="COURIER" size="-1">
	/// 1. void foo(int j) {                              <br>
	/// 2.     int k = j++;		//OK                               <br>
	/// 3.     int q = j;			//No Warning                    <br>
	/// 4. }                                              <br>
	/// </font>
	/// Here no warnings will be generated.
	/// </p>
	/// <p>
	/// The following code will trigger the warning:<br>
	/// <font face="COURIER" size="-1">
	/// 1. void foo() {                                   <br>
	/// 2. 	int x = 5;                                    <br>
	/// 3. 	x = x + x++; // SideEffectOrder audit warning  <br>
	/// 4. }
	/// </font>
	/// The following warning will be generated at line 3:<br>
	/// <font face="COURIER" size="-1">
	/// File: Tst.java Line: 3 Col: 10 Code: AuditOHSSE.1<br>
	/// Side Effect Order<br>
	/// </font>
	/// </p>
	/// <h2>How to fix it</h2>
	/// <p>
	/// If compiler is not allowed to evaluate an expression in a particular order, it is possible that
	/// different javac implementations may pick different order.<br>
	/// If we did not define the order in which the expression should be evaluated, we cannot be sure
	/// that the loop will work on all virtual machines.
	/// To fix this issue, the code could be changed as follows:
	/// <font face="COURIER" size="-1">
	/// 1. void foo() {                                   <br>
	/// 2. 	int x = 5;                                    <br>
	/// 3. 	x = x + (x + 1); // OK<br>
	/// 4.	x = x++;        //Warning<br>
	/// 5. }                                              <br>
	/// </font>
	/// </p>
	/// <h2>When is it OK to ignore</h2>
	/// There is no need to ignore the warning.
	/// It might be a little bit anarchic when variable is being modified multiple times in one statement. 
	/// <h2>Parameters</h2>
	/// There are no parameters for this rule. 
	/// 
	/// <h2><a name="AuditMessage">Audit messages</a></h2>
	/// <table border="0" cols="3" width="95%">
	///   <tr bgcolor="#CCCCFF" class="TableHeadingColor">
	///     <td width="10%"><b>Message key</b></td>
	///     <td width="10%"><b>Message text</b></td>
	///     <td width="60%"><b>When reported</b></td>
	///   </tr>
	///   <tr>
	///     <td><strong>AuditOHSSE.1</strong></td>
	///     <td>Order of statement execution may change result"</td>
	///     <td>Order of statement execution may change result.</td>
	///   </tr>
	/// </table>
	/// </summary>
	public class OHSSE : AuditRuleImpl
	{

		/// <summary>
		/// Head of a singly linked list of VariableReferences with the newest first; pop resets it
		/// to null.
		/// </summary>
		private VariableReferences list;
		private int				  level;


		/// <summary>
		/// Per-variable record stored as audit data on the variable itself, so one lookup finds it;
		/// refs keeps the access expressions in visit order.
		/// </summary>
		public class VariableReferences : AptAuditData 
		{
			public AptVariable	var;
			public VariableReferences next;
			public java.util.ArrayList	refs;

			public VariableReferences()
			{
				refs = new java.util.ArrayList();
			} 
		};
		public class MethodContext : AptVisitorContext
		{
			private OHSSE  owner;

			public MethodContext(OHSSE owner)
			{
				this.owner = owner;
			}

			public virtual void pop() 
			{
				// Each record is checked before its audit data is removed. The removal makes the
				// next access to that variable create a fresh record.
				for (VariableReferences vr = owner.list; vr != null; vr = vr.next) 
				{
					owner.checkReferences(vr.var, vr.refs);
					vr.var.removeAuditData(java.lang.Class.FromType(typeof(VariableReferences)));
				}
				owner.list = null;
			}
		}

		///  
		/// Constructor.
		///      
		public OHSSE() : base(6)
		{
			level = 1;
		}

		public override void visitVariableAccessExpression(AptVariableAccessExpression expr)
		{
			AptVariable var = expr.getReferencedVariable();
			if (var != null)
			{
				// The first access to a variable creates its record, pushes it onto the list head
				// and stores it on the variable; later accesses find the record and only append to
				// it.
				VariableReferences list = (VariableReferences)var.getAuditData(java.lang.Class.FromType(typeof(VariableReferences)));
				if (list == null)
				{
					list = new VariableReferences();
					list.var = var;
					list.next = this.list;
					this.list = list;
					var.setAuditData(list);
				}
				list.refs.add(expr);
			}
		}

		public override void visitMethod(AptMethod method)
		{
			pushContext(new MethodContext(this));
		} 

		private void checkReferences(AptVariable var, java.util.List references)
		{
			// A variable referenced fewer than twice cannot conflict with itself.
			if (references.size() < 2)
				return;
			java.util.Iterator iter = references.iterator();
            // References are scanned in recorded order, and each is compared with prevExpr only if
            // both have the same top expression. A different top expression restarts the
            // comparison from the current reference.
            AptExpression prevExpr = (AptExpression)iter.next();
			AptExpression topExpr  = getTopExpression(prevExpr);
			while (iter.hasNext())
			{
				AptExpression expr		= (AptExpression)iter.next();
				AptExpression topOfExpr	= getTopExpression(expr);

				if (topExpr == topOfExpr) {

					// Level 0 reports only when two lvalue references meet. Level 1 reports after
					// a pre side effect when an lvalue follows, and after a post side effect in
					// every case. Level 2 reports whenever the earlier reference is an lvalue.
					// prevExpr never moves on a reporting path, and other level values report
					// nothing.
					switch (level) {

						case 0 : 
						 	if (expr.isLValue()) 
								if (prevExpr.isLValue())
								 message(prevExpr, "AuditOHSSE.1", null);
								else prevExpr = expr;
							break;

						case 1 :
							if (isPreSideEffectExpression(prevExpr))
							 {
								if (expr.isLValue())
									message(prevExpr, "AuditOHSSE.1", null);
							}
							else if (isPostSideEffectExpression(prevExpr))
								message(prevExpr, "AuditOHSSE.1", null);
							else
								prevExpr = expr;
							break;

						case 2:
							if (prevExpr.isLValue())
								message(prevExpr, "AuditOHSSE.1", null);
							else 
								prevExpr = expr;
							break;
					}
				}
				else {
					prevExpr = expr;
					topExpr  = topOfExpr;
				}
			} 
		}

		/// <summary>
		/// The level parameter replaces the constructor's default of 1 only when it is registered.
		/// </summary>
		public override void setParameters(IParameterRegistry registry)
		{
			IEnumParameter param = (IEnumParameter) getAnalyzer().getParameterRegistry().getParameter("level", 4);
			if (param != null)
				level = param.getOrdinalValue();
		} 

		/// <summary>
		/// An lvalue whose parent has kind 152 or 153 counts as a post side effect, and any other
		/// lvalue as a pre side effect. Non-lvalues are neither, so the two tests never both hold.
		/// </summary>
		private static bool isPreSideEffectExpression(AptExpression expr)
		{
			if (expr.isLValue())
			{
				switch (expr.getParent().getKind())
				{
					case AptObject.POST_DEC_EXPRESSION:
					case AptObject.POST_INC_EXPRESSION: 
						return false;
					default:
						return true;
				}
			}
			return false;
		}

		private static bool isPostSideEffectExpression(AptExpression expr)
		{
			if (expr.isLValue())
			{
				switch (expr.getParent().getKind())
				{
					case AptObject.POST_DEC_EXPRESSION:
					case AptObject.POST_INC_EXPRESSION:
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Climbs through parent expressions and returns the highest one. An expression whose
		/// parent is not an expression, or that has no parent, is its own top.
		/// </summary>
		private AptExpression getTopExpression(AptExpression expr)
		{
			AptObject parent = expr;
			AptObject result = parent;
			while ((parent = parent.getParent()) is AptExpression)
			{
				result = parent;
			}
			return (AptExpression)result;
		}
	}
}
