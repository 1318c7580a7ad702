/*
 * Makes a note link belong to its note end. When the source, or failing that the destination, has
 * metaclass "Note", that end's entity becomes the parent and its reference becomes the parent
 * reference.
 */
using System;


using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramBasics.Actions
{
	/// <summary>
	/// Creates a link from or to a note.
	/// </summary>
	public class CreateNoteLinkAction:BaseCreateLinkAction
	{
		public CreateNoteLinkAction(ActionInitializer objInitializer):
			base(objInitializer, "Note Link")
		{
		}
	    
        protected override void ResolveLinkParticipants(IActionContext context, out Entity parent, out Reference parentRef, out Reference source, out Reference destination)
        {
            base.ResolveLinkParticipants(context, out parent, out parentRef, out source, out destination);
            // Cleared so that when neither end is a note, the base CreateLink adds no reference,
            // while the parent stays the subject's entity.
            parentRef = null;
            if (null!=source && "Note".Equals(source.getUniqueName().getMetaclass()))
            {
                parent = source.getEntity();
                parentRef = source;
            }
            else if (null!=destination && "Note".Equals(destination.getUniqueName().getMetaclass()))
            {
                parent = destination.getEntity();
                parentRef = destination;
            }
        }
	}
}
