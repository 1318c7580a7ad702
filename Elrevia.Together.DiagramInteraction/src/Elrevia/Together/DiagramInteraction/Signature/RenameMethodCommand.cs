/*
 * Undoable command that renames an existing operation to match a signature through
 * SignatureProcessor.RenameMethod. The resulting operation can be read back after execution.
 */
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramInteraction.Signature
{
	class RenameMethodCommand : BaseCommand
	{
		private Entity myOldMethod;
		private Entity myMethod;
		private string mySignature;

		private string myDescription;

        public RenameMethodCommand(string signature, Entity oldMethod, Entity link)
          : base(link)
        {
            this.mySignature = signature;
            this.myOldMethod = oldMethod;

            // The description is fetched once, when the command is built.
            myDescription = ResourcesAccess.ResManager.CallerResourceProvider().GetString("Command.RenameMethod.Text");
        }

		#region IUndoableCommand Members
		public override string Description
		{
			get
			{
				return myDescription;
			}
		}
		#endregion

		#region ICommand Members
		public override void Execute()
		{
			// With no helper for the operation's language, the old operation comes back unchanged.
			myMethod = SignatureProcessor.Instance.RenameMethod(myOldMethod, this.mySignature);
		}
		#endregion

		/// <summary>
		/// Null until Execute has run.
		/// </summary>
		public Entity GetRenamedMethod()
		{
			return myMethod;
		}
	}
}
