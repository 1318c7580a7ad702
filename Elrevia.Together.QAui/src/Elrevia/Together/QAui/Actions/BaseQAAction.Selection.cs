using System.Collections;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.QAui.Actions
{
	internal abstract partial class BaseQAAction
	{
		/// <summary>
		/// The selected code elements (projects, namespaces, types and members) of supported
		/// languages, when the selection lies in a project with source code. With first set, the
		/// walk stops at the first element found, which is enough to decide whether the action
		/// applies.
		/// </summary>
		protected ArrayList GetSelection(IActionContext context, bool first)
		{
			ArrayList list = new ArrayList();
			if (!checkSourceCode(context))
				return list;
			IElementEnumerator enumerator = context.GetSubjects();
			while (enumerator.MoveNext()) {
				addElement(list, enumerator.CurrentElement);
				if (first && list.Count > 0)
					break;
			}
			return list;
		}
	}
}
