/*
 * Shows a shortcut item as a tree node with its name, tag and icon; UpdateImage sets the icon and
 * grey text, so a change in expansion shows only after it is called again.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

internal class ItemTreeNode : TreeNode
{
  IShortcutItem mNode;

  public ItemTreeNode( IShortcutItem objItem)
  {
    Text = objItem.Name;
    Tag = objItem;
    mNode = objItem;

    UpdateImage();
  }

  public void UpdateImage()
  {
    if (mNode.Type == PatternShortcutType.Folder)
      ImageIndex = 2;
    else if (IsExpanded)
      ImageIndex = 1;
    else
      ImageIndex = 0;

    // Using the same index keeps the icon unchanged when the node is selected.
    SelectedImageIndex = ImageIndex;

    // grey out the node if its pattern is not allowed
    if ( mNode.RegistryItem != null && !PatternResources.IsPatternAllowed( mNode.RegistryItem.UPID ) )
      ForeColor = SystemColors.GrayText;
  }
}
