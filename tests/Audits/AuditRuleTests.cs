using System.Collections.Generic;
using System.Linq;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.@internal.apt;
using com.elrevia.velbero.@internal.core;
using Xunit;

namespace Elrevia.Together.Tests.Audits
{
	/// <summary>
	/// Audit rules run by the engine on a hand-built tree of one C# class:
	/// <code>
	/// 1 class C {
	/// 2   static int counter;
	/// 3   void f() { }
	/// 4   int g() {
	/// 5     int z = 0;
	/// 6     return 32 / z;
	///     }
	///   }
	/// </code>
	/// </summary>
	public class AuditRuleTests
	{
		private sealed class Source : AptSourceAccessor
		{
			internal readonly Dictionary<object, string> names = new Dictionary<object, string>();
			internal readonly Dictionary<object, int> lines = new Dictionary<object, int>();
			internal AptPackage[] packages;

			public AptClass[] getSubclasses(AptClassImpl cls) { return new AptClass[0]; }
			public AptPackage[] getPackages() { return packages; }
			public AptPackage findPackage(string name) { return packages.FirstOrDefault(p => p.getName() == name); }
			public AptClass findClass(string name) { return null; }
			public string getTypeName(AptTypeImpl type) { return null; }
			public AptDeclaration getScope(AptDeclarationImpl obj) { return null; }
			public string getName(AptDeclarationImpl decl) { return names.TryGetValue(decl, out var n) ? n : ""; }
			public string getQualifiedName(AptDeclarationImpl decl) { return getName(decl); }
			public AptCompoundStatement getMethodBody(AptMethodImpl method) { return null; }
			public string getMethodSignature(AptMethodImpl method) { return getName(method) + "()"; }
			public AptCompilationUnit getCompilationUnit(AptObjectImpl obj) { return null; }
			public AptComment getComment(AptObjectImpl obj, bool before) { return null; }
			public AptComment getComment(AptPosition pos, bool before) { return null; }
			public AptComment[] getAllComments(AptCompilationUnit unit) { return new AptComment[0]; }
			public string getText(AptObjectImpl obj) { return ""; }
			public AptPosition getPosition(AptObjectImpl obj) { return new Line(lines.TryGetValue(obj, out var l) ? l : 1); }
			public int getLanguage(AptObjectImpl obj) { return AptObject.CSHARP_LANGUAGE; }
			public bool isObjectType(AptObject type) { return false; }
			public bool isStringType(AptObject type) { return false; }
			public bool needCache() { return false; }
		}

		private sealed class Line : AptPosition
		{
			private readonly int line;
			internal Line(int line) { this.line = line; }
			public int getStartOffset() { return line * 100; }
			public int getEndOffset() { return line * 100 + 99; }
			public string getFilePath() { return "C.cs"; }
			public int getStartLine() { return line; }
			public int getEndLine() { return line; }
			public int getStartColumn() { return 1; }
			public int getEndColumn() { return 99; }
			public AptDeclaration getScope() { return null; }
			public AptMethod getDeclaringMethod() { return null; }
			public AptClass getDeclaringClass() { return null; }
			public string getComment() { return null; }
			public AptPosition getSubposition(int offs, int length) { return this; }
			public bool isSourcePosition() { return true; }
			public int compareTo(object o) { return line - ((Line) o).line; }
		}

		private sealed class VariableRef : AptVariableReference
		{
			private readonly AptVariable variable;
			internal VariableRef(AptVariable variable) { this.variable = variable; }
			public AptVariable getVariable() { return variable; }
			public AptDeclaration getDeclaration() { return variable; }
			public string getQualifiedName() { return variable.getQualifiedName(); }
		}

		private static T At<T>(Source src, int line, T node) { src.lines[node] = line; return node; }

		private static AptModel BuildTree()
		{
			Source s = new Source();
			AptType intType = new AptTypeImpl(s, AptObject.INT_TYPE);
			AptVariableImpl counter = At(s, 2, new AptVariableImpl(s, AptObject.FIELD_DECLARATION, null, new AptAttribute[0],
				new AptModifier[] { new AptModifierImpl(s, AptModifier.STATIC, null) }, intType, null, null));
			AptMethodImpl f = At(s, 3, new AptMethodImpl(s, AptObject.METHOD_DECLARATION, null, new AptAttribute[0], new AptModifier[0],
				new AptAttribute[0], new AptTypeImpl(s, AptObject.VOID_TYPE), new AptVariable[0], new AptClassReference[0], null));
			f.setBody(At(s, 3, new AptCompoundStatementImpl(s, null, new AptStatement[0])));
			AptVariableImpl z = At(s, 5, new AptVariableImpl(s, AptObject.LOCAL_VARIABLE_DECLARATION, null, new AptAttribute[0], new AptModifier[0],
				intType, null, null));
			AptExpression zero = At(s, 5, new AptLiteralExpressionImpl(s, AptObject.INT_LITERAL_EXPRESSION, null, intType, new java.lang.Integer(0), "0"));
			z.setInitializer(zero, At(s, 5, new AptAssignmentExpressionImpl(s, AptObject.ASSIGNMENT_EXPRESSION, null, intType,
				At(s, 5, new AptVariableAccessExpressionImpl(s, AptObject.LOCAL_VARIABLE_ACCESS_EXPRESSION, null, intType, null, new VariableRef(z))), zero, false)));
			AptExpression division = At(s, 6, new AptBinaryExpressionImpl(s, AptObject.DIV_EXPRESSION, null, intType,
				At(s, 6, new AptLiteralExpressionImpl(s, AptObject.INT_LITERAL_EXPRESSION, null, intType, new java.lang.Integer(32), "32")),
				At(s, 6, new AptVariableAccessExpressionImpl(s, AptObject.LOCAL_VARIABLE_ACCESS_EXPRESSION, null, intType, null, new VariableRef(z))), false));
			AptMethodImpl g = At(s, 4, new AptMethodImpl(s, AptObject.METHOD_DECLARATION, null, new AptAttribute[0], new AptModifier[0],
				new AptAttribute[0], intType, new AptVariable[0], new AptClassReference[0], null));
			g.setBody(At(s, 4, new AptCompoundStatementImpl(s, null, new AptStatement[] {
				At(s, 5, new AptDeclarationStatementImpl(s, null, new AptDeclaration[] { z })),
				At(s, 6, new AptReturnStatementImpl(s, null, division)) })));
			AptClassImpl c = At(s, 1, new AptClassImpl(s, AptObject.CLASS_DECLARATION, null, new AptAttribute[0], new AptModifier[0],
				(AptClassReference) null, new AptClassReference[0]));
			c.setMembers(new AptDeclaration[] { counter, f, g });
			AptPackageImpl p = new AptPackageImpl(s, AptObject.PACKAGE_DECLARATION, null, new AptAttribute[0], true);
			p.setMembers(new AptDeclaration[] { c });
			s.packages = new AptPackage[] { p };
			s.names[counter] = "counter"; s.names[f] = "f"; s.names[g] = "g"; s.names[z] = "z"; s.names[c] = "C"; s.names[p] = "demo";
			AptModelImpl model = new AptModelImpl(s);
			model.buildTree();
			return model;
		}

		private sealed class Collector : ILogListener
		{
			internal readonly List<string> found = new List<string>();
			public void receive(IMessage message)
			{
				if (message is IAuditMessage m)
					found.Add(m.getAnalyzer().getId() + "@" + m.getPosition().getStartLine());
			}
		}

		/// <summary> Runs the named rules of the shipped audit manifest on the tree. </summary>
		private static List<string> Audit(params string[] ids)
		{
			string manifest = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "audit", "velbero.xml");
			StaticAnalyzer analyzer = StaticAnalyzer.getInstance();
			Assert.True(analyzer.init(new[] { manifest }, null, null));
			IAnalyzerRegistry registry = analyzer.getCodeInspector("Audit").getRegistry();
			AptModel model = BuildTree();
			var project = new com.elrevia.velbero.core.misc.Project("demo", model, true, AptObject.CSHARP_LANGUAGE);
			project.addDeclaration(model);
			Collector collector = new Collector();
			project.getLog().addLogListener(collector);
			analyzer.run(project, ids.Select(registry.getDescriptor).ToArray(), null, "tvs");
			return collector.found;
		}

		[Fact]
		public void DeclarationRuleReportsOneCharacterVariableName()
		{
			Assert.Equal(new[] { "UCVN@5" }, Audit("UCVN"));
		}

		[Fact]
		public void ExpressionRuleReportsNumericLiteral()
		{
			Assert.Equal(new[] { "NLC@6" }, Audit("NLC"));
		}

		[Fact]
		public void StatementRuleReportsEmptyMethodBody()
		{
			Assert.Equal(new[] { "SEB@3" }, Audit("SEB"));
		}

		[Fact]
		public void DataflowReportsDivisionByZero()
		{
			Assert.Equal(new[] { "DBZ@6" }, Audit("DBZ"));
		}
	}
}
