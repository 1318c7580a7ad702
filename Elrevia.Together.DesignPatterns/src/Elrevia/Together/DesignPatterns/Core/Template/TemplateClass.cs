///business/core/pattern/template
using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.DesignPatterns.Core.Templet.Compiler;
using Elrevia.Together.DesignPatterns.Core.Templet;
using Elrevia.Together.DesignPatterns.Core.Code;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.DesignPatterns.Model.Utils;

namespace Elrevia.Together.DesignPatterns.Core.Template
{
	/// <summary>
	/// Builds a class from the expanded template text and pastes it into the container element.
	/// </summary>
	public class TemplateClass : TemplateImpl
	{
		public TemplateClass(string name, string template, string property, string language) :  
            base(name, template, property, language)
        {
        }

		/// <summary>
		/// Runs the base checks first, which may rename %Name% to a free value, then builds the
		/// class and asks the container whether it could be pasted, without pasting it. Every
		/// failure adds an error with code 2 and returns false.
		/// </summary>
		public override bool CanApply()
		{
			if(!base.CanApply())
				return false;

			string templateText = this.ElementText + NL;
			try
			{
				// If the container does not map to an SciContainer, or no factory exists for the
				// language, control falls through to the generic error below.
				Elrevia.SCI.SciContainer scicontainer = SciModelBridge.FindSciElement(Container) as Elrevia.SCI.SciContainer;
				Elrevia.SCI.SciGenericFactory scigenericfactory = GenericFactory;
				if (null != scicontainer && null != scigenericfactory)
				{
					Elrevia.SCI.SciClass sciclass = scigenericfactory.NewClass(templateText);
					if (scicontainer.CanPaste(sciclass, null, false))
					{
						return true;
					}
				}
			}
			catch (Exception e)
			{
				AddError(2, e.Message, "");
				return false;
			}
			AddError(2, PatternResources.GetFormattedString("$error_template_class_create", templateText), ""); //$NON-NLS-1$
			return false;
		}

		/// <summary>
		/// Pastes the class built from the expanded text. On success the new entity's ID is stored
		/// under "$out_element" and the entity is added as a reference. Failures use error code 3,
		/// where CanApply uses 2.
		/// </summary>
		public override bool Apply()
		{
			try
			{	
				// input property	
				Entity outEntity = null;
				// text
				string templateText = this.ElementText + NL;
				Elrevia.SCI.SciContainer scicontainer = SciModelBridge.FindSciElement(Container) as Elrevia.SCI.SciContainer;
				Elrevia.SCI.SciGenericFactory scigenericfactory = GenericFactory;
				if (null != scicontainer && null != scigenericfactory)
				{
					Elrevia.SCI.SciClass sciclass = scigenericfactory.NewClass(templateText);
					// A null result means the paste did not happen, so no entity is bound.
					Elrevia.SCI.SciObject sciobject = scicontainer.Paste(sciclass, null, false);
					if (null == sciobject)
					{
						AddError(3, PatternResources.GetFormattedString("$error_template_class_create", templateText), ""); //$NON-NLS-1$
						return false;
					}
					outEntity = SciModelBridge.BindSciObject(sciobject, Container) as Entity;
				}
				else
				{
					AddError(3, PatternResources.GetFormattedString("$error_template_class_create", templateText), ""); //$NON-NLS-1$
					return false;
				}							
				if (null != outEntity)
				{
					// out put property
					GetProperties()["$out_element"] = outEntity.getUniqueName().getID(); //$NON-NLS-1$
					addReference(outEntity);
				}
			}
			catch (Exception e)
			{
				AddError(3, e.Message, "");
				return false;
			}
			return true;
		}
	}
}
