/*
 * Chooses whether an interaction diagram registers as a sequence diagram or a collaboration
 * diagram, based on its @ViewType property. An existing element reads the property from its
 * design-storage element, and one not yet created reads it from its template. In both cases only
 * the exact value Collaboration selects rc:Collaboration Diagram.
 */
using System;
using System.Windows.Forms;

using Elrevia.Together.ModelBasics;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.DesignModel.DSModel;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.DiagramInteraction.Util;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	internal class RegPropertyPerformer : ModelBasics.BasicPerformers.RegistrationClassPropertyPerformer
	{
		public RegPropertyPerformer() : base()
		{
		}

		/// <summary>
		/// Gets the registration class by inspecting the element.
		/// </summary>
		/// <param name="element"> Element for which to retrieve the registration class </param>
		/// <returns> The registration class </returns>
		protected override String GetRegistrationClassForElement(Element element)
		{
			// Sequence is the default. It also applies when no design-storage element is found or
			// @ViewType holds any other value, including the same word in a different letter case.
			String result = "rc:Sequence Diagram";

			//Inspect the viewtype property in the design model
			Entity entity = ModelSearchHelper.GetEntity(element);
			IDSElement dsElement = ModelBasics.DesignPerformers.DMPerformerUtil.FindDSElement(element);
			
			if (dsElement != null)
			{
				String viewtype = dsElement.getProperty("@ViewType");
				if("Collaboration" == viewtype)
				{
					result = "rc:Collaboration Diagram";
				}
			}
			return result;
		}

		/// <summary> 
		/// Gets the registration class; the registration does not exist yet.
		/// </summary>
		/// <param name="metaClass"> The meta class of the element whose type is to be decided </param>
		/// <param name="template"> The template of this element </param>
		/// <returns> </returns>
		protected override String GetRegistrationClassForMetaclass(String metaClass, Element template, Entity parent)
		{	
			// The same rule applies to a new element, read from its template; the metaclass and
			// parent do not affect the result.
			String result = "rc:Sequence Diagram";

			String viewtype = GetTemplateProperty(template, "@ViewType");
			if("Collaboration" == viewtype)
			{
				result = "rc:Collaboration Diagram";
			}

			return result;
		}
	}
}
