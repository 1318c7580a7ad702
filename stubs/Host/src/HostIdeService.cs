// Stands in for the IDE's service (the IIdeService that the IDE package provides): what a console can
// do of it — messages, the model explorer and browser requests written out; menus and toolbox kept.
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Elrevia.Together.IDECoreImpl;
using Elrevia.Together.InternalAPI.IDEInterop;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.ModelView;

namespace Elrevia.Stubs.Host
{
	public class HostIdeService : IdeServiceBase
	{
		private readonly Hashtable m_menuHandlers = new Hashtable();
		private int m_nextMenuId = 1;

		public override int ToolBox_GetSelectedItemCode() { return -1; }
		public override void ToolBox_ResetToPointer() { }
		public override void ToolBox_Refresh() { }
		public override void ToolBox_ActionCompleted() { }

		public override int Menu_AddItem(RootMenu Where, String Text, int Position, bool BeginGroup, MenuItemClickHandler ClickHandler)
		{
			m_menuHandlers[m_nextMenuId] = ClickHandler;
			return m_nextMenuId++;
		}

		public override int Menu_AddGroup(RootMenu Where, String Text, int Position, bool BeginGroup) { return m_nextMenuId++; }

		public override int Menu_AddItem(int MenuGroupId, String Text, int Position, bool BeginGroup, MenuItemClickHandler ClickHandler)
		{
			m_menuHandlers[m_nextMenuId] = ClickHandler;
			return m_nextMenuId++;
		}

		public override void Menu_EnableItem(int MenuItemId, bool Enable) { }
		public override void Menu_RemoveItem(int MenuItemId) { m_menuHandlers.Remove(MenuItemId); }
		public override void RefreshPropertyBrowser() { }

		public override bool CheckOutFile(String FullFileName)
		{
			return !File.Exists(FullFileName) || (File.GetAttributes(FullFileName) & FileAttributes.ReadOnly) == 0;
		}

		public override bool FileMonitoringEnable { set { } }

		/// <summary>Writes the element selected in the model explorer.</summary>
		public override void ShowModelExplorer(bool Activate)
		{
			Element selected = ModelAccess.getInstance().findElement(((IModelTree)ModelViewAccess.GetInstance().ModelViewTree).Selection.Selected);
			Console.WriteLine("[model explorer] " + (selected == null ? "" : ModelAccess.QualifiedName(selected)));
		}

		public override void ShowHelpTopicFromKeyword(String Keyword) { Console.WriteLine("[help] " + Keyword); }
		public override void ShowErrorMessageBox(String Caption, String Text) { Console.WriteLine("[" + Caption + "] " + Text); }
		public override DialogResult CloseDiagram(String FileName, SaveChanges SaveFlag) { return DialogResult.OK; }
		public override void DisableWindowsModal(bool fEnable) { }
		public override void AssignParent(Control DialogControl) { }
		public override void OpenURLInInternalBrowser(String URL) { Console.WriteLine("[browser] " + URL); }
	}
}
