/*
 * Reports an interface whose declared modifiers include the 1024 bit, passing the word abstract as
 * the message argument, and attaches an automatic fix that changes that modifier. A class that is
 * not an interface, or an interface without the bit, returns at once.
 */
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.misc.audit;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary>
	/// The Audit rule OIM check whether the "Unnecessary abstract modifier" is used.
	/// <p><br>
	///  In Java it is common practice to explicitly add the
	///  abstract modifier to interface declarations, e.g.:  <br>
	///  public abstract interface List<E> {
	///    void clear();
	///    boolean isEmpty();
	///  }
	///  <br>
	///  This practice provides documentation for code readers, however,
	///  the abstract modifier is redundant. An interface is implicitly abstract.
	///  Avoiding redundant abstract modifiers in interface declarations
	///  is good programming practice.
	///  <br>
	///  <i> Note: comparable rules apply to .NET interfaces as well. </i>
	///  <br> Example for Java:<br>
	///  <font face="COURIER" size="-1">
	/// 1 public abstract interface List<E> {    <br>
	/// 2    void add(E obj);    <br>
	/// 3 }  <br>
	///  </font>
	///   
	///  </p>
	/// 
	/// 
	/// <h2>How to fix it</h2>
	/// <p>
	/// Remove the abstract modifier.<br>
	/// Example of how the previously defective code can be fixed:  <br>
	/// <font face="COURIER" size="-1">
	/// 1 public interface List<E> {    <br>
	/// 2    void add(E obj);        <br>
	/// 3 }  <br>
	/// </font> 
	///  </p>
	/// <h2>When is it OK to ignore</h2>
	/// <p>
	/// It is OK to ignore the message only if the abstract modifier
	/// is used to keep the code compatible with other sources.
	/// </p>
	/// 
	/// 
	/// <h2>Parameters</h2>
	/// There are no specific parameters for this rule.
	/// <h2><a name="AuditMessage">Audit messages</a></h2>
	/// <table border="0" cols="3" width="95%">
	///   <tr bgcolor="#CCCCFF" class="TableHeadingColor">
	///     <td width="10%"><b>Message key</b></td>
	///     <td width="10%"><b>Message text</b></td>
	///     <td width="60%"><b>When reported</b></td>
	///   </tr>
	///   <tr>
	///     <td><strong>AuditOIM.1</strong></td>
	///     <td>Interface declared with unnecessary modifier ''{0}''</td>
	///     <td>An interface is declared with the modifier abstract.</td>
	///   </tr>
	/// </table> 
	///  
	/// </summary>
	public class OIM : AuditRuleImpl
	{
		///  
		///      Constructor.
		///      
		public OIM() : base(4)
		{
		}

		public override void visitClass(AptClass type)
		{
			// The bit test is a plain mask, so other modifiers present alongside 1024 do not
			// affect the result.
			if (!type.isInterface() || (type.getDeclaredModifiers() & 1024) == 0) {
				return;
			}
			// The fix hangs off the returned message, so it is registered only when message gives
			// a non-null result; changeModifiers receives the declaration, the same 1024 mask and
			// 0.
			IAuditMessage msg = message(type, "AuditOIM.1", new object[]{"abstract" });
			if (msg != null)
				RefactoringAutofixFactory.changeModifiers(msg, getAutoFixName(msg), (AptDeclaration)type, 1024, 0);
		}

	}
}
