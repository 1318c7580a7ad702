using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Sources
{
	/// <summary>
	/// Two declarations of one name and parameters (a static and an instance constructor, a type and
	/// a generic type of its name) are two elements, in C# as in VB.NET: each keeps its id at the next
	/// start and a delete of one, named by its id, takes that declaration alone; an instance constructor made
	/// beside a static one is written and kept as one.
	/// </summary>
	[Collection("Start")]
	public class SameNameTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "samename-" + Guid.NewGuid().ToString("N"));
		private string m_file;

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		/// <summary>A start on a folder holding the source, a VB.NET project's or a C# one's; the project's name.</summary>
		private string Open(bool vb, string cs, string visualBasic)
		{
			Directory.CreateDirectory(m_folder);
			if (vb)
				File.WriteAllText(Path.Combine(m_folder, "Lib.vbproj"), "<Project />");
			m_file = Path.Combine(m_folder, vb ? "Cfg.vb" : "Cfg.cs");
			File.WriteAllText(m_file, vb ? visualBasic : cs);
			HostSession.Start();
			return HostSession.OpenProject(m_folder).getName();
		}

		/// <summary>The next start, with the model kept in the folder.</summary>
		private string Reopen()
		{
			HostSession.CloseProject();
			return HostSession.OpenProject(m_folder).getName();
		}

		/// <summary>The children of the kind of the element the path names, by id: "name:Static:" and the names of their members.</summary>
		private System.Collections.Generic.Dictionary<int, string> Children(string path, string metaclass)
		{
			return ((Entity)ModelAccess.getInstance().FindByName(path)).getChildEntities().Cast<Element>().Where(e => e.getUniqueName().getMetaclass() == metaclass)
				.ToDictionary(e => e.getUniqueName().getID(), e => e.getName() + ":" + e.getPropertyValue("Static") + ":" + string.Join(",", ((Entity)e).getChildEntities().Cast<Element>().Where(c => c.getUniqueName().getMetaclass() == "Attribute").Select(c => c.getName())));
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void A_static_and_an_instance_constructor_are_two_elements_each_deleted_alone(bool vb)
		{
			string project = Open(vb, "namespace N\n{\n    public class Cfg\n    {\n        static Cfg() { }\n        public Cfg() { }\n        public void Run() { }\n    }\n}\n",
				"Namespace N\n    Public Class Cfg\n        Shared Sub New()\n        End Sub\n        Public Sub New()\n        End Sub\n        Public Sub Run()\n        End Sub\n    End Class\nEnd Namespace\n");
			var constructors = Children(project + ".N.Cfg", "Constructor");
			Assert.Equal(new[] { "Cfg::", "Cfg:True:" }, constructors.Values.OrderBy(v => v).ToArray());
			int instance = constructors.Single(c => c.Value == "Cfg::").Key, shared = constructors.Single(c => c.Value == "Cfg:True:").Key;
			Assert.Equal("$delete: done", HostSession.Run("$delete", instance.ToString()));
			Assert.Matches(vb ? @"Shared Sub New\(\)\s*End Sub\s*Public Sub Run" : @"static Cfg\(\) \{ \}\s*public void Run", File.ReadAllText(m_file));
			Assert.Empty(StructMoveTests.Errors(m_folder, vb));
			Assert.Equal(new[] { shared }, Children(Reopen() + ".N.Cfg", "Constructor").Keys.ToArray());
		}

		[Fact]
		public void An_instance_constructor_made_beside_a_static_one_is_written_as_an_element_of_its_own()
		{
			string project = Open(false, "namespace N\n{\n    public class Cfg\n    {\n        static Cfg() { }\n    }\n}\n", null);
			Assert.StartsWith("$create_constructor: done", HostSession.Run("$create_constructor", project + ".N.Cfg"));
			Assert.Matches(@"static Cfg\(\) \{ \}\s*public Cfg\(\)", File.ReadAllText(m_file));
			Assert.Empty(StructMoveTests.Errors(m_folder, false));
			Assert.Equal(new[] { "Cfg::", "Cfg:True:" }, Children(Reopen() + ".N.Cfg", "Constructor").Values.OrderBy(v => v).ToArray());
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void A_generic_type_beside_a_type_of_its_name_is_an_element_of_its_own(bool vb)
		{
			string project = Open(vb, "namespace N\n{\n    public class Box\n    {\n        public int A;\n    }\n\n    public class Box<T>\n    {\n        public T B;\n    }\n}\n",
				"Namespace N\n    Public Class Box\n        Public A As Integer\n    End Class\n\n    Public Class Box(Of T)\n        Public B As T\n    End Class\nEnd Namespace\n");
			var types = Children(project + ".N", "Class");
			Assert.Equal(new[] { "Box::A", "Box::B" }, types.Values.OrderBy(v => v).ToArray());
			int plain = types.Single(t => t.Value == "Box::A").Key;
			Assert.Equal("$delete: done", HostSession.Run("$delete", types.Single(t => t.Value == "Box::B").Key.ToString()));
			Assert.DoesNotContain(vb ? "(Of T)" : "<T>", File.ReadAllText(m_file));
			Assert.Contains(vb ? "Public A As Integer" : "public int A;", File.ReadAllText(m_file));
			Assert.Empty(StructMoveTests.Errors(m_folder, vb));
			Assert.Equal(new[] { plain }, Children(Reopen() + ".N", "Class").Keys.ToArray());
		}
	}
}
