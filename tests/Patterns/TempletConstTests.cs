using System;
using System.IO;
using Elrevia.Stubs.Host;
using Xunit;

namespace Elrevia.Together.Tests.Patterns
{
	/// <summary>
	/// A class of a C# or VB.NET project of a user's own opened by the start, saved as a templet and the
	/// templet applied, both behind the licence check: its const and read-only fields.
	/// </summary>
	[Collection("Start")]
	public class TempletConstTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "Quarry" + Guid.NewGuid().ToString("N"));

		public TempletConstTests()
		{
			Directory.CreateDirectory(m_folder);
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		/// <summary>
		/// Stone (a const, which a case or another const uses, and a read-only field) saved as a templet on a class
		/// diagram of its namespace and applied there: Stone1's fields are const and read-only again (the const not
		/// static, which it is already), and the sources compile.
		/// </summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void A_templet_applies_const_and_read_only_fields_as_they_were_saved(bool vb)
		{
			if (vb)
				File.WriteAllText(Path.Combine(m_folder, "Quarry.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, vb ? "Stone.vb" : "Stone.cs"), vb
				? "Namespace Quarry\n    Public Class Stone\n        Const Limit As Integer = 10\n        ReadOnly label As String\n\n"
					+ "        Public Function Doubled() As Integer\n            Const twice As Integer = Limit * 2\n            Return twice\n        End Function\n    End Class\nEnd Namespace\n"
				: "namespace Quarry\n{\n    public class Stone\n    {\n        const int Limit = 10;\n        readonly string label = \"stone\";\n\n"
					+ "        public string Name(int n)\n        {\n            switch (n)\n            {\n                case Limit: return label;\n            }\n            return \"\";\n        }\n    }\n}\n");
			string quarry = HostSession.OpenProject(m_folder).getName() + ".Quarry";
			TempletAccessorUndoTests.SaveAndApplyTemplet(quarry, "Stone", "StoneTemplet" + (vb ? "Vb" : ""));

			string stone1 = File.ReadAllText(Path.Combine(m_folder, vb ? "Stone1.vb" : "Stone1.cs"));
			Assert.Contains(vb ? "Private Const Limit As Integer = 10" : "private const int Limit = 10;", stone1);
			Assert.Contains(vb ? "Private ReadOnly label As String" : "private readonly string label = \"stone\";", stone1);
			Assert.Empty(Sources.StructMoveTests.Errors(m_folder, vb));
		}

		/// <summary>
		/// Dog, whose constructor calls Animal's (`: base(1)`; Animal has no other), saved as a templet and applied:
		/// Dog1's constructor calls Animal's, and the sources compile.
		/// </summary>
		[Fact]
		public void A_templet_applies_a_constructors_base_call()
		{
			File.WriteAllText(Path.Combine(m_folder, "Dog.cs"), "namespace Zoo\n{\n    public abstract class Animal\n    {\n        public Animal(int age)\n        {\n        }\n    }\n\n"
				+ "    public class Dog : Animal\n    {\n        public Dog() : base(1)\n        {\n        }\n    }\n}\n");
			TempletAccessorUndoTests.SaveAndApplyTemplet(HostSession.OpenProject(m_folder).getName() + ".Zoo", "Dog", "DogTemplet");

			Assert.Contains("public Dog1() : base(1)\n", File.ReadAllText(Path.Combine(m_folder, "Dog1.cs")).Replace("\r", ""));
			Assert.Empty(Sources.StructMoveTests.Errors(m_folder, false));
		}
	}
}
