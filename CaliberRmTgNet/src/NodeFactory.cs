/*
 * Builds the WinForms tree nodes for requirements. CreateNode turns a server tree node into a
 * baseline, type or requirement node according to its kind. CreateRequirementNode looks up the
 * requirement's type tag on the server through FindEntry, and the result decides whether the node
 * is shown Alive or Dead.
 */
using System.Windows.Forms;

using CaliberRmTgNet;

class NodeFactory
{
	public static TreeNode CreateNode(Starbase.CaliberRM.Interop.RequirementTreeNode Node)
	{
		RequirementInfo reqInfo = new RequirementInfo(
			CaliberClient.GetInstance().Server,
			((Starbase.CaliberRM.Interop.ICaliberObjectID)Node.AssociatedObjectID).IDNumber,
			Node.Name);

		// Kinds are tested in this order. A node of none of the three kinds gives null, and
		// RequirementTreeView.AddNode then skips that node together with its children.
		if (Node.ProjectNode)
			return new BaselineNode(reqInfo, Config.GetInstance().GetProperty("LastBaselineName", ""));
		else if (Node.RequirementTypeNode)
			return new RequirementTypeNode(reqInfo, Node.RequirementTypeTag);
		else if (Node.RequirementNode)
		{
			RequirementKey id = new RequirementKey(reqInfo.ReqId.Server, reqInfo.ReqId.Id, reqInfo.Name, Node.RequirementTypeTag);
			return new RequirementNode(id, ReqLivingStatus.Alive, true);
		}
		else
			return null;
	}


	public static RequirementNode CreateRequirementNode(RequirementInfo ReqInfo, bool CheckTracedStatus)
	{
		bool tagFoundInModel = false; 
		
		RequirementKey id = FindEntry(ReqInfo, out tagFoundInModel);
		// A null field set from the server marks the requirement Dead; its key is still built,
		// with a null type tag.
		ReqLivingStatus reqStatus = tagFoundInModel ? ReqLivingStatus.Alive : ReqLivingStatus.Dead;

		return new RequirementNode(id, reqStatus, CheckTracedStatus);
	}

	public static RequirementKey FindEntry(RequirementInfo ReqInfo, out bool TagFoundInModel)
	{
		string typeTag = null;
		TagFoundInModel = false;

		SettingsStore reqFields = CaliberClient.GetInstance().GetRequirementFields(ReqInfo.ReqId, new string[] { "TypeTag" });
		if (reqFields != null)
		{
			typeTag = reqFields.GetValueByName("TypeTag");
			// This is set whenever the server returns a field set, even if the TypeTag value in it
			// is null.
			TagFoundInModel = true;
		}

		RequirementKey id = new RequirementKey(ReqInfo.ReqId.Server, ReqInfo.ReqId.Id, ReqInfo.Name, typeTag);

		return id;
	}

}
