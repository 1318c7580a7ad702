/*
 * After an element is created in the TG model, creates a CaliberRM integration trace for each
 * requirement the new element already carries in its model properties.
 */
using System;

using Elrevia.Together.ModelBasics.BasicPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace CaliberRmTgNet
{
	/// <summary>
	/// OTE callback for when an element has been created in the TG model
	/// </summary>
	public class PostCreatePerformer : BasicPostCreatePerformer
	{
		protected override void PostCreate(Entity parent, Entity child)
		{
			int elemid = child.getUniqueName().getID();
			ModelRequirementInfo[] modelRequirements = ModelReqAccess.GetInstance().GetElemRequirements(elemid);
			// Checked before the connection, so elements without requirements never trigger the
			// warning.
			if (0 == modelRequirements.Length)
				return;

			if (!CaliberClient.GetInstance().IsConnected())
			{
				Logger.GetInstance().Warning(this, "can't create traces for new elem, not connected");
				return;
			}

			foreach (ModelRequirementInfo modelRequirement in modelRequirements)
			{
				// Each requirement is tried on its own; a failure is logged and the rest still get
				// traces.
				try
				{
					// attach trace between requirement and element
					string vendorObjectId = VendorObjectIdPacker.Pack(child, modelRequirement.ReqId);
					CaliberClient.GetInstance().CreateIntegrationTrace(modelRequirement.ReqInfo.ReqId, vendorObjectId);
					Logger.GetInstance().Debug(this, "created trace " + vendorObjectId + " for new elem " + child.getUniqueName().getUin());
				}
				catch (Exception e)
				{
					ErrorLogger.Log(this, "failed to create trace for req " + modelRequirement, e);
				}
			}
		}
	}
}
