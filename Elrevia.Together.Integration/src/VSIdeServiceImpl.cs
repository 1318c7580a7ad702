/*
 * Implements the IDE service for Visual Studio. Model explorer, diagram, toolbox and file
 * monitoring calls are forwarded to IdeNative, while menu calls work on the DTE command bars. Menu
 * ids index two tables: m_IdMenu holds the controls and m_IdDelegate holds the click handlers.
 * MenuItem_Click turns a clicked button back into a handler through the id at the front of its
 * Tag. Root menus are found by caption on the MenuBar command bar, and groups are found by id in
 * m_IdMenu. ResortMenuItems moves buttons to the positions stored after the id in their tags,
 * clamped by CreateValidPosition.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections;
using Microsoft.Win32;
using Microsoft.VisualStudio.CommandBars;
using Elrevia.Together.OpenAPI3.ServiceProvider;
using Elrevia.Together.IDECoreImpl;

using Elrevia.Together.InternalAPI.IDEInterop;

/// <summary>
/// Implements together IDE service for the Visual Studio IDE
/// </summary>
[ComVisible( false )]
unsafe internal partial class VSIdeServiceImpl: IdeServiceBase
{
    #region fields

    /// <summary>
    /// Counter for the next menu item id; GenerateIdForMenuItem returns it and then increments it,
    /// so the first id is 0.
    /// </summary>
    private int m_MenuItemId;
    /// <summary>
    /// Maps menu ids to command bar controls. Lookups cast an entry to CommandBarButton for items
    /// and to CommandBarPopup for groups, and a missing key gives null.
    /// </summary>
    private Hashtable m_IdMenu;
    /// <summary>
    /// Maps menu ids to the MenuItemClickHandler that MenuItem_Click invokes.
    /// </summary>
    private Hashtable m_IdDelegate;
    /// <summary>
    /// Natively allocated block created in the constructor; it stays null when IdeNative.New
    /// returns null.
    /// </summary>
    private std.bd* m_DisabledWindows;
    /// <summary>
    /// Holding the delegate in a field keeps it reachable for as long as this object is.
    /// </summary>
    private CallBack m_EnumWindowCallback;
    private HWND__* m_hwndActiveWindow;
    /// <summary>
    /// Button tags are read as an id and a position separated by the first ';'; for example, "7;3"
    /// gives id 7 and position 3.
    /// </summary>
    private static char[] s_TagDelimiter = new char[] { ';' };
    private CommandBarPopup m_TogetherToolPopup;

    #endregion fields


    #region strict-signature implemented methods

    /// <summary>
    /// The bool is marshaled as a single byte, and Activate is passed through together with the
    /// model explorer that IdeNative returns.
    /// </summary>
    public override void ShowModelExplorer( [MarshalAs( UnmanagedType.U1 )] bool Activate )
    {
        IdeNative.ShowModelExplorer( IdeNative.GetModelExplorer(), Activate );
    }

    public override System.Windows.Forms.DialogResult CloseDiagram( string FileName, Elrevia.Together.InternalAPI.IDEInterop.SaveChanges SaveFlag )
    {
        // Checked here so that a null name never reaches the native call.
        if ( FileName == null ) throw new ArgumentNullException( "FileName" );
        return IdeNative.CloseDiagram( FileName, SaveFlag );
    }

    #region ToolBox_...

    public override void ToolBox_ResetToPointer()
    {
        IdeNative.ToolBox_ResetToPointer();
    }

    /// <summary>
    /// Indicates that toolbox was changed.
    /// </summary>
    public override void ToolBox_Refresh()
    {
        IdeNative.ToolBox_Refresh();
    }

    /// <summary>
    /// Indicates action completed.
    /// </summary>
    public override void ToolBox_ActionCompleted()
    {
        IdeNative.ToolBox_ActionCompleted();
    }

    #endregion ToolBox_...

    #region Menu Integration

    public override int Menu_AddItem( int MenuGroupId, string Text, int Position,
        [MarshalAs( UnmanagedType.U1 )] bool BeginGroup, MenuItemClickHandler ClickHandler )
    {
        if ( Text == null ) throw new ArgumentNullException( "Text" );
        if ( ClickHandler == null ) throw new ArgumentNullException( "ClickHandler" );

        // GetControls throws ArgumentException when MenuGroupId is not a group stored in m_IdMenu,
        // so nothing is added under an unknown group.
        return AddMenu( GetControls( MenuGroupId ), Text, Position, BeginGroup, ClickHandler, MsoControlType.msoControlButton );
    }

    public override int Menu_AddItem( RootMenu Where, string Text, int Position,
        [MarshalAs( UnmanagedType.U1 )] bool BeginGroup, MenuItemClickHandler ClickHandler )
    {
        if ( Text == null ) throw new ArgumentNullException( "Text" );
        if ( ClickHandler == null ) throw new ArgumentNullException( "ClickHandler" );
        return AddMenu( GetControls( Where ), Text, Position, BeginGroup, ClickHandler, MsoControlType.msoControlButton );
    }

    public override int Menu_AddGroup( RootMenu Where, string Text, int Position,
        [MarshalAs( UnmanagedType.U1 )] bool BeginGroup )
    {
        if ( Text == null ) throw new ArgumentNullException( "Text" );
        // A null handler and the popup control type distinguish a group from an item.
        return AddMenu( GetControls( Where ), Text, Position, BeginGroup, null, MsoControlType.msoControlPopup );
    }

    public override void Menu_EnableItem( int MenuItemId,
        [MarshalAs( UnmanagedType.U1 )] bool Enable )
    {
        // A group id and an unknown id both yield null here, so both raise ArgumentException.
        CommandBarButton Button = m_IdMenu[MenuItemId] as CommandBarButton;

        if ( Button == null ) throw new ArgumentException( "Invalid MenuItemId", "MenuItemId" );
        Button.Enabled = Enable;
    }

    public override void Menu_RemoveItem( int MenuItemId )
    {
        CommandBarButton Button = m_IdMenu[MenuItemId] as CommandBarButton;

        if ( Button == null ) throw new ArgumentException( "Invalid MenuItemId", "MenuItemId" );
        // The control is deleted from the command bar before either table drops the id, so a
        // failing Delete leaves both tables unchanged.
        Button.Delete( Missing.Value );
        m_IdMenu.Remove( MenuItemId );
        m_IdDelegate.Remove( MenuItemId );
    }
    #endregion Menu Integration

    #region FileMonitoring

    public override bool FileMonitoringEnable
    {
        [param: MarshalAs( UnmanagedType.U1 )]
        set
        {
            // Setter only: true calls the native enable and false calls the native disable.
            if ( value )
            {
                IdeNative.FileMonitoring_Enable();
            }
            else
            {
                IdeNative.FileMonitoring_Disable();
            }
        }
    }

    #endregion FileMonitoring

    #endregion strict-signature implemented methods

    #region constructor(s)

    public VSIdeServiceImpl()
    {
        m_MenuItemId = 0;
        m_IdMenu = new Hashtable();
        m_IdDelegate = new Hashtable();

        // The block is initialised only when the allocation succeeds, and all three fields start
        // at zero.
        std.bd* DisabledWindows = (std.bd*)IdeNative.New( 16 );

        if ( DisabledWindows != null )
        {
            DisabledWindows->m_Data = 0;
            DisabledWindows->m_First = 0;
            DisabledWindows->m_Last = 0;
        }
        m_DisabledWindows = DisabledWindows;

        // Binds the callback to DisableWindow once, at construction.
        m_EnumWindowCallback = new CallBack( DisableWindow );
        m_TogetherToolPopup = null;
    }

    #endregion constructor(s)

    #region helper method(s)

    /// <summary>
    /// Return pointer to commandbar controls.
    /// </summary>
    private CommandBarControls GetControls( int GroupId )
    {
        CommandBarPopup Parent = m_IdMenu[GroupId] as CommandBarPopup;

        // Only ids whose entry is a CommandBarPopup count as groups; item ids and unknown ids both
        // throw.
        if ( Parent == null ) throw new ArgumentException( "Invalid MenuGroupId", "MenuGroupId" );
        return Parent.Controls;
    }

    /// <summary>
    /// Returns the relative command bar
    /// </summary>
    /// <param name="Where">Target menu</param>
    /// <returns>The target command bar</returns>
    private CommandBarControls GetControls( RootMenu Where )
    {
        
        CommandBarPopup  Parent = null;
        // Resolves the DTE object and then the top-level MenuBar on every call; each case below
        // takes a named popup from that bar.
        EnvDTE._DTE DTE = ServiceProvider.Instance.GetService( typeof( EnvDTE._DTE ) ) as EnvDTE._DTE;

        CommandBar Bar = ( (CommandBars)DTE.CommandBars )["MenuBar"];

        if ( Bar == null ) throw new ApplicationException( "Can't get Menu bar." );
        
        switch ( Where )
        {   
            case RootMenu.File:
                {                
                    Parent = Bar.Controls["File"] as CommandBarPopup;

                    if (Parent == null) throw new ApplicationException("Can't get " + RootMenu.File.ToString() + "command bar.");

                    return Parent.Controls;
                }

            case RootMenu.Edit:
                {
                    Parent = Bar.Controls["Edit"] as CommandBarPopup;

                    if (Parent == null) throw new ApplicationException("Can't get " + RootMenu.Edit.ToString() + "command bar.");
                
                    return Parent.Controls;
                }

            case RootMenu.View:
                {
                    // View has no mapping, so it always throws.
                    throw new ArgumentException("Ivalid RootMenu value", "Where");
                }
            

            case RootMenu.Project:
                {
                    Parent = Bar.Controls["Project"] as CommandBarPopup;

                    if (Parent == null) throw new ApplicationException("Can't get " + RootMenu.Project.ToString() + "command bar.");

                    return Parent.Controls;                        
                }

            case RootMenu.Build:
                {
                    Parent = Bar.Controls["Build"] as CommandBarPopup;

                    if (Parent == null) throw new ApplicationException("Can't get " + RootMenu.Build.ToString() + "command bar.");

                    return Parent.Controls;
                }

            case RootMenu.Debug:
                {
                    Parent = Bar.Controls["Debug"] as CommandBarPopup;

                    if (Parent == null) throw new ApplicationException("Can't get " + RootMenu.Debug.ToString() + "command bar.");

                    return Parent.Controls;
                }

            case RootMenu.Tools:
                {
                    // If the indexer throws ArgumentException for the English caption, the lookup
                    // is retried with an alternative caption; a null result from either lookup is
                    // rejected below.
                    try
                    {
                        Parent = Bar.Controls["Tools"] as CommandBarPopup;
                    }
                    catch ( ArgumentException )
                    {
                        //if VisualStudio is localized Tools control rename
                        Parent = Bar.Controls["ツール(T)"] as CommandBarPopup;
                    }

                    if (Parent == null) throw new ApplicationException("Can't get " + Where.ToString() + "command bar.");

                    return Parent.Controls;
                }

            case RootMenu.CodeWindow:
                {
                    // The code window menu is a separate command bar, not a popup on MenuBar.
                    CommandBar TextCodeBar = ( (CommandBars)DTE.CommandBars )["Code Window"];

                    if (TextCodeBar == null) throw new ApplicationException("Can't get " + RootMenu.CodeWindow.ToString() + "command bar.");
                    
                    return TextCodeBar.Controls;
                }
        } ;

        // Reached only for RootMenu values without a case above.
        throw new ArgumentException("Ivalid RootMenu value", "Where");
    }

    /// <summary>
    /// Create valid position
    /// </summary>
    /// <param name="Controls">Commandbarcontrols where an item should be added.</param>
    /// <param name="WishfulPosition">Desired position (index).</param>
    /// <returns>Valid position.</returns>
    private int CreateValidPosition( CommandBarControls Controls, int WishfulPosition )
    {
        // Clamps to Count + 1, one past the last index: with 4 controls, 10 becomes 5 while 2
        // stays 2.
        int OriginPosition = Controls.Count;
        int Position = OriginPosition + 1;

        if ( WishfulPosition < Position ) Position = WishfulPosition;
        return Position;
    }

    private void MenuItem_Click( CommandBarButton Ctrl, ref bool CancelDefault )
    {
        if ( Ctrl != null )
        {
            MenuItemClickHandler Handler;
            // The id is the text before the first ';' in the tag, and Int32.Parse throws if that
            // text is not a number.
            int MenuId = Int32.Parse( Ctrl.Tag.Split( s_TagDelimiter, 2 )[0] );

            Handler = m_IdDelegate[MenuId] as MenuItemClickHandler;

            // No handler runs if the id is no longer in m_IdDelegate, for example after
            // Menu_RemoveItem.
            if ( Handler != null ) Handler();
        }
    }

    private int GenerateIdForMenuItem()
    {
        // Refusing at Int32.MaxValue means the post-increment below never overflows, and MaxValue
        // itself is never handed out.
        if ( m_MenuItemId == Int32.MaxValue ) throw new ApplicationException( "MenuItem count maxed out" );
        return m_MenuItemId++;
    }

    /// <summary>
    /// Resorts Menu Items according to the positions stored in their tags
    /// </summary>
    private void ResortMenuItems( CommandBarControls Controls )
    {
        // With fewer than two controls there is nothing to reorder.
        if ( Controls.Count >= 2 )
        {
            CommandBarButton Button;
            String[] ArrString;
            IEnumerator e = Controls.GetEnumerator();

            if ( e.MoveNext() )
            {   
                do
                {
                    Button = e.Current as CommandBarButton;

                    if ( null != Button )
                    {
                        ArrString = Button.Tag.Split( s_TagDelimiter, 2 );

                        // Split with a limit of 2 yields two parts only when the tag contains a
                        // ';', so buttons without a stored position stay where they are.
                        if ( ( null != ArrString ) && ( 2 == ArrString.Length ) )
                        {
                            int ToIndex;
                            int ActIndex;
                            int BtnIndex = Int32.Parse( ArrString[1] );

                            ActIndex = Button.Index;
                            // The stored position is clamped to the current control count before
                            // it is compared with the button's index, and the button moves only
                            // when the two differ.
                            ToIndex = CreateValidPosition( Controls, BtnIndex );

                            if ( ToIndex != ActIndex )
                            {
                                Button.Move( Missing.Value, ToIndex );
                            }
                        }
                    }
                }
                while (e.MoveNext());
            }
        }
    }

    #endregion helper method(s)
}

/// <summary>
/// Delegate type of m_EnumWindowCallback, taking a window handle and an int and returning bool.
/// </summary>
internal unsafe delegate bool CallBack( HWND__* hwnd, int lParam );
