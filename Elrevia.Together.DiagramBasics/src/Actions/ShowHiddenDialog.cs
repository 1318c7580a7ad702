/*
 * Chooser dialog with two parts: a tree of the references beneath one element, and a list seeded
 * with that element's hidden descendants from the diagram. The constructor fills the tree from the
 * element's direct references and seeds the list with hidden elements whose parent chain reaches
 * the element. It starts with OK disabled. After the dialog closes, AddedElements and
 * RemovedElements turn the chooser's added and removed items into model elements.
 */
using System.Collections;
using Elrevia.Together.InternalAPI.UI.Choosers;
using Elrevia.Together.InternalAPI.UI.Trees;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Resources;
using ResourcesAccess = Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;

namespace Elrevia.Together.DiagramBasics.Actions
{
	internal class ShowHiddenDialog : AdvancedElementChooser
	{
		/// <summary>
		/// Cached result of AddedElements, built on the first call and null until then;
		/// myRemovedElements works the same way.
		/// </summary>
		private ArrayList myAddedElements;

		private ArrayList myRemovedElements;

		private IDiagram myDiagram;

		private Reference myElement;

		public ShowHiddenDialog(IDiagram diagram, Reference element) : base(new ElementTreeView())
		{
			myDiagram = diagram;
			myElement = element;
			base.ModelTree.ShowDiagramContent = true;
			Text = ResourcesAccess.ResManager.CallerResourceProvider().GetString("dialog.title.showhide");
			base.HelpKeyword = "Help.Topic.ShowHiddenDialog";
			myModelElementsTabPage.Text = ResourcesAccess.ResManager.CallerResourceProvider().GetString("dialog.text.diagramelements");
			mySelectedTabPage.Text = ResourcesAccess.ResManager.CallerResourceProvider().GetString("dialog.text.hiddenelements");
			this.FillTree();
			this.FillHiddenElements();
			this.SetButtonStates();
			myButtonOK.Enabled = false;
		}

		public System.Collections.IList AddedElements()
		{
			// The list is built on the first call and cached. Each call returns a new ArrayList
			// copy, so callers cannot alter the cache, but items the chooser gains later are not
			// reflected.
			if (myAddedElements == null)
			{
				myAddedElements = new System.Collections.ArrayList();
				var enumerator = base.AddedItems.GetEnumerator();
				while (enumerator.MoveNext())
				{
					var item = enumerator.Current as AdvancedElementChooser.ElementListItem;
					// List entries without a model element are skipped.
					if (item != null && item.ModelElement != null)
					{
						myAddedElements.Add(item.ModelElement);
					}
				}
			}
			return new ArrayList(myAddedElements);
		}

		public System.Collections.IList RemovedElements()
		{
			if (myRemovedElements == null)
			{
				myRemovedElements = new System.Collections.ArrayList();
				var enumerator = base.RemovedItems.GetEnumerator();
				while (enumerator.MoveNext())
				{
					var item = enumerator.Current as AdvancedElementChooser.ElementListItem;
					if (item != null && item.ModelElement != null)
					{
						myRemovedElements.Add(item.ModelElement);
					}
				}
			}
			return new ArrayList(myRemovedElements);
		}

		private void FillTree()
		{
			// Only the element's direct references become tree roots. Rebuild then refreshes the
			// tree once for all of them.
			var enumeration = myElement.references();
			while (enumeration.hasMoreElements())
			{
				var reference = enumeration.next();
				base.ModelTree.TreeModel.AddRoot(reference.getUniqueName().getID());
			}
			base.ModelTree.Rebuild();
		}

		private void FillHiddenElements()
		{
			var elements = myDiagram.DiagramVisibility.hiddenElements();
			// A null array leaves the hidden list empty.
			if (elements == null) return;
			for (int i = 0; i < elements.Length; i++)
			{
				Reference r = elements[i].ElementReference;
				if (this.IsUnderElement(r))
				{
					base.AddToListBox(r, true);
				}
			}
		}

		/// <summary>
		/// Walks up from a through getParentReference, comparing unique-name IDs, so a itself
		/// counts as under the element. Example: for element E with child C and grandchild G, the
		/// chain G→C→E matches at E and returns true. A reference outside E reaches a null parent
		/// and returns false.
		/// </summary>
		private bool IsUnderElement(Reference a)
		{
			bool result = false;
			var r = a;
			while (r != null)
			{
				int id = r.getUniqueName().getID();
				if (id == myElement.getUniqueName().getID())
				{
					result = true;
					return result;
				}
				r = r.getParentReference();
			}
			return result;
		}
	}
}
