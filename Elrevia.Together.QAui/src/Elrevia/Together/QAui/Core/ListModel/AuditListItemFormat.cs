/*
 * String constants naming an audit entry node and its keys: id, inspector, message, severity,
 * resource, url, line, locale, and start and end offsets.
 */
namespace Elrevia.Together.QAui.Core.ListModel
{
	internal struct AuditListItemFormat
	{
		internal const string NODE_NAME = "audit";

		internal const string ID = "id";
		internal const string INSPECTOR = "inspector";
		internal const string MESSAGE = "message";
		internal const string SEVERITY = "severity";
		internal const string RESOURCE = "resource";
		internal const string URL = "url";
		internal const string LINE = "line";
		internal const string LOCAL = "locale";
		internal const string START_OFFSET = "start";
		internal const string END_OFFSET = "end";
	}
}
