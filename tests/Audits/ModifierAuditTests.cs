/*
 * Audits small C# sources, and asks Resolve.describe directly, to see how declarations, delegate
 * calls and accessors reach the rules. Messages reduces printed output to "ID line: message", and
 * Members wraps the given members in class T before calling it. The last test puts a recording
 * bridge on the static factory to learn which modifier changes a rule asks for, then sets null
 * back.
 */
using System.IO;
using System.Linq;
using com.elrevia.sci.csharp.example;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.audit;
using Elrevia.Together.Tests.Engine;
using Xunit;

namespace Elrevia.Together.Tests.Audits
{
	/// <summary>
	/// What the command-line audit is handed of C# declarations and calls (modifiers as written, a
	/// call through a delegate variable, auto-property accessors), and the type com.elrevia.sci.csharp gives a generic
	/// delegate's call.
	/// </summary>
	public class ModifierAuditTests : System.IDisposable
	{
		readonly VelberoFolder m_velbero = new VelberoFolder();

		public void Dispose()
		{
			m_velbero.Dispose();
		}

		/// <summary> "ID line: message" of each violation printed for the source. </summary>
		string[] Messages(string source, params string[] ids)
		{
			string text = m_velbero.Run(source, ids.Select(id => "+" + id).ToArray());
			string file = Path.Combine(m_velbero.Dir, "T.cs") + ":";
			// Keeps lines holding " [severity " and joins the ID before the first space with the
			// text after the T.cs path and colon, giving for example "ULVFP 7: ...".
			return text.Split('\n').Where(l => l.Contains(" [severity ")).Select(l => l.Substring(0, l.IndexOf(' ')) + " " + l.Substring(l.IndexOf(file) + file.Length)).ToArray();
		}

		/// <summary> The violations printed for one class holding the members. </summary>
		string[] Members(string id, params string[] members)
		{
			return Messages("namespace Demo\n{\n    public class T\n    {\n        " + string.Join("\n        ", members) + "\n    }\n}\n", id);
		}

		[Fact]
		public void InterfaceAndItsMembersHaveNoRedundantModifiersUnlessWritten()
		{
			Assert.Empty(Messages("namespace Demo\n{\n    public interface IWriter\n    {\n        void Write(string text);\n        int Count { get; }\n    }\n}\n", "OIM", "UMM"));
		}

		[Fact]
		public void CallThroughDelegateParameterOrLocalUsesIt()
		{
			Assert.Equal(new[] { "ULVFP 7: Local variable or parameter not used: unused" },
				Members("ULVFP",
					"public int A(System.Func<int, int> f) { return f(1); }",
					"public int B(System.Func<int, int> f) { System.Func<int, int> g = f; return g(2); }",
					"public int C(int unused) { return 3; }"));
		}

		[Fact]
		public void AutoPropertyAccessorsUseTheInstance()
		{
			Assert.Equal(new[] { "MCS 6: Member could be static", "MNUI 6: Method does not use the instance: method One" },
				Members("MCS", "public double Radius { get; set; }", "public int One() { return 1; }").Concat(
				Members("MNUI", "public double Radius { get; set; }", "public int One() { return 1; }")).ToArray());
		}

		[Fact]
		public void GenericDelegateCallHasTheVariablesTypeArgument()
		{
			File.WriteAllText(Path.Combine(m_velbero.Dir, "Box.cs"),
				"namespace Demo\n{\n    public class Box<T>\n    {\n        public T Item;\n"
				+ "        public TOut Map<TOut>(System.Func<T, TOut> f) { return f(Item); }\n    }\n}\n");
			string report = Resolve.describe(new[] { Path.Combine(m_velbero.Dir, "Box.cs") }, 6, 65);
			Assert.Equal("expression: f(Item)\nrefers to: parameter f\ntype: TOut\n", report);
		}

		/// <summary>
		/// Keeps, for each change of modifiers a rule asks for, the member's name and the access
		/// modifiers the change leaves it; it makes no fix.
		/// </summary>
		sealed class ModifierChanges : com.elrevia.velbero.core.misc.audit.RefactoringAutofixBridge
		{
			internal readonly System.Collections.Generic.List<string> asked = new System.Collections.Generic.List<string>();
			/// <summary>
			/// Forwards by casting to the AptDeclaration overload, so a change asked for a variable
			/// is recorded the same way.
			/// </summary>
			public AutoFix createChangeModifiersAutofix(string name, AptVariable declaration, int toRemove, int toAdd) { return createChangeModifiersAutofix(name, (AptDeclaration) declaration, toRemove, toAdd); }
			public AutoFix createChangeModifiersAutofix(string name, AptDeclaration declaration, int toRemove, int toAdd)
			{
				// & binds tighter than |, so the bits are the modifiers without toRemove, plus
				// toAdd, masked to public, private, protected and internal; the test expects
				// PRIVATE alone for both members, so for protected internal Next the change must
				// clear protected and internal.
				asked.Add(declaration.getName() + " " + ((declaration.getModifiers() & ~toRemove | toAdd) & (AptModifier.PUBLIC | AptModifier.PRIVATE | AptModifier.PROTECTED | AptModifier.INTERNAL)));
				return null;
			}
			/// <summary>
			/// The other bridge methods return null and record nothing.
			/// </summary>
			public AutoFix createChangeStaticAccesToBaseAutofix(string name, AptExpression access, AptClass declaringClass) { return null; }
			public AutoFix createChangeAccesToStaticBaseAutofix(string name, AptExpression expression, AptDeclaration declaration) { return null; }
			public AutoFix createReEnumerateAutofix(string name, int initValue, AptVariable[] constants) { return null; }
			public AutoFix createAddParenthesesAutofix(string name, AptExpression[] expressions) { return null; }
			public AutoFix createRemoveAutofix(string name, AptDeclaration declaration) { return null; }
			public AutoFix createRemoveAutofix(string name, AptVariable variable) { return null; }
			public AutoFix createAddBracesAutofix(string name, AptStatement stmt) { return null; }
			public AutoFix createAddCastAutofix(string name, AptExpression expression, string fqName) { return null; }
			public AutoFix createReplaceEQExpressionByEqualsAutofix(string name, AptBinaryExpression expr) { return null; }
			public AutoFix createReplaceCastAutofix(string name, AptCastExpression expression, string fqName) { return null; }
			public AutoFix createReplaceCastAutofix(string name, AptCastExpression expression, AptClass aptClass) { return null; }
			public AutoFix createLongLiteralExpressionAutofix(string name, AptLiteralExpression expr) { return null; }
			public AutoFix createRemoveParenthesesAutofix(string name, AptExpression expr) { return null; }
			public AutoFix createAddCommentAutofix(string name, AptPosition pos, string text) { return null; }
		}

		[Fact]
		public void MemberThatCouldBePrivateIsLeftPrivateAloneByItsFix()
		{
			var changes = new ModifierChanges();
			// The bridge is set on the factory type itself, so the finally sets null back even if
			// Members throws, keeping this recorder out of other tests.
			com.elrevia.velbero.core.misc.audit.RefactoringAutofixFactory.setAutofixBridge(changes);
			try
			{
				Members("MCP", "internal int count;", "public int shown;", "protected internal int Next() { return count++; }", "public int Run() { return Next() + shown; }");
			}
			finally
			{
				com.elrevia.velbero.core.misc.audit.RefactoringAutofixFactory.setAutofixBridge(null);
			}
			// The order counts: count's change is expected before Next's, and public shown and Run
			// get no entry.
			Assert.Equal(new[] { "count " + AptModifier.PRIVATE, "Next " + AptModifier.PRIVATE }, changes.asked);
		}
	}
}
