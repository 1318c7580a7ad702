/*
 * Pastes objects through the base node performer. The copy then has its "Constructed" and
 * "Destructed" properties cleared. Child nodes are not processed at all.
 */
using System;

using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Extension.ModelClipboard;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	public class PasteObjectPerformer : DMPasteNodePerformer
	{
		protected override Element Copy(Element element, Entity container, IClipboardBuffer buffer, Entity template)
		{
			Element element2 = base.Copy(element, container, buffer, template);
			Entity entity = ModelSearchHelper.GetEntity(element2);
			entity.setPropertyValue("Constructed", null);
			entity.setPropertyValue("Destructed", null);
			return element2;
		}

		protected override bool ProcessChildNodes(Entity objParent, Entity objChild)
		{
			return false;
		}

		protected override bool ProcessChildLinks(Entity objParent, Entity objChild)
		{
			string metaclass = objChild.getUniqueName().getMetaclass();
			// Message links return false and are left out of the paste. Every other link metaclass
			// returns true and is processed.
			if (!"Message Link".Equals(metaclass))
			{
				return true;
			}
			return false;
		}
	}
}
