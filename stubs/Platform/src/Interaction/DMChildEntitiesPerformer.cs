// Stands in for the platform's design-model child listing performer: the children of an element as the model tree shows them.
namespace Elrevia.Together.ModelBasics.DesignPerformers
{
	public partial class DMChildEntitiesPerformer : Elrevia.Together.ModelPerformers.Children.ChildEntitiesPerformer
	{
	}
}
