/*
 * Pane commands plus two named group-header items. One command toggles the stored ShowReqTags
 * setting and refreshes three trees, one disables every registered filter, and one opens a report
 * dialog for the selected element's entity. Each IsOn reads the same state its ExecuteImpl
 * changes, so the reported on/off follows the last run.
 */
using System.CodeDom;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

using CaliberRmTgNet;

//
class ShowReqIdsCommand : CommandBase, IContextCondition
{
    public ShowReqIdsCommand( string Name, RequirementPane Pane )
        : base( Name, Pane )
    {
    }
    public override bool CanApply (CommandContext Ctx)
    {
        //return true if this command "makes sense" in the context Ctx
        return true;
    }

    //-------------------
    // Main functionality
    public override void ExecuteImpl (CommandContext Ctx)
    {
        Config cfg = Config.GetInstance();
        // A missing key defaults to "1", meaning shown, and an empty value means hidden; so an
        // empty stored value flips to "1" and any non-empty one flips to empty.
        bool blNowShowReqTags = 0 == cfg.GetProperty( "ShowReqTags", "1" ).Length;
        cfg.SetProperty( "ShowReqTags", blNowShowReqTags ? "1" : "" );
        cfg.Save();

        UpdateElemsContent();
    }

    #region Support for IContextCondition
    public bool IsOn( CommandContext Ctx )
    {
        Config cfg = Config.GetInstance();
        // Uses the same length test as ExecuteImpl, so any non-empty value, not only "1", counts
        // as on.
        return 0 != cfg.GetProperty( "ShowReqTags", "1" ).Length;
    }
    #endregion

    //-------------------
    // Internal helpers
    void UpdateElemsContent()
    {
        // One refresh visitor is passed to FindNode for the root of each of the three trees taken
        // from the pane, so all of them are walked after the toggle.
        RefreshNodeVisitor visitor = new RefreshNodeVisitor();
        TreeNodeSearch.FindNode( ((TraceTreeView)pane.GetSelectedElemsTree()).GetRootNode(), visitor );
        TreeNodeSearch.FindNode( ((TraceTreeView)pane.GetSelectedReqsTree()).GetRootNode(), visitor );
        TreeNodeSearch.FindNode( ((TraceTreeView)pane.CreateTraceCommand()).GetRootNode(), visitor );
    }
}


//
class ProjectsGroupHeader : NamedItem
{
    public ProjectsGroupHeader( string Id, string Name )
        : base( Id, Name )
    {
    }
}


//
class FiltersGroupHeader : NamedItem
{
    public FiltersGroupHeader( string Id, string Name )
        : base( Id, Name )
    {
    }
}


//
class AllFiltersOffCommand : CommandBase, IContextCondition
{
    public AllFiltersOffCommand( string Name, RequirementPane Pane )
        : base( Name, Pane )
    {
    }
    public override bool CanApply( CommandContext Ctx )
    {
        return true;
    }

    public override void ExecuteImpl( CommandContext Ctx )
    {
        FilterRegistry.GetInstance().DisableAllFilters();
        // Refreshes the pane's tree right after the registry change so the display reflects the
        // filters being off.
        pane.CreateTraceCommand().Refresh();
    }

    public bool IsOn( CommandContext Ctx )
    {
        return FilterRegistry.GetInstance().AreAllFiltersOff();
    }
}


//
partial class ShowLinkedElementsCommand : CommandBase
{
    public ShowLinkedElementsCommand( string Name, RequirementPane Pane )
        : base( Name, Pane )
    {
    }
}


//
class GenerateReportCommand : CommandBase
{
    public GenerateReportCommand( string Name, RequirementPane Pane )
        : base( Name, Pane )
    {
    }
    public override bool CanApply( CommandContext Ctx )
    {
        // Offered only when a selected element node exists for argument 1; ExecuteImpl repeats the
        // null check in case it runs without CanApply.
        return null != Ctx.GetSelectedElemNode( 1 );
    }

    public override void ExecuteImpl( CommandContext Ctx )
    {
        ElementTreeNode elemNode = Ctx.GetSelectedElemNode( 1 );
        if( null == elemNode )
            return;

        Entity root = ModelSearchHelper.GetEntity( elemNode.ModelElement() );
        Logger.GetInstance().Debug( this, "root for generation: " + root.ToString() );
        // The using block disposes the dialog once the modal ShowDialog call returns.
        using( GenReportDialog dlg = new GenReportDialog( root ) )
            dlg.ShowDialog();
    }
}
