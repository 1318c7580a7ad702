namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	/// <summary>
	/// Creates a message inside a conditional block: the block sends it and holds it, as an
	/// activation does.
	/// </summary>
	public class StatementCreateMessagePerformer : ActivationCreateMessagePerformer
	{
	}
}
