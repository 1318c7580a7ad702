/*
 * Guards changes to a component's "@stereotype". Setting "interface" is refused while the element
 * has any child that is not a link starting at it, or any outgoing Supports, Dependency,
 * Association or Aggregates link. Other values and permitted cases go to the base
 * PropertyPerformer.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.DiagramComponent.ModelPerformers
{
	/// <summary>
	/// Property performer for the stereotype of a component.
	/// </summary>
	public class ComponentStereotypePropertyPerformer : Elrevia.Together.ModelBasics.DesignPerformers.PropertyPerformer
	{
		public ComponentStereotypePropertyPerformer(string propName) : 
			base(propName)
		{
		}

		protected override bool CanSetValue(Element element, 
			string propName, string propValue)
		{
			if ("interface" == propValue)
			{
				EntityEnumeration children = ((element as Entity) as Container).childEntities();
				while(children.hasMoreElements())
				{
					Entity current = children.next();
					if(LinkHelper.IsLink(current) &&
						((Link)current).Source == element)
					{
						string metaClass = ((Element)current).getUniqueName().getMetaclass();
						if("Supports Link" == metaClass ||
							"Dependency Link" == metaClass ||
							"Association Link" == metaClass ||
							"Aggregates Link" == metaClass)
						{
							return false;
						}
					}
					else
					{
						// A non-link child, or a link whose source is another element, blocks the
						// change at once.
						return false;
					}
				}
			}
			
			return base.CanSetValue (element, propName, propValue);
		}
	}
}
