/*
 * Shows one requirement and the model elements linked to it, in a sorted tree under a single
 * labelled root node. LoadRequirement rebuilds the root's children as one requirement node holding
 * an element node for each id the model access returns, then expands everything. GetElementIds
 * walks the tree with ElementIdCollector, which gathers the unique id of each element node it
 * visits.
 */
using System.Collections;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Model.Elements;

using CaliberRmTgNet;

class RequirementElementsTree : TraceTreeView
{
	public RequirementElementsTree()
	{
		// this is important
		Sorted = true;

		Nodes.Add(new LabeledTreeNode(StringResources.Instance().GetString("req_elements_node_title"), 4));
	}

	public void Clear()
	{
		// Only the children are removed, so the labelled root added in the constructor stays.
		RootNode().Nodes.Clear();
	}

	public void LoadRequirement(RequirementKey info, ReqLivingStatus status)
	{
		BeginUpdate();
		RootNode().Nodes.Clear();

		// A null key leaves the root empty, as Clear does.
		if (info != null)
		{
			RequirementNode reqNode = new RequirementNode(info, status, false);
			RootNode().Nodes.Add(reqNode);

			int[] elem_ids = ModelReqAccess.GetInstance().GetReqElements(info.GetRequirement().ReqId);

			Logger.GetInstance().Debug(this, "found " + elem_ids.Length + " elems for req " + info.GetRequirement().ReqId.Id);

			foreach (int id in elem_ids)
			{
				// The element is used as found, with no null check, unlike Load in the selection
				// tree.
				Element elem = ModelUtils.FindElement(id);
				ElementTreeNode elemNode = new ElementTreeNode(elem, ElementImageProvider.GetInstance().GetImageIndex(ImageList, elem));
				reqNode.Nodes.Add(elemNode);
			}

			RootNode().ExpandAll();
		}

		EndUpdate();
	}

	public int[] GetElementIds()
	{
		ElementIdCollector collector = new ElementIdCollector();
		TreeNodeSearch.FindNode(RootNode(), collector);
		return collector.ToArray();
	}
}

class ElementIdCollector : ITreeNodeFilter
{
	public bool OnNode(TreeNode Node) 
	{
		// Returning false for every node keeps the search going so all element nodes are
		// collected.
		if (!(Node is ElementTreeNode))
			return false;
		
		ElementTreeNode elemNode = Node as ElementTreeNode;
		elemIds.Add(elemNode.ModelElement().getUniqueName().getID());
		return false;
	}

	public int[] ToArray()
	{
		// An empty collector gives an empty int array.
		return (int[])elemIds.ToArray(typeof(int));
	}

	ArrayList elemIds = new ArrayList();
}
