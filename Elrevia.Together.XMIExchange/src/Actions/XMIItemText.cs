/*
 * Holds the resource keys that the action provider passes to ResProvider.GetString to get the
 * export and import menu texts.
 */
using System;
using System.Windows.Forms;

namespace Elrevia.Together.XMIExchange.Actions {
  public class XMIItemText {
    public XMIItemText(){}
    public const System.String EXPORT_PROJECT_TO_XMI = "xmi_menu_text_export_project_to_xmi";
    public const System.String IMPORT_PROJECT_FROM_XMI = "xmi_menu_text_import_project_from_xmi";
  } // end of XMIItemText

} // end of namespace Elrevia.Together.XMIExchange.Actions
