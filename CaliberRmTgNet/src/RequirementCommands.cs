using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model.Elements;
using CaliberRmTgNet;


/// <summary>
/// lets user open the selected requirement in the requirements client
/// </summary>
internal class RequirementExportCommand : CommandBase
{
    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="Name">name of command</param>
    /// <param name="Pane">pane subscribing to this command</param>
    public RequirementExportCommand(String Name, RequirementPane Pane)
        : base(Name, Pane)
    {
    }


    /// <summary>
    /// determines if a requirement can be viewed
    /// </summary>
    /// <param name="Ctx">pane's context</param>
    public override bool CanApply(CommandContext Ctx)
    {
        RequirementNode selectedReqNode = Ctx.GetSelectedReqNode(Ctx.Type);
        // A requirement whose status is Dead cannot be opened, even when it is selected.
        return null != selectedReqNode &&
            ReqLivingStatus.Dead != selectedReqNode.LivingStatus;
    }


    /// <summary>
    /// sends caliber the requirement to attribute view...
    /// </summary>
    /// <param name="Ctx">pane's context</param>
    public override void ExecuteImpl(CommandContext Ctx)
    {
        RequirementNode selectedReqNode = Ctx.GetSelectedReqNode(Ctx.Type);

        if (null == selectedReqNode)
            //nothing selected
            return;

        //get req id
        RequirementId reqId = selectedReqNode.ReqIdentifier;
        //get server name
        String message = CaliberClient.GetInstance().Server;

        CaliberClient reqInterface = CaliberClient.GetInstance();
        SettingsStore attribs = reqInterface.GetRequirementFields(
            reqId, new String[] { "ProjectId" });


        // Without the project id the file cannot be built, so a missing field set is raised as a
        // cache error.
        if (null == attribs)
            throw new CacheException(MessageFormatter.Format(
                selectedReqNode.Entry.GetRequirement()));

        //write (server,project,reqId)
        message += "," + attribs.GetValueByName("ProjectId");
        // The file holds one comma-separated line of server, project and requirement id. For
        // example, server S, project 12 and requirement 345 give "S,12,345".
        message += "," + reqId.Id;

        // The ".crm" suffix gives the file an extension, so Process.Start can open it with the
        // handler registered for that extension rather than running it.
        String tempPath = Path.GetTempFileName();
        File.Delete(tempPath);
        String filePath = tempPath + ".crm";
        // This clears any file already at the ".crm" path so the new file starts empty.
        // File.Delete does not throw when the file is absent.
        File.Delete(filePath);
        // Process.Start returns without waiting for the client to read the file, so it cannot be
        // deleted here. Deletion is handed off to the pending deleter instead.
        PendingFileDeleter.GetInstance().AddFile(filePath);
        StreamWriter file = new StreamWriter(
            new FileStream(filePath, FileMode.Create));
        file.Write(message);
        file.Close();
        Process.Start(filePath);
    }
}

/// <summary>
/// lets user remove a requirement
/// </summary>
internal class RemoveRequirementCommand : CommandBase
{
    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="Name">name of command</param>
    /// <param name="Pane">pane subscribing to this command</param>
    public RemoveRequirementCommand(String Name, RequirementPane Pane)
        : base(Name, Pane)
    {
    }


    /// <summary>
    /// determines if a requirement can be removed
    /// </summary>
    /// <param name="Ctx">pane's context</param>
    public override bool CanApply(CommandContext Ctx)
    {
        // CanApply and ExecuteImpl pass the same argument so that they resolve the same selected
        // node.
        return null != Ctx.GetSelectedReqNode(1);
    }


    /// <summary>
    /// removes the requirement from the diagram and the vendor
    /// </summary>
    /// <param name="Ctx">pane's context</param>
    public override void ExecuteImpl(CommandContext Ctx)
    {
        RequirementNode selectedReqNode =
            Ctx.GetSelectedReqNode(1);

        if (null == selectedReqNode)
            //nothing selected
            return;

        RequirementNode reqNode = selectedReqNode as RequirementNode;
        if (null == reqNode)
            return;

        // Only a requirement shown under an element node can be removed, because the association
        // is keyed by that element's id.
        ElementTreeNode elemNode = selectedReqNode.Parent as ElementTreeNode;
        if (null == elemNode)
            return;

        //remove association
        bool removedAssoc = ModelReqAccess.GetInstance().RemoveElemRequirement(
            elemNode.ElementId(),
            reqNode.ReqIdentifier);

        //remove the vendor property
        String vendorObjectId =
            VendorObjectIdPacker.Pack(
                elemNode.ModelElement(),
                reqNode.ReqIdentifier);

        RequirementId reqId = reqNode.ReqIdentifier;

        //remove the property from the req
        bool removedProp = CaliberClient.GetInstance().RemoveIntegrationTraces(reqId, vendorObjectId);

        // The server trace is removed above whether or not this succeeds. The tree node is dropped
        // only when the model association was actually removed.
        if (removedAssoc)
        {
            //remove the node from the tree
            selectedReqNode.Remove();
            Logger.GetInstance().Debug(this,
                "removed req " + reqNode.ReqIdentifier.Id);
        }

        // The same requirement may also appear in the trace tree. Its icon is refreshed there
        // because its link state has changed.
        RequirementNodeFinder reqAttrUpdater = new RequirementNodeFinder(
            reqId);

        TreeNodeSearch.FindNode(
            ((TraceTreeView)pane.CreateTraceCommand()).RootNode(),
            reqAttrUpdater);

        if (null != reqAttrUpdater.GetMatchedNode())
            reqAttrUpdater.GetMatchedNode().UpdateIcon(true);
    }
}

/// <summary>
/// lets user add a requirement
/// </summary>
internal class LinkElementsToRequirementCommand : CommandBase
{
    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="Name">name of command</param>
    /// <param name="Pane">pane subscribing to this command</param>
    public LinkElementsToRequirementCommand(String Name, RequirementPane Pane)
        : base(Name, Pane)
    {
    }


    /// <summary>
    /// determines if a requirement can be added
    /// </summary>
    /// <param name="Ctx">pane's context</param>
    public override bool CanApply(CommandContext Ctx)
    {
        RequirementNode reqNode = Ctx.GetSelectedReqNode(
            3);

        if (null == reqNode)
            return false;

        //get selected modeling elements
        int[] modelObjIds =
            pane.GetSelectedElemsTree().GetElementIds();
        if (0 == modelObjIds.Length)
            return false;

        //if any selected object is already associated with reqNode
        //then return false
        foreach (int id in modelObjIds)
        {
            // The check is all-or-nothing. One missing element, one element excluded by the
            // metaclass filter, or one already linked to this requirement disables the whole
            // command.
            Element elem = ModelUtils.FindElement(id);
            if (null == elem)
                return false;
            if (!MetaclassFilter.IsIncluded(elem))
                return false;
            if (ModelReqAccess.GetInstance().ElementHasRequirement(
                id, reqNode.ReqIdentifier))
                return false;
        }

        return true;
    }


    /// <summary>
    /// appends the add requirement event with the add req command
    /// </summary>
    /// <param name="Ctx">handle back to pane</param>
    public override void ExecuteImpl(CommandContext Ctx)
    {
        // The selection may have changed since the command was enabled, so every rule is checked
        // again before anything is linked.
        if (!CanApply(Ctx))
            return;

        RequirementNode reqNode = Ctx.GetSelectedReqNode(
            3);

        int[] modelObjIds = pane.GetSelectedElemsTree().GetElementIds();

        RequirementAdder reqAdder = new RequirementAdder();
        foreach (int modelObjId in modelObjIds)
            reqAdder.AddRequirement(modelObjId, reqNode, pane);

        // The icon is refreshed once, after every selected element has been linked.
        reqNode.UpdateIcon(true);
    }
}

/// <summary>
/// lets user visualy associate a use case and all requirements
/// associated with that use case
/// </summary>
internal class CreateUseCaseDiagramCommand : CommandBase
{
    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="Name">name of command</param>
    /// <param name="Pane">pane subscribing to this command</param>
    public CreateUseCaseDiagramCommand(String Name, RequirementPane Pane)
        : base(Name, Pane)
    {
    }


    /// <summary>
    /// determines if a diagram can be created
    /// </summary>
    /// <param name="Ctx">pane's context</param>
    public override bool CanApply(CommandContext Ctx)
    {
        // Administrators, and projects with security disabled, skip the per-requirement read check
        // below.
        if (!needsHierarchy(Ctx))
            return false;

        if (CaliberClient.GetInstance().IsUserAdministrator())
            return true;

        if (CaliberClient.GetInstance().IsSecurityDisabled(
            Config.GetInstance().GetProperty(
            "LastProjectName", "")))
            return true;

        //get requirement hierarchy
        RequirementIdCollector visitor = new RequirementIdCollector();

        TreeNode selectedTreeNode = Ctx.GetSelectedNode(
            3);

        TreeNodeSearch.FindNode(
            selectedTreeNode,
            visitor);

        RequirementId[] reqIds =
            visitor.GetRequirementIds();

        //determine if req hierarchy can be diagrammed
        Logger.GetInstance().Debug(this,
            "checking access permissions for " +
            reqIds.Length + " req(s)");

        WaitCursorScope progress =
            new WaitCursorScope(StringResources.Instance().GetString(
            "checking_access_status_message"));

        bool readAccess = true;

        try
        {
            // The first requirement that cannot be read stops the loop and disables the command.
            // An empty hierarchy leaves readAccess true.
            for (int i = 0; i < reqIds.Length; ++i)
            {
                // The counter is zero-based, so with five requirements the status reads "0 out of
                // 5" first and "4 out of 5" last.
                DteService.Instance().SetStatusBarText(
                    StringResources.Instance().GetString(
                    "checking_access_for_req_status_message") +
                    i +
                    StringResources.Instance().GetString("out_of") +
                    reqIds.Length + "...");
                if (!CaliberClient.GetInstance().CanReadRequirement(
                    reqIds[i]))
                {
                    Logger.GetInstance().Debug(this,
                        "read access to req " +
                        reqIds[i].Id + " denied");
                    readAccess = false;
                    break;
                }
            }
        }
        finally
        {
            // The ready status is restored even when a server call throws.
            progress.RestoreReadyStatus();
        }

        Logger.GetInstance().Debug(this,
            "finished checking access, result=" +
            readAccess);

        return readAccess;
    }


    /// <summary>
    /// creates use case diagram
    /// </summary>
    /// <param name="Ctx">pane's context</param>
    public override void ExecuteImpl(CommandContext Ctx)
    {
        if (!needsHierarchy(Ctx))
            return;

        TreeNode selectedTreeNode = Ctx.GetSelectedNode(
            3);

        //create use cases
        //(if use cases already exist, this will
        //return existing use cases)
        //associate use cases to req
        UseCaseCollector reqUseCaseInfoVisitor = new UseCaseCollector();

        TreeNodeSearch.FindNode(
            selectedTreeNode,
            reqUseCaseInfoVisitor);

        UseCaseInfo[] UseCaseInfo =
            reqUseCaseInfoVisitor.GetUseCases();

        Logger.GetInstance().Debug(this,
            "got " + UseCaseInfo.Length + " use case info(s)");

        //get selected element
        int[] modelObjIds =
            pane.GetSelectedElemsTree().GetElementIds();

        // needsHierarchy has already ensured that exactly one element is selected, so index 0 is
        // that element.
        Element modelObj =
            ModelUtils.FindElement(modelObjIds[0]);

        IDictionary useCaseIdToNodeMap =
            ModelUtils.CreateUseCaseDiagram(
                ModelUtils.GetEntity(modelObj),
                UseCaseInfo);

        RequirementAdder reqAdder = new RequirementAdder();
        //iterate through the use cases adding reqs
        //as necessary
        foreach (String id in useCaseIdToNodeMap.Keys)
        {
            // The map keys are requirement ids held as strings and the values are model element
            // ids. Each use case is linked to the requirement whose id it was created from.
            reqAdder.AddRequirement(
                (int)useCaseIdToNodeMap[id],
            new RequirementNode(
            new RequirementKey(
            CaliberClient.GetInstance().Server,
            Convert.ToInt32(id),
            CaliberClient.GetInstance().GetSession().getRequirement(
            Convert.ToInt32(id)).Name,
            CaliberClient.GetInstance().GetSession().getRequirement(
            Convert.ToInt32(id)).RequirementType.Tag),
            ReqLivingStatus.Alive,
            true),
            pane);
        }

        //update view to reflect those changes
        expandAllChildren(selectedTreeNode.Nodes.GetEnumerator());

        // The element tree is refreshed so that the new use case links are shown.
        pane.GetSelectedElemsTree().Refresh(true);
    }


    private void expandAllChildren(
        IEnumerator i)
    {
        while (i.MoveNext())
        {
            // The cast assumes that every descendant of the selected node is a RequirementNode.
            // Any other node type throws InvalidCastException.
            RequirementNode reqNode =
                (RequirementNode)i.Current;
            reqNode.UpdateIcon(true);
            // The recursion goes as deep as the requirement hierarchy.
            if (null != reqNode.Nodes)
                expandAllChildren(
                    reqNode.Nodes.GetEnumerator());
        }
    }

    /// <summary>
    /// A diagram needs exactly one selected project or package element and a selected node in the
    /// requirement tree.
    /// </summary>
    private bool needsHierarchy(CommandContext Ctx)
    {
        int[] modObjIds = pane.GetSelectedElemsTree().GetElementIds();
        if (1 != modObjIds.Length)
            return false;

        Element modelObj =
            ModelUtils.FindElement(
                modObjIds[0]);

        if (null == modelObj)
            return false;

        String metaClass =
            modelObj.getPropertyValue(
                "$metaclass");

        Logger.GetInstance().Debug(this,
            "metaclass=" + metaClass);

        // The metaclass match is exact and case-sensitive.
        if (!metaClass.Equals(
            "Project") &&
            !metaClass.Equals(
            "Package"))
            //is not a project or package
            return false;

        TreeNode selectedTreeNode = Ctx.GetSelectedNode(
           3);
        if (null == selectedTreeNode)
            //nothing selected
            return false;

        return true;
    }
}

/// <summary>
/// lets user refesh the plugin's cache of requirement info
/// </summary>
internal class RefreshReqsCommand : CommandBase
{
    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="Name">name of this command</param>
    /// <param name="Pane">pane subscribing to this command</param>
    public RefreshReqsCommand(String Name, RequirementPane Pane)
        : base(Name, Pane)
    {
    }


    /// <summary>
    /// heartbeat check
    /// </summary>
    /// <param name="Ctx">handle back to the pane</param>
    public override bool CanApply(CommandContext Ctx)
    {
        return true;
    }


    /// <summary>
    /// refreshes the req interface's cache, pane tree, and status
    /// </summary>
    /// <param name="Ctx">handle back to the pane</param>
    public override void ExecuteImpl(CommandContext Ctx)
    {
        //get selected node
        String originalPath = null;
        // The selection path is captured before the caches are cleared and the tree is rebuilt, so
        // the same node can be selected again by its full path afterwards.
        if (null != pane.CreateTraceCommand().SelectedNode)
            originalPath =
            pane.CreateTraceCommand().SelectedNode.FullPath;

        //clear the client's caches
        CaliberClient.GetInstance().ClearAllCaches();

        //read current project and baseline
        String currProj = Config.GetInstance().GetProperty(
            "LastProjectName", "");
        // Both settings fall back to an empty string when no project or baseline has been stored.
        String currBaseline = Config.GetInstance().GetProperty(
            "LastBaselineName", "");

        //updates cache
        CaliberClient.GetInstance().CacheRequirementPair(currProj, currBaseline);

        //refreshes pane's status
        pane.CreateTraceCommand().Reload();

        //restores selection
        if (null != originalPath)
            pane.CreateTraceCommand().SelectPath(originalPath);
    }
}

/// <summary>
/// lets user visualy navigate to the model element with the
/// selected req
/// </summary>
internal class OpenDiagramCommand : CommandBase
{
    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="Name">name of this command</param>
    /// <param name="Pane">pane subscribing to this command</param>
    public OpenDiagramCommand(String Name, RequirementPane Pane)
        : base(Name, Pane)
    {
    }


    /// <summary>
    /// determines if seek can be applied
    /// </summary>
    /// <param name="Ctx">handle back to the pane</param>
    public override bool CanApply(CommandContext Ctx)
    {
        return null != Ctx.GetSelectedElemNode(2);
    }


    /// <summary>
    /// shows element node on model
    /// </summary>
    /// <param name="Ctx">handle back to the pane</param>
    public override void ExecuteImpl(CommandContext Ctx)
    {
        ElementTreeNode selectedElemNode =
            Ctx.GetSelectedElemNode(2);

        if (null == selectedElemNode)
            return;

        DiagramManagerAccess.Manager.
            showElementOnDiagram(selectedElemNode.ModelElement());
    }
}

/// <summary>
/// lets user add a new requirement
/// </summary>
internal class CreateReqOnServerCommand : CommandBase
{
    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="Name">name of this command</param>
    /// <param name="Pane">pane subscribing to this command</param>
    public CreateReqOnServerCommand(String Name, RequirementPane Pane)
        : base(Name, Pane)
    {
    }


    /// <summary>
    /// determines if a requirement can be created
    /// </summary>
    /// <param name="Ctx">handle back to the pane</param>
    public override bool CanApply(CommandContext Ctx)
    {
        if (!canApply(Ctx))
            return false;

        RequirementTypeNode reqTypeNode =
            Ctx.GetSelectedReqTypeNode(3);
        RequirementNode reqNode =
            Ctx.GetSelectedReqNode(3);

        String projectName = Config.GetInstance().GetProperty(
            "LastProjectName", "");

        // canApply guarantees that a type node or a requirement node is selected. When no type
        // node is selected, the type comes from the selected requirement.
        int reqTypeId = null != reqTypeNode ?
            reqTypeNode.Requirement.ReqId.Id :
            CaliberClient.GetInstance().GetRequirementTypeId(
            reqNode.ReqIdentifier);

        // Permission is checked for the current project and that requirement type only.
        bool canCreateReq = CaliberClient.GetInstance().CanCreateRequirement(
          projectName,
          reqTypeId);

        Logger.GetInstance().Debug(this,
            "can create req=" + canCreateReq);

        return canCreateReq;
    }


    /// <summary>
    /// adds requirement to each selected use case
    /// </summary>
    /// <param name="Ctx">handle back to the pane</param>
    public override void ExecuteImpl(CommandContext Ctx)
    {
        if (!canApply(Ctx))
            return;

        RequirementNode reqNode =
            Ctx.GetSelectedReqNode(3);

        RequirementTypeNode reqTypeNode =
            Ctx.GetSelectedReqTypeNode(3);

        // A selected requirement takes precedence over a selected type node as the parent of the
        // new requirements.
        TreeNode parentNode = reqNode;
        if (null == parentNode)
            parentNode = reqTypeNode;

        //get selected modeling elements
        int[] modelObjIds =
            pane.GetSelectedElemsTree().GetElementIds();

        String projectName = Config.GetInstance().GetProperty(
            "LastProjectName", "");

        //add new req to parent
        pane.CreateTraceCommand().ExpandNode(parentNode);

        //add new level to hierarchy
        foreach (int id in modelObjIds)
        {
            Element modelObj =
                ModelUtils.FindElement(id);

            String name = modelObj.getPropertyValue("$name");
            String desc = modelObj.getPropertyValue("$explanation");

            // If a requirement is selected, each use case yields a clone of it. Otherwise it
            // yields a new requirement of the selected type in the current project. In both cases
            // the use case's name and explanation are used.
            RequirementInfo newReqInfo =
                null != reqNode ?
                CaliberClient.GetInstance().CloneRequirement(reqNode.ReqIdentifier,
                    name,
                    desc) :
                CaliberClient.GetInstance().CreateRequirement(projectName,
                    reqTypeNode.Requirement.ReqId.Id,
                    name,
                    desc);

            // The out parameter overwrites this initial value.
            bool foundNew = true;
            RequirementNode newReqNode = pane.CreateTraceCommand().AddRequirement(
                parentNode,
                NodeFactory.FindEntry(
                    newReqInfo,
                    out foundNew));

            Logger.GetInstance().Debug(this,
                "created req " + name);

            //present newly created req visually
            //update the status and index of elements
            RequirementAdder reqAdder = new RequirementAdder();
            // Each new requirement is linked to the use case it was created from.
            reqAdder.AddRequirement(id, newReqNode, pane);

            newReqNode.UpdateIcon(true);
        }
    }


    /// <summary>
    /// Every selected element must have the exact metaclass "Use Case". An empty selection disables
    /// the command.
    /// </summary>
    private bool canApply(CommandContext Ctx)
    {
        int[] modelObjIds =
            pane.GetSelectedElemsTree().GetElementIds();
        if (0 == modelObjIds.Length)
            return false;

        //verify each object is a use case
        foreach (int id in modelObjIds)
        {
            Element modelObj =
                ModelUtils.FindElement(id);

            if (null == modelObj)
                return false;

            String metaClass =
                modelObj.getPropertyValue(
                    "$metaclass");
            if (!metaClass.Equals(
                "Use Case"))
                return false;
        }

        //and selected something
        RequirementTypeNode reqTypeNode =
            Ctx.GetSelectedReqTypeNode(3);
        RequirementNode reqNode =
            Ctx.GetSelectedReqNode(3);

        if (null == reqTypeNode &&
            null == reqNode)
            return false;

        return true;
    }
}

/// <summary>
/// This class declares no CanApply, so whether it applies comes entirely from
/// CommandBase.
/// </summary>
internal partial class SelectInReqTreeCommand : CommandBase
{
    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="Name">name of this command</param>
    /// <param name="Pane">pane subscribing to this command</param>
    public SelectInReqTreeCommand(String Name, RequirementPane Pane)
        : base(Name, Pane)
    {
    }
}
