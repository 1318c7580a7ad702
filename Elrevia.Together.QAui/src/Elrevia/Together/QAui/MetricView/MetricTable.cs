/*
 * A message pane that shows a metric run's results in a table with its toolbar, titled after the
 * project. A static name set shared by all tables keeps titles unique, and OnClose releases the
 * table and toolbar.
 */
using System;
using System.Data;
using System.Text;
using System.Drawing.Imaging;
using System.Data.Common;
using System.Windows.Forms;
using com.elrevia.velbero.core;

namespace Elrevia.Together.QAui.MetricView
{
	using Elrevia.Together.OpenAPI3.IDECore.MessagePane;

	public class MetricTable : IMessagePane
	{
		private MetricToolBar toolbar;
		private MetricViewTable table;
		private string title;
		private static System.Collections.Hashtable names = new System.Collections.Hashtable();

		internal MetricTable(MetricRunModel model)
		{
			table = new MetricViewTable(model);
			toolbar = new MetricToolBar(table);

			title = model.Project.getProjectName();
			if (title == null || title.Length == 0)
			{
				title = QAResources.GetString("metric.result.default.title");
			}

			// A taken title gets the first free number: if "Proj" and "Proj 1" exist, the new
			// title is "Proj 2". Titles are never removed from names, so closing a table does not
			// free its title.
			if (names.Contains(title))
			{
				for (int i = 1;;i ++)
				{
					if (!names.Contains(title + " " + i))
					{
						title += " " + i;
						break;
					}
				}
			}

			names[title] = "";
		}

		public string Title
		{
			get
			{
				return title;
			}
		}
		
		public string ToolTip
		{
			get
			{
				return title;
			}
		}
		
		public Control Content
		{
			get
			{
				return table;
			}
		}

		public ToolBar ToolBar
		{
			get
			{
				return toolbar;
			}
		}

		public void OnClose()
		{
			if (toolbar != null)
			{
				toolbar.cleanup();
			}

			if (table != null)
			{
				table.cleanup();
			}

			toolbar = null;
			table = null;
		}
	}
}
