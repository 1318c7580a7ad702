/*
 * A diagram command that saves the selected elements as a pattern template. Apply does nothing and
 * returns true, and the template wizard opens afterwards in PostApply. CanApply examines every
 * selected subject and rejects the selection if it contains an unsupported shortcut, a Pattern or
 * Pattern Link, a metaclass outside the created-metaclass list, or a library element. It counts
 * link and non-link elements, and the command is enabled when at least one non-link element is
 * selected or when exactly one link is selected alone.
 */
using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.InternalAPI.License;
using Elrevia.Together.InternalAPI.Util;

/// <summary>
/// Saves the selected elements as a pattern template.
/// </summary>
internal class SaveAsTemplateAction : PatternActionBase
{
    #region Constructors
    public SaveAsTemplateAction()
    {
        ActionInitializer initializer = InitializeDescriptors();
        this.Initialize(initializer);
    }
    #endregion

    /// <summary>
    /// Several subjects may be selected and checked together.
    /// </summary>
    public override bool CanProcessSeveralSubjects
    {
        get { return true; }
    }

    #region Overrided methods from ToolboxActionBase

	private ActionInitializer InitializeDescriptors()
	{
        ActionInitializer initializer = new ActionInitializer();

        ActionUIDescriptor descriptor = new ActionUIDescriptor("$patterns", 35);
        descriptor.SetUIResourceText(ActionUIResource.Text, GetResourceProvider().GetString("dcm_text_save_as_template"));
        descriptor.SetUIResourceImage(ActionUIResource.BitmapSmall, GetResourceProvider().GetBitmap("mn_pattern_save"));

        initializer.UIDescriptor = descriptor;
        initializer.Id = "$save_as_template";
        initializer.Kind = ActionKind.Command;

        initializer.UseAreas.Add(ActionUseArea.Diagram);

        // Valid subjects are the diagram metaclasses plus the keys of the created-metaclass
        // dictionary.
        foreach(string mt in MetaclassLists.GetDiagramMetaclasses())
        {
            initializer.Diagrams.Add(mt);
            initializer.Subjects.Add(mt);
        }

        IDictionary supportedMetaTypes = MetaclassLists.GetCreatedMetaclasses();

        foreach(string mt in supportedMetaTypes.Keys)
        {
            initializer.Subjects.Add(mt);
        }

        return initializer;
	}
	#endregion

    #region Overrided methods from PatternBaseAction
    public override bool Apply(IActionContext context)
    {
        // No model work happens here; the wizard in PostApply does the saving.
        return true;
    }

    public override void PostApply(Elrevia.Together.OpenAPI3.Actions.IActionContext context)
    {
        PatternPlugin.ShowCreateTempletWizard(context);
    }

    public override bool CanApply(IActionContext context)
	{
    	if (base.CanApply(context) &&
            LicenseManagerAccess.LicenseManager.IsFeatureAllowed("license.pattern.save"))
		{
            int classCount = 0;
            int otherCount = 0;

            IElementEnumerator e = context.GetSubjects();
            while (e.MoveNext())
            {
                Element elem = e.CurrentElement;
                Entity entity = ModelSearchHelper.GetEntity(elem);

                // Subjects without an entity are skipped and not counted.
                if (entity == null )
                    continue;

                if (elem is Reference)
                {
                    Reference r = elem as Reference;

                    // For a shortcut, the diagram must be able to create a child entity of the
                    // target's metaclass, otherwise the whole selection is rejected.
                    if (bool.TrueString.Equals(((PropertyMap)r).getPropertyValue("Shortcut"))) // shortcuts for entities without compartments are not supported
                    {
                        if (!((Container)context.Diagram).canCreateChildEntity(((Element)entity).getUniqueName().getMetaclass(), (Entity)null))
                            return false;
                    }
                }

                string entMeta = ((PropertyMap)entity).getPropertyValue("$metaclass");

                if ("Pattern".Equals(entMeta) || "Pattern Link".Equals(entMeta))
                    return false;

                IDictionary supportedMetaTypes = MetaclassLists.GetCreatedMetaclasses();

                if (!supportedMetaTypes.Contains(entMeta))
                    return false;

                // A library element cannot be saved as a pattern
                if(LibraryUtils.IsLibraryElement((Element)entity))
                    return false;

                // Link metaclasses are counted separately from other elements for the final rule.
                if(MetaInfoRegistry.IsLinkMetaclass(entMeta))
                    otherCount++;
                else
                    classCount++;
            }
            // For example, one class and any number of links gives true, a single link gives true,
            // two links alone give false, and a selection where every subject was skipped (0 and
            // 0) gives false.
            if (classCount == 0 && otherCount != 1)
                return false;

            return true;
        }
        return false;
    }
    #endregion
}
