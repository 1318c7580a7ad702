/*
 * Registers a deployment diagram with the Together modeling framework: actions for creating nodes,
 * diagrams and aggregation links, the action ids each element takes part in, metaclass rules for
 * children and links, and the properties shown for nodes and diagrams. DeploymentDiagramActions
 * builds its actions and action infos in its constructor from subject arrays that its static
 * constructor fills first. AggregatesLinkAction writes '@link' = 'aggregation' into the action
 * context before every base check. The two performers then judge that '@link' value against the
 * metaclass and '@stereotype' of the linked elements, while the metadata classes only declare
 * allowed children and outgoing links by metaclass name.
 */
using System;
class AggregatesLinkAction : Elrevia.Together.DiagramBasics.Actions.BaseCreateLinkAction {
    public AggregatesLinkAction(Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer context) : base(context, "Association Link") {
    }
    public override bool CanApply(Elrevia.Together.OpenAPI3.Actions.IActionContext context) {
        base.AddElementPropertyToContext(context, "@link", "aggregation");
        return base.CanApply(context);
    }
    public override bool Apply(Elrevia.Together.OpenAPI3.Actions.IActionContext context) {
        base.AddElementPropertyToContext(context, "@link", "aggregation");
        return base.Apply(context);
    }
    public override bool CanAcceptSource(Elrevia.Together.OpenAPI3.Actions.IActionContext context, Elrevia.Together.OpenAPI3.Model.Elements.Element participant) {
        base.AddElementPropertyToContext(context, "@link", "aggregation");
        return base.CanAcceptSource(context, participant);
    }
    public override bool CanAcceptDestination(Elrevia.Together.OpenAPI3.Actions.IActionContext context, Elrevia.Together.OpenAPI3.Model.Elements.Element participant) {
        base.AddElementPropertyToContext(context, "@link", "aggregation");
        return base.CanAcceptDestination(context, participant);
    }
}
/// <summary>
/// Action provider registered under the name 'Deployment Diagram'. Its constructor adds three
/// actions and then the action infos, which bind shared action ids such as '$cut' or
/// '$create_object' to subject metaclasses or to palette descriptors.
/// </summary>
class DeploymentDiagramActions : Elrevia.Together.DiagramBasics.Actions.BaseActionExtensionProvider {
    /// <summary>
    /// The subject arrays are static and are assigned only by the static constructor. The runtime
    /// runs that constructor before the first instance constructor, so AddActionInfos never reads
    /// them as null. Several fields share one array instance, so changing an element through one
    /// field also changes it for the others.
    /// </summary>
    private static System.String[] cutSubjects;
    private static System.String[] copySubjects;
    private static System.String[] pasteSubjects;
    private static System.String[] deleteFromViewSubjects;
    private static System.String[] deleteSubjects;
    private static System.String[] addNewItemSubjects;
    private static System.String[] addAsShortcutSubjects;
    private static System.String[] hideSubjects;
    private static System.String[] selectInModelViewSubjects;
    private static System.String[] openDiagramSubjects;
    private static System.String[] showHideSubjects;
    private static System.String[] showElementsSubjects;
    private static System.String[] renameSubjects;
    /// <summary>
    /// AddActions runs before AddActionInfos, so the three actions are in the base before any info
    /// is registered.
    /// </summary>
    public DeploymentDiagramActions() : base("Deployment Diagram") {
        this.AddActions();
        this.AddActionInfos();
    }
    private void AddActions() {
        base.AddAction(this.CreateNodeAction());
        base.AddAction(this.CreateDiagramAction());
        base.AddAction(this.CreateAggregatesLinkAction());
    }
    private void AddActionInfos() {
        // Casting the array and the null to ICollection selects the ActionInfo overload that takes
        // two collections; every entry of this form leaves the second collection null.
        base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$cut", (System.Collections.ICollection)cutSubjects, (System.Collections.ICollection)null));
        base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$copy", (System.Collections.ICollection)copySubjects, (System.Collections.ICollection)null));
        base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$paste", (System.Collections.ICollection)pasteSubjects, (System.Collections.ICollection)null));
        base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$delete", (System.Collections.ICollection)deleteSubjects, (System.Collections.ICollection)null));
        base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$delete_from_view", (System.Collections.ICollection)deleteFromViewSubjects, (System.Collections.ICollection)null));
        base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$add_newitem", (System.Collections.ICollection)addNewItemSubjects, (System.Collections.ICollection)null));
        // Entries with a plain string name the subject metaclass directly instead of going through
        // a static array.
        base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$paste_shortcut", "Deployment Diagram"));
        base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$create_note", "Deployment Diagram", "Deployment Diagram"));
        // The null is cast to String so that the three-string overload is chosen; here only the
        // second argument names the diagram.
        base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$create_note_link", (System.String)null, "Deployment Diagram"));
        base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$create_object", "Deployment Diagram"));
        base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$create_component", "Deployment Diagram"));
        base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$create_component_interface", "Deployment Diagram"));
        base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$add_as_shortcut", (System.Collections.ICollection)addAsShortcutSubjects, (System.Collections.ICollection)null));
        base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$open_diagram", (System.Collections.ICollection)openDiagramSubjects, (System.Collections.ICollection)null));
        base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$show_elements_on_diagram", (System.Collections.ICollection)showElementsSubjects, (System.Collections.ICollection)null));
        base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$rename_element", (System.Collections.ICollection)renameSubjects, (System.Collections.ICollection)null));
        base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$update_diagram", "Deployment Diagram"));
        base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$select_element_in_model_view", (System.Collections.ICollection)selectInModelViewSubjects, (System.Collections.ICollection)null));
        base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$select_all", "Deployment Diagram"));
        // The same action id can be registered several times with different subjects. For example,
        // '$create_object' is bound here to the diagram, to Node and to Component, and again below
        // to a palette descriptor.
        base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$create_object", "Node"));
        base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$create_object", "Component"));
        base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$create_component", "Node"));
        base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$create_component_interface", "Node"));
        // Unlike the entries above, these pass the arrays without a cast; showHideSubjects is the
        // same array as deleteSubjects.
        base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$hide", hideSubjects));
        base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$show_hide", showHideSubjects));
        // The one variable is reassigned for each palette entry, so every ActionInfo below gets
        // its own UIDescriptorInfo object; the descriptors differ only in the integer passed last.
        Elrevia.Together.OpenAPI3.Actions.IUIDescriptorInfo descriptorInfo;
        descriptorInfo = new Elrevia.Together.OpenAPI3.Actions.UIDescriptorInfo(Elrevia.Together.OpenAPI3.Actions.DescriptorInfoType.PALETTE, Elrevia.Together.OpenAPI3.Actions.ActionUseArea.PALETTE, "Deployment Diagram", 15);
        base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$create_component", descriptorInfo));
        descriptorInfo = new Elrevia.Together.OpenAPI3.Actions.UIDescriptorInfo(Elrevia.Together.OpenAPI3.Actions.DescriptorInfoType.PALETTE, Elrevia.Together.OpenAPI3.Actions.ActionUseArea.PALETTE, "Deployment Diagram", 20);
        base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$create_component_interface", descriptorInfo));
        descriptorInfo = new Elrevia.Together.OpenAPI3.Actions.UIDescriptorInfo(Elrevia.Together.OpenAPI3.Actions.DescriptorInfoType.PALETTE, Elrevia.Together.OpenAPI3.Actions.ActionUseArea.PALETTE, "Deployment Diagram", 50);
        base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$create_object", descriptorInfo));
        descriptorInfo = new Elrevia.Together.OpenAPI3.Actions.UIDescriptorInfo(Elrevia.Together.OpenAPI3.Actions.DescriptorInfoType.PALETTE, Elrevia.Together.OpenAPI3.Actions.ActionUseArea.PALETTE, "Deployment Diagram", 55);
        // The dependency, association and supports link ids appear only in these palette entries;
        // AddActions builds no action for them.
        base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$create_dependency_link", descriptorInfo));
        descriptorInfo = new Elrevia.Together.OpenAPI3.Actions.UIDescriptorInfo(Elrevia.Together.OpenAPI3.Actions.DescriptorInfoType.PALETTE, Elrevia.Together.OpenAPI3.Actions.ActionUseArea.PALETTE, "Deployment Diagram", 40);
        base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$create_association_link", descriptorInfo));
        descriptorInfo = new Elrevia.Together.OpenAPI3.Actions.UIDescriptorInfo(Elrevia.Together.OpenAPI3.Actions.DescriptorInfoType.PALETTE, Elrevia.Together.OpenAPI3.Actions.ActionUseArea.PALETTE, "Deployment Diagram", 35);
        base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$create_supports_link", descriptorInfo));
    }
    /// <summary>
    /// Builds the node-creation action from two descriptors. The default one, in the
    /// '$diagram.basic.create_new' group, goes to the initializer constructor; the palette one, in
    /// the '$create' group, is set for ActionUseArea.PALETTE only. Both use the 'tb_node16' bitmap,
    /// and the default descriptor uses it for both LARGE_IMAGE and SMALL_IMAGE.
    /// </summary>
    private Elrevia.Together.OpenAPI3.Actions.IAction CreateNodeAction() {
        Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor createNewDescriptor;
        createNewDescriptor = new Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor("$diagram.basic.create_new", 315);
        createNewDescriptor.SetUIResourceText(Elrevia.Together.OpenAPI3.Actions.ActionUIResource.TEXT, base.ResProvider.GetString("text_create_node"));
        createNewDescriptor.SetUIResourceImage(Elrevia.Together.OpenAPI3.Actions.ActionUIResource.LARGE_IMAGE, base.ResProvider.GetBitmap("tb_node16"));
        createNewDescriptor.SetUIResourceImage(Elrevia.Together.OpenAPI3.Actions.ActionUIResource.SMALL_IMAGE, base.ResProvider.GetBitmap("tb_node16"));
        createNewDescriptor.SetUIResourceText(Elrevia.Together.OpenAPI3.Actions.ActionUIResource.DESCRIPTION, base.ResProvider.GetString("action_description_create_node"));
        Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor paletteDescriptor;
        paletteDescriptor = new Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor("$create", 10);
        // The palette descriptor sets LABEL text from 'tb_text_create_node', while the default
        // descriptor sets TEXT from 'text_create_node'.
        paletteDescriptor.SetUIResourceText(Elrevia.Together.OpenAPI3.Actions.ActionUIResource.LABEL, base.ResProvider.GetString("tb_text_create_node"));
        paletteDescriptor.SetUIResourceImage(Elrevia.Together.OpenAPI3.Actions.ActionUIResource.SMALL_IMAGE, base.ResProvider.GetBitmap("tb_node16"));
        paletteDescriptor.SetUIResourceText(Elrevia.Together.OpenAPI3.Actions.ActionUIResource.DESCRIPTION, base.ResProvider.GetString("action_description_create_node"));
        Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer;
        initializer = new Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer("$create_node", Elrevia.Together.OpenAPI3.Actions.Utils.ActionKind.UI, createNewDescriptor);
        initializer.SetUIDescriptor(Elrevia.Together.OpenAPI3.Actions.ActionUseArea.PALETTE, paletteDescriptor);
        initializer.UseAreas.Add(Elrevia.Together.OpenAPI3.Actions.ActionUseArea.MENU);
        initializer.UseAreas.Add(Elrevia.Together.OpenAPI3.Actions.ActionUseArea.MODEL);
        initializer.UseAreas.Add(Elrevia.Together.OpenAPI3.Actions.ActionUseArea.PALETTE);
        // The action is restricted to the 'Deployment Diagram' diagram and takes either the
        // diagram or a Node as its subject.
        initializer.Diagrams.Add("Deployment Diagram");
        initializer.Subjects.Add("Deployment Diagram");
        initializer.Subjects.Add("Node");
        // 'Node' is the same metaclass name that NodeData registers.
        return new Elrevia.Together.DiagramBasics.Actions.BaseCreateNodeAction(initializer, "Node");
    }
    /// <summary>
    /// Builds the diagram-creation action. It uses only the CREATE_MENU area and the subjects
    /// 'Package' and 'Project', and unlike the node action it adds no entry to Diagrams.
    /// </summary>
    private Elrevia.Together.OpenAPI3.Actions.IAction CreateDiagramAction() {
        Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor descriptor;
        descriptor = new Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor("$diagram.basic.create_other_diagram", 57);
        descriptor.SetUIResourceImage(Elrevia.Together.OpenAPI3.Actions.ActionUIResource.SMALL_IMAGE, base.ResProvider.GetBitmap("deployment_diagram16"));
        descriptor.SetUIResourceImage(Elrevia.Together.OpenAPI3.Actions.ActionUIResource.MEDIUM_IMAGE, base.ResProvider.GetBitmap("deployment_diagram32"));
        descriptor.SetUIResourceText(Elrevia.Together.OpenAPI3.Actions.ActionUIResource.TOOL_TIP, base.ResProvider.GetString("label_create_deployment_diagram"));
        descriptor.SetUIResourceText(Elrevia.Together.OpenAPI3.Actions.ActionUIResource.DESCRIPTION, base.ResProvider.GetString("action_description_create_deployment_diagram"));
        Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer;
        initializer = new Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer("$create_deployment_diagram", Elrevia.Together.OpenAPI3.Actions.Utils.ActionKind.UI, descriptor);
        initializer.UseAreas.Add(Elrevia.Together.OpenAPI3.Actions.ActionUseArea.CREATE_MENU);
        initializer.Subjects.Add("Package");
        initializer.Subjects.Add("Project");
        return new Elrevia.Together.DiagramBasics.Actions.BaseCreateDiagramAction(initializer, "Deployment Diagram");
    }
    /// <summary>
    /// Builds the LINK-kind action that becomes an AggregatesLinkAction. The label and image come
    /// from BasicResProvider but the description comes from ResProvider, so the keys are looked up
    /// in two different resource sets. The action is listed only for the deployment diagram's
    /// palette and adds no subjects.
    /// </summary>
    private Elrevia.Together.OpenAPI3.Actions.IAction CreateAggregatesLinkAction() {
        Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor descriptor;
        descriptor = new Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor("$create", 45);
        descriptor.SetUIResourceText(Elrevia.Together.OpenAPI3.Actions.ActionUIResource.LABEL, base.BasicResProvider.GetString("tb_text_create_aggregates_link"));
        descriptor.SetUIResourceImage(Elrevia.Together.OpenAPI3.Actions.ActionUIResource.SMALL_IMAGE, base.BasicResProvider.GetBitmap("tb_aggregates_link16"));
        descriptor.SetUIResourceText(Elrevia.Together.OpenAPI3.Actions.ActionUIResource.DESCRIPTION, base.ResProvider.GetString("action_description_create_aggregates_link"));
        Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer;
        initializer = new Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer("$create_aggregates_link", Elrevia.Together.OpenAPI3.Actions.Utils.ActionKind.LINK, descriptor);
        initializer.UseAreas.Add(Elrevia.Together.OpenAPI3.Actions.ActionUseArea.PALETTE);
        initializer.Diagrams.Add("Deployment Diagram");
        return new AggregatesLinkAction(initializer);
    }
    /// <summary>
    /// Returns the resource provider of the assembly that defines ComponentDiagramSmallImages; the
    /// type serves only to locate that assembly.
    /// </summary>
    protected Elrevia.Together.OpenAPI3.Resources.IResProvider GetComponentResProvider() {
        return Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.AssemblyResourceProvider(typeof(Elrevia.Together.DiagramComponent.Actions.ComponentDiagramSmallImages).Assembly);
    }
    /// <summary>
    /// One local array variable is reused, but each group starts with a new allocation, so the
    /// arrays assigned to earlier fields are not overwritten.
    /// </summary>
    static DeploymentDiagramActions() {
        System.String[] subjects;
        subjects = new System.String[2];
        subjects[0] = "Node";
        subjects[1] = "Deployment Diagram";
        cutSubjects = subjects;
        // copySubjects holds the very array in cutSubjects, not a copy. The same holds for
        // addAsShortcutSubjects with deleteFromViewSubjects, and for selectInModelViewSubjects and
        // showHideSubjects with deleteSubjects.
        copySubjects = cutSubjects;
        subjects = new System.String[2];
        subjects[0] = "Node";
        subjects[1] = "Deployment Diagram";
        pasteSubjects = subjects;
        subjects = new System.String[1];
        subjects[0] = "Node";
        deleteFromViewSubjects = subjects;
        subjects = new System.String[3];
        subjects[0] = "Node";
        // 'Aggregates Link' is the name AggregationLinkData registers. It is listed as a subject
        // for delete, hide, show and select, while cut, copy, paste and rename list only Node and
        // the diagram.
        subjects[1] = "Aggregates Link";
        subjects[2] = "Deployment Diagram";
        deleteSubjects = subjects;
        subjects = new System.String[1];
        subjects[0] = "Deployment Diagram";
        addNewItemSubjects = subjects;
        addAsShortcutSubjects = deleteFromViewSubjects;
        subjects = new System.String[2];
        subjects[0] = "Node";
        subjects[1] = "Aggregates Link";
        hideSubjects = subjects;
        selectInModelViewSubjects = deleteSubjects;
        subjects = new System.String[1];
        subjects[0] = "Deployment Diagram";
        openDiagramSubjects = subjects;
        showHideSubjects = deleteSubjects;
        subjects = new System.String[2];
        subjects[0] = "Node";
        subjects[1] = "Aggregates Link";
        showElementsSubjects = subjects;
        subjects = new System.String[2];
        subjects[0] = "Node";
        subjects[1] = "Deployment Diagram";
        renameSubjects = subjects;
    }
}
namespace Elrevia.Together.DiagramDeployment.ModelPerformers {
    /// <summary>
    /// Adds one aggregation rule set to the component diagram's association performer. The
    /// constructor registers Node as a source whose aggregation targets are Node, Component and
    /// Object, the same three targets that NodeData allows for 'Aggregates Link'.
    /// </summary>
    public class AssociationLinkCreatePerformer : Elrevia.Together.DiagramComponent.ModelPerformers.AssociationLinkCreatePerformer {
        public AssociationLinkCreatePerformer() {
            System.String metaclass;
            System.String[] targets;
            metaclass = "Node";
            targets = new System.String[3];
            targets[0] = "Node";
            targets[1] = "Component";
            targets[2] = "Object";
            base.AddAggregationLinkInfo(metaclass, targets);
        }
        protected override bool CanCreate(Elrevia.Together.OpenAPI3.Model.Elements.Entity parent, System.String childMetaclass, Elrevia.Together.OpenAPI3.Model.Elements.Entity template, Elrevia.Together.OpenAPI3.Model.Elements.Entity source, Elrevia.Together.OpenAPI3.Model.Elements.Entity destination) {
            bool canCreate;
            canCreate = base.CanCreate(parent, childMetaclass, template, source, destination);
            if (!canCreate) {
                return false;
            }
            System.String linkKind;
            linkKind = base.getTemplateElementProperty(template, "@link");
            if ("aggregationByValue".Equals(linkKind) || "aggregation".Equals(linkKind)) {
                Elrevia.Together.OpenAPI3.Model.Elements.Element parentEntity;
                parentEntity = Elrevia.Together.OpenAPI3.Model.Utils.ModelSearchHelper.GetEntity(parent);
                Elrevia.Together.OpenAPI3.Model.Elements.Element destinationEntity;
                destinationEntity = Elrevia.Together.OpenAPI3.Model.Utils.ModelSearchHelper.GetEntity(destination);
                // If the destination resolves to no entity, the test is skipped and the base
                // result stands.
                if (destinationEntity != null) {
                    System.String parentMetaclass;
                    parentMetaclass = parentEntity.getUniqueName().getMetaclass();
                    parentEntity.getPropertyValue("@stereotype");
                    System.String destinationMetaclass;
                    destinationMetaclass = destinationEntity.getUniqueName().getMetaclass();
                    System.String destinationStereotype;
                    destinationStereotype = destinationEntity.getPropertyValue("@stereotype");
                    // Rejects only a Node parent whose destination is a distinct Component
                    // stereotyped 'interface'. For example, a Node parent with a Component
                    // destination whose '@stereotype' is 'interface' gives false, while the same
                    // Component with any other stereotype keeps true. The comparisons are ordinal
                    // and case-sensitive, so 'Interface' does not match.
                    if (!ReferenceEquals(parentEntity, destinationEntity) && "Node".Equals(parentMetaclass) && "Component".Equals(destinationMetaclass) && "interface".Equals(destinationStereotype)) {
                        canCreate = false;
                    }
                }
            }
            return canCreate;
        }
    }
    public class AssociationLinkPropertyPerformer : Elrevia.Together.ModelBasics.DesignPerformers.DMLinkPropertyPerformer {
        protected override System.String GetValue(Elrevia.Together.OpenAPI3.Model.Elements.Element objElement, System.String sPropertyName) {
            Elrevia.Together.OpenAPI3.Model.Elements.Entity entity;
            entity = objElement as Elrevia.Together.OpenAPI3.Model.Elements.Entity;
            if (entity == null) {
                return "";
            }
            System.String value;
            value = "";
            switch (sPropertyName) {
            case "@link":
                value = base.GetValue(objElement, sPropertyName);
                if (value == null || value.Trim().Length == 0) {
                    value = "association";
                }
                break;
            case "@directed":
                value = base.GetValue(objElement, sPropertyName);
                // '@directed' is reduced to bool.FalseString or bool.TrueString. Null, 'False',
                // 'Undirected' and 'Automatic' give 'False'; anything else, such as 'True' or
                // 'Directed', gives 'True'. The == on strings compares values case-sensitively, so
                // a lower-case 'false' also gives 'True'.
                if (value == null || value == bool.FalseString || value == "Undirected" || value == "Automatic") {
                    value = bool.FalseString;
                    break;
                } else {
                    value = bool.TrueString;
                    break;
                }
            default:
                value = base.GetValue(objElement, sPropertyName);
                break;
            }
            return value;
        }
        protected override bool CanSetValue(Elrevia.Together.OpenAPI3.Model.Elements.Element objElement, System.String sPropertyName, System.String sPropValue) {
            if (!base.CanSetValue(objElement, sPropertyName, sPropValue)) {
                return false;
            }
            Elrevia.Together.OpenAPI3.Model.Elements.Link link;
            link = objElement as Elrevia.Together.OpenAPI3.Model.Elements.Link;
            bool result;
            result = true;
            switch (sPropertyName) {
            case "@link":
                if ("aggregationByValue".Equals(sPropValue) || "aggregation".Equals(sPropValue)) {
                    Elrevia.Together.OpenAPI3.Model.Elements.Element source;
                    source = link.Source;
                    Elrevia.Together.OpenAPI3.Model.Elements.Element destination;
                    destination = link.Destination;
                    System.String sourceMetaclass;
                    sourceMetaclass = source.getUniqueName().getMetaclass();
                    System.String destinationMetaclass;
                    destinationMetaclass = destination.getUniqueName().getMetaclass();
                    System.String sourceStereotype;
                    sourceStereotype = source.getPropertyValue("@stereotype");
                    System.String destinationStereotype;
                    destinationStereotype = destination.getPropertyValue("@stereotype");
                    // ReferenceEquals tests object identity. For a link from an element to itself,
                    // only 'aggregationByValue' is refused, and only when that element is a
                    // Component, Node or Object; plain 'aggregation' passes.
                    if (ReferenceEquals(source, destination)) {
                        if (("Component".Equals(sourceMetaclass) || "Node".Equals(sourceMetaclass) || "Object".Equals(sourceMetaclass)) && "aggregationByValue".Equals(sPropValue)) {
                            result = false;
                        }
                    } else if ("Component".Equals(sourceMetaclass)) {
                        if ("interface".Equals(sourceStereotype) && (!"Component".Equals(destinationMetaclass) || !"interface".Equals(destinationStereotype))) {
                            result = false;
                            // The break leaves the switch at once and skips the remaining
                            // Component tests, since the result is already false.
                            break;
                        }
                        if ("Node".Equals(destinationMetaclass)) {
                            result = false;
                        } else if ("Component".Equals(destinationMetaclass) && "interface".Equals(destinationStereotype)) {
                            result = false;
                        }
                    } else if ("Node".Equals(sourceMetaclass)) {
                        if ("Component".Equals(destinationMetaclass) && "interface".Equals(destinationStereotype)) {
                            result = false;
                        }
                    } else if ("Object".Equals(sourceMetaclass)) {
                        if ("Component".Equals(destinationMetaclass) || "Node".Equals(destinationMetaclass)) {
                            result = false;
                        }
                    }
                }
                break;
            }
            return result;
        }
    }
    /// <summary>
    /// Node metadata: a Node may contain Node, Object and Component children. It may send
    /// association, aggregates and dependency links to all three, plus a note link to Note. Only
    /// association and dependency links are registered as self links, so 'Aggregates Link' is not
    /// among them.
    /// </summary>
    public class NodeData : Elrevia.Together.OpenAPI3.ModuleManager.Basics.NodeMetaData {
        public NodeData() : base("Node") {
            base.addChild("Node");
            base.addChild("Object");
            base.addChild("Component");
            System.String associationLink;
            System.String[] associationTargets;
            associationLink = "Association Link";
            associationTargets = new System.String[3];
            associationTargets[0] = "Node";
            associationTargets[1] = "Component";
            associationTargets[2] = "Object";
            base.addOutgoing(associationLink, associationTargets);
            System.String aggregatesLink;
            System.String[] aggregatesTargets;
            aggregatesLink = "Aggregates Link";
            aggregatesTargets = new System.String[3];
            aggregatesTargets[0] = "Node";
            aggregatesTargets[1] = "Component";
            aggregatesTargets[2] = "Object";
            base.addOutgoing(aggregatesLink, aggregatesTargets);
            System.String dependencyLink;
            System.String[] dependencyTargets;
            dependencyLink = "Dependency Link";
            dependencyTargets = new System.String[3];
            dependencyTargets[0] = "Node";
            dependencyTargets[1] = "Component";
            dependencyTargets[2] = "Object";
            base.addOutgoing(dependencyLink, dependencyTargets);
            System.String noteLink;
            System.String[] noteTargets;
            noteLink = "Note Link";
            noteTargets = new System.String[1];
            noteTargets[0] = "Note";
            base.addOutgoing(noteLink, noteTargets);
            base.addSelfLink("Association Link");
            base.addSelfLink("Dependency Link");
        }
    }
    /// <summary>
    /// Differs from NodeData in two ways. Aggregates links may reach only Component and Object,
    /// which matches CanSetValue's refusal of Component-to-Node aggregation, and children are
    /// limited to Component and Object.
    /// </summary>
    public class ComponentData : Elrevia.Together.OpenAPI3.ModuleManager.Basics.NodeMetaData {
        public ComponentData() : base("Component") {
            System.String associationLink;
            System.String[] associationTargets;
            associationLink = "Association Link";
            associationTargets = new System.String[3];
            associationTargets[0] = "Node";
            associationTargets[1] = "Component";
            associationTargets[2] = "Object";
            base.addOutgoing(associationLink, associationTargets);
            System.String aggregatesLink;
            System.String[] aggregatesTargets;
            aggregatesLink = "Aggregates Link";
            aggregatesTargets = new System.String[2];
            aggregatesTargets[0] = "Component";
            aggregatesTargets[1] = "Object";
            base.addOutgoing(aggregatesLink, aggregatesTargets);
            System.String dependencyLink;
            System.String[] dependencyTargets;
            dependencyLink = "Dependency Link";
            dependencyTargets = new System.String[3];
            dependencyTargets[0] = "Node";
            dependencyTargets[1] = "Component";
            dependencyTargets[2] = "Object";
            base.addOutgoing(dependencyLink, dependencyTargets);
            System.String noteLink;
            System.String[] noteTargets;
            noteLink = "Note Link";
            noteTargets = new System.String[1];
            noteTargets[0] = "Note";
            base.addOutgoing(noteLink, noteTargets);
            base.addSelfLink("Association Link");
            base.addSelfLink("Dependency Link");
            base.addChild("Component");
            base.addChild("Object");
        }
    }
    /// <summary>
    /// Object metadata registers no aggregates link, no note link and no children, and only the
    /// association link as a self link.
    /// </summary>
    public class ObjectData : Elrevia.Together.OpenAPI3.ModuleManager.Basics.NodeMetaData {
        public ObjectData() : base("Object") {
            System.String associationLink;
            System.String[] associationTargets;
            associationLink = "Association Link";
            associationTargets = new System.String[3];
            associationTargets[0] = "Node";
            associationTargets[1] = "Component";
            associationTargets[2] = "Object";
            base.addOutgoing(associationLink, associationTargets);
            System.String dependencyLink;
            System.String[] dependencyTargets;
            dependencyLink = "Dependency Link";
            dependencyTargets = new System.String[3];
            dependencyTargets[0] = "Node";
            dependencyTargets[1] = "Component";
            dependencyTargets[2] = "Object";
            base.addOutgoing(dependencyLink, dependencyTargets);
            base.addSelfLink("Association Link");
        }
    }
    /// <summary>
    /// The three link metadata classes only pass a metaclass name to LinkMetaData. These are the
    /// same strings used in NodeData, ComponentData and the action subjects, such as 'Aggregates
    /// Link'.
    /// </summary>
    public class SupportsLinkData : Elrevia.Together.OpenAPI3.ModuleManager.Basics.LinkMetaData {
        public SupportsLinkData() : base("Supports Link") {
        }
    }
    public class AssociationLinkData : Elrevia.Together.OpenAPI3.ModuleManager.Basics.LinkMetaData {
        public AssociationLinkData() : base("Association Link") {
        }
    }
    public class AggregationLinkData : Elrevia.Together.OpenAPI3.ModuleManager.Basics.LinkMetaData {
        public AggregationLinkData() : base("Aggregates Link") {
        }
    }
    /// <summary>
    /// Top-level contents of a deployment diagram: Node, Component, Object and Note, which are also
    /// the targets named by the element metadata above.
    /// </summary>
    public class DiagramDeploymentData : Elrevia.Together.OpenAPI3.ModuleManager.Basics.DiagramMetaData {
        public DiagramDeploymentData() : base("Deployment Diagram") {
            base.addChild("Node");
            base.addChild("Component");
            base.addChild("Object");
            base.addChild("Note");
        }
    }
}
namespace Elrevia.Together.DiagramDeployment.Properties {
    /// <summary>
    /// Registers two property lists, one for 'Node' and one for 'Deployment Diagram', each given as
    /// an array of property ids.
    /// </summary>
    public class DeploymentPropertyProvider : Elrevia.Together.OpenAPI3.ModuleManager.Basics.PropertyExtensionProvider {
        public DeploymentPropertyProvider() {
            this.AddNodeProperties();
            this.AddDiagramProperties();
        }
        /// <summary>
        /// Node gets six ids: name, both colours, stereotype, explanation, and
        /// '$property.component.type', which is taken from the component property group rather than
        /// the common one.
        /// </summary>
        private void AddNodeProperties() {
            System.String[] properties;
            System.String[] names;
            names = new System.String[6];
            names[0] = "$property.common.name";
            names[1] = "$property.common.foregroundcolor";
            names[2] = "$property.common.backgroundcolor";
            names[3] = "$property.common.stereotype";
            names[4] = "$property.component.type";
            names[5] = "$property.common.explanation";
            properties = names;
            base.AddPropertyInfo(properties, "Node");
        }
        /// <summary>
        /// The diagram list has four ids; besides alias and name it carries the diagram type and
        /// diagram stereotype.
        /// </summary>
        private void AddDiagramProperties() {
            System.String[] properties;
            System.String[] names;
            names = new System.String[4];
            names[0] = "$property.common.alias";
            names[1] = "$property.common.name";
            names[2] = "$property.common.diagram_type";
            names[3] = "$property.common.diagram_stereotype";
            properties = names;
            base.AddPropertyInfo(properties, "Deployment Diagram");
        }
    }
}
