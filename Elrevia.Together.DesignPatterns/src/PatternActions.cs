/*
 * Defines the diagram actions for design-pattern elements: a shared base, a provider that builds
 * one add-participant action per registry handler of the selected pattern, and actions to open the
 * pattern wizard, delete a pattern with its participants, hide participants on the current diagram
 * and apply one pattern by UPID. Each concrete action builds an ActionInitializer in its
 * constructor (id, kind, UI descriptor with resource texts and images, use areas, subjects and
 * diagrams) and hands it to Initialize. The host then calls IsApplicable, CanApply and Apply with
 * an IActionContext. Patterns are entities of metaclass "Pattern", and their participants are the
 * destinations of child entities of metaclass "Pattern Link". The create and apply actions are
 * also gated by the "license.pattern.apply" feature.
 */
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.DesignPatterns;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.DesignPatterns;
using Elrevia.Together.DesignPatterns.Core.Pattern;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
using Elrevia.Together.DesignPatterns.UI;
using Elrevia.Together.InternalAPI.License;
using Elrevia.Together.InternalAPI.Util;
using System;
using System.Reflection;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

#region Safeguard01
#region Metaclass01
/// <summary>
/// Shared base for the pattern actions, supplying resource lookup, the pattern-entity test and an
/// ElementMetaclass of null, which every derived action inherits unchanged.
/// </summary>
internal abstract class PatternActionBase : Elrevia.Together.DiagramBasics.Actions.BaseDiagramAction, Elrevia.Together.DiagramBasics.Actions.ICreateElementAction, Elrevia.Together.OpenAPI3.Actions.IAction
{
    public PatternActionBase() : base()
    {
    }

    public PatternActionBase(Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer) : base(initializer)
    {
    }

    protected Elrevia.Together.OpenAPI3.Resources.IResProvider GetResourceProvider()
    {
        // The resource manager is asked on every call, and the provider it returns supplies the
        // strings and bitmaps that the CreateActionInitializer methods put into UI descriptors.
        return Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.CallerResourceProvider();
    }

    protected static bool IsPatternEntity(Elrevia.Together.OpenAPI3.Model.Elements.Entity entity)
    {
        // A null entity gives false before any call is made, and the literal sits on the left of
        // Equals so that a null metaclass also gives false instead of throwing.
        return entity != null && "Pattern".Equals(entity.getUniqueName().getMetaclass());
    }

    public string ElementMetaclass {
        get { return null; }
    }
}
#endregion Metaclass01

/// <summary>
/// Dynamically builds add-participant actions for the registry handlers of the selected pattern.
/// </summary>
internal class ParticipantActionProvider : PatternActionBase, IDynamicAction
{

    /// <summary>
    /// The initializer has to be built and passed to Initialize here, because the base constructor
    /// gets no initializer; CreateActionInitializer relies on GetResourceProvider for its texts.
    /// </summary>
    public ParticipantActionProvider() : base()
    {
        Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer = CreateActionInitializer();
        this.Initialize(initializer);
    }
    #region BaseDiagramAction implementation

    /// <summary>
    /// Resolves the subject to an entity, reads its PatternUPID and asks the registry for that
    /// pattern's handlers, then wraps each handler in a ParticipantAction. A subject that is not a
    /// pattern, or a missing or empty UPID, yields an empty array, never null. For example, a
    /// pattern whose UPID has three registered handlers gives three actions, one per handler.
    /// </summary>
    public Elrevia.Together.OpenAPI3.Actions.IAction[] Actions(Elrevia.Together.OpenAPI3.Actions.IActionContext objContext)
    {
        ArrayList list = new ArrayList();
        Elrevia.Together.OpenAPI3.Model.Elements.Entity entity = Elrevia.Together.OpenAPI3.Model.Utils.ModelSearchHelper.GetEntity(objContext.Subject);
        if(entity!=null) {
            String pattern = GetPatternUPID(entity);
            if(pattern!=null && pattern.Length>0) {
                IRegistryItem[] items = PatternRegistry.GetRegistry().FindHandlers(pattern);
                if(items.Length>=0) {
                    for(int i=0; i<items.Length; i++) {
                        Elrevia.Together.OpenAPI3.Actions.IAction action = CreateAction(items[i]);
                        if(action!=null) {
                            list.Add(action);
                        }
                    }
                }
            }
        }
        // The ArrayList is copied into a typed array of exactly list.Count elements, so an empty
        // list gives a zero-length array.
        Elrevia.Together.OpenAPI3.Actions.IAction[] retValue = new Elrevia.Together.OpenAPI3.Actions.IAction[list.Count];
        list.CopyTo(0,retValue,0,list.Count);
        return retValue;
    }
    /// <summary>
    /// A null registry item gives null, which Actions skips. Otherwise the action text is the
    /// handler's name and the description is a formatted resource string around that name.
    /// </summary>
    private Elrevia.Together.OpenAPI3.Actions.IAction CreateAction(IRegistryItem item) {
        if (item != null) {
            Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor actionUIDescriptor = new Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor("$add_participant.dsect", 0);
            actionUIDescriptor.SetUIResourceText(Elrevia.Together.OpenAPI3.Actions.ActionUIResource.ActionText, item.Name);
            actionUIDescriptor.SetUIResourceText(Elrevia.Together.OpenAPI3.Actions.ActionUIResource.Description, PatternResources.GetFormattedString("action_description_add_participant_name",item.Name));
            // Each generated id is "$add_participant." followed by the handler's UPID, so a
            // handler with UPID "X" gets "$add_participant.X"; the ids stay distinct only as long
            // as the handler UPIDs differ.
            string actionId = "$add_participant."+item.UPID;
            Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer actionInitializer = new Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer(actionId,actionUIDescriptor);
            return new ParticipantAction(actionInitializer, item);
        }
        return null;
    }

    /// <summary>
    /// The PatternUPID property is read only for entities whose metaclass is "Pattern"; any other
    /// entity, or null, gives null.
    /// </summary>
    private static String GetPatternUPID(Elrevia.Together.OpenAPI3.Model.Elements.Entity entity) {
        if(IsPatternEntity(entity)) {
            return entity.getPropertyValue("PatternUPID");
        }
        return null;
    }

    public override bool Apply(Elrevia.Together.OpenAPI3.Actions.IActionContext objContext)
    {
        // not called for dynamic action
        return false;
    }

    #endregion BaseDiagramAction implementation

    /// <summary>
    /// The provider itself is an InvisibleAction with id "$add_participant.dynamic", listed in the
    /// menubar and context menu for "Pattern" subjects; its text and description come from the
    /// resource provider.
    /// </summary>
    private Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer CreateActionInitializer()
    {
        Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer actionInitializer = new Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer();

        Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor actionUIDescriptor = new Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor("$patterns", 20 );
        actionUIDescriptor.SetUIResourceText(Elrevia.Together.OpenAPI3.Actions.ActionUIResource.ActionText, this.GetResourceProvider().GetString("dcm_text_add_participant"));
        actionUIDescriptor.SetUIResourceText(Elrevia.Together.OpenAPI3.Actions.ActionUIResource.Description, this.GetResourceProvider().GetString("action_description_add_participant"));

        actionInitializer.Id = "$add_participant.dynamic";
        actionInitializer.Kind =  Elrevia.Together.OpenAPI3.Actions.Utils.ActionKind.InvisibleAction;
        actionInitializer.UIDescriptor = actionUIDescriptor;
        actionInitializer.UseAreas.Add(Elrevia.Together.OpenAPI3.Actions.ActionUseArea.Menubar);
        actionInitializer.UseAreas.Add(Elrevia.Together.OpenAPI3.Actions.ActionUseArea.ContextMenu);
        actionInitializer.Subjects.Add("Pattern");
        return actionInitializer;
    }

    /// <summary>The ParticipantAction class implements the actions that were created for the dynamic action.</summary>
    private class ParticipantAction : PatternActionBase
    {
        /// <summary>
        /// The registry handler this action adds, handed unchanged to the wizard when the action
        /// runs.
        /// </summary>
        private IRegistryItem regItem;
        public ParticipantAction(Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer, IRegistryItem regItem) : base(initializer)
        {
            this.regItem = regItem;
        }

        /// <summary>
        /// Resolves the subject again and opens the participant wizard only when it is a pattern
        /// entity. The wizard is shown modally and disposed afterwards, because a form shown with
        /// ShowDialog is not disposed when it closes. The result is false whatever the wizard did.
        /// </summary>
        public override bool Apply(Elrevia.Together.OpenAPI3.Actions.IActionContext objContext)
        {
            Elrevia.Together.OpenAPI3.Model.Elements.Entity entity = Elrevia.Together.OpenAPI3.Model.Utils.ModelSearchHelper.GetEntity(objContext.Subject);
            if (IsPatternEntity(entity))
            {
                Form wizard = new PatternActionWizard(regItem, objContext);
                wizard.ShowDialog();
                wizard.Dispose();
            }
            return false;
        }

        /// <summary>
        /// Always true; these actions are created only by the provider for a pattern subject, and
        /// Apply checks the subject again itself.
        /// </summary>
        public override bool CanApply(Elrevia.Together.OpenAPI3.Actions.IActionContext objContext)
        {
            return true;
        }

        public override bool IsApplicable(Elrevia.Together.OpenAPI3.Actions.IActionContext objContext)
        {
            return true;
        }
    }
}
#endregion Safeguard01

#region Safeguard02
/// <summary>Opens the pattern wizard.</summary>
internal class CreateByPatternAction : PatternActionBase, Elrevia.Together.OpenAPI3.Actions.ToolBox.IToolboxActionState
{

    /// <summary>
    /// The initializer is built before Initialize because the base constructor used here receives
    /// none.
    /// </summary>
    internal CreateByPatternAction() : base()
    {
        Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer = CreateActionInitializer();
        this.Initialize(initializer);
    }

    /// <summary>
    /// The toolbox enabled state depends only on the license feature and ignores the context.
    /// </summary>
    public bool IsEnabled(Elrevia.Together.OpenAPI3.Actions.IActionContext context) {
        return LicenseManagerAccess.LicenseManager.IsFeatureAllowed("license.pattern.apply");
    }

    /// <summary>
    /// Builds a ToggleAction with id "$create_by_pattern", shown in the menubar, toolbar and
    /// context menu, with text, mnemonic, description and two images from resources.
    /// </summary>
    private Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer CreateActionInitializer()
    {
        Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer = new Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer();

        Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor descriptor = new Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor("$patterns", 30 );
        descriptor.SetUIResourceText(Elrevia.Together.OpenAPI3.Actions.ActionUIResource.ActionText, this.GetResourceProvider().GetString("dcm_text_create_by_pattern"));
        descriptor.SetUIResourceImage(Elrevia.Together.OpenAPI3.Actions.ActionUIResource.ActionImage, (Image) this.GetResourceProvider().GetBitmap("tb_create_by_pattern16"));
        descriptor.SetUIResourceText(Elrevia.Together.OpenAPI3.Actions.ActionUIResource.MnemonicText, this.GetResourceProvider().GetString("tb_text_create_by_pattern"));
        descriptor.SetUIResourceText(Elrevia.Together.OpenAPI3.Actions.ActionUIResource.Description, this.GetResourceProvider().GetString("action_description_create_by_pattern"));
        descriptor.SetUIResourceImage(Elrevia.Together.OpenAPI3.Actions.ActionUIResource.POPUPActionImage, (Image) this.GetResourceProvider().GetBitmap("mn_pattern_apply"));

        initializer = new Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer(
            "$create_by_pattern",
            Elrevia.Together.OpenAPI3.Actions.Utils.ActionKind.ToggleAction,
            descriptor);

        initializer.UIDescriptor =  descriptor;
        initializer.UseAreas.Add(Elrevia.Together.OpenAPI3.Actions.ActionUseArea.Menubar);
        initializer.UseAreas.Add(Elrevia.Together.OpenAPI3.Actions.ActionUseArea.Toolbar);
        initializer.UseAreas.Add(Elrevia.Together.OpenAPI3.Actions.ActionUseArea.ContextMenu);


        // Every diagram metaclass is registered both as a diagram and as a subject, which covers a
        // subject that is the diagram itself; container node metaclasses are added as subjects
        // only.
        foreach(string type in MetaclassLists.GetDiagramMetaclasses()) {
            initializer.Diagrams.Add(type);
            initializer.Subjects.Add(type);
        }
        foreach(string type in MetaclassLists.GetContainerNodeMetaclasses()) {
            initializer.Subjects.Add(type);
        }
        return initializer;
    }

    /// <summary>
    /// Chains the checks: base applicability, then no pattern subject, no library subject, a
    /// subject category with children or outgoing links, and finally at least one enabled registry
    /// pattern matching the diagram and subject. For example, a bare class diagram passes with the
    /// subject criterion left out, while a "Pattern" subject returns false at once.
    /// </summary>
    public override bool IsApplicable(Elrevia.Together.OpenAPI3.Actions.IActionContext objContext)
    {
        if (!base.IsApplicable(objContext)) {
            return false;
        }
        string subjectMetaclass = objContext.SubjectMetaclass;
        string diagramMetaclass = objContext.DiagramMetaclass;

        // When the subject is the diagram itself, the subject metaclass is cleared, so the
        // category checks are skipped and the registry query uses only the diagram criterion.
        if (diagramMetaclass != null && diagramMetaclass.Equals(subjectMetaclass)) {
            subjectMetaclass = null;
        }

        // never run on pattern members
        if (subjectMetaclass != null && "Pattern".Equals(subjectMetaclass)) {
            return false;
        }

        if (subjectMetaclass != null && subjectMetaclass.Length > 0) {
            // don't do library elements
            if (LibraryUtils.IsLibraryElement(objContext.Subject)) {
                return false;
            }
            // limit by subject category
            if (!IsValidCategory(subjectMetaclass)) {
                return false;
            }
        }

        // finally, test if any pattern target category exists
        return IsValidTarget(diagramMetaclass, subjectMetaclass, objContext.Diagram);
    }

    /// <summary>
    /// A subject metaclass qualifies only if the model has meta information for it listing at least
    /// one child node or outgoing link; an unknown metaclass gives false.
    /// </summary>
    private bool IsValidCategory(string subjectMetaclass) {
        MetaInfo meta = ModelAccess.getInstance().getMetaInfo(subjectMetaclass);
        if (meta == null) {
            return false;
        }
        return (meta.ChildNodes != null && meta.ChildNodes.Length > 0) || (meta.OutgoingLinks != null && meta.OutgoingLinks.Length > 0);
    }

    /// <summary>
    /// Builds a registry query from whichever criteria are present, leaving out null or empty
    /// metaclasses. It limits library diagrams to the Design goal and always requires "enabled" to
    /// be true, then reports whether any registry item matches.
    /// </summary>
    private bool IsValidTarget(string diagramMetaclass, string subjectMetaclass, Entity diagram) {
        CriteriaSet query = new CriteriaSet();
        if (diagramMetaclass != null && diagramMetaclass.Length > 0) {
            query.Add("diagram",diagramMetaclass);
        }
        if (subjectMetaclass != null && subjectMetaclass.Length > 0) {
            query.Add("shapetype",subjectMetaclass);
        }
        if (LibraryUtils.IsLibraryElement(diagram)) {
            query.Add("goal", PatternGoal.Design);
        }
        query.Add("enabled", true);
        return PatternRegistry.GetRegistry().HasItems(query);
    }

    /// <summary>
    /// Requires the license feature, base CanApply, a non-null subject and a ReadOnly property that
    /// is not the exact string "True"; the comparison is case-sensitive, so only that exact value
    /// blocks the action.
    /// </summary>
    public override bool CanApply(Elrevia.Together.OpenAPI3.Actions.IActionContext context)
    {
        bool retValue = false;

        if(LicenseManagerAccess.LicenseManager.IsFeatureAllowed("license.pattern.apply"))
        {
            if(base.CanApply(context))
            {
                Elrevia.Together.OpenAPI3.Model.Elements.Element element = context.Subject;
                if(element != null)
                {
                    // read only not allowed
                    if(!Boolean.TrueString.Equals(element.getPropertyValue("ReadOnly")))
                    {
                        element.getUniqueName().getMetaclass();
                        retValue = true;
                    }
                }
            }
        }
        return retValue;
    }

    /// <summary>
    /// CanApply is checked again because Apply can be reached directly. Once it passes, the wizard
    /// opens with PatternCategory.Unused and the result is true whatever the user does in it.
    /// </summary>
    public override bool Apply(Elrevia.Together.OpenAPI3.Actions.IActionContext context)
    {
        if(this.CanApply(context))
        {
            // open the pattern wizard
            PatternPlugin.ShowPatternWizard(context,PatternCategory.Unused);
            return true;
        }
        return false;
    }
}
#endregion Safeguard02

#region Safeguard03
/// <summary>Deletes a pattern together with its participants.</summary>
internal class DeletePatternAction : PatternActionBase
{

    /// <summary>
    /// The initializer is built and passed to Initialize because the base constructor used here
    /// receives none.
    /// </summary>
    public DeletePatternAction() : base()
    {
        Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer = CreateActionInitializer();
        this.Initialize(initializer);
    }

    /// <summary>
    /// A ToggleAction with id "$adelete_pattern", shown in the menubar and context menu for
    /// "Pattern" subjects, with a delete image and resource texts.
    /// </summary>
    private Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer CreateActionInitializer()
    {
        Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer = new Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer();
        Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor actionUIDescriptor = new Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor("$patterns", 40 );
        actionUIDescriptor.SetUIResourceText(Elrevia.Together.OpenAPI3.Actions.ActionUIResource.ActionText, this.GetResourceProvider().GetString("dcm_delete_pattern"));
        actionUIDescriptor.SetUIResourceImage(Elrevia.Together.OpenAPI3.Actions.ActionUIResource.POPUPActionImage, (Image) this.GetResourceProvider().GetBitmap("menu_delete"));
        actionUIDescriptor.SetUIResourceText(Elrevia.Together.OpenAPI3.Actions.ActionUIResource.Description, this.GetResourceProvider().GetString("action_description_delete_pattern"));
        initializer.UIDescriptor = actionUIDescriptor;
        initializer.Id = "$adelete_pattern";
        initializer.Kind =  Elrevia.Together.OpenAPI3.Actions.Utils.ActionKind.ToggleAction;
        initializer.UseAreas.Add(Elrevia.Together.OpenAPI3.Actions.ActionUseArea.Menubar);
        initializer.UseAreas.Add(Elrevia.Together.OpenAPI3.Actions.ActionUseArea.ContextMenu);
        initializer.Subjects.Add("Pattern");

        return initializer;
    }

    /// <summary>
    /// CanApply already ensures the subject resolves to a deletable pattern entity, and
    /// participants are always deleted along with the pattern. The result is false even after a
    /// deletion.
    /// </summary>
    public override bool Apply(Elrevia.Together.OpenAPI3.Actions.IActionContext context)
    {
        if(this.CanApply(context))
        {
            Elrevia.Together.OpenAPI3.Model.Elements.Entity pattern = Elrevia.Together.OpenAPI3.Model.Utils.ModelSearchHelper.GetEntity(context.Subject);
            if (pattern != null) {
                DeletePattern(pattern, true);
            }
        }
        return false;
    }

    /// <summary>
    /// True when the pattern has at least one child of metaclass "Pattern Link", that is, at least
    /// one participant connection; false for a pattern with no such children.
    /// </summary>
    private bool IsPotential(Elrevia.Together.OpenAPI3.Model.Elements.Entity pattern) {
        Elrevia.Together.OpenAPI3.Model.Enums.EntityEnumeration enumeration = pattern.childEntities();
        while (enumeration.hasMoreElements()) {
            Elrevia.Together.OpenAPI3.Model.Elements.Entity entity = enumeration.next();
            if ("Pattern Link".Equals(entity.getPropertyValue("$metaclass"))) {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// When deleteRoles is set, each "Pattern Link" child is treated as a Link: its destination
    /// participant is deleted first, then the link itself. The pattern entity is deleted last in
    /// every case. A "Pattern Link" child that is not a Link would make the cast throw.
    /// </summary>
    private void DeletePattern(Elrevia.Together.OpenAPI3.Model.Elements.Entity pattern, bool deleteRoles) {
        if (deleteRoles) {
            Elrevia.Together.OpenAPI3.Model.Enums.EntityEnumeration enumeration = pattern.childEntities();
            while (enumeration.hasMoreElements()) {
                Elrevia.Together.OpenAPI3.Model.Elements.Entity entity = enumeration.next();
                if ("Pattern Link".Equals(entity.getPropertyValue("$metaclass"))) {
                    Elrevia.Together.OpenAPI3.Model.Elements.Element destination = ((Elrevia.Together.OpenAPI3.Model.Elements.Link) entity).Destination;
                    if (destination != null) {
                        destination.delete();
                    }
                    entity.delete();
                }
            }
        }
        pattern.delete();
    }

    /// <summary>
    /// The metaclass is read here from the "$metaclass" property instead of the unique name, and
    /// the element must also report that it can be deleted.
    /// </summary>
    public override bool CanApply(Elrevia.Together.OpenAPI3.Actions.IActionContext context)
    {
        Elrevia.Together.OpenAPI3.Model.Elements.Element element = Elrevia.Together.OpenAPI3.Model.Utils.ModelSearchHelper.GetEntity(context.Subject);
        return element != null && "Pattern".Equals(element.getPropertyValue("$metaclass")) && element.canDelete();
    }
}
#endregion Safeguard03

#region Safeguard04
/// <summary>
/// Hides, on the current diagram, every reference to a pattern's participants, and is enabled only
/// while at least one of them is still visible.
/// </summary>
internal class HideParticipantsAction : PatternActionBase
{

    public HideParticipantsAction() : base()
    {
        Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer = CreateActionInitializer();
        this.Initialize(initializer);
    }

    /// <summary>
    /// Walks the pattern's "Pattern Link" children to their destination entities and looks up their
    /// references on the current diagram. It returns true at the first reference whose "$hidden"
    /// value is not true. Convert.ToBoolean turns a null string into false, so a reference without
    /// the property counts as visible, while a string other than "True" or "False" throws.
    /// </summary>
    public override bool CanApply(Elrevia.Together.OpenAPI3.Actions.IActionContext context)
    {			
        Elrevia.Together.OpenAPI3.Model.Elements.ReferenceCollection diagram = context.Diagram;			
        Elrevia.Together.OpenAPI3.Model.Elements.Entity pattern = this.GetRealSubject(context);
        if (pattern != null && diagram != null)
        {
            Elrevia.Together.OpenAPI3.Model.Enums.EntityEnumeration entityEnumeration = pattern.childEntities();
            while (entityEnumeration.hasMoreElements())
            {
                Elrevia.Together.OpenAPI3.Model.Elements.Entity link = entityEnumeration.next();
                if ("Pattern Link" == link.getUniqueName().getMetaclass())
                {
                    // A destination that is not an Entity comes out of the as-cast as null and is
                    // skipped.
                    Elrevia.Together.OpenAPI3.Model.Elements.Entity endElement = ((Elrevia.Together.OpenAPI3.Model.Elements.Link) link).Destination as Elrevia.Together.OpenAPI3.Model.Elements.Entity;
                    if (endElement != null)
                    {
                        Elrevia.Together.OpenAPI3.Model.Enums.ReferenceEnumeration endRefenceEnumeration = diagram.FindReferencesForOrigin(endElement);
                        while (endRefenceEnumeration.hasMoreElements())
                        {
                            Elrevia.Together.OpenAPI3.Model.Elements.Reference reference = endRefenceEnumeration.next();
                            bool hidden = System.Convert.ToBoolean(reference.getPropertyValue ("$hidden"));                                
                            if(!hidden) 
                            {        								
                                return true;
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Sets "$hidden" to "True" on every reference of every participant on the current diagram. The
    /// result is true even when the pattern or diagram is null or nothing changed.
    /// </summary>
    public override bool Apply(Elrevia.Together.OpenAPI3.Actions.IActionContext context)
    {
        Elrevia.Together.OpenAPI3.Model.Elements.ReferenceCollection diagram = context.Diagram;
        Elrevia.Together.OpenAPI3.Model.Elements.Entity pattern = this.GetRealSubject(context);
        if (pattern != null && diagram != null)
        {
            Elrevia.Together.OpenAPI3.Model.Enums.EntityEnumeration entityEnumeration = pattern.childEntities();
            while (entityEnumeration.hasMoreElements())
            {
                Elrevia.Together.OpenAPI3.Model.Elements.Entity link = entityEnumeration.next();
                if ("Pattern Link" == link.getUniqueName().getMetaclass())
                {
                    Elrevia.Together.OpenAPI3.Model.Elements.Entity endElement = ((Elrevia.Together.OpenAPI3.Model.Elements.Link) link).Destination as Elrevia.Together.OpenAPI3.Model.Elements.Entity;
                    if (endElement != null)
                    {
                        Elrevia.Together.OpenAPI3.Model.Enums.ReferenceEnumeration enumeration = diagram.FindReferencesForOrigin(endElement);
                        while (enumeration.hasMoreElements())
                        {
                            Elrevia.Together.OpenAPI3.Model.Elements.Reference reference = enumeration.next();
                            reference.setPropertyValue ("$hidden", Boolean.TrueString);
                        }
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// A ToggleAction with id "$hide_participants", shown in the menubar only, for "Pattern"
    /// subjects.
    /// </summary>
    private Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer CreateActionInitializer()
    {
        Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer = new Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer();
        Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor actionUIDescriptor = new Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor("$patterns", 31 );
        actionUIDescriptor.SetUIResourceText(Elrevia.Together.OpenAPI3.Actions.ActionUIResource.ActionText, this.GetResourceProvider().GetString("text_hide_participants"));

        actionUIDescriptor.SetUIResourceText(Elrevia.Together.OpenAPI3.Actions.ActionUIResource.Description, this.GetResourceProvider().GetString("action_description_hide_participants"));
        initializer.UIDescriptor = actionUIDescriptor;
        initializer.Id = "$hide_participants";
        initializer.Kind = Elrevia.Together.OpenAPI3.Actions.Utils.ActionKind.ToggleAction;
        initializer.UseAreas.Add(Elrevia.Together.OpenAPI3.Actions.ActionUseArea.Menubar);
        initializer.Subjects.Add("Pattern");
        return initializer;
    }
}  
#endregion Safeguard04

#region Safeguard05
/// <summary>
/// Applies one pattern, identified by its UPID, to a class or struct. Its caption, description and
/// id are supplied by whoever creates the action.
/// </summary>
internal class PatternApplyAction : PatternActionBase
{
    /// <summary>
    /// caption, description and id go only into the initializer; upid is kept for the pattern
    /// manager lookup on every GetPattern call.
    /// </summary>
    private string caption;
    private String description;
    private String id;
    private String upid;

    public PatternApplyAction(String caption, String description, String id, String upid) : base()
    {
        this.caption = caption;
        this.description = description;
        this.id = id;
        this.upid = upid;
        // The fields must be assigned before this call, because CreateActionInitializer reads them
        // to build the descriptor and the id.
        Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer = CreateActionInitializer();
        this.Initialize(initializer);
    }

    /// <summary>
    /// An InvisibleAction in the menubar, limited to "Class Diagram" and "Package Diagram", with
    /// "Class" or "Struct" subjects.
    /// </summary>
    private Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer CreateActionInitializer()
    {
        Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer = new Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer();
        Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor actionUIDescriptor = new Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor("$patterns", 55 );
        actionUIDescriptor.SetUIResourceText(Elrevia.Together.OpenAPI3.Actions.ActionUIResource.ActionText, this.caption);

        actionUIDescriptor.SetUIResourceText(Elrevia.Together.OpenAPI3.Actions.ActionUIResource.Description, this.description);
        initializer.UIDescriptor = actionUIDescriptor;
        initializer.Id = this.id;
        initializer.Kind = Elrevia.Together.OpenAPI3.Actions.Utils.ActionKind.InvisibleAction;

        initializer.UseAreas.Add(Elrevia.Together.OpenAPI3.Actions.ActionUseArea.Menubar);
        initializer.Diagrams.Add ("Class Diagram");
        initializer.Diagrams.Add ("Package Diagram");
        initializer.Subjects.Add ("Class");
        initializer.Subjects.Add ("Struct");

        return initializer;
    }

    public override bool IsApplicable(Elrevia.Together.OpenAPI3.Actions.IActionContext context) 
    {
        if (!base.IsApplicable(context)) {
            return false;
        }
        return IsValidSubject(Elrevia.Together.OpenAPI3.Model.Utils.ModelSearchHelper.GetEntity(context.Subject));
    }

    /// <summary>
    /// The subject must be non-null and outside any library, and it must have a non-empty
    /// ExtendsText or ImplementsText. For example, a class with ImplementsText "IFoo" qualifies,
    /// while one with both texts empty does not.
    /// </summary>
    private bool IsValidSubject(Elrevia.Together.OpenAPI3.Model.Elements.Entity subject) {
        if (subject == null) {
            return false;
        }
        if (LibraryUtils.IsLibraryElement(subject)) {
            return false;
        }
        if (subject.getPropertyValue("ExtendsText") != null && subject.getPropertyValue("ExtendsText").Length > 0) {
            return true;
        }
        if (subject.getPropertyValue("ImplementsText") != null && subject.getPropertyValue("ImplementsText").Length > 0) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same gating as the create action, plus GetPattern must succeed. Every CanApply call
    /// therefore looks the pattern up again and runs its Prepare and CanApply.
    /// </summary>
    public override bool CanApply(Elrevia.Together.OpenAPI3.Actions.IActionContext context)
    {
        bool retValue = false;

        if(LicenseManagerAccess.LicenseManager.IsFeatureAllowed("license.pattern.apply")) {
            if(base.CanApply(context)) {
                Elrevia.Together.OpenAPI3.Model.Elements.Element subject = context.Subject;
                if(subject != null) {
                    // read only not allowed
                    if(!Boolean.TrueString.Equals(subject.getPropertyValue("ReadOnly"))) {
                        if (GetPattern(context) != null) {
                            retValue = true;
                        }
                    }
                }
            }
        }
        return retValue;
    }

    /// <summary>
    /// Looks up the pattern by upid and stores the subject entity's ID under "$container", both
    /// before Prepare and before the pattern's own CanApply. A failure at any step gives null. The
    /// subject must resolve to an entity here, since its ID is read without a null check.
    /// </summary>
    private Elrevia.Together.OpenAPI3.DesignPatterns.IPattern GetPattern(Elrevia.Together.OpenAPI3.Actions.IActionContext context)
    {
        Elrevia.Together.OpenAPI3.DesignPatterns.IPattern pattern = PatternManagerAccess.Manager.GetPattern(upid);
        if (pattern == null) {
            return null;
        }
        pattern.GetProperties()["$container"] = Elrevia.Together.OpenAPI3.Model.Utils.ModelSearchHelper.GetEntity(context.Subject).getUniqueName().getID();
        if (!pattern.Prepare()) {
            return null;
        }
        pattern.GetProperties()["$container"] = Elrevia.Together.OpenAPI3.Model.Utils.ModelSearchHelper.GetEntity(context.Subject).getUniqueName().getID();
        if (!pattern.CanApply()) {
            return null;
        }
        return pattern;
    }

    /// <summary>
    /// Builds a freshly prepared pattern and applies it. When Apply fails and the pattern is a
    /// PatternImpl, each error message is written on its own line, so two errors give
    /// "msg1\nmsg2\n". A message box titled by the "$action_error" resource is shown only when that
    /// text is not empty.
    /// </summary>
    public override bool Apply(Elrevia.Together.OpenAPI3.Actions.IActionContext context)
    {
        Elrevia.Together.OpenAPI3.DesignPatterns.IPattern pattern = GetPattern(context);
        if (pattern == null) {
            return false;
        }
        if (!pattern.Apply()) {
            PatternImpl impl = pattern as PatternImpl;
            if (impl != null) {
                StringBuilder buffer = new StringBuilder();
                for (int i = 0; i < impl.ErrorCount; i++) {
                    buffer.Append(impl.GetError(i).Message);
                    buffer.Append('\n');
                }
                if (buffer.Length > 0) {
                    string title = PatternResources.GetString("$action_error");
                    MessageBox.Show(buffer.ToString(), title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return false;
        }
        return true;
    }
}
#endregion Safeguard05
