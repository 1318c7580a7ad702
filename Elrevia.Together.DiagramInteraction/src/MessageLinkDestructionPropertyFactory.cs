/*
 * Adds a Destruction flag for message links to the inspector, using the boolean editor in the
 * general category with a localized display name and description. The created property wraps the
 * entity behind the selected element and becomes read-only when that entity will not accept True
 * as the property's value.
 */
using System;

using Elrevia.Together.OpenAPI3.Undo;
using Elrevia.Together.OpenAPI3.Inspector;
using Elrevia.Together.OpenAPI3.Inspector.Basics;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;
using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;

class MessageLinkDestructionPropertyFactory : PropertyFactory
{
    /// <summary>
    /// constructor for inspector creation destruction which get from
    /// "_boolean_editor" rules to default value
    /// </summary>
	public MessageLinkDestructionPropertyFactory() :
        base("$property.messagelink.destruction", "Destruction", "$editor.boolean", "$property.category.general",
        ResManager.CallerResourceProvider().GetString("Property.MessageLink.Destruction.DisplayName"),
        ResManager.CallerResourceProvider().GetString("Property.MessageLink.Destruction.Description"))
	{
    }

	public override IProperty CreateProperty(Element element)
	{
		return new MessageLinkDestructionProperty(this, ModelSearchHelper.GetEntity(element), PropertyName);
	}

	private class MessageLinkDestructionProperty : InspectorProperty
	{
		public MessageLinkDestructionProperty(IPropertyDescriptor descriptor, Element element, string propertyName) : 
			base(descriptor, element, propertyName)
		{  }

		/// <summary>
		/// get if to mark that proerty as readonly
		/// </summary>
		protected override bool IsReadOnly()
		{
            // canSetPropertyValue only asks and changes nothing; Boolean.TrueString is the text
            // True, so permission for False is never checked.
            return !(ModelElement.canSetPropertyValue(PropertyName, Boolean.TrueString));
		}
	}
}
