/*
 * Declares a callback that receives a button name and whether that button should be enabled.
 */
using System.Windows.Forms;
using Elrevia.SCI.Logging;
using Elrevia.Together.OpenAPI3.IDECore;
using Elrevia.Together.QAui;
using Elrevia.JSCI.LogWriter;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Resources;

namespace Elrevia.Together.QAui.AuditView
{
	public delegate void EnableButton (string name, bool enabled);
}
