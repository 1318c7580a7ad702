/*
 * Before an element is deleted from the TG model, removes the CaliberRM integration trace for each
 * requirement attached to it, and refreshes that requirement's icon in the trace tree when removal
 * succeeds. Nothing happens if the element has no requirements or the client is not connected.
 */
using System;
using System.Windows.Forms;

using Elrevia.Together.ModelBasics.BasicPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace CaliberRmTgNet
{
	/// <summary>
	/// OTE callback for when an element has been deleted in the TG model.
	/// </summary>
	public class PreDeletePerformer : BasicPreDeletePerformer
	{
		protected override void PreDelete(Entity entity)
		{
			int elemid = entity.getUniqueName().getID();
			ModelRequirementInfo[] modelRequirements 
				= ModelReqAccess.GetInstance().GetElemRequirements(elemid);
			if (0 == modelRequirements.Length)
				return;
			if (!CaliberClient.GetInstance().IsConnected())
			{
				Logger.GetInstance().Warning(this, "can't delete elements, not connected");
				return;
			}

			Logger.GetInstance().Debug(this, "deleting " + modelRequirements.Length 
				+ " req(s) for elem " + elemid);

			foreach (ModelRequirementInfo modelRequirement in modelRequirements)
			{
				try
				{
					// Built from the entity and requirement the same way PostCreatePerformer
					// builds it, so it names the trace made at creation.
					string vendorObjectId = VendorObjectIdPacker.Pack(entity, modelRequirement.ReqId);
					if (!CaliberClient.GetInstance().RemoveIntegrationTraces(modelRequirement.ReqInfo.ReqId, vendorObjectId))
					{
						Logger.GetInstance().Warning(this, "failed to remove trace " + vendorObjectId
							+ " from req " + modelRequirement.ReqInfo.ReqId);
						continue;
					}
					else
					{
						RequirementNodeFinder fn = new RequirementNodeFinder(modelRequirement.ReqInfo.ReqId);
						TreeNodeSearch.FindNode(((TraceTreeView)CaliberControlAccess.Instance.GetCaliberControl().CreateTraceCommand()).RootNode(),
							fn);
						// Only a requirement node found in the tree gets its icon updated; a miss
						// leaves the tree unchanged.
						if (null != fn.GetMatchedNode())
							fn.GetMatchedNode().UpdateIcon(true);
					}
				}
				catch (Exception e)
				{
					ErrorLogger.Log(this, "failed to delete trace for req " + modelRequirement, e);
				}
			}
		}
	}
}
