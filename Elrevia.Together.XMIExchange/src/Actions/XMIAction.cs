using System;
using System.Windows.Forms;

namespace Elrevia.Together.XMIExchange.Actions {
  public class XMIAction {
    public XMIAction(){}
    /// <summary>
    /// Action ids; the export id is passed to the export action's initializer.
    /// </summary>
    public const System.String XMI_EXPORT = "$xmi_export_to_xmi";
    public const System.String XMI_IMPORT = "$xmi_import_from_xmi";
  } // end of XMIAction

} // end of namespace Elrevia.Together.XMIExchange.Actions
