/*
 * Abstract base for the signature commands. It keeps the link being edited and supplies undo
 * contexts for every diagram that references that link, so undoing the change restores each of
 * those diagrams. Subclasses provide Execute and Description.
 */
using Elrevia.Together.OpenAPI3.Commands;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.InternalAPI.Util;

namespace Elrevia.Together.DiagramInteraction.Signature
{
	abstract class BaseCommand : IUndoableCommand
	{
		/// <summary>
		/// The diagram link whose references define the undo scope. It is never used to perform the
		/// change itself.
		/// </summary>
		private Entity myLink;

		public BaseCommand(Entity link)
		{									
			this.myLink = link;
		}							

		#region ICommand Members

		public abstract void Execute();

		#endregion

		#region IElementDescription Members

		public abstract string Description
		{
			get;
		}

		#endregion

		#region IUndoableCommand Members

		/// <summary>
		/// Walks every reference whose origin is the link and adds an undo context for the
		/// reference collection holding it.
		/// </summary>
		public Elrevia.Together.OpenAPI3.Undo.IUndoContext[] GetUndoContexts()
		{
			Hashset resultSet = new Hashset();
            ReferenceEnumeration refs = ModelSearchHelper.GetReferencesByOrigin(myLink);
            while (refs.hasMoreElements()) {
                Reference usage = refs.next();
				resultSet.Add(Elrevia.Together.InternalAPI.Util.Undo.UndoContext.CreateContextForDiagram(usage.getReferenceCollection()));                
            }            
			// Passing the element type to ToArray makes the array castable to IUndoContext[].
			return (Elrevia.Together.OpenAPI3.Undo.IUndoContext[])(resultSet.ToArray(typeof(Elrevia.Together.OpenAPI3.Undo.IUndoContext)));            
		}

		#endregion


	}
}
