/*
 * Serves IDE requests for the Visual Studio shell, mostly by forwarding to IdeNative or to Win32
 * functions on Module. DisableWindowsModal must be called in pairs. With true it records the
 * active window and enumerates windows through m_EnumWindowCallback; DisableWindow, written as
 * such a callback, disables matching windows and appends them through PushDisabledWindow to the
 * native vector m_DisabledWindows. With false it enables the recorded windows again and empties
 * the vector. AddMenu creates command bar controls, keeps each in m_IdMenu under a generated id,
 * and routes button clicks through m_IdDelegate to MenuItem_Click.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio.CommandBars;
using Elrevia.Together.OpenAPI3.ServiceProvider;
using Elrevia.Together.InternalAPI.IDEInterop;

unsafe internal partial class VSIdeServiceImpl
{
    public override int ToolBox_GetSelectedItemCode()
    {
        return IdeNative.ToolBox_GetSelectedItemCode();
    }

    public override void RefreshPropertyBrowser()
    {
        IdeNative.RefreshPropertyBrowser();
    }

    public override bool CheckOutFile( string FullFileName )
    {
        return IdeNative.CheckOutFile( FullFileName );
    }

    public override void ShowHelpTopicFromKeyword( string Keyword )
    {
        IdeNative.ShowHelpTopic( Keyword );
    }

    public override void ShowErrorMessageBox( string Caption, string Text )
    {
        // MessageBox.Show takes the text before the caption, so the two arguments change places
        // here.
        MessageBox.Show( Text, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error );
    }

    /// <summary>
    /// Disables every enabled top-level window of this process except the active one while a
    /// modal operation runs, and enables them again afterwards.
    /// </summary>
    public override void DisableWindowsModal( [MarshalAs( UnmanagedType.U1 )] bool fEnable )
    {
        if ( fEnable )
        {
            m_hwndActiveWindow = Module.GetActiveWindow();
            Module.EnumWindows( m_EnumWindowCallback, 0 );
        }
        else
        {
            // The vector holds its pointers in int fields; First is the start of the window array
            // and Count is its length.
            HWND__** First = (HWND__**)m_DisabledWindows->m_First;
            uint Count = Module.VectorSize( m_DisabledWindows );

            for ( uint Index = 0; Index < Count; Index++ )
            {
                Module.EnableWindow( First[Index], 1 );
            }
            // Moving m_Last back to m_First empties the vector but keeps its storage for the next
            // modal run.
            m_DisabledWindows->m_Last = m_DisabledWindows->m_First;
        }
    }

    /// <summary>
    /// Makes the IDE's dialog owner window the owner of the dialog.
    /// </summary>
    public override void AssignParent( Control DialogControl )
    {
        IntPtr Owner = IdeNative.GetDialogOwner();

        // With no owner handle the dialog's owner is left unchanged.
        if ( Owner != IntPtr.Zero )
        {
            // GWL_HWNDPARENT
            Module.SetWindowLong( (HWND__*)DialogControl.Handle.ToPointer(), -8, (int)Owner );
        }
    }

    public override void OpenURLInInternalBrowser( string URL )
    {
        EnvDTE._DTE DTE = ServiceProvider.Instance.GetService( typeof( EnvDTE._DTE ) ) as EnvDTE._DTE;

        DTE.ItemOperations.Navigate( URL, EnvDTE.vsNavigateOptions.vsNavigateOptionsDefault );
    }

    /// <summary>
    /// Adds a button or popup to the given controls; its tag is "id;position" so that
    /// ResortMenuItems can keep the wished order.
    /// </summary>
    private int AddMenu( CommandBarControls Controls, string Text, int Position, bool BeginGroup,
        MenuItemClickHandler ClickHandler, MsoControlType Type )
    {
        int MenuId = GenerateIdForMenuItem();
        // CreateValidPosition adjusts Position to the current controls before the insert, and the
        // final true makes the control temporary.
        CommandBarControl Control = Controls.Add( Type, Missing.Value, Missing.Value,
            CreateValidPosition( Controls, Position ), true );

        Control.Caption = Text;
        Control.BeginGroup = BeginGroup;
        // For id 12 at position 3 the tag is "12", then the first element of s_TagDelimiter, then
        // "3".
        Control.Tag = MenuId.ToString() + s_TagDelimiter[0] + Position.ToString();
        m_IdMenu[MenuId] = Control;

        CommandBarButton Button = Control as CommandBarButton;
        // Only buttons get a click delegate; popups are recorded in m_IdMenu alone.
        if ( Button != null )
        {
            m_IdDelegate[MenuId] = ClickHandler;
            Button.Click += new _CommandBarButtonEvents_ClickEventHandler( MenuItem_Click );
        }
        // Resorting after each insert keeps the controls in Position order even when they are
        // added out of order.
        ResortMenuItems( Controls );
        return MenuId;
    }

    /// <summary>
    /// EnumWindows callback: disables a window of this process that is enabled and not the active
    /// one, and keeps it to be enabled again.
    /// </summary>
    private bool DisableWindow( HWND__* hwnd, int lParam )
    {
        uint ProcessId;

        Module.GetWindowThreadProcessId( hwnd, &ProcessId );
        // The process check skips other processes' windows, and the enabled check keeps windows
        // that are already disabled off the list, so they stay disabled afterwards.
        if ( hwnd != m_hwndActiveWindow && ProcessId == (uint)Process.GetCurrentProcess().Id
            && Module.IsWindowEnabled( hwnd ) != 0 )
        {
            Module.EnableWindow( hwnd, 0 );
            PushDisabledWindow( hwnd );
        }
        // Returning true lets the enumeration continue through all windows.
        return true;
    }

    private void PushDisabledWindow( HWND__* hwnd )
    {
        std.bd* Windows = m_DisabledWindows;

        // The buffer is full when m_Last reaches m_End. It grows to 4 entries on first use and
        // then doubles, e.g. 4, 8, 16.
        if ( Windows->m_Last == Windows->m_End )
        {
            uint Count = Module.VectorSize( Windows );
            uint Capacity = ( Count == 0 ) ? 4 : Count * 2;
            // Each entry takes 4 bytes, matching the int fields that hold the pointers and the
            // step of 4 below.
            HWND__** Storage = (HWND__**)IdeNative.New( (int)( Capacity * 4 ) );

            if ( Count != 0 )
            {
                Module.VectorCopy( Windows, (HWND__**)Windows->m_First, (HWND__**)Windows->m_Last, Storage );
                // Existing entries are copied first, and only then is the old buffer released.
                Module.delete( (void*)Windows->m_First );
            }
            Windows->m_First = (int)Storage;
            Windows->m_Last = (int)( Storage + Count );
            Windows->m_End = (int)( Storage + Capacity );
        }
        *(HWND__**)Windows->m_Last = hwnd;
        // m_Last is a byte address stored as an int, so it moves on by 4 per entry.
        Windows->m_Last += 4;
    }
}
