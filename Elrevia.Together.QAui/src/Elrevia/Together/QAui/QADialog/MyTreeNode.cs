/*
 * Provides a tree node that mirrors an AuditItem's Enabled flag in its check box, painting enabled
 * items in normal text and disabled ones in grey. Item nodes load their state from the item when
 * they are built and write it back through setEnabledAuditParameter. Folder nodes derive their
 * check and colour from their children in setupFolderColor, which must run after the children hold
 * their final state.
 */
using System.Drawing;
using System.Windows.Forms;

using Elrevia.Together.QAui.Core.Registry;

namespace Elrevia.Together.QAui.QADialog
{
    /// <summary>
    /// Implements support for colored node backgrounds.
    /// </summary>
    public class MyTreeNode : TreeNode
    {
        internal MyTreeNode(AuditItem item) : base(item.Name)
        {
            Tag = item;
            // Tag must be set first, because restoreEnabledAuditParameter reads the item from it.
            // A node without an AuditItem starts unchecked.
            restoreEnabledAuditParameter();
        }
        internal void setEnabledAuditParameter()
        {
            AuditItem item = Tag as AuditItem;
            if(item != null)
            {
                // Writes the current check state back to the item. Nothing changes until this is
                // called, even if the check box is toggled.
                item.Enabled = MyChecked;
            }
        }
        private void restoreEnabledAuditParameter()
        {
            bool state = false;
            AuditItem item = Tag as AuditItem;
            if(item != null)
            {
                state = item.Enabled;
            }
            MyChecked = state;
        }
        /// <summary>
        /// The getter also recolours leaf nodes to match Checked, so reading it resyncs the colour
        /// after the check box was toggled directly.
        /// </summary>
        internal bool MyChecked
        {
            get
            {
                if(Nodes.Count == 0)
                {
                    if(Checked)
                    {
                        ForeColor = SystemColors.ControlText;
                    }
                    else
                    {
                        ForeColor = SystemColors.GrayText;
                    }
                }
                return Checked;
            }
            set
            {
                Checked = value;
                if(value)
                {
                    
                    ForeColor = SystemColors.ControlText;
                }
                else
                {
                    ForeColor = SystemColors.GrayText;
                }
            }
        }
        internal void setupFolderColor()
        {
            if(Nodes.Count > 0)
            {
                TreeNodeCollection nodes = Nodes;
                if(nodes != null)
                {
                    // Bit 0x02 records a checked child and 0x04 an unchecked one. For example, one
                    // checked and one unchecked child give 0x06.
                    int state = 0x00;
                    for(int i = 0; i < nodes.Count; i++)
                    {
                        MyTreeNode node = nodes[i]  as MyTreeNode;
                        if(node.MyChecked)
                        {
                            state = state|0x02;
                        }
                        else
                        {
                            state = state|0x04;
                        }
                    }
                    // With mixed children, the folder is checked but greyed. Setting MyChecked
                    // paints normal text, so the grey must be applied after it.
                    if(state == (0x02|0x04))
                    {
                        if(!MyChecked)
                        {
                            MyChecked = true;
                        }
                        ForeColor = SystemColors.GrayText;
                    }
                    // With every child checked, the folder is checked and painted in normal text.
                    if(state == 0x02)
                    {
                        if(!MyChecked)
                        {
                            MyChecked = true;
                        }
                        ForeColor = SystemColors.ControlText;
                        return;
                    }
                    // With no checked child, the folder is unchecked and painted grey.
                    if(state == 0x04 || state == 0x00)
                    {
                        if(MyChecked)
                        {
                            MyChecked = false;
                        }
                        ForeColor = SystemColors.GrayText;
                    }
                }
            }
        }
    }
}
