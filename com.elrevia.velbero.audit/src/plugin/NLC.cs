/*
 * Reports numeric literals unless they sit directly in an array initializer, come from a macro, or
 * belong to the initializer of a variable whose isConst is true. A surviving literal is reported
 * with key AuditNLC.1 only when isSuspicious accepts it, which happens only for four literal kinds
 * whose value is not 0, 1 or -1. Every other literal kind is never reported.
 */
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary>
	/// Looks for suspicious numeric literal expressions.
	/// <p>
	/// A warning is issued whenever a numeric literal is encountered
	/// not assigned to a value and not initializing a constant value.
	/// Some values are not reported:<br>
	/// 1. 0, 1, -1 ints and longs.<br>
	/// 2. 0.0, 0.0f, 1.0, 1.0f, -1.0, -1.0f floats and doubles.<br>
	/// 3. Numerals in initializers of <c>const</c> fields.
	/// </p>
	/// <p>
	/// The following code will generate the warning at line 5:<br>
	/// <font face="COURIER" size="-1">
	/// 1. int arr[] = new int[10]                        <br>
	/// 2. int i<br>
	/// 3.                                                <br>
	/// 4. for (i = 0; i &lt; arr.length; ++i) {<br>
	/// 5.    int j = i*32 + 1; <font color="red">// triggers warning</font><br>
	/// 6.    arr[j] = 0;<sup>1</sup><br>
	/// 7. }<br>
	/// </font>
	/// Here the following warning will be generated:
	/// <font face="COURIER" size="-1">
	/// File: Test.java Line: 5 Col: 12 Code: AuditNLC.1<br>
	/// Numeric literal <font color="red">'1 '</font> assigned to a variable or returned from method.<br>
	/// The reason to avoid inline numeric values is that it complicates the check for off-by-one errors.<br>
	/// It is better to define expressions in off-by-one prone contexts in terms of defined constants or variables.<br>
	/// This makes the intent of the contexts explicit and helps guard against off-by-one errors.<br>
	/// Verify that there are no off-by-one or other math errors in the indicated expression.<br>
	/// </font><br>
	/// <sup>1</sup> The off-by-one error exists in many Java code.
	/// </p>
	/// <h2>How to fix it</h2>
	/// <p>
	/// The use of numerals can be avoided by using named constants:<br>
	/// <font face="COURIER" size="-1">
	/// 1. int arr[] = new int[10]                         <br>
	/// 2. int FACTOR<br>
	/// 3. int INITIAL_OFFSET = 1;<br>
	/// 4.                                                 <br>
	/// 5. for (i = 0; i &lt; arr.length; ++i) {<br>
	/// 6.    // intent of INITIAL_OFFSET is clear now<br>
	/// 7.    int j = i*FACTOR + INITIAL_OFFSET;<br>
	/// 8.    arr[j] = 0;<br>
	/// 9. }
	/// </font>
	/// </p>
	/// <h2>When is it OK to ignore</h2>
	/// <p>
	/// There are some instances when it is OK to ignore this warning.<br>
	/// For example:<br>
	/// <font face="COURIER" size="-1">
	/// 1. int arr[] = new int[10]                         <br>
	/// 2.                                                 <br>
	/// 3. for (i = 0; i &lt; arr.length; ++i) {<br>
	/// 4.    int j;<br>
	/// 5.    if (i%2 == 0) {<br>
	/// 6.       j = i*2 + 1;<br>
	/// 7.    } else {<br>
	/// 8.       j = i*2;<br>
	/// 9.    }<br>
	/// 10.    arr[j] = 0;<br>
	/// 11. }
	/// </font>
	/// The literal 1 in statement 6 triggers <b>NLC</b>.
	/// The expression <c>i*2 + 1</c>, however, is perfectly correct.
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
	///     <td><strong>AuditNLC.1</strong></td>
	///     <td>Numeric literal {0} ''{1}'' assigned to a variable or returned from method.</td>
	///     <td>A numeric literal is assigned to a variable, or returned from method.</td>
	///   </tr>
	/// </table>
	/// </summary>
	public class NLC : AuditRuleImpl
	{
		///  
		///      Constructor.
		///      
		public NLC() : base(2)
		{
		}

		/// <summary>
		/// The three filters run in order, and any one of them ends the visit, so only a literal
		/// that passes all three reaches isSuspicious. The array-initializer test looks only at the
		/// direct parent. A literal nested deeper inside an initializer element, such as the 5 in
		/// {1 + 5}, is still checked.
		/// </summary>
		public override void visitLiteralExpression(AptLiteralExpression s)
		{
			if (s.getParent() is AptArrayInitializerExpression)
				return;

			if (s.isMacro())
				return;

			if (isConstantInitializer(s))
				return;

			if (isSuspicious(s))
				message(s, "AuditNLC.1", null);
		}

		private bool isConstantInitializer(AptLiteralExpression s)
		{
			// Climbs the parent chain through enclosing expressions, and the first ancestor that
			// is not an expression decides. If that ancestor is a variable, the literal is a
			// constant initializer exactly when isConst returns true; any other ancestor gives
			// false. Example: in a const field initialized with 2 * 60, the literal 60 climbs past
			// the multiplication to the field and is skipped.
			for (AptObject parent = s.getParent(); ; parent = parent.getParent ())
			{
				// Running out of parents without meeting a non-expression ancestor means no
				// declaring variable was found, so the loop exits and false is returned.
				if (parent == null) {
					break;
				} 
				
				if (!(parent is AptExpression))
					return	((parent is AptVariable))? ((AptVariable)parent).isConst() : false;
			}
			return false;
		}

		private bool isSuspicious(AptLiteralExpression expr)
		{
			long longValue;
			double  doubleValue;
			// Kinds 203 and 204 are compared as long values and kinds 205 and 206 as double
			// values. Any other kind falls out of the switch and is never reported. Example: a
			// literal of kind 203 with value 32 passes all three inequalities and is suspicious,
			// while one with value 1 or -1 is not.
			switch(expr.getKind())
			{
				case AptObject.INT_LITERAL_EXPRESSION:
				case AptObject.LONG_LITERAL_EXPRESSION:
					longValue = expr.getLongValue();
					return (longValue!=0 && longValue!=1 && longValue!=-1);
				case AptObject.FLOAT_LITERAL_EXPRESSION:
				case AptObject.DOUBLE_LITERAL_EXPRESSION:
					doubleValue = expr.getDoubleValue();
					// The comparison is exact, so 1.0 is accepted but a value such as 0.999 is
					// reported.
					return (doubleValue!=0.0 && doubleValue!=1.0 && doubleValue!=-1.0);
			}
			return false;
		}
	}
}
