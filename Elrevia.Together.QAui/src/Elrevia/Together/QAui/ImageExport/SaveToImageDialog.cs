/*
 * Shows a chart's device context and saves it as an image file: PNG, JPEG, BMP or GIF, chosen by
 * the file's extension, at the context's size.
 */
namespace Elrevia.Together.QAui.ImageExport
{
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Windows.Forms;
	using Elrevia.Together.DrawingSurface;
	using Elrevia.Together.QAui.MetricView;

	internal class SaveToImageDialog : Form
	{
		private DeviceContext context;
		private MyImagePane pane = new MyImagePane();
		private Button save = new Button();

		internal SaveToImageDialog(DeviceContext context)
		{
			this.context = context;
			Text = context.Name;
			// Keeps the width at least 200 and adds 30 pixels of height for the save button docked
			// below the pane, so a 150 by 100 context gives a 200 by 130 client area.
			ClientSize = new Size(Math.Max(context.Size.Width, 200), context.Size.Height + 30);
			pane.Dock = DockStyle.Fill;
			// The pane repaints the context with default options, while Save sets Image on its
			// options.
			pane.Paint += delegate(object sender, PaintEventArgs e) { context.paint(e.Graphics, new PaintOptions()); };
			save.Text = QAResources.GetString("image.save");
			save.Dock = DockStyle.Bottom;
			save.Click += new EventHandler(this.save_Click);
			Controls.Add(pane);
			Controls.Add(save);
		}

		private void save_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				// The chosen filter index is not read; Save picks the format from the file name's
				// extension.
				dialog.Filter = "PNG|*.png|JPEG|*.jpg|BMP|*.bmp|GIF|*.gif";
				if (dialog.ShowDialog(this) == DialogResult.OK)
					Save(dialog.FileName);
			}
		}

		internal void Save(string file)
		{
			using (Bitmap image = new Bitmap(context.Size.Width, context.Size.Height))
			{
				using (Graphics g = Graphics.FromImage(image))
				{
					// Clearing to white makes any area the context leaves unpainted come out white
					// instead of transparent.
					g.Clear(Color.White);
					PaintOptions options = new PaintOptions();
					options.Image = true;
					context.paint(g, options);
				}
				string ext = System.IO.Path.GetExtension(file).ToLower();
				// The lowercased extension chooses the format, and any other or missing extension,
				// such as ".tif", falls back to PNG.
				ImageFormat format = ext == ".jpg" || ext == ".jpeg" ? ImageFormat.Jpeg : ext == ".bmp" ? ImageFormat.Bmp : ext == ".gif" ? ImageFormat.Gif : ImageFormat.Png;
				image.Save(file, format);
			}
		}
	}
}
