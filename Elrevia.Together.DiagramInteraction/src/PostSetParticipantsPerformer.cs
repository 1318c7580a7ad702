/*
 * After a link's participants change, refreshes messages for the object that owns the link.
 */
using Elrevia.Together.ModelBasics.BasicPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;

internal class PostSetParticipantsPerformer : BasicPostSetParticipantsPerformer
{
	protected override void PostSetParticipants(Entity link, Entity source, Entity destination)
	{
		MethodSignatureRegex.UpdateMessagesForObject(link.getParent());
	}
}
