/*
 * Kinds of registry audit item: Shortcut is 0 and Folder is 1.
 */
using System.Diagnostics.CodeAnalysis;

namespace Elrevia.Together.QAui.Core.Registry
{
	public enum AuditItemType { Shortcut = 0, Folder }
}
