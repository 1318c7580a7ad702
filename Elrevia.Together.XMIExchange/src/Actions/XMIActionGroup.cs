using System;
using System.Windows.Forms;

namespace Elrevia.Together.XMIExchange.Actions {
  public class XMIActionGroup {
    public XMIActionGroup(){}
    /// <summary>
    /// Id of the group that holds both commands; each action descriptor names it.
    /// </summary>
    public const System.String XMI_GROUP = "$group_for_xmi_operations";
  } // end of XMIActionGroup

} // end of namespace Elrevia.Together.XMIExchange.Actions
