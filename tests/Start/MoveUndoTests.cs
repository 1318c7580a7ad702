using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.InternalAPI.Undo;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.ServiceProvider;
using Xunit;

namespace Elrevia.Together.Tests.Start
{
	/// <summary>A type cut and pasted into another namespace from the program's start, then undone through the IDE core's undo, on a C# and a VB.NET project.</summary>
	[Collection("Start")]
	public class MoveUndoTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "moveundo-" + Guid.NewGuid().ToString("N"));

		public MoveUndoTests()
		{
			Directory.CreateDirectory(Path.Combine(m_folder, "Billing"));
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		/// <summary>The lines of together.model as the project closed leaves it, each cut after its id, parent, kind and what it stands for (a link's ends, a node's element).</summary>
		private string[] Model()
		{
			HostSession.CloseProject();
			return File.ReadAllLines(Path.Combine(m_folder, ModelAccess.ModelFileName)).Select(l => string.Join("\t", l.Split('\t').Take(4))).OrderBy(l => l).ToArray();
		}

		/// <summary>The PNGs of the class diagram Store and of the namespace's default diagram.</summary>
		private byte[][] Drawn(string ns, string name)
		{
			HostSession.Png(ns + ".Store", Path.Combine(m_folder, name + "-store.png"));
			HostSession.Png(ns + ".PackageDiagram1", Path.Combine(m_folder, name + "-default.png"));
			return new[] { File.ReadAllBytes(Path.Combine(m_folder, name + "-store.png")), File.ReadAllBytes(Path.Combine(m_folder, name + "-default.png")) };
		}

		/// <summary>
		/// The undo of a move puts back the type as the element it was, with its association link and its
		/// nodes on a class diagram and on its namespace's open default diagram, as the undo of a delete does.
		/// </summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void Undo_of_a_move_keeps_the_type_its_links_and_its_nodes(bool vb)
		{
			string ext = vb ? ".vb" : ".cs";
			if (vb)
			{
				File.WriteAllText(Path.Combine(m_folder, "Shop.vbproj"), "<Project />");
				File.WriteAllText(Path.Combine(m_folder, "Shop.vb"), "Namespace Shop\n    Public Class Product\n    End Class\n\n    Public Class Book\n        Inherits Product\n        Public Writer As Author\n    End Class\n\n"
					+ "    Public Class Author\n    End Class\n\n    Public Class Cart\n    End Class\n\n    Public Class Customer\n    End Class\nEnd Namespace\n");
				File.WriteAllText(Path.Combine(m_folder, "Billing", "Invoice.vb"), "Namespace Shop.Billing\n    Public Class Invoice\n    End Class\nEnd Namespace\n");
			}
			else
			{
				File.WriteAllText(Path.Combine(m_folder, "Shop.cs"), "namespace Shop\n{\n\tpublic class Product\n\t{\n\t}\n\n\tpublic class Book : Product\n\t{\n\t\tpublic Author Writer;\n\t}\n\n"
					+ "\tpublic class Author\n\t{\n\t}\n\n\tpublic class Cart\n\t{\n\t}\n\n\tpublic class Customer\n\t{\n\t}\n}\n");
				File.WriteAllText(Path.Combine(m_folder, "Billing", "Invoice.cs"), "namespace Shop.Billing\n{\n\tpublic class Invoice\n\t{\n\t}\n}\n");
			}
			string ns = HostSession.OpenProject(m_folder).getName() + ".Shop";
			ReferenceCollection store = ((Entity)ModelAccess.getInstance().FindByName(ns)).createChildReferenceCollection("Class Diagram", null);
			store.setPropertyValue("$name", "Store");
			foreach (string type in new[] { "Book", "Author", "Cart", "Customer" })
				store.addReference((Entity)ModelAccess.getInstance().FindByName(ns + "." + type), null);
			Assert.Equal("$create_association_link: done", HostSession.Run("$create_association_link", ns + ".Store.Book", ns + ".Store.Author"));
			HostSession.Png(ns + ".PackageDiagram1", Path.Combine(m_folder, "made.png"));
			string shop = File.ReadAllText(Path.Combine(m_folder, "Shop" + ext));
			string[] before = Model();

			HostSession.OpenProject(m_folder);
			byte[][] drawn = Drawn(ns, "before");
			int book = ModelAccess.getInstance().FindByName(ns + ".Book").getUniqueName().getID();
			Assert.Equal("$cut: done", HostSession.Run("$cut", ns + ".Book"));
			Assert.Equal("$paste: done", HostSession.Run("$paste", ns + ".Billing"));
			((IUndoService)ServiceProvider.Instance.GetService(typeof(IUndoService))).Undo();
			Assert.Equal(shop, File.ReadAllText(Path.Combine(m_folder, "Shop" + ext)));
			Assert.False(File.Exists(Path.Combine(m_folder, "Billing", "Book" + ext)));
			Assert.Equal(book, ModelAccess.getInstance().FindByName(ns + ".Book").getUniqueName().getID());
			Assert.Equal(drawn, Drawn(ns, "after"));
			Assert.Equal(before, Model());
		}
	}
}
