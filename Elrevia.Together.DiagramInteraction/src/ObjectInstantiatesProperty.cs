/*
 * Provides the Instantiates property of an object, edited through a class chooser that only offers
 * classes the object may reference. The factory creates an InstantiatesProperty for the entity
 * behind the selection, and that property builds an InstantiatesEditor on first use and then
 * reuses it. The editor opens an InstantiatesClassChooser whose title comes from core resources
 * and which carries its help topic. The chooser admits a class only when the base chooser allows
 * it and ActionUtils.CanBeReferenced accepts the source object and the candidate.
 */
using System;

using Elrevia.Together.OpenAPI3.Inspector;
using Elrevia.Together.OpenAPI3.Inspector.Basics;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;
using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;
using Elrevia.Together.InternalAPI;
using Elrevia.Together.InternalAPI.UI;
using Elrevia.Together.InternalAPI.UI.Choosers;
using Elrevia.Together.DiagramBasics.Properties;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Commands;

class InstantiatesPropertyFactory : PropertyFactory
{
    /// <summary>
    /// No editor name is passed here; the property supplies its own editor through the Editor
    /// override.
    /// </summary>
    public InstantiatesPropertyFactory()
        : base("$property.object.instantiates", "Instantiates", null, "$property.category.general",
    ResManager.CallerResourceProvider().GetString("Property.Object.Instantiates.DisplayName"),
    ResManager.CallerResourceProvider().GetString("Property.Object.Instantiates.Description"))
    { }

    public override IProperty CreateProperty(Element element)
    {
        return new InstantiatesProperty(this, ModelSearchHelper.GetEntity(element), PropertyName);
    }

    class InstantiatesProperty : InspectorProperty
    {
        IPropertyEditor m_editor;

        public InstantiatesProperty(IPropertyDescriptor descriptor, Element element, string propertyName) :
            base(descriptor, element, propertyName)
        {
        }

        public override IPropertyEditor Editor
        {
            get
            {
                // Created lazily and kept, so each property instance opens its choosers through
                // one editor.
                if (m_editor == null)
                {
                    m_editor = new InstantiatesEditor(ModelElement);
                }
                return m_editor;
            }
        }
    }


}

class InstantiatesEditor : ClassChooserEditor
{
    Entity m_eSource;

    public InstantiatesEditor(Element element) : 
        base(element)
    {
        m_eSource = element as Entity;
    }

    protected override ClassChooser GetClassChooser(Element oldElement)
    {
        return new InstantiatesClassChooser(oldElement, this.EditedElement,
            ResManager.CoreResourceProvider().GetString("property.editor.instantiatesdlg.title"),
            "Help.Topic.ObjectInstantiatesDialog");
    }

}

class InstantiatesClassChooser : ClassChooser
{
    Entity m_eSource;
    public InstantiatesClassChooser(Element element, Element source, String title, String help) : 
        base(element, title, help)
    {
        m_eSource = ModelSearchHelper.GetEntity(source);
    }

    protected override bool CanSelectElement(Element element)
    {
        bool selectable = false;
        if (base.CanSelectElement(element))
        {
            // The source and the candidate are both resolved to entities first, and the reference
            // check runs only after the base filter passes, so it never sees elements the base
            // rejects.
            selectable = ActionUtils.CanBeReferenced(m_eSource, ModelSearchHelper.GetEntity(element));
        }
        return selectable;
    }
}
