/// <summary>
/// After a dependency link moves to other ends, its object takes the new class as it does on set participants.
/// </summary>
internal class DependencyLinkPostMovePerformer : PostSetParticipantsPerformer
{
}
