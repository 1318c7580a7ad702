/*
 * Static wrappers that forward managed calls to native functions on Module, converting types at
 * the boundary: sizes to uint, save flags to int, and native results to DialogResult or IntPtr.
 */
using System;
using System.Windows.Forms;
using Elrevia.Together.InternalAPI.IDEInterop;

/// <summary>
/// Managed entry points into the native half of the package.
/// </summary>
unsafe internal class IdeNative
{
    /// <summary>
    /// Returns raw native memory; VSIdeServiceImpl releases the buffer it gets here with
    /// Module.delete.
    /// </summary>
    public static void* New( int Size )
    {
        return Module.@new( (uint)Size );
    }

    public static void SelectionChanged( void* Handler )
    {
        Module.TrackSelectionOnSelectChange( Handler );
    }

    public static ModelViewWindow* GetModelExplorer()
    {
        return Module.GetModelViewWindow();
    }

    public static void ShowModelExplorer( ModelViewWindow* Window, bool Activate )
    {
        Module.ModelViewWindowShow( Window, Activate );
    }

    /// <summary>
    /// SaveFlag crosses as its integer value, and the native return code is read back as a
    /// DialogResult.
    /// </summary>
    public static DialogResult CloseDiagram( string FileName, SaveChanges SaveFlag )
    {
        return (DialogResult)Module.UIShellCloseDocument( FileName, (int)SaveFlag );
    }

    public static int ToolBox_GetSelectedItemCode()
    {
        return Module.ToolboxGetSelectedItemCode();
    }

    public static void ToolBox_ResetToPointer()
    {
        // Item 0 is the pointer, the same selection ToolBox_ActionCompleted makes.
        Module.ToolboxSelectItem( 0 );
    }

    public static void ToolBox_Refresh()
    {
        Module.ToolboxRefresh();
    }

    public static void ToolBox_ActionCompleted()
    {
        // The pointer is selected again once the toolbox item has been placed.
        Module.ToolboxSelectItem( 0 );
        Module.ToolboxRefresh();
    }

    public static void FileMonitoring_Enable()
    {
        // FileChangeIgnore takes the opposite sense: false turns monitoring on, and true turns it
        // off.
        Module.FileChangeIgnore( false );
    }

    public static void FileMonitoring_Disable()
    {
        Module.FileChangeIgnore( true );
    }

    public static void RefreshPropertyBrowser()
    {
        Module.UIShellRefreshPropertyBrowser();
    }

    public static bool CheckOutFile( string FullFileName )
    {
        return Module.QueryEditFile( FullFileName );
    }

    public static IntPtr GetDialogOwner()
    {
        // The native owner handle becomes an IntPtr; AssignParent treats zero as having no owner.
        return (IntPtr)Module.UIShellGetDialogOwner();
    }

    public static void ShowHelpTopic( string Keyword )
    {
        Module.HelpKeywordSearch( Keyword );
    }

    public static EnvDTE.Window CreateToolWindow( string Caption, Guid Id, Control Child )
    {
        return Module.UIShellCreateToolWindow( Caption, Id, Child );
    }
}
