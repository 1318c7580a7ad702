using System;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
using System.Windows.Forms;

namespace Elrevia.Together.DesignPatterns.UI
{

	/// <summary> Wrapper for PatternShortcutTree item </summary>
	public class ShortcutNode: TreeNode
	{
		private bool initialized = false;

		/// <summary>
		/// Tag holds the shortcut id only when the shortcut exists; otherwise the node stays blank
		/// with a null Tag.
		/// </summary>
		public ShortcutNode(int shortcutId) : base()
		{	
			IShortcutItem shortcut = PatternRegistry.GetShortcutRepository().Find(shortcutId);
			if (shortcut != null)
			{
				initialized = true;
				this.Tag = shortcutId;
			}

			if (!initialized)
			{
				return;
			}
			SetTreeNodeProperties();
		}

		/// <summary> Identifier of shortcut  </summary>
		protected int ShortcutId
		{
			// Throws if the constructor did not find the shortcut, because Tag is then null.
			get
			{
				return (int)Tag;
			}
		}	

		/// <summary> Finds the shortcut and returns it or null </summary>
		internal IShortcutItem GetShortcut()
		{
			return PatternRegistry.GetShortcutRepository().Find(ShortcutId);
		}

		/// <summary> Sets image and text of the node from its shortcut </summary>
		public void SetTreeNodeProperties()
		{
			// Assumes the shortcut still exists; a deleted shortcut makes this a null dereference.
			IShortcutItem shortcut = this.GetShortcut();

			// Image indexes: 0 closed folder, 1 open folder, 2 pattern shortcut.
			if (shortcut.Type == PatternShortcutType.Folder)
			{
				if (IsExpanded)
				{
					ImageIndex = 1;
				}
				else
				{
					ImageIndex = 0;
				}
			}
			else 
			{
				ImageIndex = 2;
			}
			this.SelectedImageIndex = this.ImageIndex;
			this.Text = shortcut.Name;
		}

		/// <summary> Updates the folder image to match the expanded state </summary>
		public void UpdateSettings()
		{
			// Only folder images (0 and 1) are switched; shortcut nodes at 2 are left alone.
			if (ImageIndex == 1 && !IsExpanded)
			{
				ImageIndex = 0;
				SelectedImageIndex = ImageIndex;
			}
			else if (ImageIndex == 0 && IsExpanded)
			{
				ImageIndex = 1;
				SelectedImageIndex = ImageIndex;
			}
		}

	}

}
