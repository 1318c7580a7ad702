using System;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.Wizards;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.InternalAPI.Util;
using Elrevia.Together.InternalAPI.License;


namespace Elrevia.Together.XMIExchange.Actions {
  /// <summary>
  /// Import command; library elements are excluded and the licence is checked before the dialog
  /// opens.
  /// </summary>
  public class XMIImportAction : AbstractAction {

    public XMIImportAction(AbstractAction.ActionInitializer objInitializer) : 
                      base(objInitializer){
    }

    /// <summary>
    /// Check to see that the subject is not a library element.
    ///
    /// <para>@param objContext</para>
    ///
    /// <para>@return</para>
    /// <para>@roseuid 43004E5E03D5</para>
    /// </summary>
    public override bool IsApplicable(IActionContext objContext) {
      // Library elements are read-only targets, so the command is hidden for them.
      return base.IsApplicable(objContext) && !LibraryUtils.IsLibraryElement(objContext.Subject);
    } // end isapp

    /// <summary>
    /// Opens the import dialog for the project that contains the subject.
    ///
    /// <para>@param objContext</para>
    ///
    /// <para>@return</para>
    /// <para>@roseuid 43004E5E03EA</para>
    /// </summary>
    public override Boolean Apply(IActionContext objContext) {
      // Stays false even after the dialog has been shown.
      Boolean applied = false;
      if (CanApply(objContext)) {
        Entity subject_ 
            = Elrevia.Together.OpenAPI3.Model.Utils.ModelSearchHelper.GetEntity(objContext.Subject);
        if (subject_ != null) {
          // Like export, import targets the project containing the subject, not the subject
          // itself.
          Entity projectParent_ 
              = Elrevia.Together.OpenAPI3.Model.Utils.ModelSearchHelper.FindParentByMetaclass(
                  subject_, 
                  "Project", true);
          if (projectParent_ != null) {
            XMIImportDialog importDialog_ = new XMIImportDialog(projectParent_);
            importDialog_.ShowDialog();
          }
        }
      }

      return applied;
    } // end apply

    /// <summary>
    /// Check to see that the XMI import feature is licensed.
    ///
    /// <para>@param objContext</para>
    ///
    /// <para>@return</para>
    /// <para>@roseuid 43004E5E03F9</para>
    /// </summary>
    public override Boolean CanApply(IActionContext objContext){
      Boolean result = false;
      // Same gate as export but on the import licence feature.
      if (InternalAPI.License.LicenseManagerAccess.LicenseManager.IsFeatureAllowed("license.import.xmi"))
        result = base.CanApply(objContext);
      
      return result;
    }
  } // end of XMIImportAction

} // end of namespace Elrevia.Together.XMIExchange.Actions
