using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.IDECore.MessagePane;
using Elrevia.Together.InternalAPI.ModuleManager.Application;
using Elrevia.Together.InternalAPI.ModuleManager.Platform;


namespace Elrevia.Together.QAui.Actions 
{
	/// <summary>
	/// Registers the QA audit action group and its actions
	/// </summary>
	public class QaActionExtensionProvider : ActionExtensionProvider
	{
		public QaActionExtensionProvider() : base()
		{
			//--- Create the action groups
			base.AddActionGroup( new ActionGroup( QA_GROUP, 47 ) );
			base.AddAction( new QaAuditAction() );
			base.AddAction( new ShowAuditViewAction() );
		}

		/// <summary>
		/// Our logical group name
		/// </summary>
		public const string QA_GROUP = "$qa_dialog";
	}
}
