/*
 * Adds the Operation property of a message link to the inspector. Each OperationProperty wraps the
 * entity behind the selection and decides its editor on every read. With no activation object for
 * the link it returns null; otherwise it builds one OperationEditor for that link on first use and
 * reuses it. The factory also holds a second, read-only descriptor for the OperationClass value
 * with its own localized texts.
 */
using Elrevia.Together.OpenAPI3.Inspector;
using Elrevia.Together.OpenAPI3.Inspector.Basics;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;
using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;

/// <summary>
/// Operation property of inspector, contain
/// of editable combobox containing names of 
/// operation of link destination,
/// editor for choosing signature of new operation.
/// </summary>
class OperationPropertyFactory : PropertyFactory
{
    /// <summary>
    /// Read-only descriptor for OperationClass, built once per factory instance with a localized
    /// display name and description.
    /// </summary>
    PropertyFactory CREATION_PF = new PropertyFactory(
        "$property.messagelink.operation.in",
        "OperationClass",
        null,
        PropertyAttributes.READ_ONLY,
        "$property.category.general",
        ResManager.CallerResourceProvider().GetString("Property.MessageLink.Operation.In.DisplayName"),
        ResManager.CallerResourceProvider().GetString("Property.MessageLink.Operation.In.DescriptionName"));

    public OperationPropertyFactory() :
        base("$property.messagelink.operation", "Operation", null ,"$property.category.general",
    ResManager.CallerResourceProvider().GetString("Property.MessageLink.Operation.DisplayName"),
    ResManager.CallerResourceProvider().GetString("Property.MessageLink.Operation.Description"))
    { }

    public override IProperty CreateProperty(Element element)
    {
        return new OperationProperty(this, ModelSearchHelper.GetEntity(element), PropertyName);
    }

    private class OperationProperty : InspectorProperty
    {
        IPropertyEditor m_operationEditor;
        OperationPropertyFactory m_linkOperationPropertyPF;

        public OperationProperty(OperationPropertyFactory	operationPropertyPF,
                                                            Element element, string propertyName)
            : base(operationPropertyPF, element, propertyName)
        {
            m_linkOperationPropertyPF = operationPropertyPF;
        }

        public override IPropertyEditor Editor
        {
            get
            {
                IPropertyEditor editor = null;
                // Looked up each time the editor is requested, so the editor appears or disappears
                // as the link gains or loses an activation object, while the cached
                // OperationEditor is kept either way.
                Entity clazz = MethodSignatureRegex.GetActivationObject(base.ModelElement as Entity);
                if (null != clazz)
                {
                    if (m_operationEditor == null)
                    {
                        m_operationEditor = new OperationEditor(base.ModelElement as Entity);
                    }
                    editor = m_operationEditor;
                }

                return editor;
            }
        }

    }


}
