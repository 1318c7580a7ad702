/*
 * Undoable command that adds an operation built from a signature to a class, delegating to
 * SignatureProcessor.CreateMethodBySignature. The caller reads the new operation with
 * GetCreatedMethod after the command processor has executed it.
 */
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Commands;

namespace Elrevia.Together.DiagramInteraction.Signature
{	
	class CreateMethodCommand : BaseCommand
	{
		private Entity myClazz;
		private Entity myMethod;
		private string mySignature;

		private string myDescription;

        public CreateMethodCommand(string signature, Entity clazz, Entity link)
            : base(link)
		{
			this.mySignature = signature;
			this.myClazz = clazz;

			// The description is looked up once, at construction, from the resources.
			myDescription = ResourcesAccess.ResManager.CallerResourceProvider().GetString("Command.CreateMethod.Text");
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
			// Stays null when the class's language has no registered helper.
			myMethod = SignatureProcessor.Instance.CreateMethodBySignature(this.mySignature, myClazz);
		}
		#endregion

		/// <summary>
		/// Null before Execute has run, or when creation produced nothing.
		/// </summary>
		public Entity GetCreatedMethod()
		{
			return myMethod;
		}
	}
}
