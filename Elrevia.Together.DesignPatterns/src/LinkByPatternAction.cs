/*
 * A toolbox state action that takes a source element and a destination element and then opens the
 * pattern wizard for the Link category. Eligibility is checked in stages. CanAcceptSource rejects
 * Pattern elements, library elements and metaclasses with no outgoing link types.
 * CanAcceptDestination checks that the metamodel lets the subject's metaclass link to the
 * destination's metaclass. Both then ask the pattern registry whether an enabled Link pattern
 * matches the diagram and metaclasses. CanApply adds license and read-only checks, and Apply opens
 * the wizard only when CanApply passes.
 */
using System;
using System.Drawing;

using Elrevia.Together.InternalAPI.License;
using Elrevia.Together.InternalAPI.Util;

using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Actions.ToolBox;

using Elrevia.Together.OpenAPI3.Model.Elements;

/// <summary>
/// Toolbox action that links diagram elements by a link pattern.
/// </summary>
internal class LinkByPatternAction : PatternActionBase, IToolboxActionState
{
    #region Constructors
    internal LinkByPatternAction()
    {
        // The descriptors must be built first because Initialize consumes them.
        ActionInitializer initializer = InitializeDescriptors();
        this.Initialize(initializer);
    }

    #endregion

    /// <summary>
    /// The toolbox state depends only on the "license.pattern.apply" feature; the context is not
    /// inspected.
    /// </summary>
    public bool IsEnabled(IActionContext context)
    {
        return LicenseManagerAccess.LicenseManager.IsFeatureAllowed("license.pattern.apply");
    }

    #region Overrided methods from ToolboxActionBase

	private ActionInitializer InitializeDescriptors()
	{
        ActionInitializer initializer = new ActionInitializer();

        ActionUIDescriptor descriptor = new ActionUIDescriptor("$patterns", 30);
        descriptor.SetUIResourceImage(ActionUIResource.ToolboxBitmap, GetResourceProvider().GetBitmap("tb_link_by_pattern16"));
        descriptor.SetUIResourceText(ActionUIResource.ToolboxText, GetResourceProvider().GetString("tb_text_link_by_pattern"));
        descriptor.SetUIResourceText(ActionUIResource.Description, GetResourceProvider().GetString("action_description_link_by_pattern"));

        // State kind with the Toolbox use area makes this a tool the user selects and then applies
        // to elements, not a one-shot command.
        initializer = new ActionInitializer("$link_by_pattern", ActionKind.State, descriptor);
        initializer.UseAreas.Add(ActionUseArea.Toolbox);

        // Every diagram metaclass is both a host diagram and a valid subject, while container node
        // metaclasses are added only as subjects.
        foreach(string mt in MetaclassLists.GetDiagramMetaclasses())
        {
            initializer.Diagrams.Add(mt);
            initializer.Subjects.Add(mt);
        }

        foreach(string mt in MetaclassLists.GetContainerNodeMetaclasses())
        {
            initializer.Subjects.Add(mt);
        }

        return initializer;
	}

	public override bool CanAcceptSource(IActionContext context, Element participant)
	{
        string metaclass = participant.getUniqueName().getMetaclass();
        string diagramMetaclass = context.DiagramMetaclass;

        // Pattern Can't accept a pattern
        if ("Pattern".Equals(metaclass))
            return false;

        // a library element is not allowed!
        if(LibraryUtils.IsLibraryElement(participant))
            return false;

        // A metaclass with no outgoing link types cannot be the source of any link pattern.
        if (!HasPatternLink(metaclass))
            return false;

        // Passing null for the destination type leaves out the destination criterion, so the
        // source passes if any enabled Link pattern matches the diagram and source type.
        return VerifyPatternDescriptorItem(diagramMetaclass, metaclass, null);
	}

	public override bool CanAcceptDestination(IActionContext objContext, Element objParticipant)
	{
        // The destination comes from the "Destination" parameter when it holds a Reference with an
        // entity; otherwise the participant itself is used. Both the metamodel check and the
        // registry check must succeed.
        if (objContext.Subject != null)
        {
            Reference r = objContext.GetParameter("Destination") as Reference;
            if (r != null && r.getEntity() != null)
            {
                string pointedMetatype = ((Element)r.getEntity()).getUniqueName().getMetaclass();

                string subjectMetaclass = objContext.SubjectMetaclass;
                if( HasPattern(objContext.DiagramMetaclass, subjectMetaclass , pointedMetatype ) 
                    && VerifyPatternDescriptorItem(objContext.DiagramMetaclass, subjectMetaclass, pointedMetatype))
                    return true;
            }
            else
                if (objParticipant != null)
                {
                    string pointedMetatype = objParticipant.getUniqueName().getMetaclass();

                    string subjectMetaclass = objContext.SubjectMetaclass;
                    if (HasPattern(objContext.DiagramMetaclass, subjectMetaclass, pointedMetatype)
                        && VerifyPatternDescriptorItem(objContext.DiagramMetaclass, subjectMetaclass, pointedMetatype))
                        return true;
                }
        }
		return false;
	}

    private bool HasPatternLink(string metatype)
    {
        // An unknown metaclass yields false instead of failing later.
        MetaInfo info = ModelAccess.getInstance().getMetaInfo(metatype);
        // Unknown metatype?
        if (info == null)
            return false;

        return (info.OutgoingLinks != null && (info.OutgoingLinks.Length > 0));
    }

    /// <summary>
    /// Returns true at the first outgoing link type whose allowed destinations include the pointed
    /// metaclass. For example, if one link type lists destinations X and Y, a pointed type Y
    /// returns true. Null or empty destination lists are skipped.
    /// </summary>
    private bool HasPattern(string diagram, string metatypeSubject, string metatypePointed)
    {
        MetaInfo info = ModelAccess.getInstance().getMetaInfo(metatypeSubject);
        // Unknown metatype?
        if (info == null)
            return false;

        if (info.OutgoingLinks == null || info.OutgoingLinks.Length == 0)
            return false;

        for (int i = 0; i < info.OutgoingLinks.Length; i++)
        {
            string linkMeta = info.OutgoingLinks[i];

            string[] supportedMetatypes = info.getLinkDestinations(linkMeta);
            if (supportedMetatypes != null && supportedMetatypes.Length > 0)
            {
                for (int j = 0; j < supportedMetatypes.Length; j++)
                {
                    if (supportedMetatypes[j].Equals(metatypePointed))
                        return true;
                }
            }
        }

        return false;
    }

    private bool VerifyPatternDescriptorItem(string diagram, string metatypeSubject, string metatypePointed)
    {
        // Null or empty strings add no criterion. The destination criterion is the pair [subject,
        // pointed], and "enabled" and the Link category are always required.
        CriteriaSet desc = new CriteriaSet();
        
        if (diagram != null && diagram.Length > 0)
            desc.Add("diagram", diagram);
        
        if (metatypeSubject != null && metatypeSubject.Length > 0)
            desc.Add("shapetype", metatypeSubject);

        if (metatypePointed != null && metatypePointed.Length > 0)
            desc.Add("destinationshapetype", new string[] { metatypeSubject, metatypePointed });

        desc.Add("enabled", true);

        desc.Add("category", PatternCategory.Link);
        return PatternRegistry.GetRegistry().HasItems(desc);
    }

	#endregion
    
    #region Overrided methods from PatternBaseAction
    public override bool CanApply(IActionContext context)
    {
        bool canApply = false;

    	// Both the license and the base checks must pass before the subject is examined.
    	if (LicenseManagerAccess.LicenseManager.IsFeatureAllowed("license.pattern.apply") &&
            base.CanApply(context)
			)
		{
            Element elem = context.Subject;
            // The subject must exist and its "ReadOnly" property must not equal "True"
            // (bool.TrueString, compared case-sensitively); any other value, including null,
            // counts as writable.
            if ( elem != null && !bool.TrueString.Equals(((PropertyMap)elem).getPropertyValue("ReadOnly")))
            {
                String metaclass = elem.getUniqueName().getMetaclass();
                canApply =true;
            }
    	}
        return canApply;
	}

    public override bool Apply(IActionContext context)
    {
        // CanApply is re-checked here, so Apply returns false without opening the wizard when the
        // checks fail.
        if(this.CanApply(context))
        {
            PatternPlugin.ShowPatternWizard(context, PatternCategory.Link);
            
            return true;
        }
        return false;
    }
    #endregion
}
