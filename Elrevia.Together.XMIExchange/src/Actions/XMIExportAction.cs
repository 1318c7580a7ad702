using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.Wizards;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;

namespace Elrevia.Together.XMIExchange.Actions {
  /// <summary>
  /// Export command; the dialog opens in PostApply while Apply does nothing.
  /// </summary>
  public class XMIExportAction : AbstractAction {

    public XMIExportAction(Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer objInitializer) : 
                base (objInitializer){
    }

    /// <summary>
    /// Check to see that the XMI export feature is licensed.
    ///
    /// <para>@param objContext</para>
    ///
    /// <para>@return true</para>
    /// <para>@roseuid 43004E500233</para>
    /// </summary>
    public override bool CanApply(IActionContext objContext){
      // Unlicensed means false without asking the base, so the command is not offered.
      bool result = false;
      if (Elrevia.Together.InternalAPI.License.LicenseManagerAccess.LicenseManager.IsFeatureAllowed("license.export.xmi")) {
        result = base.CanApply(objContext);
      }
      return result;
    } // end canapply

    /// <summary>
    /// Nothing is done here; the export dialog is opened in PostApply.
    ///
    /// <para>@param objContext</para>
    ///
    /// <para>@return</para>
    /// <para>@roseuid 43004E500262</para>
    /// </summary>
    public override bool Apply(IActionContext objContext) {
      // Always reports success; the work happens in PostApply.
      bool result = true;
      return result;
    } // end apply

    /// <summary>
    /// Overriden so we can open the dialog.
    ///
    /// <para>@param objContext</para>
    /// <para>@roseuid 43004E50026D</para>
    /// </summary>
    public override void PostApply(IActionContext objContext) {
      // Checked again here because PostApply does not depend on Apply having run.
      if (CanApply(objContext)) {
        Entity subject_ 
            = Elrevia.Together.OpenAPI3.Model.Utils.ModelSearchHelper.GetEntity(objContext.Subject);
        if (subject_ != null) {
          // The dialog always works on the whole enclosing project, whatever diagram was the
          // subject.
          Entity projectParent_ 
              = Elrevia.Together.OpenAPI3.Model.Utils.ModelSearchHelper.FindParentByMetaclass(
                  subject_, 
                  "Project", true);
          // With no subject entity or no enclosing project, nothing opens and nothing is reported.
          if (projectParent_ != null) {
            XMIExportDialog exportDialog_ = new XMIExportDialog(projectParent_);
            exportDialog_.ShowDialog();
          }
        }
      }
    }
  } // end of XMIExportAction

} // end of namespace Elrevia.Together.XMIExchange.Actions
