/*
 * Saves the metric results of a view to a text file the user names: a header line with the name
 * column and the metric ids, then one line per element of the result tree (depth first), the
 * cells separated by tabs.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Elrevia.Together.QAui.MetricView
{
  internal class SaveMetric : IDisposable
  {
    private MetricViewTable table;
    private SaveFileDialog dialog = new SaveFileDialog();

    internal SaveMetric(MetricViewTable table)
    {
      this.table = table;
      dialog.Filter = QAResources.GetString("metric.save.extension");
      dialog.Title = QAResources.GetString("metric.save.title");
      dialog.RestoreDirectory = true;
    }

    internal DialogResult ShowDialog(IWin32Window owner)
    {
      DialogResult result = dialog.ShowDialog(owner);
      if (result == DialogResult.OK)
        Write(dialog.FileName);
      return result;
    }

    public void Dispose()
    {
      dialog.Dispose();
    }

    internal void Write(string file)
    {
      using (StreamWriter writer = new StreamWriter(file))
      {
        Elrevia.Together.QAui.Core.TreeModel.MetricTreeModel model = table.MetricRunModel.List.Model;
        writer.Write(QAResources.GetString("metric.table.name"));
        for (int i = 0; i < model.MetricCount; i++)
          writer.Write("\t" + model.getMetric(i).getDescriptor().getId());
        writer.WriteLine();
        write(writer, table.MetricRunModel.List.createTree());
      }
    }

    private void write(StreamWriter writer, TreeNode node)
    {
      Elrevia.Together.QAui.Core.TreeModel.MetricTreeItem item = node as Elrevia.Together.QAui.Core.TreeModel.MetricTreeItem;
      if (item != null)
      {
        ListViewItem row = item.getListViewItem();
        for (int i = 0; i < row.SubItems.Count; i++)
          writer.Write((i == 0 ? "" : "\t") + row.SubItems[i].Text);
        writer.WriteLine();
      }
      foreach (TreeNode child in node.Nodes)
        write(writer, child);
    }
  }
}
