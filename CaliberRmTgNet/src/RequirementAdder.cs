using System;
using CaliberRmTgNet;

/// <summary>
/// Associate an existing element with an existing remote requirement.
/// </summary>
class RequirementAdder
{
    public void AddRequirement(int Element, RequirementNode SelectedNode, RequirementPane Pane)
    {
        RequirementId lReqId = SelectedNode.ReqIdentifier;

        // get attributes so we can use it for baseline and project
        SettingsStore lReqAttrs = CaliberClient.GetInstance().GetRequirementFields(lReqId, new String[] { "Name", "TypeTag", "ProjectName" } );
        // A null field set means the requirement could not be read, and it is reported through a
        // CacheException before anything is linked.
        if (lReqAttrs == null)
            throw new CacheException(MessageFormatter.Format(SelectedNode.Entry.GetRequirement()));

        // creates a ModelRequirementInfo object that will be attached to the selected element
        ModelRequirementInfo lReqInfo = new ModelRequirementInfo(
            new RequirementInfo(lReqId.Server, lReqId.Id, lReqAttrs.GetAttribute("Name")),
            lReqAttrs.GetAttribute("ProjectName"), ModelUtils.FindElement(Element).getUniqueName().getUin());

        // Add element linked to this requirement to the selected element
        if (ModelReqAccess.GetInstance().AddElemRequirement(Element, lReqInfo))
        {
            // Store the element's vendor object id for future model synchronization
            CaliberClient.GetInstance().CreateIntegrationTrace(lReqId, VendorObjectIdPacker.Pack(ModelUtils.FindElement(Element), lReqId));

            // TypeTag comes from the same field fetch as Name and ProjectName, so all three must
            // stay in the requested field list.
            RequirementKey lReqNode = new RequirementKey(lReqInfo.ReqInfo.ReqId.Server, lReqInfo.ReqInfo.ReqId.Id,
                lReqInfo.ReqInfo.Name, lReqAttrs.GetAttribute("TypeTag"));
            Pane.GetSelectedElemsTree().AddRequirement(Element, lReqNode, ReqLivingStatus.Alive);

            Logger.GetInstance().Debug(this, 
                "added req " + lReqId + " for elem " + Element);
        }
    }
}
