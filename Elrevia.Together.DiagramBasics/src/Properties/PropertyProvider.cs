/*
 * Registers the inspector's property support for diagram elements and supplies the editors,
 * property factories and handle locator that support uses. The PropertyProvider constructor adds
 * editors, then categories, then property factories, then per-metaclass lists of visible property
 * ids, all through inherited Add methods. Factories tie together by string ids: each names an
 * editor id such as "$editor.color" and a category id such as "$property.category.general" that
 * the editor and category registrations declare. The factory subclasses return InspectorProperty
 * subclasses that hide or lock a property depending on the model element it is created for. The
 * color and class chooser editors open modal dialogs and hand back a string, or null when nothing
 * is chosen.
 */
using System;
using Elrevia.Together.InternalAPI.UI.Choosers;
using Elrevia.Together.OpenAPI3.Inspector;
using Elrevia.Together.OpenAPI3.Inspector.Basics;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Resources;
using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;
using Elrevia.Together.DiagramBasics.Properties;

 namespace Elrevia.Together.DiagramBasics.Properties {

   /// <summary>
   /// All setup happens in the constructor; the class keeps no fields of its own and relies
   /// entirely on the inherited registration methods.
   /// </summary>
   public class PropertyProvider : PropertyExtensionProvider {

     /// <summary>
     /// Property infos are added only for link metaclasses: Generalization, Implementation and Note
     /// links share one short read-only list, while Association and Dependency links each get a
     /// longer list with an editable name.
     /// </summary>
     public PropertyProvider () {
       // Add Property Editors
       AddEditors ();
       // Add Property Categories
       AddCategories ();
       // Add Property Factories
       AddPropertyFactories ();
       //Add Property Info: visible properties for each element
       AddLinkPropertyInfos();
       AddAssociationPropertyInfos();
       AddDependencyPropertyInfos();
     }

     /// <summary>
     /// Each editor declares its own id in its base constructor call, for example ColorEditor uses
     /// "$editor.color" and ClassChooserEditor uses "$editor.class.chooser"; the factories below
     /// refer to editors only through these id strings.
     /// </summary>
     private void AddEditors () {
       // One instance is registered here, but the custom colors it offers live in static fields,
       // so every ColorEditor instance shares and updates the same list.
       AddPropertyEditor (new ColorEditor ());
       AddPropertyEditor(new TextAreaPropertyEditor());
       AddPropertyEditor(new DiagramStereotypeEditor());
       AddPropertyEditor(new LinkStereotypeComboEditor());
       AddPropertyEditor(new BooleanComboEditor());
       AddPropertyEditor(new LinkTypeComboEditor());
       AddPropertyEditor(new ObjectStereotypeEditor());
       AddPropertyEditor(new PersistenceEditor());
       // The parameterless constructor leaves the edited element null, so class lookups in
       // EditValue start without an element context.
       AddPropertyEditor(new ClassChooserEditor());
     }

     /// <summary>
     /// Each category id given as the first argument is the categoryId that factories pass later;
     /// the display name and description come from resource keys of the form
     /// "category.&lt;id&gt;.name" and "category.&lt;id&gt;.description".
     /// </summary>
     private void AddCategories () {
       // Categories and factories read their text through the caller resource provider, whereas
       // the combo editors and the class chooser title below use ResManager.CoreResourceProvider.
       IResProvider resources = ResManager.CallerResourceProvider ();
       AddCategory (new Category ("$property.category.general",    resources.GetString ("category.general.name")   , resources.GetString ("category.general.description")   ));
       AddCategory (new Category ("$property.category.design",     resources.GetString ("category.design.name")    , resources.GetString ("category.design.description")     ));
       AddCategory (new Category ("$property.category.comments",   resources.GetString ("category.comments.name")  , resources.GetString ("category.comments.description")  ));
     }

     private void AddPropertyFactories () {
       IResProvider resources = ResManager.CallerResourceProvider ();

       // name
       AddPropertyFactory (new PropertyFactory ("$property.common.name",
           "$name",
           "$property.category.general",
           resources.GetString ("Property.Common.Name.DisplayName"),
           resources.GetString ("Property.Common.Name.Description")));

       // name read-only
       AddPropertyFactory (new PropertyFactory ("$property.common.name_ro",
           "$name",
           null,
           PropertyAttributes.ReadOnly,
           "$property.category.general",
           resources.GetString ("Property.Common.Name.DisplayName"),
           resources.GetString ("Property.Common.Name.Description")));

       // Foreground color
       AddPropertyFactory (new SourceCodeDesignPropertyFactory ("$property.common.foregroundcolor",
           "foreground_color",
           "$editor.color",
           "$property.category.design",
           resources.GetString ("Property.Common.ForegroundColor.DisplayName"),
           resources.GetString ("Property.Common.ForegroundColor.Description")));

       // Background color
       AddPropertyFactory (new SourceCodeDesignPropertyFactory ("$property.common.backgroundcolor",
           "background_color",
           "$editor.color",
           "$property.category.design",
           resources.GetString ("Property.Common.BackgroundColor.DisplayName"),
           resources.GetString ("Property.Common.BackgroundColor.Description")));

       // Author
       AddPropertyFactory (new PropertyFactory ("$property.common.author",
           "@author",
           null,
           "$property.category.comments",
           resources.GetString ("Property.Common.Author.DisplayName"),
           resources.GetString ("Property.Common.Author.Description")));

       // Version
       AddPropertyFactory (new PropertyFactory ("$property.common.version",
           "Version",
           null,
           "$property.category.comments",
           resources.GetString ("Property.Common.Version.DisplayName"),
           resources.GetString ("Property.Common.Version.Description")));

       // Since
       AddPropertyFactory (new PropertyFactory ("$property.common.since",
           "Since",
           null,
           "$property.category.comments",
           resources.GetString ("Property.Common.Since.DisplayName"),
           resources.GetString ("Property.Common.Since.Description")));

       // Note Text
       AddPropertyFactory (new PropertyFactory ("$property.note.text",
           "$note_text",
           "$editor.textarea",
           "$property.category.general",
           resources.GetString ("Property.Note.Text.DisplayName"),
           resources.GetString ("Property.Note.Text.Description")));

       // Note TextOnly
       AddPropertyFactory (new PropertyFactory ("$property.note.textonly",
           "text_only",
           "$editor.boolean",
           "$property.category.general",
           resources.GetString ("Property.Note.TextOnly.DisplayName"),
           resources.GetString ("Property.Note.TextOnly.Description")));

       // Alias uses the five-argument form, so no editor id is given, unlike the six-argument
       // factories that pass null explicitly.
       AddPropertyFactory (new PropertyFactory ("$property.common.alias",
           "Alias",
           "$property.category.general",
           resources.GetString ("Property.Common.Alias.DisplayName"),
           resources.GetString ("Property.Common.Alias.Description")));

       // Namespace is shown but cannot be edited because of PropertyAttributes.ReadOnly.
       AddPropertyFactory (new PropertyFactory ("$property.common.namespace",
           "Namespace",
           null,
           PropertyAttributes.ReadOnly,
           "$property.category.general",
           resources.GetString ("Property.Common.Namespace.DisplayName"),
           resources.GetString ("Property.Common.Namespace.Description")));

       // The diagram type reads the "$type" model property and is read-only, so the inspector only
       // displays it.
       AddPropertyFactory (new PropertyFactory ("$property.common.diagram_type",
           "$type",
           null,
           PropertyAttributes.ReadOnly,
           "$property.category.general",
           resources.GetString ("Property.Common.DiagramType.DisplayName"),
           resources.GetString ("Property.Common.DiagramType.Description")));

       // "$editor.diagram_stereotype" is the id DiagramStereotypeEditor declares. The same
       // "@stereotype" model property is also exposed as "$property.common.stereotype" and
       // "$property.common.link_stereotype", which differ only in editor and factory type.
       AddPropertyFactory (new PropertyFactory ("$property.common.diagram_stereotype",
           "@stereotype",
           "$editor.diagram_stereotype",
           "$property.category.general",
           resources.GetString ("Property.Common.DiagramStereotype.DisplayName"),
           resources.GetString ("Property.Common.DiagramStereotype.Description")));

       // Package reuses the Namespace display name and description keys, so in the inspector it
       // carries the same label and help text as the namespace row.
       AddPropertyFactory (new PropertyFactory ("$property.common.package",
           "Package",
           null,
           PropertyAttributes.ReadOnly,
           "$property.category.general",
           resources.GetString ("Property.Common.Namespace.DisplayName"),
           resources.GetString ("Property.Common.Namespace.Description")));

       // Client and supplier are read-only and appear in every link property list below, so a
       // link's ends are shown but never changed through the inspector.
       AddPropertyFactory (new PropertyFactory ("$property.common.client",
           "Client",
           null,
           PropertyAttributes.ReadOnly,
           "$property.category.general",
           resources.GetString ("Property.Link.Client.DisplayName"),
           resources.GetString ("Property.Link.Client.Description")));

       AddPropertyFactory (new PropertyFactory ("$property.common.supplier",
           "Supplier",
           null,
           PropertyAttributes.ReadOnly,
           "$property.category.general",
           resources.GetString ("Property.Link.Supplier.DisplayName"),
           resources.GetString ("Property.Link.Supplier.Description")));

       // Label, cardinality, qualifier and role factories use the five-argument form with no
       // editor, one for each end of a link.
       AddPropertyFactory (new PropertyFactory ("$property.common.label",
           "@label",
           "$property.category.general",
           resources.GetString ("Property.Link.Label.DisplayName"),
           resources.GetString ("Property.Link.Label.Description")));

       AddPropertyFactory (new PropertyFactory ("$property.common.client_cardinality",
           "@clientCardinality",
           "$property.category.general",
           resources.GetString ("Property.Link.CCardinality.DisplayName"),
           resources.GetString ("Property.Link.CCardinality.Description")));

       AddPropertyFactory (new PropertyFactory ("$property.common.client_qualifier",
           "@clientQualifier",
           "$property.category.general",
           resources.GetString ("Property.Link.CQualifier.DisplayName"),
           resources.GetString ("Property.Link.CQualifier.Description")));

       AddPropertyFactory (new PropertyFactory ("$property.common.client_role",
           "@clientRole",
           "$property.category.general",
           resources.GetString ("Property.Link.CRole.DisplayName"),
           resources.GetString ("Property.Link.CRole.Description")));

       AddPropertyFactory (new PropertyFactory ("$property.common.supplier_cardinality",
           "@supplierCardinality",
           "$property.category.general",
           resources.GetString ("Property.Link.SCardinality.DisplayName"),
           resources.GetString ("Property.Link.SCardinality.Description")));

       AddPropertyFactory (new PropertyFactory ("$property.common.supplier_qualifier",
           "@supplierQualifier",
           "$property.category.general",
           resources.GetString ("Property.Link.SQualifier.DisplayName"),
           resources.GetString ("Property.Link.SQualifier.Description")));

       AddPropertyFactory (new PropertyFactory ("$property.common.supplier_role",
           "@supplierRole",
           "$property.category.general",
           resources.GetString ("Property.Link.SRole.DisplayName"),
           resources.GetString ("Property.Link.SRole.Description")));

       // The associated class is edited with ClassChooserEditor, so its stored value is the fully
       // qualified name that the chooser's EditValue returns.
       AddPropertyFactory (new PropertyFactory ("$property.common.associated_class",
           "@associationAsClass",
           "$editor.class.chooser",
           "$property.category.general",
           resources.GetString ("Property.Link.Associated.DisplayName"),
           resources.GetString ("Property.Link.Associated.Description")));

       // Link type and directed (next) each name a combo editor by id; "$editor.boolean" is shared
       // with the note text-only flag.
       AddPropertyFactory (new PropertyFactory ("$property.common.link_type",
           "@link",
           "$editor.link_type",
           "$property.category.general",
           resources.GetString ("Property.Link.Type.DisplayName"),
           resources.GetString ("Property.Link.Type.Description")));

       AddPropertyFactory (new PropertyFactory ("$property.common.directed",
           "@directed",
           "$editor.boolean",
           "$property.category.general",
           resources.GetString ("Property.Link.Directed.DisplayName"),
           resources.GetString ("Property.Link.Directed.Description")));

       AddPropertyFactory (new PropertyFactory ("$property.common.stereotype",
           "@stereotype",
           "$property.category.general",
           resources.GetString ("Property.Common.Stereotype.DisplayName"),
           resources.GetString ("Property.Common.Stereotype.Description")));

       // Explanation uses the text area editor, as the note text does, for multi-line input.
       AddPropertyFactory (new PropertyFactory ("$property.common.explanation",
           "$explanation",
           "$editor.textarea",
           "$property.category.general",
           resources.GetString ("Property.Common.Explanation.DisplayName"),
           resources.GetString ("Property.Common.Explanation.Description")));

       // LinkStereotypePropertyFactory binds its property to the entity found for the element and
       // makes it read-only for association links whose source is a Use Case or an Actor.
       AddPropertyFactory (new LinkStereotypePropertyFactory ("$property.common.link_stereotype",
           "@stereotype",
           "$editor.link_stereotype",
           "$property.category.general",
           resources.GetString ("Property.Link.Stereotype.DisplayName"),
           resources.GetString ("Property.Link.Stereotype.Description")));

       // Send time, receive time and constraint read "$"-prefixed model properties through the
       // plain five-argument form.
       AddPropertyFactory (new PropertyFactory ("$property.common.send_time",
           "$send_time",
           "$property.category.general",
           resources.GetString ("Property.Link.SendTime.DisplayName"),
           resources.GetString ("Property.Link.SendTime.Description")));

       AddPropertyFactory (new PropertyFactory ("$property.common.receive_time",
           "$receive_time",
           "$property.category.general",
           resources.GetString ("Property.Link.ReceiveTime.DisplayName"),
           resources.GetString ("Property.Link.ReceiveTime.Description")));

       AddPropertyFactory (new PropertyFactory ("$property.common.constraint",
           "$constraint",
           "$property.category.general",
           resources.GetString ("Property.Link.Constraint.DisplayName"),
           resources.GetString ("Property.Link.Constraint.Description")));
     }

    /// <summary>
    /// The first argument lists property ids in display order, the second is the metaclass name
    /// they apply to. Using "$property.common.name_ro" instead of "$property.common.name" keeps the
    /// name of these three link kinds read-only.
    /// </summary>
    private void AddLinkPropertyInfos () {
      string[] propertyNames = new string[] {"$property.common.name_ro", "$property.common.client", "$property.common.supplier"};
      AddPropertyInfo (propertyNames, "Generalization Link", "design");
      AddPropertyInfo (propertyNames, "Implementation Link", "design");

      AddPropertyInfo (propertyNames, "Note Link", "design");
    }

    /// <summary>
    /// Dependency links show name, both ends, both roles, label and link stereotype, but no
    /// cardinality or qualifier rows.
    /// </summary>
    private void AddDependencyPropertyInfos () {
      string[] propertyNames = new [] {"$property.common.name", "$property.common.client", "$property.common.supplier",
         "$property.common.supplier_role", "$property.common.client_role",
         "$property.common.label", "$property.common.link_stereotype"};
      AddPropertyInfo (propertyNames, "Dependency Link", "design");
    }

    /// <summary>
    /// Association links get the fullest list, 14 ids, adding cardinality, qualifier, link type,
    /// directed flag and associated class to the dependency set.
    /// </summary>
    private void AddAssociationPropertyInfos () {
      string[] propertyNames = new [] {"$property.common.name", "$property.common.client", "$property.common.supplier",
        "$property.common.label", "$property.common.client_cardinality", "$property.common.client_qualifier", "$property.common.client_role",
        "$property.common.supplier_cardinality", "$property.common.supplier_qualifier", "$property.common.supplier_role",
        "$property.common.link_type", "$property.common.directed", "$property.common.associated_class","$property.common.link_stereotype"};
      AddPropertyInfo (propertyNames, "Association Link", "design");
    }
   }
 }

/// <summary>
/// A combo editor with id "$editor.diagram_stereotype". Each row of the two-column array pairs a
/// value string with a resource key, and the keys are looked up through the core resource provider,
/// not the caller provider used for categories.
/// </summary>
class DiagramStereotypeEditor : ComboBoxEditor {
    public DiagramStereotypeEditor() : base("$editor.diagram_stereotype", false) {
      string[,] values = { {"data_managment", "Stereotype.dataManagement"}, {"facade", "Stereotype.facade"},
      {"framework", "Stereotype.framework"}, {"human_interaction", "Stereotype.humanInteraction"},
      {"problem_domain", "Stereotype.problemDomain"}, {"system", "Stereotype.system"},
      {"subsystem", "Stereotype.subsystem"}, {"system_interaction", "Stereotype.systemInteraction"} };
      SetValues (values, ResManager.CoreResourceProvider ());
    }
}

/// <summary>
/// A combo editor with id "$editor.object.persistence" and three choices, built the same way as the
/// stereotype combos.
/// </summary>
class PersistenceEditor : ComboBoxEditor {
    public PersistenceEditor() : base("$editor.object.persistence", false) {
      string[,] values = { {"persistent", "Persistence.persistence"}, {"static", "Persistence.static"}, {"transient", "Persistence.transient"} };
      SetValues (values, ResManager.CoreResourceProvider ());
    }
}

/// <summary>
/// Seven object stereotype choices; value and resource key need not share a suffix, as "work" maps
/// to "Stereotype.worker".
/// </summary>
class ObjectStereotypeEditor : ComboBoxEditor {
    public ObjectStereotypeEditor() : base("$editor.object.stereotype", false) {
      string[,] values = { {"actor", "Stereotype.actor"}, {"boundary", "Stereotype.boundary"}, {"control", "Stereotype.control"},
      {"entity", "Stereotype.entity"}, {"work", "Stereotype.worker"}, {"case_worker", "Stereotype.caseworker"},
      {"database", "Stereotype.database"} };
      SetValues (values, ResManager.CoreResourceProvider ());
    }
}

 namespace Elrevia.Together.DiagramBasics.Properties {
  /// <summary>
  /// Takes the same six constructor arguments as PropertyFactory and changes only what
  /// CreateProperty builds: a property that is visible only for plain references.
  /// </summary>
  public class DesignPropertyFactory : PropertyFactory {
    public DesignPropertyFactory(String id, String propertyName, String editorId,
               String categoryId, String displayName, String description) : base(id, propertyName, editorId, categoryId, displayName, description) {}

    public override IProperty CreateProperty(Element element) {
      return new ReferenceFilteredProperty(this, element, PropertyName);
    }

    private class ReferenceFilteredProperty : InspectorProperty {
      public ReferenceFilteredProperty(IPropertyDescriptor descriptor, Element element, String propertyName) : base(descriptor, element, propertyName) {}

      /// <summary>
      /// Shown only when the element is a Reference and not a ReferenceCollection. A single
      /// Reference gives false (visible); a ReferenceCollection or any non-Reference element gives
      /// true (hidden).
      /// </summary>
      protected override bool IsHidden() {
        return !(ModelElement is Reference) || ModelElement is ReferenceCollection;
      }
    }
  }
 }

/// <summary>
/// Derives from DesignPropertyFactory but overrides CreateProperty again, so its own property
/// repeats the reference filter and adds a source-code test. The foreground and background color
/// factories use it.
/// </summary>
class SourceCodeDesignPropertyFactory : DesignPropertyFactory {
    public SourceCodeDesignPropertyFactory(String id, String propertyName, String editorId,
               String categoryId, String displayName, String description) : base(id, propertyName, editorId, categoryId, displayName, description) {}

    public override IProperty CreateProperty(Element element) {
      return new SourceCodeHiddenProperty(this, element, PropertyName);
    }

    private class SourceCodeHiddenProperty : InspectorProperty {
      public SourceCodeHiddenProperty(IPropertyDescriptor descriptor, Element element, String propertyName) : base(descriptor, element, propertyName) {}

      /// <summary>
      /// The first branch repeats the design filter. Otherwise the property is hidden when the
      /// entity's "$isSourceCode" value is exactly bool.TrueString and the reference does not sit
      /// directly under a ReferenceCollection.
      /// </summary>
      protected override bool IsHidden() {
        bool hidden = false;
        if (!(ModelElement is Reference) || ModelElement is ReferenceCollection) {
          hidden = true;
        }
        else {
          Entity entity = ModelSearchHelper.GetEntity(ModelElement);
          // String == is ordinal and case-sensitive, so only the exact text "True" hides the
          // property; "true" or null leaves it visible. For example, a source-code entity reached
          // through a reference whose parent is a ReferenceCollection stays visible.
          hidden = entity.getPropertyValue("$isSourceCode") == bool.TrueString
               && ModelElement is Reference
               && !(((Reference)ModelElement).getParentReference() is ReferenceCollection);
        }
        return hidden;
      }
    }
}

/// <summary>
/// Unlike the other factories, CreateProperty binds the property to the entity found by
/// ModelSearchHelper.GetEntity rather than to the element it is given.
/// </summary>
class LinkStereotypePropertyFactory : PropertyFactory {
    public LinkStereotypePropertyFactory(String id, String propertyName, String editorId,
               String categoryId, String displayName, String description) : base(id, propertyName, editorId, categoryId, displayName, description) {}

    public override IProperty CreateProperty(Element element) {
      return new AssociationLinkReadOnlyProperty(this, ModelSearchHelper.GetEntity(element), PropertyName);
    }

    private class AssociationLinkReadOnlyProperty : InspectorProperty {
      public AssociationLinkReadOnlyProperty(IPropertyDescriptor descriptor, Element element, String propertyName) : base(descriptor, element, propertyName) {}

      /// <summary>
      /// Starts from the base read-only state and can only add restriction, never lift it. Elements
      /// that are not an Entity, and entities of other metaclasses, keep the base answer.
      /// </summary>
      protected override bool IsReadOnly() {
        bool readOnly = base.IsReadOnly();
        if (!readOnly) {
          Entity entity = ModelElement as Entity;
          if (entity != null) {
            if (entity.getUniqueName().getMetaclass() == "Association Link") {
              // For an association link, the metaclass of the link's Source decides. For example,
              // a link whose source is an "Actor" becomes read-only, while one whose source is a
              // class stays editable.
              string sourceType = ((Link)entity).Source.getUniqueName().getMetaclass();
              readOnly = sourceType == "Use Case"
                   || sourceType == "Actor";
            }
          }
        }
        return readOnly;
      }
    }
}

 namespace Elrevia.Together.DiagramBasics.Properties {
  /// <summary>
  /// An external editor with id "$editor.class.chooser" that lets the user pick a class in a dialog
  /// and returns its fully qualified name as the property value.
  /// </summary>
  public class ClassChooserEditor : PropertyEditor, IExternalPropertyEditor {
    /// <summary>
    /// Element used as the context for resolving the current class name; null when built with the
    /// parameterless constructor.
    /// </summary>
    private Element editedElement;

    public ClassChooserEditor () : this (null) {
    }

    public ClassChooserEditor (Element element) : base ("$editor.class.chooser", PropertyEditorType.ExternalEditor) {
      editedElement = element;
    }

    /// <summary>
    /// A null input is treated as an empty name before the lookup. The current value is resolved to
    /// an element so the chooser can start from it. The result is the chosen element's fully
    /// qualified name, or null when the dialog is not confirmed with OK or nothing is selected.
    /// </summary>
    public String EditValue(String sValue) {
      String result = null;

      String value = sValue == null ? "" : sValue;

      Element element = Elrevia.Together.OpenAPI3.SCI.SciHelperAccess.SciHelper.FindClassByFQName (value, editedElement);

      ElementChooser chooser = GetClassChooser(element);

      if (chooser.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
        Element selectedElem = chooser.SelectedElement;
        if (selectedElem != null) {
          result = Elrevia.Together.OpenAPI3.SCI.SciHelperAccess.SciHelper.GetElementFQN (selectedElem);
        }
      }

      return result;
    }

    /// <summary>
    /// Virtual so a subclass can supply another chooser. The dialog title comes from the core
    /// resource key "property.editor.chooseclassdlg.title", and the help topic id is passed as a
    /// literal string.
    /// </summary>
    protected virtual ClassChooser GetClassChooser(Element element) {
      return new ClassChooser (element, ResManager.CoreResourceProvider().GetString("property.editor.chooseclassdlg.title"), "Help.Topic.ClooseClassDialog");
    }

    /// <summary>
    /// Exposes the context element to subclasses, for example to an override of GetClassChooser.
    /// </summary>
    protected Element EditedElement {
      get { return editedElement; }
    }
  }
 }

 namespace Elrevia.Together.DiagramBasics.Properties {
    public class ColorEditor : PropertyEditor, IExternalPropertyEditor {

        /// <summary>
        /// Packed custom colors shared by all ColorEditor instances and kept between dialog
        /// openings; they are replaced only after the user confirms with OK.
        /// </summary>
        private static int[] savedCustomColors;

        /// <summary>
        /// Colors that are never added to the custom list when preselected, since the dialog
        /// already offers them as basic swatches.
        /// </summary>
        private static Elrevia.Together.InternalAPI.Util.Hashset standardColorSet;

        /// <summary>
        /// Runs once before first use: the custom list starts as an empty array, and the standard
        /// set is filled with opaque colors built from red, green and blue components.
        /// </summary>
        static ColorEditor() {
            int[] customColors = new int[] {
            };
            savedCustomColors = customColors;
            Elrevia.Together.InternalAPI.Util.Hashset standardColors = new Elrevia.Together.InternalAPI.Util.Hashset();
            standardColors.Add (System.Drawing.Color.FromArgb (255, 128, 128));
            standardColors.Add(System.Drawing.Color.FromArgb(255, 255, 128));
            standardColors.Add(System.Drawing.Color.FromArgb(128, 255, 128));
            standardColors.Add(System.Drawing.Color.FromArgb(0, 255, 128));
            standardColors.Add(System.Drawing.Color.FromArgb(128, 255, 255));
            standardColors.Add(System.Drawing.Color.FromArgb(0, 128, 255));
            standardColors.Add(System.Drawing.Color.FromArgb(255, 128, 192));
            standardColors.Add(System.Drawing.Color.FromArgb(255, 128, 255));
            standardColors.Add(System.Drawing.Color.FromArgb(255, 0, 0));
            standardColors.Add(System.Drawing.Color.FromArgb(255, 255, 0));
            standardColors.Add(System.Drawing.Color.FromArgb(128, 255, 0));
            standardColors.Add(System.Drawing.Color.FromArgb(0, 255, 64));
            standardColors.Add(System.Drawing.Color.FromArgb(0, 255, 255));
            standardColors.Add(System.Drawing.Color.FromArgb(0, 128, 192));
            standardColors.Add(System.Drawing.Color.FromArgb(128, 128, 192));
            standardColors.Add(System.Drawing.Color.FromArgb(255, 0, 255));
            standardColors.Add(System.Drawing.Color.FromArgb(128, 64, 64));
            standardColors.Add(System.Drawing.Color.FromArgb(255, 128, 64));
            standardColors.Add(System.Drawing.Color.FromArgb(0, 255, 0));
            standardColors.Add(System.Drawing.Color.FromArgb(0, 128, 128));
            standardColors.Add(System.Drawing.Color.FromArgb(0, 64, 128));
            standardColors.Add(System.Drawing.Color.FromArgb(128, 128, 255));
            standardColors.Add(System.Drawing.Color.FromArgb(128, 0, 64));
            standardColors.Add(System.Drawing.Color.FromArgb(255, 0, 128));
            standardColors.Add(System.Drawing.Color.FromArgb(128, 0, 0));
            standardColors.Add(System.Drawing.Color.FromArgb(255, 128, 0));
            standardColors.Add(System.Drawing.Color.FromArgb(0, 128, 0));
            standardColors.Add(System.Drawing.Color.FromArgb(0, 128, 64));
            standardColors.Add(System.Drawing.Color.FromArgb(0, 0, 255));
            standardColors.Add(System.Drawing.Color.FromArgb(0, 0, 160));
            standardColors.Add(System.Drawing.Color.FromArgb(128, 0, 128));
            standardColors.Add(System.Drawing.Color.FromArgb(128, 0, 255));
            standardColors.Add(System.Drawing.Color.FromArgb(64, 0, 0));
            standardColors.Add(System.Drawing.Color.FromArgb(128, 64, 0));
            standardColors.Add(System.Drawing.Color.FromArgb(0, 64, 0));
            standardColors.Add(System.Drawing.Color.FromArgb(0, 64, 64));
            standardColors.Add(System.Drawing.Color.FromArgb(0, 0, 128));
            standardColors.Add(System.Drawing.Color.FromArgb(0, 0, 64));
            standardColors.Add(System.Drawing.Color.FromArgb(64, 0, 64));
            standardColors.Add(System.Drawing.Color.FromArgb(64, 0, 128));
            standardColors.Add(System.Drawing.Color.FromArgb(0, 0, 0));
            standardColors.Add(System.Drawing.Color.FromArgb(128, 128, 0));
            standardColors.Add(System.Drawing.Color.FromArgb(128, 128, 64));
            standardColors.Add(System.Drawing.Color.FromArgb(128, 128, 128));
            standardColors.Add(System.Drawing.Color.FromArgb(64, 128, 128));
            standardColors.Add(System.Drawing.Color.FromArgb(192, 192, 192));
            standardColors.Add(System.Drawing.Color.FromArgb(64, 0, 64));
            standardColors.Add(System.Drawing.Color.FromArgb(255, 255, 255));
            standardColorSet = standardColors;
        }

        public ColorEditor() : base("$editor.color", PropertyEditorType.ExternalEditor) {
        }

        /// <summary>
        /// Packs a color the way ColorDialog.CustomColors stores entries: red in bits 0 to 7, green
        /// in 8 to 15, blue in 16 to 23, with alpha dropped. For example, (255, 128, 0) gives 255 +
        /// (128 &lt;&lt; 8) = 33023, that is 0x0080FF.
        /// </summary>
        public static int colorToInt(System.Drawing.Color clr) {
            int r = 0;
            r |= (int)(clr.R);
            r |= (int)(clr.G) << 8;
            r |= (int)(clr.B) << 16;
            return r;
        }

        /// <summary>
        /// A null input opens the dialog at its default color; a string that parses to an empty
        /// color preselects black. Any other color is preselected, and if it is neither standard
        /// nor already a custom entry, it is inserted at the front of the custom list so the user
        /// sees it as a swatch. On OK the chosen color's string is returned and the custom list is
        /// saved; on cancel null is returned and the saved list stays as it was.
        /// </summary>
        public string EditValue(string sValue) {
            string value = null;
            System.Windows.Forms.ColorDialog dialog = new System.Windows.Forms.ColorDialog();
            dialog.CustomColors = savedCustomColors;
            if (sValue != null) {
                System.Drawing.Color color = Elrevia.Together.OpenAPI3.Utils.ColorUtils.getColorFromString(sValue);
                if (color.IsEmpty) {
                    dialog.Color = System.Drawing.Color.Black;
                }
                else {
                    if (standardColorSet.Contains(color) == false) {
                        // The ArrayList holds boxed ints, and Contains compares them by value, so
                        // an existing custom entry equal to the packed color is found.
                        System.Collections.ArrayList customColors = new System.Collections.ArrayList(dialog.CustomColors);
                        int clr = colorToInt(color);
                        if (customColors.Contains(clr) == false) {
                            customColors.Insert(0, clr);
                            dialog.CustomColors = (int[])customColors.ToArray (typeof (int));
                        }
                    }
                    dialog.Color = color;
                }
            }

            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                value = Elrevia.Together.OpenAPI3.Utils.ColorUtils.getColorString(dialog.Color);
                savedCustomColors = (int[])dialog.CustomColors;
            }

            return value;
        }
    }
}

 namespace Elrevia.Together.DiagramBasics.Shapes.Handle {
  /// <summary>
  /// <code>AbsoluteLocator</code> locates a Handle according to its absolute difference
  /// to a reference point.
  /// </summary>
  /// <seealso cref="IHandleLocator"/>
  public class AbsoluteLocator : IHandleLocator {

    /// <summary>
    /// Offset from the top-left corner of the shape bounds; it starts at (0, 0), and the
    /// constructor always replaces it.
    /// </summary>
    private System.Drawing.PointF absolutePoint = System.Drawing.PointF.Empty;

    /// <summary>
    /// Creates a new <code>AbsoluteLocator</code> based on
    /// an absolute offset.
    /// </summary>
    /// <param name="absPoint">an absolute point</param>
    public AbsoluteLocator(System.Drawing.PointF absPoint) {
      setPoint(absPoint);
    }

    /// <summary>
    /// Sets the new offset Point.
    /// </summary>
    /// <param name="absPoint">new offset point</param>
    public void setPoint(System.Drawing.PointF absPoint) {
      this.absolutePoint = absPoint;
    }

    /// <summary>
    /// Locates the appropriate point based on the bounds of
    /// the Shape
    /// </summary>
    /// <param name="bounds">The bounds of the underlying shape</param>
    /// <returns>the located point</returns>
    public System.Drawing.PointF getLocation(System.Drawing.Rectangle bounds) {
      // Adds the offset to the bounds' top-left corner and ignores width and height. For example,
      // bounds at (10, 20) with offset (5, -3) give (15, 17) whatever the shape's size.
      return new System.Drawing.PointF(bounds.X + this.absolutePoint.X, bounds.Y + this.absolutePoint.Y);
    }
  }
 }
