using System;
using System.Windows.Forms;

/// <summary>
/// Base implementation of a menu item extension.
/// Similar to CommandBase, but with item ID and no Execute() function.
/// </summary>
class NamedItem : ISeparableItem, IActionItem
{
    private String wItemId;
    private String wItemText;
    private String wItemGroupId;

    /// <summary>
    /// The group id starts as null; by default the item is never applicable and always stands as a
    /// separate item.
    /// </summary>
    public NamedItem(String Id, String Name)
    {
        this.wItemId = Id;
        this.wItemText = Name;
        this.wItemGroupId = null;
    }

    public virtual String Id
    {
        get { return wItemId; }
    }
    public virtual String Name
    {
        get { return wItemText; }
        set { wItemText = value; }
    }
    public virtual String GroupId
    {
        get { return wItemGroupId; }
        set { wItemGroupId = value; }
    }

    public virtual bool IsApplicable(CommandContext Ctx)
    {
        return false;
    }

    /// <summary>
    /// Returning true by default keeps each named item separated from its neighbours.
    /// </summary>
    public virtual bool IsSeparateItem(CommandContext Ctx)
    {
        return true;
    }
}
