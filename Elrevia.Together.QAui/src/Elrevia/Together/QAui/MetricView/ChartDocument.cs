/*
 * Supplies the shared read-only behaviour of the metric chart documents shown in the IDE. Reading
 * the file, building the control and creating the image context are left to subclasses: Open sets
 * myOpened, GetControl builds the view, and CreateDeviceContext feeds image export. The file name
 * is the key the manager holds the document under, so SaveAs and Save register the new name before
 * switching FileName, and Close removes it. Files marked Temporary are deleted on Close, so
 * temporary charts do not outlive their document.
 */
namespace Elrevia.Together.QAui.MetricView
{
	using System;
	using System.Windows.Forms;
    using System.IO;
	using Elrevia.Together.InternalAPI.Diagram;
	using Elrevia.Together.InternalAPI.Undo;
	using Elrevia.Together.InternalAPI.IDEInterop;
	using Elrevia.Together.QAui.ImageExport;

	internal abstract partial class ChartDocument : IDiagramDocument
	{
		private string fileName;
		private QADocumentManager manager;
		private EmptyUndo undo = new EmptyUndo();
		protected bool myOpened;
		public abstract void Open();
		public abstract void OnFileChanged();
		public abstract string Type
		{
			get;
		}
		public abstract Control GetControl();
		public abstract DeviceContext CreateDeviceContext();

		internal ChartDocument(string fileName, QADocumentManager manager)
		{
			this.fileName = fileName;
			this.manager = manager;
		}

		public bool IsOpened
		{
			get
			{
				return myOpened;
			}
		}

		public bool Activated
		{
			get
			{
				return true;
			}
			set
			{}
		}

		/// <summary>
		/// Only a file with the Temporary attribute is deleted. A copy made by SaveAs or Save had
		/// that attribute cleared, so it survives.
		/// </summary>
		public void Close(bool unloadModel)
		{
			FileInfo info = new FileInfo(fileName);
			if (info.Exists && (info.Attributes & FileAttributes.Temporary) == FileAttributes.Temporary)
                File.Delete(fileName);
			manager.removeDocument(fileName);
			myOpened = false;
		}

		public bool IsSaveAsAllowed()
		{
			return true;
		}

		/// <summary>
		/// Copies the file, overwriting any existing target, and clears Temporary on the copy so
		/// Close will not delete it. If the copy throws, the error is traced and shown, and FileName
		/// stays unchanged.
		/// </summary>
		public void SaveAs(string NewFileName)
		{
			if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.INFO)
				Tracer.Trace(Tracer.INFO, "ChartDocument: SaveAs Chart: " + NewFileName);

			try
			{
                File.Copy(FileName, NewFileName, true);
                FileInfo info = new FileInfo(NewFileName);

				if ((info.Attributes & FileAttributes.Temporary) == FileAttributes.Temporary)
				{
					info.Attributes &= ~FileAttributes.Temporary;
                }

				manager.putDocument(NewFileName, this);
                FileName = NewFileName;
			}
			catch(Exception e)
			{
				if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR)
					Tracer.Trace(Tracer.ERROR, e);
				MessageBox.Show(e.Message, QAResources.GetString(Type + ".save.set.title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		public void Save()
		{
			if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.INFO)
				Tracer.Trace(Tracer.INFO, "ChartDocument: Save Chart: " + FileName);

			// The dialog's filter and title come from resources keyed by Type, for example
			// "bar.set.extension" and "bar.save.set.title".
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.CheckFileExists = false;
				dialog.RestoreDirectory = true;
				dialog.Filter = QAResources.GetString(Type + ".set.extension");
				dialog.FilterIndex = 1;
				dialog.Title = QAResources.GetString(Type + ".save.set.title");

                if (dialog.ShowDialog() == DialogResult.OK)
				{
					string newFileName = dialog.FileName;
					
					try
					{
						File.Copy(FileName, newFileName, true);
						FileInfo info = new FileInfo(newFileName);

						if ((info.Attributes & FileAttributes.Temporary) == FileAttributes.Temporary)
						{
							info.Attributes &= ~FileAttributes.Temporary;
						}

						manager.putDocument(newFileName, this);
						// The diagram is closed under the old name, FileName is switched, and the
						// diagram is reopened under the new name so the IDE shows the saved copy.
						// A copy failure skips all of this.
						IdeService.Instance.CloseDiagram(FileName, SaveChanges.DISCARD);
						FileName = newFileName;
						IdeService.Instance.OpenDiagram(FileName);
					}
					catch(Exception e)
					{
						if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR)
							Tracer.Trace(Tracer.ERROR, e);
						MessageBox.Show(e.Message, dialog.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}

		public void Reload()
		{}

		/// <summary>
		/// Chart documents are never edited: they report read-only and clean, and the edit,
		/// clipboard, print, find and undo members here do nothing.
		/// </summary>
		public bool IsReadOnly()
		{
			return true;
		}

		public bool IsDirty()
		{
			return false;
		}

		public bool CanCut()
		{
			return false;
		}

		public bool CanCopy()
		{
			return false;
		}

		public bool CanPaste()
		{
			return false;
		}

		public bool CanDelete()
		{
			return false;
		}

		public bool CanPrint()
		{
			return false;
		}

		public void Cut()
		{}
		
		public void Copy()
		{}

		public void Paste()
		{}

		public void Delete()
		{}

		public void Print()
		{}

		public bool CanExportToImage()
		{
			return true;
		}

		public void ExportToImage()
		{
			// The subclass builds a separate chart instance for the dialog to draw, so the control
			// on screen is not resized.
			using (SaveToImageDialog dialog = new SaveToImageDialog(CreateDeviceContext()))
			{
				dialog.ShowDialog();
			}
		}

		public int Find(string textToFind, int options)
		{
			return -1;
		}

		public void SelectAll()
		{}

		public bool OnTranslateAccelerator(Keys Key)
		{
			return false;
		}

		public string FileName
		{
			get
			{
				return fileName;
			}
			set
			{
				fileName = value;
			}
		}

		/// <summary>
		/// The title comes from the resource "metric.chart.title." plus Type, such as
		/// "metric.chart.title.kiviat".
		/// </summary>
		public virtual string Name
		{
			get
			{
				return QAResources.GetString("metric.chart.title." + Type);
			}
		}

		private DiagramDocumentEventHandler SelectionChangedEvent;
		private DiagramDocumentEventHandler DocumentClosedEvent;
		
		/// <summary>
		/// Handlers are added and removed under a lock on the document, so concurrent subscriptions
		/// do not overwrite each other.
		/// </summary>
		public event DiagramDocumentEventHandler SelectionChanged
		{
			add
			{
				lock (this)
				{
					SelectionChangedEvent += value;
				}
			}
			remove
			{
				lock (this)
				{
					SelectionChangedEvent -= value;
				}
			}
		}
		
		public event DiagramDocumentEventHandler DocumentClosed
		{
			add
			{
				lock (this)
				{
					DocumentClosedEvent += value;
				}
			}
			remove
			{
				lock (this)
				{
					DocumentClosedEvent -= value;
				}
			}
		}

		public string GetRegistrationClass()
		{
			return null;
		}
		
		public bool CanUndo()
		{
			return false;
		}
			
		public bool CanRedo()
		{
			return false;
		}
			
		public void Undo(int UndoCount)
		{}
			
		public void Redo(int RedoCount)
		{}
			
		public string[] GetUndoUnitsDescriptions()
		{
			return new string[]{};
		}
			
		public string[] GetRedoUnitsDescriptions()
		{
			return new string[]{};
		}
	}
}
