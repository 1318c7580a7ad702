/*
 * Contracts for the pattern registry and the shortcut tree that organizes it. IPatternRegistry
 * holds IRegistryItem entries looked up by UPID, and an IRegistryItemFilter narrows them into an
 * IRegistryItemCollection or an IShortcutView. IShortcutRepository owns a tree of IShortcutItem
 * folders and pattern entries, each carrying a UPID and a RegistryItem. It hands out IShortcutTree
 * views that filter items with an IShortcutFilter and raise events as nodes are added or removed.
 */
using System;
using System.Collections;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

internal interface IShortcutFilter
{
	bool CanPass(IShortcutItem objItem);
}

internal interface IRegistryItemFilter
{
	bool CanPass(IRegistryItem objItem);
	string GetKey();
}

/// <summary>
/// Handler for the tree's add and remove events, receiving the tree and the affected node.
/// </summary>
internal delegate void TreeEventHandler(IShortcutTree objSender, IShortcutTreeNode objNode);

internal interface IShortcutView
{
	IRegistryItemFilter Filter
	{
		get;
		set;
	}
	int Count
	{
		get;
	}
	IRegistryItemNode this[int nIndex]
	{
		get;
	}
	void Refresh();
}

internal interface IRegistryItemNode
{
	IRegistryItem RegistryItem
	{
		get;
	}
}

internal interface IShortcutTree
{
	event TreeEventHandler OnAddNode;
	event TreeEventHandler OnRemoveNode;
	IShortcutTreeNode Root
	{
		get;
	}
	IShortcutFilter Filter
	{
		get;
		set;
	}
	void Refresh();
}

internal interface IShortcutTreeNode
{
	IShortcutItem Shortcut
	{
		get;
	}
	IShortcutTreeNode Parent
	{
		get;
	}
	int Count
	{
		get;
	}
	IShortcutTreeNode this[int nIndex]
	{
		get;
	}
}

internal interface IPatternRegistry
{
	bool HasItems(IRegistryItemFilter objFilter);
	IRegistryItemCollection Items
	{
		get;
	}
	IRegistryItemCollection getFilteredItems(IRegistryItemFilter objFilter);
	IRegistryItem FindItem(string sUPID);
	bool HasHandlers(string sUPID);
	IRegistryItem[] FindHandlers(string sUPID);
	bool HasItem(string sUPID);
	void Synchronize();
	bool Save();
	IShortcutView CreateView(IRegistryItemFilter objFilter);
}

internal interface IRegistryItem
{
	string UPID
	{
		get;
	}
	string Parent
	{
		get;
	}
	string Name
	{
		get;
	}
	string Description
	{
		get;
	}
	string Path
	{
		get;
	}
	PatternGoal Goal
	{
		get;
	}
	PatternType Type
	{
		get;
	}
	PatternCategory Category
	{
		get;
	}
	/// <summary>
	/// ShorcutItemWrapper splits this string on commas and semicolons into language codes.
	/// </summary>
	string Language
	{
		get;
	}
	bool IsSupportLanguage(string language);
	bool IsLanguageSpecific
	{
		get;
	}
	bool IsDefault
	{
		get;
	}
	bool Enabled
	{
		get;
	}
	int Status
	{
		get;
	}
	bool IsSupportDiagram(string sMetaclass);
	bool IsSupportShapetype(string sMetaclass);
	bool IsCreatedShapetype(string sMetaclass);
	string Diagram
	{
		get;
	}
	string ShapeType
	{
		get;
	}
	string CreatedShapeType
	{
		get;
	}
}

internal interface IRegistryItemCollection
{
	int Count
	{
		get;
	}
	IRegistryItem this[int nIndex]
	{
		get;
	}
	IRegistryItemFilter Filter
	{
		get;
	}
}

internal interface IShortcutItem
{
	string UPID
	{
		get;
		set;
	}
	int Id
	{
		get;
	}
	string Name
	{
		get;
		set;
	}
	/// <summary>
	/// ShortcutNode draws a Folder with a folder image and any other type as a pattern.
	/// </summary>
	PatternShortcutType Type
	{
		get;
		set;
	}
	/// <summary>
	/// ShorcutItemWrapper checks this for null before reading Language.
	/// </summary>
	IRegistryItem RegistryItem
	{
		get;
		set;
	}
	bool Visible
	{
		get;
		set;
	}
	bool IsValid
	{
		get;
	}
	IShortcutItem Parent
	{
		get;
	}
	int Count
	{
		get;
	}
	IShortcutItem this[int nIndex]
	{
		get;
	}
	IShortcutItem Find(int nId);
	IShortcutItem FindAll(int nId);
	IShortcutItem FindAll(string upid);
	IShortcutItem CreateFolder(string sName);
	IShortcutItem CreatePattern(string sName, string sUPID);
	IShortcutItem Copy();
	IShortcutItem Cut();
	bool CanPaste(IShortcutItem objNode);
	void Paste(IShortcutItem objNode, IShortcutItem objAnchor);
	void Delete();
	void Sort();
}

internal interface IShortcutRepository
{
	IShortcutItem Root
	{
		get;
	}
	bool Save();
	IShortcutTree CreateView(IShortcutFilter objFilter);
	void RemoveView(IShortcutTree objView);
	/// <summary>
	/// ShortcutNode treats a null result as an unknown id and leaves the node uninitialized.
	/// </summary>
	IShortcutItem Find(int nId);
	IShortcutItem Find(string upid);
	Hashtable GetAllUpids();
	int HasItemsResult(IRegistryItemFilter objFilter);
	/// <summary>
	/// Stores an integer result for a filter, the same form that HasItemsResult returns.
	/// </summary>
	void AddItemsResult(IRegistryItemFilter objFilter, int has);
	void Clear();
}
