using System;
using System.IO;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.ModelView;
using Xunit;

namespace Elrevia.Together.Tests.Start
{
	/// <summary>Synchronise Model View (menu 807) with the caret in a lambda or a local function, or on a VB.NET Catch variable, from the program's start: the member around it is selected.</summary>
	[Collection("Start")]
	public class CaretLambdaTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "caretlambda-" + Guid.NewGuid().ToString("N"));

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		/// <summary>Writes the files into the folder, opens it and, with the caret on the start of each written text in the first file, asks 807 and checks the member (below the project) it selects.</summary>
		private void Selects(string[] filesAndTexts, params string[] caretsAndMembers)
		{
			Directory.CreateDirectory(m_folder);
			for (int i = 0; i < filesAndTexts.Length; i += 2)
				File.WriteAllText(Path.Combine(m_folder, filesAndTexts[i]), filesAndTexts[i + 1]);
			HostSession.Start();
			string name = HostSession.OpenProject(m_folder).getName(), file = Path.Combine(m_folder, filesAndTexts[0]), text = filesAndTexts[1];
			for (int i = 0; i < caretsAndMembers.Length; i += 2)
			{
				Assert.Equal("807: done", HostSession.Menu(807, file + ":" + text.IndexOf(caretsAndMembers[i])));
				Assert.Equal(ModelAccess.getInstance().FindByName(name + "." + caretsAndMembers[i + 1]).getUniqueName().getID(), ((IModelTree)ModelViewAccess.GetInstance().ModelViewTree).Selection.Selected);
			}
		}

		[Fact]
		public void Caret_in_a_lambda_or_a_local_function_selects_the_method_around_it_a_partial_methods_parameter_its_method()
		{
			Selects(new[] { "Vessels.cs", "namespace Quay\n{\n\tpublic partial class Vessel\n\t{\n\t\tprivate System.Func<int, int> m_f = fx => fx;\n\t\tpublic int Weigh()\n\t\t{\n\t\t\tSystem.Func<int, int> f = px => { return px; };\n\t\t\tint Inner(int q) { return q; }\n\t\t\treturn f(1) + Inner(2);\n\t\t}\n\t\tpublic void Moor() { }\n\t\tpartial void Stow(int crate) { }\n\t}\n}\n",
				"Stow.cs", "namespace Quay { public partial class Vessel { partial void Stow(int crate); } }\n" },
				"px =>", "Quay.Vessel.Weigh", "Inner(", "Quay.Vessel.Weigh", "q)", "Quay.Vessel.Weigh", "return q", "Quay.Vessel.Weigh", "fx =>", "Quay.Vessel.m_f", "crate)", "Quay.Vessel.Stow");
		}

		[Fact]
		public void Caret_on_a_VB_Catch_variable_or_a_lambdas_parameter_selects_the_function_around_it()
		{
			Selects(new[] { "Vessels.vb", "Namespace Quay\n    Public Class Vessel\n        Public Function Weigh() As Integer\n            Try\n            Catch ex As System.Exception\n            End Try\n            Dim f As System.Func(Of Integer, Integer) = Function(px) px + 1\n            Return f(1)\n        End Function\n    End Class\nEnd Namespace\n", "Vb.vbproj", "<Project />" },
				"ex As", "Quay.Vessel.Weigh", "px)", "Quay.Vessel.Weigh");
		}
	}
}
