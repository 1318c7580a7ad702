/*
 * A command on class and package diagrams that scans for instances of registered patterns.
 * IsApplicable finds the project language from the nearest Package or Project ancestor of the
 * diagram. It then filters the enabled registry templates that have a harvest fact for that
 * language and diagram metaclass, and caches the list in a static table under the key
 * "language/diagramMetaclass". Apply runs recognition inside a model batch transaction. Recognize
 * reads only the cache, so it does nothing unless IsApplicable has filled that key. For a selected
 * Class or Interface only that element is harvested. Otherwise every Class or Interface referenced
 * by the diagram is checked against every template, together with the destinations of existing
 * Pattern Link elements for the same template UPID.
 */
using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.InternalAPI.License;

/// <summary>
/// Recognizes pattern instances in a class or package diagram, starting from the selected class or interface if there is one.
/// </summary>
internal class RecognizePatternAction : PatternActionBase
{
    /// <summary>
    /// Static, so the cache is shared by all instances. Each key is filled once in IsApplicable and
    /// never removed here, so later registry changes are not seen for a key that is already cached.
    /// </summary>
    private static Hashtable myTemplatesByLanguage = new Hashtable();

    #region Constructors
    public RecognizePatternAction()
    {
        ActionInitializer initializer = InitializeDescriptors();
        this.Initialize(initializer);
    }
    #endregion

    #region Overrided methods from BaseApplyAction

    /// <summary>
    /// Only a single subject is processed at a time.
    /// </summary>
    public override bool CanProcessSeveralSubjects
    {
        get { return false; }
    }

    #endregion

    #region Overrided methods from ToolboxActionBase

	private ActionInitializer InitializeDescriptors()
	{
        ActionInitializer initializer = new ActionInitializer();

        ActionUIDescriptor descriptor = new ActionUIDescriptor("$patterns", 35);
        descriptor.SetUIResourceText(ActionUIResource.Text, GetResourceProvider().GetString("dcm_text_recognize_pattern"));
        descriptor.SetUIResourceText(ActionUIResource.Description, GetResourceProvider().GetString("action_description_recognize_pattern"));

        initializer.UIDescriptor = descriptor;
        initializer.Id = "$recognize_pattern";
        initializer.Kind = ActionKind.Command;

        initializer.UseAreas.Add(ActionUseArea.Diagram);
        initializer.Diagrams.Add("Class Diagram");
        initializer.Diagrams.Add("Package Diagram");
        initializer.Subjects.Add("Class Diagram");
        initializer.Subjects.Add("Package Diagram");
        initializer.Subjects.Add("Class");
        initializer.Subjects.Add("Interface");

        return initializer;
	}

	#endregion

    #region Overrided methods from PatternBaseAction

    public override bool Apply(IActionContext context)
    {
        // ExecuteBatch runs as the batch delegate with the context as its only argument, and its
        // boxed bool result becomes the return value of Apply.
        Elrevia.Together.OpenAPI3.Model.Utils.Batch.ModelTransactionHelper tr = ModelAccess.getInstance().getTransactionHelper();
        Elrevia.Together.OpenAPI3.Model.Utils.Batch.ModelBatch batch = new Elrevia.Together.OpenAPI3.Model.Utils.Batch.ModelBatch(ExecuteBatch);

        return (bool)tr.ExecuteBatchProcess(batch, new object[] { context });
    }

    #region RecognizeLogic
    /// <summary>
    /// Any exception from Recognize is swallowed and reported as false.
    /// </summary>
    private object ExecuteBatch(params object[] args)
    {
        IActionContext context = args[0] as IActionContext;
        bool ret = false;
        try
        {
            ret = Recognize(context);
        }
        catch(Exception)
        {
            ret = false;
        }

        return ret;
    }
    
    private bool Recognize(IActionContext context)
    {
        // Recognition cannot proceed without a language, because the cache key depends on it.
        string language = DetermineProjectLanguage(context);
        if (language == null)
            return false;

        // Null when IsApplicable has not yet cached templates for this language and diagram.
        ArrayList templates = myTemplatesByLanguage[language + "/" + context.DiagramMetaclass] as ArrayList;
        if (templates == null)
            return false;

        Reference elem = context.Subject as Reference;
        // Maps each template UPID to the elements already bound by existing patterns of that UPID
        // in this diagram.
        Hashtable existingPatterns = GetExistingPatterns(context);

        int templateCount;
        PatternItem template;

        // When the subject references a Class or Interface, only that element is harvested;
        // diagram subjects fall through to the whole-diagram scan.
        if (elem != null && (
               "Class".Equals(((Element) elem.getEntity()).getUniqueName().getMetaclass()) ||
               "Interface".Equals(((Element) elem.getEntity()).getUniqueName().getMetaclass())))
        {
            for (templateCount = 0; templateCount < templates.Count; templateCount++)
            {
                template = templates[templateCount] as PatternItem;

                // existingPatterns returns null for a UPID with no Pattern in the diagram, so null
                // is passed in that case.
                PatternHarvester.CreatePatternInstance(elem.getEntity(), (Entity)context.Diagram, template, existingPatterns[template.UPID] as ArrayList);
            }
        }
        else
        {
            // This walks every reference in the diagram, skipping those without an entity and
            // those whose metaclass is not Class or Interface.
            ReferenceEnumeration refEnum = ((Reference) context.Diagram).references();
            while (refEnum.hasMoreElements())
            {
                elem = refEnum.next();

                Entity entityInDiagram = elem.getEntity();

                if (entityInDiagram != null)
                {
                    string entityMetaclass = ((Element)entityInDiagram).getUniqueName().getMetaclass();
                    if ("Class".Equals(entityMetaclass) ||
                        "Interface".Equals(entityMetaclass))
                    {
                        for (int tempCount = 0; tempCount < templates.Count; tempCount++)
                        {
                            template = templates[tempCount] as PatternItem;

                            PatternHarvester.CreatePatternInstance(entityInDiagram, (Entity)context.Diagram, template, existingPatterns[template.UPID] as ArrayList);
                        }
                    }
                }
            }
		}

        // This path also returns false, so Apply reports false even after harvesting has run.
        return false;
	}

    #endregion

    #region GetExistingPatterns

    /// <summary>
    /// Groups the Pattern elements in the diagram by their "PatternUPID" property and collects the
    /// non-null destinations of their "Pattern Link" children. Two Pattern elements with the same
    /// UPID append to one shared list. Patterns without a UPID are skipped.
    /// </summary>
    private Hashtable GetExistingPatterns(IActionContext context)
    {
        Hashtable ht = new Hashtable();

        ReferenceEnumeration refEnum = ((Reference)context.Diagram).references();
        while (refEnum.hasMoreElements())
        {
            Reference reference = refEnum.next();
            Entity e = reference.getEntity();

            if (e != null && "Pattern".Equals(((Element)e).getUniqueName().getMetaclass()))
            {
                string pattern = ((PropertyMap)e).getPropertyValue("PatternUPID");
                if (pattern != null)
                {
                    if (!ht.ContainsKey(pattern))
                        ht[pattern] = new ArrayList();
                    ArrayList refs = ht[pattern] as ArrayList;

                    EntityEnumeration entityEnum = ((Container)e).childEntities();
                    while (entityEnum.hasMoreElements())
                    {
                        Entity childEntity = entityEnum.next();
                        if ("Pattern Link".Equals(((Element)childEntity).getUniqueName().getMetaclass()))
                        {
                            Element ent = ((Link)childEntity).Destination;

                            if (ent != null)
                                refs.Add(ent);
                        }
                    }
                }
            }
        }

        return ht;
    }
    #endregion

	#endregion

    #region CanApply overrided methods

    /// <summary>
    /// The checks run in order: the base check, then the language, then the cache is filled on
    /// first use, and the action is applicable only if at least one template matched.
    /// </summary>
    public override bool IsApplicable(IActionContext objContext)
    {
        if (!base.IsApplicable(objContext))
            return false;

        string language = DetermineProjectLanguage(objContext);
        if (language == null)
            return false;

        // Templates are filtered by language and diagram metaclass, and cached per pair.
        string key = language + "/" + objContext.DiagramMetaclass;
        if (!myTemplatesByLanguage.ContainsKey(key))
            myTemplatesByLanguage[key] = FilterTemplates(objContext);

        ArrayList templates = myTemplatesByLanguage[key] as ArrayList;
        if (templates.Count == 0)
            return false;

        return true;
    }

    /// <summary>
    /// A Package ancestor is searched first and a Project ancestor is the fallback. The "$language"
    /// property of whichever is found is returned, or null when there is no diagram, no ancestor or
    /// no language.
    /// </summary>
    private string DetermineProjectLanguage(IActionContext objContext)
    {
        if (objContext.Diagram == null)
            return null;

        Entity pack = ModelSearchHelper.FindParentByMetaclass((Entity)objContext.Diagram, "Package", true);
        if (pack == null)
            pack = ModelSearchHelper.FindParentByMetaclass((Entity)objContext.Diagram, "Project", true);

        if (pack == null || ((PropertyMap)pack).getPropertyValue("$language") == null)
            return null;
        return ((PropertyMap)pack).getPropertyValue("$language");
    }

    /// <summary>
    /// Gets the templates
    /// </summary>
    private ArrayList FilterTemplates(IActionContext objContext)
    {
        // The ancestor lookup repeats the one in DetermineProjectLanguage. When called from
        // IsApplicable the language is non-null, so the language criterion is always added there.
        Entity pack = ModelSearchHelper.FindParentByMetaclass((Entity)objContext.Diagram, "Package", true);
        if (pack == null)
            pack = ModelSearchHelper.FindParentByMetaclass((Entity)objContext.Diagram, "Project", true);

        CriteriaSet desc = new CriteriaSet();

        desc.Add("diagram", objContext.DiagramMetaclass);

        desc.Add("enabled", true);

        if (pack != null && ((PropertyMap)pack).getPropertyValue("$language") != null)
            desc.Add("language", ((PropertyMap)pack).getPropertyValue("$language"));

        ArrayList items = new ArrayList();
        IRegistryItemCollection templates = PatternRegistry.GetRegistry().getFilteredItems(desc);

        for (int count = 0; count < templates.Count; count++)
        {
            IRegistryItem item = templates[count];
            PatternItem template = item as PatternItem;

            // Only PatternItem templates that have a harvest fact are kept, because only those can
            // be recognized.
            if (template != null && template.GetHarvestFact() != null)
                items.Add(template);
        }

        return items;
    }

    public override bool CanApply(IActionContext context)
    {
        // Running recognition requires both the base checks and the "license.pattern.save"
        // feature.
        if (!base.CanApply(context) ||
            !LicenseManagerAccess.LicenseManager.IsFeatureAllowed("license.pattern.save"))
            return false;

        return true;
    }
	#endregion
}
