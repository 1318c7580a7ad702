/*
 * Checks that menu 807, given a file and a caret offset, selects the Model View tree's member
 * whose code holds the caret. Each check writes sources, starts the host session, opens the folder
 * as a project and compares the tree's selected ID with the ID that FindByName returns for the
 * expected member. Expected names are the project's name followed by the member's dotted path.
 * Classes in the Start collection do not run in parallel with each other, so the static host
 * session and model singletons are not used by two tests at once.
 */
using System;
using System.IO;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.ModelView;
using Xunit;

namespace Elrevia.Together.Tests.Start
{
	/// <summary>Synchronise Model View (menu 807) with the caret on a member's declaration, or on a local's or a parameter's name, in a lambda or a local function (one named as a member too), or in a partial method's body, from the program's start: the member declaring it is selected.</summary>
	[Collection("Start")]
	public class CaretSyncTests : IDisposable
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so each test gets its own temporary folder.
		/// </summary>
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "caret-" + Guid.NewGuid().ToString("N"));

		public void Dispose()
		{
			// The project is closed first. The recursive delete then removes all the test wrote,
			// and it throws if the folder was never made, so every test here creates it.
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		[Fact]
		public void Caret_on_a_fields_modifiers_type_or_line_end_selects_the_field_and_in_an_accessor_its_property()
		{
			string file = Path.Combine(m_folder, "Animal.cs"), text = "namespace Zoo\n{\n\tpublic class Animal\n\t{\n\t\tprivate int age;\n\t\tpublic event System.EventHandler Fed;\n\t\tpublic int Legs { get { return 4; } }\n\t}\n}\n";
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(file, text);
			HostSession.Start();
			string name = HostSession.OpenProject(m_folder).getName();
			// These are raw IndexOf results, without the +1 that Selects adds. They fall inside
			// the private modifier, at the field's type (the text's first int), just past age's
			// semicolon at the line end, in the event's type, and in Legs's getter.
			foreach (int offset in new[] { text.IndexOf("rivate"), text.IndexOf("int"), text.IndexOf("age;") + 4, text.IndexOf("EventHandler"), text.IndexOf("return 4") })
			{
				Assert.Equal("807: done", HostSession.Menu(807, file + ":" + offset));
				// The expected member follows from where the offset lies: EventHandler comes after
				// public event but before Legs, so that check expects Fed, while return 4 lies
				// past Legs and expects the property.
				Element selected = ModelAccess.getInstance().FindByName(name + (offset < text.IndexOf("public event") ? ".Zoo.Animal.age" : offset < text.IndexOf("Legs") ? ".Zoo.Animal.Fed" : ".Zoo.Animal.Legs"));
				Assert.Equal(selected.getUniqueName().getID(), ((IModelTree)ModelViewAccess.GetInstance().ModelViewTree).Selection.Selected);
			}
		}

		/// <summary>Opens the folder and, with the caret on the start of each written text in the file, asks 807 and checks the member (below the project) it selects.</summary>
		private static void Selects(string folder, string file, params string[] caretsAndMembers)
		{
			HostSession.Start();
			string name = HostSession.OpenProject(folder).getName(), text = File.ReadAllText(file);
			// Arguments alternate caret text and expected member, hence the step of two; an odd
			// count makes the read of i + 1 go out of range.
			for (int i = 0; i < caretsAndMembers.Length; i += 2)
			{
				// IndexOf finds only the first occurrence, so a caret text must first appear where
				// the check means it. A missing text gives -1, and so offset 0.
				Assert.Equal("807: done", HostSession.Menu(807, file + ":" + (text.IndexOf(caretsAndMembers[i]) + 1)));
				Assert.Equal(ModelAccess.getInstance().FindByName(name + "." + caretsAndMembers[i + 1]).getUniqueName().getID(), ((IModelTree)ModelViewAccess.GetInstance().ModelViewTree).Selection.Selected);
			}
		}

		[Fact]
		public void Caret_on_a_locals_or_parameters_name_or_in_a_foreach_selects_its_method_in_CSharp_and_VB()
		{
			string cs = Path.Combine(m_folder, "Cs"), vb = Path.Combine(m_folder, "Vb");
			Directory.CreateDirectory(cs);
			Directory.CreateDirectory(vb);
			File.WriteAllText(Path.Combine(cs, "Vessels.cs"), "namespace Quay.Fleet\n{\n\tpublic class Vessel\n\t{\n\t\tprivate System.Collections.ArrayList m_cargo;\n\t\tpublic int Weigh()\n\t\t{\n\t\t\tint total = 0;\n\t\t\tforeach (object o in m_cargo)\n\t\t\t{\n\t\t\t\ttotal += o.GetHashCode();\n\t\t\t}\n\t\t\treturn total;\n\t\t}\n\t\tpublic void Moor(string berth)\n\t\t{\n\t\t}\n\t}\n}\n");
			// Each VB folder also gets a one-element .vbproj beside its source.
			File.WriteAllText(Path.Combine(vb, "Vb.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(vb, "Vessels.vb"), "Namespace Quay.Fleet\n    Public Class Vessel\n        Public Function Weigh() As Integer\n            Dim total As Integer = 0\n            Return total\n        End Function\n        Public Sub Moor(berth As String)\n        End Sub\n    End Class\nEnd Namespace\n");
			// m_cargo; first occurs on the field's declaration, not in the foreach's in m_cargo),
			// so it expects the field, while total += o in the loop body expects Weigh.
			Selects(cs, Path.Combine(cs, "Vessels.cs"), "int total", "Quay.Fleet.Vessel.Weigh", "total = 0", "Quay.Fleet.Vessel.Weigh", "total += o", "Quay.Fleet.Vessel.Weigh", "return total", "Quay.Fleet.Vessel.Weigh", "berth)", "Quay.Fleet.Vessel.Moor", "m_cargo;", "Quay.Fleet.Vessel.m_cargo");
			Selects(vb, Path.Combine(vb, "Vessels.vb"), "total As", "Quay.Fleet.Vessel.Weigh", "Return total", "Quay.Fleet.Vessel.Weigh", "berth As", "Quay.Fleet.Vessel.Moor");
		}

		[Fact]
		public void Caret_on_a_local_in_an_accessor_a_nested_class_or_a_partials_other_file_selects_the_member_around_it()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Hold.cs"), "namespace Quay\n{\n\tpublic partial class Hold\n\t{\n\t\tpublic void First() { }\n\t\tpublic void Second() { }\n\t\tpublic void Third() { }\n\t\tpublic int this[int slot] { get { int n = slot; return n; } }\n\t\tpublic class Crate { public void Open() { int lid = 1; } }\n\t}\n}\n");
			File.WriteAllText(Path.Combine(m_folder, "Hold2.cs"), "namespace Quay { public partial class Hold { public void Load() { int k = 2; } } }\n");
			// n = slot sits in the indexer's getter, whose member is named this; lid expects Open
			// of the nested Crate, not Hold.
			Selects(m_folder, Path.Combine(m_folder, "Hold.cs"), "n = slot", "Quay.Hold.this", "lid", "Quay.Hold.Crate.Open");
			Selects(m_folder, Path.Combine(m_folder, "Hold2.cs"), "k = 2", "Quay.Hold.Load");
		}

		[Fact]
		public void Caret_in_a_lambda_or_a_local_function_selects_the_method_around_it_a_partial_methods_parameter_its_method()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Vessels.cs"), "namespace Quay\n{\n\tpublic partial class Vessel\n\t{\n\t\tprivate System.Func<int, int> m_f = fx => fx;\n\t\tpublic int Weigh()\n\t\t{\n\t\t\tSystem.Func<int, int> f = px => { return px; };\n\t\t\tint Inner(int q) { return q; }\n\t\t\treturn f(1) + Inner(2);\n\t\t}\n\t\tpublic void Moor() { }\n\t\tpartial void Stow(int crate) { }\n\t}\n}\n");
			File.WriteAllText(Path.Combine(m_folder, "Stow.cs"), "namespace Quay { public partial class Vessel { partial void Stow(int crate); } }\n");
			// Inner( first occurs at the local function's declaration, before the Inner(2) call.
			// fx => is a lambda in a field initializer, so it expects m_f. crate) first occurs in
			// the partial Stow that has a body.
			Selects(m_folder, Path.Combine(m_folder, "Vessels.cs"), "px =>", "Quay.Vessel.Weigh", "Inner(", "Quay.Vessel.Weigh", " q)", "Quay.Vessel.Weigh", "return q", "Quay.Vessel.Weigh", "fx =>", "Quay.Vessel.m_f", " crate)", "Quay.Vessel.Stow");
		}

		[Fact]
		public void Caret_on_a_local_function_named_as_a_member_or_in_a_partial_methods_body_selects_the_method_around_it()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Hold.cs"), "namespace Quay\n{\n\tpublic partial class Hold\n\t{\n\t\tpublic int Validate(int v) { return v; }\n\t\tpublic void Save() { bool Validate(string w) { return w.Length > 0; } Validate(\"x\"); }\n\t\tpartial void Stow(int crate);\n\t\tpublic void Moor() { }\n\t\tpartial void Stow(int crate) { int lid = crate; }\n\t}\n}\n");
			// Validate(string declares a local function named like a member and expects Save,
			// while Validate(int is the member itself. lid = lies in the body of Stow, whose
			// bodiless declaration comes before Moor.
			Selects(m_folder, Path.Combine(m_folder, "Hold.cs"), "Validate(string", "Quay.Hold.Save", " w.Length", "Quay.Hold.Save", "Validate(int", "Quay.Hold.Validate", "lid =", "Quay.Hold.Stow");
		}

		[Fact]
		public void Caret_on_a_VB_Catch_variable_or_a_lambdas_parameter_selects_the_function_around_it()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Vb.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Vessels.vb"), "Namespace Quay\n    Public Class Vessel\n        Public Function Weigh() As Integer\n            Try\n            Catch ex As System.Exception\n            End Try\n            Dim f As System.Func(Of Integer, Integer) = Function(px) px + 1\n            Return f(1)\n        End Function\n    End Class\nEnd Namespace\n");
			Selects(m_folder, Path.Combine(m_folder, "Vessels.vb"), " ex As", "Quay.Vessel.Weigh", "(px)", "Quay.Vessel.Weigh");
		}

		[Fact]
		public void Caret_on_a_local_or_a_lambdas_parameter_in_a_VB_partial_methods_body_selects_that_method_not_the_member_before()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Vb.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Hold.vb"), "Namespace Quay\n    Partial Public Class Hold\n        Partial Private Sub Go(n As Integer)\n        End Sub\n        Public Sub Mid()\n        End Sub\n        Private Sub Go(n As Integer)\n            Dim k As Integer = n + 1\n            Dim f = Function(px) px + k\n        End Sub\n    End Class\nEnd Namespace\n");
			// The bodiless Go precedes Mid and the Go with a body follows it; k and px lie in that
			// body and expect Go, not Mid.
			Selects(m_folder, Path.Combine(m_folder, "Hold.vb"), " k As", "Quay.Hold.Go", "(px)", "Quay.Hold.Go");
		}
	}
}
