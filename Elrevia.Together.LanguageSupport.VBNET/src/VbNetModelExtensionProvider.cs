/*
 * Registers VB.NET support with the model extension framework: constructing the provider adds five
 * metadata objects and then a fixed table of performers through addMetaData and addPerformer. Each
 * performer registration is keyed by a PerformerCategory plus string arguments naming element
 * kinds, diagram kinds and, in most calls, the language tag "vbnet", and the addPerformer overload
 * used depends on how many of those strings a call passes. Several performer instances are created
 * once and registered under many keys, so one object serves several element kinds.
 */
using System;
using Elrevia.Together.LanguageSupport.VBNET.ModelPerformers.CopyPaste;
using Elrevia.Together.LanguageSupport.VBNET.ModelPerformers.Property;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using OpenAPI3 = Elrevia.Together.OpenAPI3;

/// <summary>
/// Provider whose whole job happens in its constructor; it declares no fields and keeps no state of
/// its own beyond what the two registration steps add.
/// </summary>
internal class VbNetModelExtensionProvider : ModelExtensionProvider
   {

      /// <summary>
      /// Runs both registration steps, so a provider is fully populated as soon as it is
      /// constructed and needs no further setup call.
      /// </summary>
      public VbNetModelExtensionProvider()
      {
         this.RegisterMetaData();
         this.RegisterPerformers();
      }

      /// <summary>
      /// Adds one new metadata object for each of project, package, module, package diagram and
      /// class diagram; every provider instance gets its own five objects.
      /// </summary>
      private void RegisterMetaData()
      {
         this.addMetaData( new ProjectMetaData() );
         this.addMetaData( new PackageMetaData() );
         this.addMetaData( new ModuleMetaData() );
         this.addMetaData( new PackageDiagramMetaData() );
         this.addMetaData( new ClassDiagramMetaData() );
      }

      /// <summary>
      /// Builds the performer table in groups: property editors, child-entity listing, creation
      /// rules, linking, deletion, clipboard copy, paste, diagram references and creation filters
      /// for interface parents.
      /// </summary>
      private void RegisterPerformers()
      {
         // Property performers for eight element kinds, each with its own instance, all passing
         // null in the second and fourth positions and "vbnet" in the fifth; Module reuses a class
         // property performer rather than a module-specific one.
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PROPERTY, null, "Operation", null, "vbnet", new SciOperationPropertyPerformer() );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PROPERTY, null, "Constructor", null, "vbnet", new OverloadPropertyPerformer() );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PROPERTY, null, "Operator", null, "vbnet", new SciOperatorPropertyPerformer() );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PROPERTY, null, "Delegate", null, "vbnet", new PlainDelegatePropertyPerformer() );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PROPERTY, null, "Attribute", null, "vbnet", new VBAttributePropertyPerformer() );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PROPERTY, null, "Property", null, "vbnet", new SciPropertyPropertyPerformer() );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PROPERTY, null, "Module", null, "vbnet", new ClassPropertyPerformer() );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PROPERTY, null, "Event", null, "vbnet", new VBEventPropertyPerformer() );
         // This property registration uses the five-argument form with "Association Link" and
         // "Module" and passes no "vbnet" tag, unlike the eight calls above it.
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PROPERTY, null, "Association Link", "Module", new Elrevia.Together.ModelPerformers.Properties.AssociationLinkPropertyPerformer() );
         // Child-entity performers use the four-argument form: category, element kind, "vbnet",
         // performer.
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.CHILD_ENTITIES, "Project", "vbnet", new ProjectValidKindPerformer() );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.CHILD_ENTITIES, "Package", "vbnet", new NamespaceValidKindPerformer() );
         // Two separate child-entity performers are registered under the same category and the
         // "Module" kind, one for child nodes and one for association links.
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.CHILD_ENTITIES, "Module", "vbnet", new Elrevia.Together.ModelPerformers.Children.ClassChildNodesPerformer() );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.CHILD_ENTITIES, "Module", "vbnet", new ClassAssociationLinksPerformer() );
         // Creation of a Module is registered under both "Project" and "Package" as the second
         // argument, each with its own NodeKindCreatePerformer instance rather than a shared one.
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, "Module", "Project", null, null, "vbnet", new NodeKindCreatePerformer() );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, "Module", "Package", null, null, "vbnet", new NodeKindCreatePerformer() );
         // Under "Project", Package, Class, Interface, Struct, Enum and Delegate each get a
         // dedicated create performer; the seven-argument form leaves the third and fourth strings
         // null.
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, "Package", "Project", null, null, "vbnet", new NamespaceCreatePerformer() );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, "Class", "Project", null, null, "vbnet", new ClassCreatePerformer() );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, "Interface", "Project", null, null, "vbnet", new InterfaceCreatePerformer() );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, "Struct", "Project", null, null, "vbnet", new StructCreateCheckPerformer() );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, "Enum", "Project", null, null, "vbnet", new EnumCreateCheckPerformer() );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, "Delegate", "Project", null, null, "vbnet", new EnumCreatePerformer() );
         // Under "Module", twelve member and nested-type kinds each get a fresh create performer
         // from the shared ModelPerformers.Create namespace rather than a VB-specific type.
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, "Class", "Module", null, null, "vbnet", new Elrevia.Together.ModelPerformers.Create.CreateClassPerformer() );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, "Interface", "Module", null, null, "vbnet", new Elrevia.Together.ModelPerformers.Create.CreateInterfacePerformer() );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, "Attribute", "Module", null, null, "vbnet", new Elrevia.Together.ModelPerformers.Create.CreateAttributePerformer() );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, "Operation", "Module", null, null, "vbnet", new Elrevia.Together.ModelPerformers.Create.CreateOperationPerformer() );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, "Property", "Module", null, null, "vbnet", new Elrevia.Together.ModelPerformers.Create.CreatePropertyPerformer() );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, "Indexer", "Module", null, null, "vbnet", new Elrevia.Together.ModelPerformers.Create.CreateIndexerPerformer() );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, "Event", "Module", null, null, "vbnet", new Elrevia.Together.ModelPerformers.Create.CreateEventPerformer() );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, "Struct", "Module", null, null, "vbnet", new Elrevia.Together.ModelPerformers.Create.CreateStructPerformer() );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, "Enum", "Module", null, null, "vbnet", new Elrevia.Together.ModelPerformers.Create.CreateEnumPerformer() );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, "Delegate", "Module", null, null, "vbnet", new Elrevia.Together.ModelPerformers.Create.CreateDelegatePerformer() );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, "Constructor", "Module", null, null, "vbnet", new Elrevia.Together.ModelPerformers.Create.CreateConstructorPerformer() );
         // The two link-creation registrations here and the LINK registration below use the
         // four-argument form with "Module" and carry no "vbnet" tag.
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, "Dependency Link", "Module", new Elrevia.Together.DiagramClass.ModelPerformers.DependencyLinkCreatePerformer() );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, "Association Link", "Module", new Elrevia.Together.ModelPerformers.Create.CreateAssociationLinkPerformer() );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.LINK, "Association Link", "Module", new Elrevia.Together.ModelPerformers.Link.AssociationLinkPerformer() );
         // Deletion is registered only for the "Module" kind, with null in the third position and
         // "vbnet" in the fourth.
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.DELETE, "Module", null, "vbnet", new Elrevia.Together.ModelPerformers.Delete.SciDeletePerformer() );
         // Copying a Module to the clipboard uses SciCopyCutPerformer, a different type from the
         // VBSciCopyCutPerformer that the five type kinds below share.
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_TO_CLIPBOARD, "Module", null, "vbnet", new Elrevia.Together.ModelPerformers.CopyPaste.SciCopyCutPerformer() );
         // Operations get a paste guard and a copy guard; the paste uses the five-argument form
         // with null, the copy the four-argument form without it.
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_ELEMENT, "Operation", null, "vbnet", new NodePasteGuardPerformer() );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_TO_CLIPBOARD, "Operation", "vbnet", new CopyCutGuardPerformer() );
         // One VBSciCopyCutPerformer instance is registered for Class, Interface, Struct, Enum and
         // Delegate, so any state it holds is shared across copies of all five kinds.
         VBSciCopyCutPerformer copyCutPerformer = new VBSciCopyCutPerformer();
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_TO_CLIPBOARD, "Class", "vbnet", copyCutPerformer );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_TO_CLIPBOARD, "Interface", "vbnet", copyCutPerformer );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_TO_CLIPBOARD, "Struct", "vbnet", copyCutPerformer );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_TO_CLIPBOARD, "Enum", "vbnet", copyCutPerformer );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_TO_CLIPBOARD, "Delegate", "vbnet", copyCutPerformer );
         // Three paste performers are created once here and reused for every paste registration
         // that follows, so each one serves several element kinds.
         EntityPastePerformer entityPastePerformer = new EntityPastePerformer();
         NamespaceNoMovePastePerformer namespacePastePerformer = new NamespaceNoMovePastePerformer();
         MovedReferencePastePerformer referencePastePerformer = new MovedReferencePastePerformer();
         // For each of Class, Struct, Enum, Delegate, Interface and Module, three paste keys are
         // registered: null as the third argument maps to the entity performer, and "Class
         // Diagram" and "Package Diagram" both map to the shared reference performer.
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_ELEMENT, "Class", null, "vbnet", entityPastePerformer );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_ELEMENT, "Class", "Class Diagram", "vbnet", referencePastePerformer );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_ELEMENT, "Class", "Package Diagram", "vbnet", referencePastePerformer );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_ELEMENT, "Struct", null, "vbnet", entityPastePerformer );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_ELEMENT, "Struct", "Class Diagram", "vbnet", referencePastePerformer );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_ELEMENT, "Struct", "Package Diagram", "vbnet", referencePastePerformer );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_ELEMENT, "Enum", null, "vbnet", entityPastePerformer );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_ELEMENT, "Enum", "Class Diagram", "vbnet", referencePastePerformer );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_ELEMENT, "Enum", "Package Diagram", "vbnet", referencePastePerformer );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_ELEMENT, "Delegate", null, "vbnet", entityPastePerformer );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_ELEMENT, "Delegate", "Class Diagram", "vbnet", referencePastePerformer );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_ELEMENT, "Delegate", "Package Diagram", "vbnet", referencePastePerformer );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_ELEMENT, "Interface", null, "vbnet", entityPastePerformer );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_ELEMENT, "Interface", "Class Diagram", "vbnet", referencePastePerformer );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_ELEMENT, "Interface", "Package Diagram", "vbnet", referencePastePerformer );
         // Package differs from the other kinds: all three of its paste keys, null, "Class
         // Diagram" and "Package Diagram", use the single namespace performer.
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_ELEMENT, "Package", null, "vbnet", namespacePastePerformer );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_ELEMENT, "Package", "Class Diagram", "vbnet", namespacePastePerformer );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_ELEMENT, "Package", "Package Diagram", "vbnet", namespacePastePerformer );
         // Module follows the same three-key paste pattern as the type kinds, using the entity
         // performer for null and the reference performer for both diagram kinds.
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_ELEMENT, "Module", null, "vbnet", entityPastePerformer );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_ELEMENT, "Module", "Class Diagram", "vbnet", referencePastePerformer );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_ELEMENT, "Module", "Package Diagram", "vbnet", referencePastePerformer );
         // Reference creation is registered only for "Module" on "Class Diagram", with null in the
         // third position; no other kind gets a CREATE_REFERENCE entry here.
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE_REFERENCE, "Module", null, "Class Diagram", "vbnet", new Elrevia.Together.DiagramClass.ModelPerformers.DiagramClassReferenceCreatePerformer() );
         // Under "Interface" as the second argument, each of Class, Interface, Struct, Enum and
         // Delegate gets its own create-filter performer, separate from the creation performers
         // registered for "Project" and "Module".
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, "Class", "Interface", null, null, "vbnet", new ClassCreateFilterPerformer() );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, "Interface", "Interface", null, null, "vbnet", new InterfaceCreateFilterPerformer() );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, "Struct", "Interface", null, null, "vbnet", new StructCreateFilterPerformer() );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, "Enum", "Interface", null, null, "vbnet", new EnumCreateFilterPerformer() );
         this.addPerformer( OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, "Delegate", "Interface", null, null, "vbnet", new DelegateCreateFilterPerformer() );
      }
   }
