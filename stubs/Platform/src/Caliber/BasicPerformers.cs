// Stands in for the platform's basic model performers (Elrevia.Together.ModelBasics.BasicPerformers):
// the bases a plug-in derives from to act after an element is created or a property set, or before
// an element is deleted. Only the members the requirements plug-in (CaliberRmTgNet) overrides.
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.ModelBasics.BasicPerformers
{
	public partial class BasicPostCreatePerformer
	{
		protected virtual void PostCreate(Entity parent, Entity child) { }
	}

	public partial class BasicPreDeletePerformer
	{
		protected virtual void PreDelete(Entity entity) { }
	}

	public partial class BasicPostPropertyPerformer
	{
		protected virtual void PostSetValue(Element element, string propName, string newValue, string oldValue) { }
	}
}
