/*
 * A vertical toolbar docked on the left with flat save, print, refresh and restart buttons, each
 * acting on the AuditGrid passed to the constructor. Button clicks go to the grid's DoSave,
 * DoPrint, RefreshAudit or RedoSearch. The grid in turn gets SetButtonEnabled as a callback, so it
 * can turn buttons on and off by name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using Elrevia.Together.QAui.AuditView;

/// <summary>
/// This class implements toolbar for save, print, refresh and restart operations
/// </summary>
internal class AuditToolBar : ToolBar
{
	private ImageList imageList;
	private ToolBarButton saveButton;
	private ToolBarButton printButton;
	private ToolBarButton refreshButton;
	private ToolBarButton restartButton;
	private IContainer components;
	private AuditGrid table;

	private void InitializeComponent()
	{
		components = new System.ComponentModel.Container();
		ResourceManager resources = new ResourceManager( typeof(AuditToolBar) );
		imageList = new ImageList( components );
		saveButton = new ToolBarButton();
		printButton = new ToolBarButton();
		refreshButton = new ToolBarButton();
		restartButton = new ToolBarButton();

		imageList.ColorDepth = ColorDepth.Depth16Bit;
		imageList.ImageSize = new System.Drawing.Size( 16, 16 );
		imageList.ImageStream = (ImageListStreamer)resources.GetObject( "imageList1.ImageStream" );
		imageList.TransparentColor = Color.Transparent;

		saveButton.ImageIndex = 0;
		saveButton.ToolTipText = "Save";

		printButton.ImageIndex = 1;
		printButton.ToolTipText = "Print";

		refreshButton.ImageIndex = 2;
		refreshButton.ToolTipText = "Refresh";

		restartButton.ImageIndex = 4;
		restartButton.ToolTipText = "Restart";

		this.Appearance = ToolBarAppearance.Flat;
		this.Buttons.AddRange( new ToolBarButton[] { saveButton, printButton, refreshButton, restartButton } );
		this.Divider = false;
		this.Dock = DockStyle.Left;
		this.ImageList = imageList;
		this.Size = new System.Drawing.Size( 24, 94 );
		this.ButtonClick += new ToolBarButtonClickEventHandler( this.OnButtonClick );
	}

	/// <summary>
	/// Releases the toolbar resources and detaches it from the table
	/// </summary>
	internal void ReleaseResources()
	{
		this.Dispose( true );
		table = null;
	}

	/// <summary>
	/// Creates a toolbar with save/print/refresh/restart buttons
	/// </summary>
	public AuditToolBar( AuditGrid table )
	{
		this.table = table;
		// The buttons only exist after InitializeComponent, so it must run before the localized
		// tooltips replace its default English ones.
		InitializeComponent();
		saveButton.ToolTipText = ResourceStrings.GetText( "audit.toolbar.tip.save" );
		printButton.ToolTipText = ResourceStrings.GetText( "audit.toolbar.tip.print" );
		refreshButton.ToolTipText = ResourceStrings.GetText( "audit.toolbar.tip.refresh" );
		restartButton.ToolTipText = ResourceStrings.GetText( "audit.toolbar.tip.restart" );
		// From here on, the grid can toggle buttons through SetButtonEnabled using the names
		// "Print", "Save", "Refresh" or "Restart".
		this.table.SetEnableButtonHandler( new EnableButton( this.SetButtonEnabled ) );
	}

	private void OnButtonClick( object sender, ToolBarButtonClickEventArgs e )
	{
		if(e.Button.Equals( restartButton ))
		{
			table.RedoSearch();
			return;
		}
		if(e.Button.Equals( refreshButton ))
		{
			table.RefreshAudit();
			return;
		}
		if(e.Button.Equals( printButton ))
		{
			table.DoPrint();
			return;
		}
		if(e.Button.Equals( saveButton ))
		{
			table.DoSave();
		}
	}

	/// <summary>
	/// Names are matched case-sensitively; any other name changes nothing.
	/// </summary>
	public void SetButtonEnabled( string name, bool enabled )
	{
		if("Print".Equals( name ))
		{
			printButton.Enabled = enabled;
		}
		else if("Save".Equals( name ))
		{
			saveButton.Enabled = enabled;
		}
		else if("Refresh".Equals( name ))
		{
			refreshButton.Enabled = enabled;
		}
		else if("Restart".Equals( name ))
		{
			restartButton.Enabled = enabled;
		}
	}
}
