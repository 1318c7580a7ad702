///business/core/pattern/template
using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.DesignPatterns.Core.Code;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.DesignPatterns.Model.Utils;

namespace Elrevia.Together.DesignPatterns.Core.Template
{
	/// <summary>
	/// Builds a member from the expanded template text inside a class container.
	/// </summary>
	public class TemplateMember : TemplateImpl
	{
		public TemplateMember(string name, string template, string property, string language) 
            : 
            base(name, template, property, language)
			{}


		/// <summary>
		/// Like the class template, except that the container must map to an SciClass and the
		/// member is built for that container. Every failure adds an error with code 2.
		/// </summary>
		public override bool CanApply()
		{
			if(!base.CanApply())
				return false;

			string templateText = this.ElementText + NL;

			try
			{
				Elrevia.SCI.SciClass scicontainer = SciModelBridge.FindSciElement(Container) as Elrevia.SCI.SciClass;
				Elrevia.SCI.SciGenericFactory scigenericfactory = GenericFactory;
				if (null != scicontainer && null != scigenericfactory)
				{
					Elrevia.SCI.SciMember scimemeber = scigenericfactory.NewMember(templateText, scicontainer);
					if (scicontainer.CanPaste(scimemeber, null, false))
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
			AddError(2, PatternResources.GetFormattedString("$error_template_member_create", templateText), ""); //$NON-NLS-1$
			return false;
		}

		/// <summary>
		/// Pastes one member built from the expanded text; the array holds a single text, so the
		/// loop runs once. On success the entity ID goes to "$out_element", with no reference
		/// added. A failed paste or a missing container or factory adds error 3 and returns false.
		/// </summary>
		public override bool Apply()
		{
			bool result = true;

			// input property
			Entity inEntity = null;
			string[] templets = {this.ElementText};
			foreach (string templet in templets)
			{
				// text
				string templateText = templet + NL;
				Elrevia.SCI.SciClass scicontainer = SciModelBridge.FindSciElement(Container) as Elrevia.SCI.SciClass;
				Elrevia.SCI.SciGenericFactory scigenericfactory = GenericFactory;		
				if(null != scicontainer && null!= scigenericfactory)
				{
					Elrevia.SCI.SciMember scimemeber = scigenericfactory.NewMember(templateText, scicontainer); 
					Elrevia.SCI.SciObject sciobject = scicontainer.Paste(scimemeber, null, false);
					if (null == sciobject)
					{
						AddError(3, PatternResources.GetFormattedString("$error_template_member_create", templateText), ""); //$NON-NLS-1$
						result = false;
						continue;
					}
					inEntity = SciModelBridge.BindSciObject(sciobject, Container) as Entity;
				}
				else
				{
					AddError(3, PatternResources.GetFormattedString("$error_template_member_create", templateText), ""); //$NON-NLS-1$
					result = false;
					continue;
				}														
			} // foreach

			if (null != inEntity)
			{
				// output property
				GetProperties()["$out_element"] = inEntity.getUniqueName().getID();  //$NON-NLS-1$
			}
			return result;
		}

	}

}
