/*
 * Finds the first class member that is out of order relative to the member just before it and
 * reports it with AuditODCM.1 or AuditODCM.2, depending on mode. The mode comes from the
 * decl_order parameter in setParameters and defaults to SUN_MODE. In SUN_MODE,
 * sunCodeConventionDeclarationOrder compares member kind, static-ness, constructor-ness and access
 * code; in LPPMF_MODE, LPPMFDeclarationOrder compares only visibility. Only adjacent pairs are
 * compared, and at most one member is reported per class.
 */
using System;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary>
	/// Out of Order Declaration and Modifier audit plugin. This Audit rules check the out of order class 
	/// member declarations (Method or Variable) and Class members’ modifiers 
	/// (like private, protected, public) and give a warning message.
	/// 
	/// <p>
	/// Example for SUN_MODE: <br>
	/// <font face="COURIER" size="-1">
	///  public void add(Object line) {}; <br>
	///  protected int size; <br>
	///  private int speed;<br>
	/// </font>
	///  For example in the code above, the declaration of method add uses
	///   modifier in front of other definitions. In IDE click on warning and go to 
	///   the line 3 reported in the warning message, the editor will jump to the right line 
	///   where the wrong code is. 
	///  The line will be marked with declaration. </p>
	///  <p>
	///  Note that this rule is configurable with the parameters described below.
	///  </p>
	/// 
	/// <h2>How to fix it</h2>
	/// <p>
	/// For example if the warning is on the wrong sequence like in the /// example code of the declaration of methods, indicate 
	/// which part in the code that is misplaced.
	/// Then move the mentioned part to the placed mentioned in the message.
	/// It is very simple. </p>
	/// 
	/// <h2>When is it OK to ignore</h2>
	/// <p>
	/// In case the code standard of the customer does not apply to this order, or it clashes with other code standards.
	/// Also in case the code is located in a file that will be replaced in the next model/release.  
	/// In this case the declaration order doesn't matter at all. </p>
	/// 
	/// <h2>Parameters</h2>
	/// <p>
	/// When running in batch mode, <b>-decl_order</b> command line switch allows to set the ordering convention:
	/// <br>
	/// -decl_order 0 - Sun code convention enforced through modifiers and order (default)
	/// <br>
	/// -decl_order 1 - Public-Private-Protected-Member convention enforced
	/// <br>
	/// </p>
	/// 
	/// <h2><a name="AuditMessage">Audit messages</a></h2>
	/// <table border="0" cols="3" width="95%">
	///   <tr bgcolor="#CCCCFF" class="TableHeadingColor">
	///     <td width="10%"><b>Message key</b></td>
	///     <td width="10%"><b>Message text</b></td>
	///     <td width="60%"><b>When reported</b></td>
	///   </tr>
	///   <tr>
	///     <td><strong>AuditODCM.1</strong></td>
	///     <td>An out of order declaration ''{0}''</td>
	///     <td>The Class members are not declared according to "Sun Code Convention".</td>
	///   </tr>
	///   <tr>
	///     <td><strong>AuditODCM.2</strong></td>
	///     <td>An out of order category Public-Internal-Protected-Private ''{0}''</td>
	///     <td>The Class members are not grouped strictly by access modifiers.</td>
	///   </tr>
	/// </table>
	/// 
	/// </summary>
	public class ODCM : AuditRuleImpl
	{
		/// <summary>
		/// Holds the ordinal of decl_order and stays 0, which is SUN_MODE, until setParameters
		/// finds the parameter. Any value other than SUN_MODE or LPPMF_MODE makes swapIsNeeded
		/// always false, so nothing is reported.
		/// </summary>
		private int mode;

		private const int SUN_MODE = 0;
		private const int LPPMF_MODE = 1;

		///  
		/// Constructor.
		///      
		public ODCM()
			: base(4)
		{
		}

		public override void visitClass(AptClass type)
		{
			AptDeclaration error;
			// The found member is both the place of the message and its argument; the mode only
			// picks the key.
			if ((error = findOutOfOrderDeclaration(type)) != null) {
				if (mode == SUN_MODE) {
					message(error, "AuditODCM.1", new object[]{ error });
				}
				else if (mode == LPPMF_MODE) {
					message(error, "AuditODCM.2", new object[]{ error });
				}
			}
		}
		/// <summary>
		/// The parameter is looked up through getAnalyzer().getParameterRegistry(); when it is
		/// absent, mode keeps its current value.
		/// </summary>
		public override void setParameters(IParameterRegistry registry)
		{
			IEnumParameter param = (IEnumParameter) getAnalyzer().getParameterRegistry().getParameter("decl_order", 4);
			if (param != null)
				mode = param.getOrdinalValue();
		}
		/// <summary>
		/// Gets order category of declaration.
		/// </summary>
		/// <param name="decl">The Declaration for inspect.</param>
		/// <returns>int. 1 for public, 2 for protected internal, 3 for protected, 4 for internal, 5 otherwise.</returns>
		public static int getAccessCode(AptDeclaration decl)
		{
			// The tests run in order, so a declaration that is both protected and internal gets 2
			// rather than 3 or 4. Lower codes mean wider access, which
			// sunCodeConventionDeclarationOrder relies on when it subtracts codes.
			if (decl.isPublic())
				return 1;
			else if (decl.isProtected() && decl.isInternal()) 
				return 2;
			else if (decl.isProtected())
				return 3;
			else if (decl.isInternal())
				return 4;

			return 5;
		}
		//Checks, whether there is belated declaration for LPPMF_Convention.
		private int LPPMFDeclarationOrder(AptDeclaration a, AptDeclaration b)
		{ 
			// Returns 1, meaning out of order, when b is public or internal while a, before it, is
			// private or protected; every other pair gives -1. Example: a private field followed
			// by a public method is reported at the method.
			if (b.isPublic()||b.isInternal())//belated declaration
				if (a.isPrivate()||a.isProtected())
					return 1;
			return -1;
		}

		//Checks, whether there is belated declaration for SunCodeConvention.
		private int sunCodeConventionDeclarationOrder(AptDeclaration a, AptDeclaration b)
		{
			// A positive result marks b as belated. Variables come before everything else and
			// static variables before instance ones. Among variables of equal static-ness the
			// wider access comes first: for a private field (code 5) followed by a public field
			// (code 1), 5 - 1 = 4 flags the public field. Constructors precede other methods, a
			// non-method after a method is flagged, and pairs these rules do not order give 0.
			if (a is AptVariable) {
				if (!(b is AptVariable))//belated declaration
					return -1;
				if (a.isStatic()) {
					if (!b.isStatic())	//belated declaration
						return -1;
					}
				else {
					if (b.isStatic())	//belated declaration
						return 1;
				}
				return getAccessCode(a) - getAccessCode(b);
			}
			else if (b is AptVariable)//belated declaration
				return 1;
			if (a  is AptMethod) {
				if (b  is AptMethod) {
					AptMethod ma  = (AptMethod) a;
					AptMethod mb = (AptMethod) b;
					if (ma.isConstructor()) {
						if (!mb.isConstructor())	//belated declaration
							return -1;
					}
					else
						if (mb.isConstructor())
						return 1;
				}
				else //belated declaration
					return 1; //other declarations are out of order
			} else if (b is AptMethod)
				return -1; //other declarations are out of order
			return 0;
		}

		/// <summary>
		/// Finds out of order declaration.
		/// </summary>
		/// <param name="type">The AptClass for inspect.</param>
		/// <returns>A class member declaration.</returns>
		private AptDeclaration findOutOfOrderDeclaration(AptClass type)
		{
			// Returns the later member of the first adjacent pair that needs a swap. A class with
			// fewer than two members returns null.
			AptDeclaration[] members = type.getMembers();
			for (int i = 1; i < members.Length; ++i) {
				if (swapIsNeeded(members[i - 1], members[i]))
					return members[i];
			}
			return null;
		}
		//Checks, whether there is declaration order as in the Declaration order mode.
		private bool swapIsNeeded(AptDeclaration a, AptDeclaration b)
			{	return  (mode == SUN_MODE &&
					sunCodeConventionDeclarationOrder(a, b)>0) ||//belated declaration
					(mode == LPPMF_MODE &&
					LPPMFDeclarationOrder(a, b)>0);
			}

	}
}
