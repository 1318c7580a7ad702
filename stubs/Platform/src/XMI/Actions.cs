// Stands in for the platform's action descriptors as the XMI exchange (XMIExchange) names them: a group
// placed inside a parent group, the code editor use area and the display text resource.
namespace Elrevia.Together.OpenAPI3.Actions.Utils
{
	public partial class ActionGroup
	{
		public ActionGroup(string id, int position, string parentGroup) : this(id, position)
		{
			ParentGroup = parentGroup;
		}

		public string ParentGroup { get; private set; }
	}
}

namespace Elrevia.Together.OpenAPI3.Actions
{
	public partial class ActionUseArea
	{
		public static readonly ActionUseArea CodeEditor = new ActionUseArea("CodeEditor");
	}

	public partial class ActionUIResource
	{
		public static readonly ActionUIResource DisplayText = new ActionUIResource("DisplayText");
	}
}
