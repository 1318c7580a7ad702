/*
 * Lets the user pick the class that a diagram object instantiates. CanApply only requires the raw
 * subject not to be read-only. Apply shows a class chooser titled from localized resources. On OK
 * it converts the selection to an entity, stores its fully qualified name in Instantiates and
 * updates the object's message operations for the chosen class.
 */
namespace Elrevia.Together.DiagramInteraction.Actions
{
    using Elrevia.Together.DiagramBasics.Actions;
    using Elrevia.Together.InternalAPI.UI.Choosers;
    using Elrevia.Together.OpenAPI3.Actions;
    using Elrevia.Together.OpenAPI3.Actions.Utils;
    using Elrevia.Together.OpenAPI3.Model.Elements;
    using Elrevia.Together.OpenAPI3.Model.Utils;
    using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;
    using static Elrevia.Together.OpenAPI3.SCI.SciHelperAccess;

    public class ChooseClassAction : BaseDiagramAction
    {
        public ChooseClassAction(AbstractAction.ActionInitializer initializer)
            : base(initializer)
        {
        }

        public override bool CanApply(IActionContext context)
        {
            bool retVal = false;

            Element obj = context.Subject;
            if (obj != null)
            {
                // Checks context.Subject directly, unlike Apply, which works on the resolved real
                // subject.
                retVal = !System.Boolean.TrueString.Equals(obj.getPropertyValue("ReadOnly"));
            }

            return retVal;
        }

        public override bool Apply(IActionContext context)
        {
            bool retVal = false;

            Entity objInstance = GetRealSubject(context);
            if (objInstance != null)
            {
                string type = objInstance.getPropertyValue("Instantiates");
                string title = ResManager.CallerResourceProvider().GetString("instantiates_dialog_title");
                // The using block disposes the chooser whatever the dialog outcome.
                using (ClassChooser dlg = new InstantiatesClassChooser(null, objInstance, title, "Help.Topic.ObjectInstantiatesDialog"))
                {
                    if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        Entity selectedClass = ModelSearchHelper.GetEntity(dlg.SelectedElement);
                        // A selection that does not map to an entity leaves Instantiates unchanged
                        // and returns false.
                        if (selectedClass != null)
                        {
                            string fqn = SciHelper.GetElementFQN(selectedClass);
                            objInstance.setPropertyValue("Instantiates", fqn);
                            // Runs after Instantiates is set, so the message operations are
                            // updated against the newly chosen class.
                            MethodSignatureRegex.UpdateMessageOperations(objInstance, selectedClass);
                            retVal = true;
                        }
                    }
                }
            }

            return retVal;
        }
    }
}
