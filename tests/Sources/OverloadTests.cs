/*
 * Works on one C# file that has two Foo overloads, a Bar, and classes K and L with one constructor
 * each. It checks that each model edit reaches a single declaration. Members turns a class's
 * children of one metaclass into an id-to-"name(Params)" map, so a test can hold an element's id
 * across Reopen and see which declaration that id lands on. Errors compiles every .cs file in the
 * folder with Roslyn. The constructor starts the host and opens the project, and tests call Reopen
 * after changes to read the sources anew.
 */
using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Sources
{
	/// <summary>
	/// In a C# project each declaration is an element of its own, told from its overloads by its
	/// parameters: what the model does to one reaches that declaration alone, the sources still
	/// compile, and the next start gives each declaration the element it had.
	/// </summary>
	[Collection("Start")]
	public class OverloadTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "overloads-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Set by Reopen; Find prefixes every path with this project's name.
		/// </summary>
		private Entity m_project;

		public OverloadTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Shop.cs"), "namespace Shop\n{\n    public class Order\n    {\n        public void Foo(int a)\n        {\n        }\n\n        public void Foo(string s)\n        {\n        }\n\n"
				+ "        public void Bar()\n        {\n        }\n    }\n\n    public class K\n    {\n        public K()\n        {\n        }\n    }\n\n    public class L\n    {\n        public L(int n)\n        {\n        }\n    }\n}\n");
			HostSession.Start();
			Reopen();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		/// <summary>The next start: the model kept in the folder, the sources read again.</summary>
		private void Reopen()
		{
			m_project = HostSession.OpenProject(m_folder);
		}

		private Entity Find(string path)
		{
			// Returns null where the path finds nothing or finds an element that is not an Entity.
			return ModelAccess.getInstance().FindByName(m_project.getName() + "." + path) as Entity;
		}

		/// <summary>The members of the kind in the class, by id: "name(Params)".</summary>
		private System.Collections.Generic.Dictionary<int, string> Members(string type, string metaclass)
		{
			// ToDictionary throws on a repeated id, so each id must be unique among the class's
			// members of that metaclass. For Order's operations the values are "Bar()", "Foo(int
			// a)" and "Foo(string s)".
			return Find("Shop." + type).getChildEntities().Cast<Element>().Where(e => e.getUniqueName().getMetaclass() == metaclass)
				.ToDictionary(e => e.getUniqueName().getID(), e => e.getName() + "(" + e.getPropertyValue("Params") + ")");
		}

		private string Source()
		{
			// Carriage returns are dropped so the checks can match \n line ends whatever line ends
			// the file holds.
			return File.ReadAllText(Path.Combine(m_folder, "Shop.cs")).Replace("\r", "");
		}

		/// <summary>The errors of compiling the project's sources as a library.</summary>
		private string[] Errors()
		{
			// The only reference is the assembly holding object. Only error diagnostics are kept,
			// so warnings do not fail a test.
			return Microsoft.CodeAnalysis.CSharp.CSharpCompilation.Create("Shop", Directory.GetFiles(m_folder, "*.cs").Select(f => Microsoft.CodeAnalysis.CSharp.CSharpSyntaxTree.ParseText(File.ReadAllText(f))),
				new[] { Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(typeof(object).Assembly.Location) }, new Microsoft.CodeAnalysis.CSharp.CSharpCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary))
				.GetDiagnostics().Where(d => d.Severity == Microsoft.CodeAnalysis.DiagnosticSeverity.Error).Select(d => d.ToString()).ToArray();
		}

		[Fact]
		public void An_overload_renamed_or_deleted_in_the_model_is_that_declaration_alone()
		{
			var operations = Members("Order", "Operation");
			Assert.Equal(new[] { "Bar()", "Foo(int a)", "Foo(string s)" }, operations.Values.OrderBy(v => v).ToArray());
			// The two Foo ids are taken while both declarations are still named Foo; after the
			// renames, only the ids tell them apart.
			int fooInt = operations.Single(o => o.Value == "Foo(int a)").Key, fooString = operations.Single(o => o.Value == "Foo(string s)").Key;
			((Entity)ModelAccess.getInstance().findElement(fooInt)).setPropertyValue("$name", "Baz");
			Assert.Contains("public void Baz(int a)", Source());
			Assert.Contains("public void Foo(string s)", Source());
			// The string overload, looked up through FindSciElement, must still have the signature
			// Foo(System.String), so the rename touched only the int overload.
			Assert.Equal("Foo(System.String)", ((Elrevia.SCI.SciMember)Elrevia.Together.OpenAPI3.SCI.SciHelperAccess.SciHelper.FindSciElement((Entity)ModelAccess.getInstance().findElement(fooString))).Signature);
			Assert.Empty(Errors());
			Reopen();
			// After Reopen each id maps back to its own declaration: fooInt to Baz(int a),
			// fooString to Foo(string s).
			Assert.Equal("Baz(int a)", Members("Order", "Operation")[fooInt]);
			Assert.Equal("Foo(string s)", Members("Order", "Operation")[fooString]);
			Assert.Equal(3, Members("Order", "Operation").Count);
			((Entity)ModelAccess.getInstance().findElement(fooString)).setPropertyValue("Params", "string s, int n");
			((Entity)ModelAccess.getInstance().findElement(Members("Order", "Operation").Single(o => o.Value == "Bar()").Key)).setPropertyValue("$name", "Baz");
			// Bar was renamed to Baz while Baz(int a) still existed, which overloading allows.
			// This delete then removes only the int declaration.
			ModelAccess.getInstance().findElement(fooInt).delete();
			Assert.DoesNotContain("Baz(int a)", Source());
			Assert.Contains("public void Baz()", Source());
			Assert.Contains("public void Foo(string s, int n)", Source());
			Assert.Empty(Errors());
			Reopen();
			Assert.Equal(new[] { "Baz()", "Foo(string s, int n)" }, Members("Order", "Operation").Values.OrderBy(v => v).ToArray());
			// fooString keeps its id through the change of its parameters.
			Assert.Equal("Foo(string s, int n)", Members("Order", "Operation")[fooString]);
		}

		[Fact]
		public void A_constructor_made_beside_another_is_a_declaration_of_its_own()
		{
			// The template carries the Params the new constructor is made with.
			Entity template = ModelAccess.getInstance().createEntityTemplate();
			template.setPropertyValue("Params", "int n");
			int withParameter = Find("Shop.K").createChildEntity("Constructor", template).getUniqueName().getID();
			// K now has K() and K(int n), and one more constructor with no template is refused. On
			// L, which has only L(int n), it is allowed and gives L().
			Assert.False(Find("Shop.K").canCreateChildEntity("Constructor", null));
			int parameterless = Find("Shop.L").createChildEntity("Constructor", null).getUniqueName().getID();
			Assert.Contains("public K()", Source());
			Assert.Contains("public K(int n)", Source());
			Assert.Contains("public L()", Source());
			Assert.Contains("public L(int n)", Source());
			Assert.Empty(Errors());
			Reopen();
			Assert.Equal(new[] { "K()", "K(int n)" }, Members("K", "Constructor").Values.OrderBy(v => v).ToArray());
			Assert.Equal("K(int n)", Members("K", "Constructor")[withParameter]);
			Assert.Equal(new[] { "L()", "L(int n)" }, Members("L", "Constructor").Values.OrderBy(v => v).ToArray());
			Assert.Equal("L()", Members("L", "Constructor")[parameterless]);
		}

		[Fact]
		public void An_indexer_made_in_the_model_is_one_element()
		{
			Entity indexer = Find("Shop.Order").createChildEntity("Indexer", null);
			// An indexer made with no template gets int as its type and int index as its
			// parameter.
			Assert.Contains("public int this[int index]", Source());
			Assert.Empty(Errors());
			Reopen();
			// In the model the indexer is named this, with its parameter in Params.
			Assert.Equal(new[] { "this(int index)" }, Members("Order", "Indexer").Values.ToArray());
			Assert.Equal("this(int index)", Members("Order", "Indexer")[indexer.getUniqueName().getID()]);
			// The path ends in this, the indexer's name in the model.
			Find("Shop.Order.this").delete();
			Assert.DoesNotContain("this[", Source());
			Reopen();
			Assert.Empty(Members("Order", "Indexer"));
		}
	}
}
