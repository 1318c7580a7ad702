/*
 * Shows the UML elements currently selected in the model as children of one labelled root, each
 * with the requirements attached to it. Refresh scans the selection, removes duplicates and passes
 * the result to Load. Load rebuilds the tree unless Force is false and the set of element ids is
 * unchanged; mElemsIds records the ids of the last load for that check. Requirement nodes here are
 * always built with trace checking off.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Model.Elements;

using CaliberRmTgNet;

partial class SelectedElementsTree : TraceTreeView
{
	/// <summary>
	/// Holds the ids from the last Load as a set: keys only, values null.
	/// </summary>
	private Hashtable mElemsIds;

	public SelectedElementsTree()
	{
		// this is important
		Sorted = true;

		mElemsIds = new Hashtable();

		Nodes.Add(new LabeledTreeNode(StringResources.Instance().GetString("selected_elems_node_title"), 0));
	}


	public void Refresh(bool CheckTracedStatus)
	{
		ArrayList selection = FilterDuplicateUMLelemIds(ModelUtils.ScanSelection());
		// The flag doubles as Load's Force, so with false the tree is left as it is when the
		// selection has not changed.
		Load(selection, CheckTracedStatus);
	}

	public bool AddRequirement(int ElemUniqueId, RequirementKey ReqInfo, ReqLivingStatus Status)
	{
		ElementTreeNode elemNode = FindElemNode(ElemUniqueId);

		// elem might not yet be shown, no element with given id
		if (elemNode == null)
			return false;

		RequirementNode reqNode = new RequirementNode(ReqInfo, Status, false);

		elemNode.Nodes.Add(reqNode);
		
		return true;
	}

	public int[] GetElementIds()
	{
		int[] uids = new int[RootNode().Nodes.Count];
		for (int i = 0; i < RootNode().Nodes.Count; i++)
			uids[i] = ((RootNode().Nodes[i] as ElementTreeNode).ElementId());

		return uids;
	}

	public RequirementKey SelectedEntry()
	{
		if (base.SelectedNode == null || !(base.SelectedNode is RequirementNode))
			return null;

		return (base.SelectedNode as RequirementNode).Entry;
	}

	public new RequirementNode SelectedNode()
	{
		if (base.SelectedNode == null || !(base.SelectedNode is RequirementNode))
			return null;

		return base.SelectedNode as RequirementNode;
	}

	void GetReqsForElem(TreeNode ReqsNode, Element entity)
	{
		Logger.GetInstance().Debug(this, "reading requirements for element " + entity.getUniqueName().getID());

		// were getting the model requirements just to find out ref tags of the requirements
		// to be displayed in the browser
		ModelRequirementInfo[] reqsInfo = new ModelRequirementInfo[0];;
		try
		{
			// Any failure while reading is logged, and the element is then shown with no
			// requirements.
			reqsInfo = ModelReqAccess.GetInstance().GetElemRequirements(entity);
		}
		catch (Exception e)
		{
			Logger.GetInstance().Debug(this, e.Message + e.StackTrace);
		}

		Logger.GetInstance().Debug(this, "got " + reqsInfo.Length + " requirements  for element " + entity.getUniqueName().getID());
		foreach (ModelRequirementInfo info in reqsInfo)
		{
			RequirementNode reqNode = NodeFactory.CreateRequirementNode(info.ReqInfo, false);
			ReqsNode.Nodes.Add(reqNode);

			Logger.GetInstance().Debug(this, "added req node " + info.ReqId.Id);
		}
	}

	private ElementTreeNode FindElemNode(int ElemUniqueId)
	{
		ElementTreeNode elemNode;
		foreach (TreeNode node in RootNode().Nodes)
		{
			elemNode = node as ElementTreeNode;
			if (elemNode == null)
				continue; // this could be the comment box

			if (elemNode.ModelElement().getUniqueName().getID() == ElemUniqueId)
				return elemNode;
		}

		return null;
	}

	public void Load(ArrayList UmlElements, bool Force)
	{
		// If {3,7} was loaded before and [7,3] is passed now, the count matches and every id is
		// present, so nothing is rebuilt. Passing [3,7,9] changes the count and reloads the tree.
		if (Force == false &&
		    ModelElementsToTreeSynchronized(UmlElements) == true)
			return;

		BeginUpdate();
		RootNode().Nodes.Clear();

		foreach (int id in UmlElements)
		{
			Element elem = ModelUtils.GetEntity(ModelUtils.FindElement(id));
			if (elem == null)
				continue; // could be comment box, for example

			ElementTreeNode elemNode = new ElementTreeNode(elem, ElementImageProvider.GetInstance().GetImageIndex(ImageList, elem));
			GetReqsForElem(elemNode, elem);

			RootNode().Nodes.Add(elemNode);
		}

		RootNode().ExpandAll();
		EndUpdate();
		// Every id passed is recorded, including ids whose element lookup failed and which got no
		// node. Duplicates must already be removed, because Hashtable.Add throws on a repeated
		// key.
		UpdateElementIdsForTreeNodes(UmlElements);

		base.SelectedNode = RootNode();
	}

	bool ModelElementsToTreeSynchronized(ArrayList UmlElements)
	{
		if (UmlElements.Count != mElemsIds.Count)
			return false;

		foreach (int elemId in UmlElements)
			if (mElemsIds.Contains(elemId) == false)
				return false;

		return true;
	}

	void UpdateElementIdsForTreeNodes(ArrayList UmlElements)
	{
		mElemsIds.Clear();
		foreach (int elemId in UmlElements)
			mElemsIds.Add(elemId, null);
	}

	ArrayList FilterDuplicateUMLelemIds(ArrayList UmlIds)
	{
		ArrayList ret = new ArrayList();
		// Keeps the first occurrence of each id, in order, and drops ids the model no longer
		// finds. Contains on an ArrayList makes this quadratic in the selection size.
		foreach (int id in UmlIds)
			if (ModelUtils.FindElement(id) != null && !ret.Contains(id))
				ret.Add(id);
		return ret;
	}
}
