using System.Collections;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.IDECore.MessagePane;

namespace Elrevia.Together.QAui.AuditView
{
	/// <summary>
	/// This class provides the message pane for showing audit results
	/// </summary>
	public class AuditTable : IMessagePane
	{
		private AuditToolBar toolBar;
		private AuditGrid grid;

		/// <summary>
		/// Title of document
		/// </summary>
		private string title;

		/// <summary>
		/// Creates the results grid and the toolbar and picks a unique title
		/// </summary>
		internal AuditTable( AuditRun model )
		{
			grid = new AuditGrid( model );
			toolBar = new AuditToolBar( grid );

			title = model.Project.getProjectName();
			if(title == null || title.Length == 0)
			{
				title = ResourceStrings.GetText("audit.result.default.title");
			}
			// Titles are kept unique across all panes, e.g. a second "Demo" pane becomes "Demo 1"
			// and a third "Demo 2".
			if(titles.Contains( title ))
			{
				int N = 1;
				while(true)
				{
					if(!titles.Contains( title + " " + N ))
					{
						title = title + " " + N;
						break;
					}
					N = N + 1;
				}
			}
			// Titles are only ever added, never removed on close, so numbering keeps rising for
			// the life of the process.
			titles[title] = "";
		}

		/// <summary>
		/// Title for view
		/// </summary>
		public string Title
		{
			get { return title; }
		}

		/// <summary>
		/// Tooltip for panel
		/// </summary>
		public string ToolTip
		{
			get { return title; }
		}

		/// <summary>
		/// Returns the grid with the audit results
		/// </summary>
		public Control Content
		{
			get { return grid; }
		}

		/// <summary>
		/// Returns the toolbar with buttons
		/// </summary>
		public System.Windows.Forms.ToolBar ToolBar
		{
			get { return toolBar; }
		}

		/// <summary>
		/// Close current pane
		/// </summary>
		public void OnClose()
		{
			if(toolBar != null)
			{
				// Each part is released once and the fields are cleared, so a second close does
				// nothing.
				toolBar.Dispose();
			}
			if(grid != null)
			{
				grid.ReleaseResources();
			}
			toolBar = null;
			grid = null;
		}

		private static Hashtable titles = new Hashtable();
	}
}
