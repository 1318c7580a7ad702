using System;
using System.Collections.Generic;
using System.IO;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Interaction
{
	/// <summary>
	/// A VB.NET method's body read by the jobs that read code: its sequence diagram (Sdr) and a templet
	/// saved from its class (DesignPatterns), on a VB.NET project of a user's own opened by the start, behind the
	/// licence check.
	/// </summary>
	[Collection("Start")]
	public class VbSequenceTempletTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "Farm" + Guid.NewGuid().ToString("N"));

		private const string Barn = "Imports System.Collections.Generic\n\nNamespace Farm\n"
			+ "    Public Class Cow\n        Public Sub Eat(amount As Integer)\n        End Sub\n\n        Public Function Hungry() As Boolean\n            Return True\n        End Function\n    End Class\n\n"
			+ "    Public Class Silo\n        Public Function Take(amount As Integer) As Integer\n            Return amount\n        End Function\n    End Class\n\n"
			+ "    Public Class Barn\n        Private store As New Silo()\n        Private herd As New List(Of Cow)\n\n"
			+ "        Public Sub FeedAll(n As Integer)\n            Dim extra As New Cow()\n            For i As Integer = 0 To n - 1\n"
			+ "                If extra.Hungry Then\n                    extra.Eat(store.Take(i))\n                Else\n                    Count()\n                End If\n            Next\n"
			+ "            For Each c As Cow In herd\n                c.Eat(1)\n            Next\n"
			+ "            While n > 0\n                n -= 1\n                Me.Count()\n            End While\n        End Sub\n\n"
			+ "        Public Function Check(n As Integer) As Integer\n            Dim cow As Cow = New Cow()\n"
			+ "            If n = 0 Then\n                cow.Eat(0)\n            ElseIf n = 1 Then\n                cow.Eat(1)\n            Else\n                cow.Eat(2)\n            End If\n"
			+ "            Select Case n\n                Case 1, 2\n                    cow.Eat(n)\n                Case Else\n                    Count\n            End Select\n"
			+ "            Try\n                store.Take(n)\n            Catch ex As System.Exception\n                Count()\n            Finally\n                Count()\n            End Try\n"
			+ "            Do\n                n = store.Take(n - 1)\n            Loop Until n <= 0\n"
			+ "            With cow\n                .Eat(3)\n            End With\n            Return store.Take(n)\n        End Function\n\n"
			+ "        Private Sub Count()\n        End Sub\n    End Class\nEnd Namespace\n";

		public VbSequenceTempletTests()
		{
			Directory.CreateDirectory(m_folder);
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		/// <summary>The VB.NET project of Barn.vb, opened by the start: its name.</summary>
		private string Open()
		{
			File.WriteAllText(Path.Combine(m_folder, "Farm.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Barn.vb"), Barn);
			return HostSession.OpenProject(m_folder).getName();
		}

		/// <summary>
		/// The method's sequence diagram, generated past the licence check of the action's CanApply: what
		/// the first activation of its object holds, in order, each message as "operation@lifeline" and
		/// each block as "type(expression)", with what it holds in brackets.
		/// </summary>
		private static string Outline(string project, string method)
		{
			foreach (Entity e in SdrTests.Generated(project + ".Farm." + method, method).getChildEntities())
				if (e.getName() == "initial")
					foreach (Entity activation in e.getChildEntities())
						if (activation.getUniqueName().getMetaclass() == "Activation")
							return Of(activation);
			return null;
		}

		private static string Of(Entity activation)
		{
			List<string> parts = new List<string>();
			foreach (Entity e in activation.getChildEntities())
			{
				string metaclass = e.getUniqueName().getMetaclass();
				if (metaclass == "Message Link")
				{
					Link message = (Link)e;
					Element lifeline = message.Destination.getParent();
					while (lifeline.getUniqueName().getMetaclass() != "Object")
						lifeline = lifeline.getParent();
					parts.Add(message.getPropertyValue("Operation") + "@" + lifeline.getName());
				}
				else if (metaclass == "Conditional Block")
					parts.Add(e.getPropertyValue("StatementType") + "(" + e.getPropertyValue("StatementExpression") + ")[" + Of(e) + "]");
			}
			return string.Join(" ", parts);
		}

		/// <summary>
		/// Barn.FeedAll's diagram holds, as the same method's in C# does, the creation of its local, the
		/// For loop with the If (its condition's call first, a call named without parentheses) and its
		/// Else, the For Each and the While, each with its calls in order, a call on Me a self call.
		/// </summary>
		[Fact]
		public void A_VB_methods_sequence_diagram_shows_its_calls_loops_and_ifs_in_order()
		{
			Assert.Equal("'<<create>>'@extra for(i As Integer = 0;i <= n - 1;i += 1)[Hungry():Boolean@extra if(extra.Hungry)[Take(Integer):Integer@Farm.Barn.store Eat(Integer)@extra] "
				+ "else()[Count()@initial]] foreach(Cow c in herd)[Eat(Integer)@c] while(n > 0)[Count()@initial]", Outline(Open(), "Barn.FeedAll"));
		}

		/// <summary>
		/// Barn.Check's diagram: an ElseIf is an if in the else part, a Select Case gives a case for each
		/// value (Case Else a default) and holds a call named without parentheses, Try its try, catch
		/// and finally, Do ... Loop Until a do-while block read as Not (...), a With block's .Eat a call on
		/// its object, and Return its call.
		/// </summary>
		[Fact]
		public void A_VB_methods_ElseIf_Select_Try_Do_and_With_blocks_hold_their_calls()
		{
			Assert.Equal("'<<create>>'@cow if(n = 0)[Eat(Integer)@cow] else()[if(n = 1)[Eat(Integer)@cow] else()[Eat(Integer)@cow]] switch(n)[case(1)[] case(2)[] Eat(Integer)@cow default()[] Count()@initial] "
				+ "try()[Take(Integer):Integer@Farm.Barn.store] catch(ex)[Count()@initial] finally()[Count()@initial] do_while(Not (n <= 0))[Take(Integer):Integer@Farm.Barn.store] "
				+ "Eat(Integer)@cow Take(Integer):Integer@Farm.Barn.store", Outline(Open(), "Barn.Check"));
		}

		/// <summary>
		/// Barn saved as a templet (on a class diagram of its namespace) and the templet applied there, both
		/// behind the licence check: Barn1's methods come back with the statements of Barn's, and the sources compile.
		/// </summary>
		[Fact]
		public void A_VB_class_saved_as_a_templet_comes_back_with_its_method_bodies()
		{
			Patterns.TempletAccessorUndoTests.SaveAndApplyTemplet(Open() + ".Farm", "Barn", "BarnTemplet");
			string barn1 = File.ReadAllText(Path.Combine(m_folder, "Barn1.vb")).Replace("\r", "");
			int start = Barn.IndexOf("        Public Sub FeedAll"), end = Barn.IndexOf("        Public Function Check");
			Assert.Contains(Barn.Substring(start, end - start).TrimEnd('\n'), barn1);
			Assert.Contains("                .Eat(3)\n            End With\n            Return store.Take(n)\n        End Function\n", barn1);
			Assert.Empty(Sources.StructMoveTests.Errors(m_folder, true));
		}
	}
}
