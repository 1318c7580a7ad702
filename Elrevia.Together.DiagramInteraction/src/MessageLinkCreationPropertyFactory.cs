/*
 * Adds a Creation flag for message links to the inspector, shown with the boolean editor in the
 * general category with a localized name and description. The property it creates wraps the entity
 * behind the selected element and is read-only whenever that entity refuses the value True for it.
 */
using System;

using Elrevia.Together.OpenAPI3.Undo;
using Elrevia.Together.OpenAPI3.Inspector;
using Elrevia.Together.OpenAPI3.Inspector.Basics;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;
using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;

class MessageLinkCreationPropertyFactory : PropertyFactory
{
	/// <summary>
	/// constructor for inspector creation property which get from
    /// "_boolean_editor" rules to default value
	/// </summary>
	public MessageLinkCreationPropertyFactory() :
		base("$property.messagelink.creation", "Creation", "$editor.boolean", "$property.category.general",
        ResManager.CallerResourceProvider().GetString("Property.MessageLink.Creation.DisplayName"),
        ResManager.CallerResourceProvider().GetString("Property.MessageLink.Creation.Description"))
	{
    }

	public override IProperty CreateProperty(Element element)
	{
		return new MessageLinkCreationProperty(this, ModelSearchHelper.GetEntity(element), PropertyName);
	}

	private class MessageLinkCreationProperty : InspectorProperty
	{
		public MessageLinkCreationProperty(IPropertyDescriptor descriptor, Element element, string propertyName) : 
			base(descriptor, element, propertyName)
		{  }

		/// <summary>
		/// get if to mark that proerty as readonly
		/// </summary>
		protected override bool IsReadOnly()
		{
            // Only the value True is tested, so a link that allows False but not True still shows
            // as read-only.
            return !(ModelElement.canSetPropertyValue(PropertyName, Boolean.TrueString));
		}
	}
}
