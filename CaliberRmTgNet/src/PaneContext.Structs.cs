/*
 * Constructors for two nested PaneContext structs. One pairs a context type with its tree view,
 * and the other pairs a node kind with a type.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using Starbase.CaliberRM.Interop;

partial class PaneContext : CommandContext
{
	#region structs
	partial struct ContextPaneEntry
	{
		public ContextPaneEntry(
			ContextType CtxType, 
			TreeView View)
		{
			contextType = CtxType;
			view = View;
		}
	}
			
	partial struct NodeKindInfo
	{
		public NodeKindInfo(NodeKey NodeKind, Type Type)
		{
			nodeKind = NodeKind;
			type = Type;
		}
	}
	#endregion
}
