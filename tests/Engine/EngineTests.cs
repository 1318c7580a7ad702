using System.Collections.Generic;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.core.misc;
using com.elrevia.velbero.@internal.apt;
using Xunit;
using Factory = com.elrevia.velbero.core.Factory;

namespace Elrevia.Together.Tests.Engine
{
	public class EngineTests
	{
		const string Manifest = @"<plugin library='com.elrevia.velbero.audit'>
  <inspector id='audit' name='Audit' category='audit' class='com.elrevia.velbero.audit.impl.AuditManager'>
    <category id='dataflow' name='Dataflow'>
      <analyzer id='DBZ' name='Division by zero' class='com.elrevia.velbero.audit.plugin.DBZ'>
        <parameter id='severity' type='integer' value='2'/>
        <parameter id='enabled' type='boolean' value='true'/>
        <parameter id='limit' type='real' value='1.5'/>
        <parameter id='mode' type='enum' values='fast,full' value='fast'/>
      </analyzer>
    </category>
  </inspector>
</plugin>";

		// the engine's plug-in registry, read from a manifest written for the test
		static IAnalyzerDescriptor Descriptor(string dir)
		{
			string manifest = System.IO.Path.Combine(dir, "velbero.xml");
			System.IO.File.WriteAllText(manifest, Manifest);
			IStaticAnalyzer engine = Factory.getStaticAnalyzer();
			Assert.True(engine.init(new[] { manifest }, new java.net.URL[] { null }, null));
			return engine.getCodeInspector("audit").getRegistry().getDescriptor("DBZ");
		}

		static string TempDir()
		{
			string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "engine-" + System.Guid.NewGuid().ToString("N"));
			System.IO.Directory.CreateDirectory(dir);
			return dir;
		}

		[Fact]
		public void DataflowFindsDivisionByZeroThroughTheRule()
		{
			// class Sample { int f() { int x = 0; return 10 / x; } }
			var acc = new Source();
			var model = new AptModelImpl(acc);
			var cls = new AptClassImpl(acc, AptObject.CLASS_DECLARATION, null, new AptAttribute[0], new AptModifier[0], (AptClassReference) null, new AptClassReference[0]);
			var method = new AptMethodImpl(acc, AptObject.METHOD_DECLARATION, null, new AptAttribute[0], new AptModifier[0], new AptAttribute[0], AptTypeImpl.Int, new AptVariable[0], new AptClassReference[0], null);
			var x = new Ref();
			var zero = new AptLiteralExpressionImpl(acc, AptObject.INT_LITERAL_EXPRESSION, null, AptTypeImpl.Int, new java.lang.Integer(0), "0");
			var init = new AptAssignmentExpressionImpl(acc, AptObject.ASSIGNMENT_EXPRESSION, null, AptTypeImpl.Int,
				new AptVariableAccessExpressionImpl(acc, AptObject.LOCAL_VARIABLE_ACCESS_EXPRESSION, null, AptTypeImpl.Int, null, x), zero, false);
			x.v = new AptVariableImpl(acc, AptObject.LOCAL_VARIABLE_DECLARATION, null, new AptAttribute[0], new AptModifier[0], AptTypeImpl.Int, zero, init);
			var ten = new AptLiteralExpressionImpl(acc, AptObject.INT_LITERAL_EXPRESSION, null, AptTypeImpl.Int, new java.lang.Integer(10), "10");
			var read = new AptVariableAccessExpressionImpl(acc, AptObject.LOCAL_VARIABLE_ACCESS_EXPRESSION, null, AptTypeImpl.Int, null, x);
			var div = new AptBinaryExpressionImpl(acc, AptObject.DIV_EXPRESSION, null, AptTypeImpl.Int, ten, read, false);
			var body = new AptCompoundStatementImpl(acc, null, new AptStatement[] {
				new AptDeclarationStatementImpl(acc, null, new AptDeclaration[] { x.v }),
				new AptReturnStatementImpl(acc, null, div) });
			method.setBody(body);
			cls.setMembers(new AptDeclaration[] { method });
			acc.Declare(cls, null, "Sample", 1).Declare(method, cls, "f", 1).Declare((AptVariableImpl) x.v, method, "x", 2);
			acc.At(div, 3, method);

			var project = new Project("sample", model, true, AptObject.CSHARP_LANGUAGE);
			project.addDeclaration(cls);
			var found = new List<IAuditMessage>();
			project.getLog().addLogListener(new Collect(found));
			Factory.getStaticAnalyzer().run(project, new[] { Descriptor(TempDir()) }, null, "tvs");

			IAuditMessage m = Assert.Single(found);
			Assert.Equal("DBZ", m.getAnalyzer().getId());
			Assert.Equal(3, m.getPosition().getStartLine());
		}

		[Fact]
		public void SettingsWrittenAreReadBack()
		{
			string dir = TempDir();
			IAnalyzerDescriptor d = Descriptor(dir);
			IParameterRegistry r = d.getParameterRegistry();
			((IIntegerParameter) r.getParameter("severity", IParameter_Fields.INTEGER)).setValue(7);
			d.enable(false);
			((IRealParameter) r.getParameter("limit", IParameter_Fields.REAL)).setValue(0.25);
			((IEnumParameter) r.getParameter("mode", IParameter_Fields.ENUM)).setValue("full");
			var file = new java.io.File(System.IO.Path.Combine(dir, "settings.cfg"));
			Assert.True(XMLConfigStorage.saveSettings(file, new[] { d }));

			IAnalyzerDescriptor fresh = Descriptor(dir);
			Assert.Equal(2, fresh.getParameterRegistry().getIntegerValue("severity", -1));
			Assert.True(XMLConfigStorage.loadSettings(file, new[] { fresh }));
			IParameterRegistry back = fresh.getParameterRegistry();
			Assert.Equal(7, back.getIntegerValue("severity", -1));
			Assert.False(fresh.isEnabled());
			Assert.Equal(0.25, ((IRealParameter) back.getParameter("limit", IParameter_Fields.REAL)).getValue());
			Assert.Equal("full", ((IEnumParameter) back.getParameter("mode", IParameter_Fields.ENUM)).getValue());
		}

		class Collect : ILogListener
		{
			readonly List<IAuditMessage> found;
			public Collect(List<IAuditMessage> found) { this.found = found; }
			public void receive(IMessage message) { if (message is IAuditMessage a) found.Add(a); }
		}

		class Ref : AptVariableReference
		{
			public AptVariable v;
			public AptVariable getVariable() { return v; }
			public AptDeclaration getDeclaration() { return v; }
			public string getQualifiedName() { return v.getName(); }
		}

		// the tree's names, scopes and lines, as a front end would give them
		class Source : AptSourceAccessor
		{
			readonly Dictionary<object, string> names = new Dictionary<object, string>();
			readonly Dictionary<object, AptDeclaration> scopes = new Dictionary<object, AptDeclaration>();
			readonly Dictionary<object, Pos> positions = new Dictionary<object, Pos>();

			public Source Declare(AptDeclarationImpl d, AptDeclaration scope, string name, int line)
			{
				names[d] = name; scopes[d] = scope; return At(d, line, scope as AptMethod);
			}
			public Source At(AptObjectImpl o, int line, AptMethod method)
			{
				positions[o] = new Pos { line = line, method = method }; return this;
			}
			public AptClass[] getSubclasses(AptClassImpl cls) { return new AptClass[0]; }
			public AptPackage[] getPackages() { return new AptPackage[0]; }
			public AptPackage findPackage(string name) { return null; }
			public AptClass findClass(string name) { return null; }
			public string getTypeName(AptTypeImpl type) { return type.getTypeName(AptObject.CSHARP_LANGUAGE); }
			public AptDeclaration getScope(AptDeclarationImpl obj) { scopes.TryGetValue(obj, out var s); return s; }
			public string getName(AptDeclarationImpl decl) { names.TryGetValue(decl, out var n); return n; }
			public string getQualifiedName(AptDeclarationImpl decl) { return getName(decl); }
			public AptCompoundStatement getMethodBody(AptMethodImpl method) { return null; }
			public string getMethodSignature(AptMethodImpl method) { return getName(method) + "()"; }
			public AptCompilationUnit getCompilationUnit(AptObjectImpl obj) { return null; }
			public AptComment getComment(AptObjectImpl obj, bool before) { return null; }
			public AptComment getComment(AptPosition pos, bool before) { return null; }
			public AptComment[] getAllComments(AptCompilationUnit unit) { return new AptComment[0]; }
			public string getText(AptObjectImpl obj) { return null; }
			public AptPosition getPosition(AptObjectImpl obj) { positions.TryGetValue(obj, out var p); return p; }
			public int getLanguage(AptObjectImpl obj) { return AptObject.CSHARP_LANGUAGE; }
			public bool isObjectType(AptObject type) { return false; }
			public bool isStringType(AptObject type) { return false; }
			public bool needCache() { return false; }
		}

		class Pos : AptPosition
		{
			public int line;
			public AptMethod method;
			public int getStartOffset() { return line * 100; }
			public int getEndOffset() { return line * 100 + 10; }
			public string getFilePath() { return "Sample.cs"; }
			public int getStartLine() { return line; }
			public int getEndLine() { return line; }
			public int getStartColumn() { return 1; }
			public int getEndColumn() { return 10; }
			public AptDeclaration getScope() { return method; }
			public AptMethod getDeclaringMethod() { return method; }
			public AptClass getDeclaringClass() { return method?.getDeclaringClass(); }
			public string getComment() { return null; }
			public AptPosition getSubposition(int offs, int length) { return this; }
			public bool isSourcePosition() { return true; }
			public int compareTo(object o) { return line - ((Pos) o).line; }
		}
	}
}
