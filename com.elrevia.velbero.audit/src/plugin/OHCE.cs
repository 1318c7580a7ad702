/*
 * Reports a class that declares only one of the equality pair. For language code 1 the pair is
 * equals and hashCode; for language codes 2, 4, 8 and 16 it is Equals and GetHashCode. Each method
 * is looked up by its signature string through findMethod and counts only if it is public, and,
 * for the second group, only if it is also an override. A class of any other language code finds
 * neither method and is never reported.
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
	/// <p>
	/// Looks for classes with defined equals(), but without hashCode() overriden.
	/// </p>
	/// <p>
	/// Correctness of implementation of the contract between <code>Object.equals(Object)</code>
	/// and <code>Object.hashCode()</code> is very important, because these two methods are used with
	/// Collections.
	/// The code below will trigger the warning because it defines <code>equals(Object)</code>, but
	/// does not define <code>hashCode()</code> method:<br>
	/// <font face="COURIER" size="-1">
	/// 1. class Dummy {                                  <br>
	/// 2.     Dummy(int i){                              <br>
	/// 3.         intValue_ = i;                         <br>
	/// 4.     }                                          <br>
	/// 5.     public boolean equals(Object other) {      <br>
	/// 6.         return intValue_ == ((Dummy) other).intValue_;<br>
	/// 7.     }                                          <br>
	/// 8.                                                <br>
	/// 9.     private int intValue_;                     <br>
	/// 10.}
	/// </font>
	/// </p>
	/// <h2>How to fix it</h2>
	/// <p>
	/// Implement hashCode() so equal objects return the same number, and different objects 
	/// should return different numbers if possible.
	/// </p>
	/// <h2>When is it OK to ignore</h2>
	/// <p>
	/// Ignore the warning if the implementation provides a hash code, which
	/// is equal for equal objects, but Velbero's built-in algorithm for detecting
	/// such code is unable to find that.
	/// </p>
	/// 
	/// <h2>Parameters</h2>
	/// This rule has no parameters.
	/// 
	/// <h2><a name="AuditMessage">Audit messages</a></h2>
	/// <table border="0" cols="3" width="95%">
	///   <tr bgcolor="#CCCCFF" class="TableHeadingColor">
	///     <td width="10%"><b>Message key</b></td>
	///     <td width="10%"><b>Message text</b></td>
	///     <td width="60%"><b>When reported</b></td>
	///   </tr>
	///   <tr>
	///     <td><strong>AuditOHCE.1.1</strong></td>
	///     <td>The class ''{0}'' has method 'equals(Object)' but does not have 'hashCode()'</td>
	///     <td>The class has method 'equals(Object)' but does not have 'hashCode()'</td>
	///   </tr>
	///   <tr>
	///     <td><strong>AuditOHCE.1.2</strong></td>
	///     <td>The class ''{0}'' has method 'Equals(Object)' but does not have 'GetHashCode()'</td>
	///     <td>The class has method 'Equals(Object)' but does not have 'GetHashCode()'</td>
	///   </tr>
	///   <tr>
	///     <td><strong>AuditOHCE.2.1</strong></td>
	///     <td>The class ''{0}'' has method 'hashCode()' but does not have 'equals(Object)'.</td>
	///     <td>The class has method 'hashCode()' but does not have 'equals(Object)'.</td>
	///   </tr>
	///   <tr>
	///     <td><strong>AuditOHCE.2.2</strong></td>
	///     <td>The class ''{0}'' has method 'GetHashCode()' but does not have 'Equals(Object)'.</td>
	///     <td>The class has method 'GetHashCode()' but does not have 'Equals(Object)'.</td>
	///   </tr>
	/// </table>
	/// </summary>
	public class OHCE : AuditRuleImpl
	{ 

		public OHCE()
			: base(4)
		{
		}

		/// <summary>
		/// Handles AptClass type instance with <code>visitClass</code> method. 
		/// Violation of "Object.hashCode() " rule for Java and ".NET"should be found.
		/// </summary>
		/// <param name="type">Instance of AptClass to be processed.</param>
		public override void visitClass(AptClass type) {
			bool hasEquals = false;
			bool hasHashCode = false;
			AptMethod method;
			// For language code 1 the Java signature strings are looked up, and the method only
			// needs to be public to count.
			if (type.getLanguage() == 1) {
				method = type.findMethod("equals(java.lang.Object)", false);
				hasEquals = (method != null && method.isPublic());
				method = type.findMethod("hashCode()", false); 
				hasHashCode = (method != null && method.isPublic());
			}
			else	if(type.getLanguage() == 2||type.getLanguage() == 4||type.getLanguage() == 16||type.getLanguage() == 8) {
				// For the other codes the method must be public and isOverride must be true, so a
				// public method for which isOverride is false counts as missing.
				method = type.findMethod("Equals(System.Object)", false); 
				hasEquals = (method != null && method.isPublic()&&method.isOverride());
				method = type.findMethod("GetHashCode()", false); 
				hasHashCode = (method != null && method.isPublic()&&method.isOverride());
			}

			// At most one key is issued: the .1 family when equality exists without a hash method,
			// the .2 family for the reverse, and nothing when both or neither are present. The
			// .x.1 suffix is chosen for language code 1 and .x.2 for every other code. Example: a
			// class of language code 1 with a public equals(java.lang.Object) but no hashCode()
			// gets AuditOHCE.1.1.
			if (hasEquals && !hasHashCode) {
				message (type, type.getLanguage() == 1 ? 
					"AuditOHCE.1.1" : "AuditOHCE.1.2", new object[]{ type });
			} else if (!hasEquals) {
				if (hasHashCode) {
					message (type, type.getLanguage() == 1 ?
						"AuditOHCE.2.1" : "AuditOHCE.2.2", new object[]{ type });
				}
			}
		}
	}
}
