using System.Windows.Forms;

using Elrevia.Together.ModelBasics.BasicPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace CaliberRmTgNet
{
	/// <summary>
	/// notify element view nodes when another element name has been changed in the Tg model
	/// </summary>
	public class PostNamePropertyPerformer : BasicPostPropertyPerformer
	{
		protected override void PostSetValue(Element element, string propName, string newValue, string oldValue)
		{
			// Runs before the view checks, so subclasses are notified even when no caliber control
			// is open.
			processRenamedElement(element as Entity);

			// check if an element has been renamed that is shown in any view
			if (null == CaliberControlAccess.Instance.GetCaliberControl())
				return;
			int elemid = element.getUniqueName().getID();

			// check the outgoing req view (id = requirement)
			int[] outgoing_ids = CaliberControlAccess.Instance.GetCaliberControl().GetSelectedElemsTree().GetElementIds();
			// Only the first match is acted on; the whole tree is refreshed once, not per matching
			// node.
			foreach(int modelid in outgoing_ids)
				if (elemid == modelid)
				{
					// repaint all views, just to be sure
					TreeNodeSearch.FindNode(((TraceTreeView)CaliberControlAccess.Instance.GetCaliberControl().GetSelectedElemsTree()).RootNode(), new RefreshNodeVisitor());
					break;
				}

			// check the incoming req view (id=model element)
			int[] incoming_ids = CaliberControlAccess.Instance.GetCaliberControl().GetSelectedReqsTree().GetElementIds();
			foreach(int modelid in incoming_ids)
				if (elemid == modelid)
				{
					// repaint all views, just to be sure
					TreeNodeSearch.FindNode(((TraceTreeView)CaliberControlAccess.Instance.GetCaliberControl().GetSelectedReqsTree()).RootNode(), new RefreshNodeVisitor());
					break;
				}
		}

		/// <summary>
		/// user notification after an element was renamed
		/// </summary>
		protected virtual void processRenamedElement(Entity entity)
		{			
		}

		private class RefreshNodeVisitor : ITreeNodeFilter
		{
			/// <summary>
			/// Always returns false so FindNode visits every node in the tree.
			/// </summary>
			public virtual bool OnNode(TreeNode Node)
			{
				ElementTreeNode elementNode = Node as ElementTreeNode;
				if (null == elementNode)
					return false;
				elementNode.UpdateText();
				return false;
			}
		}
	}
}
