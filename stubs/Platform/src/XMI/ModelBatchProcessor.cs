// Stands in for the platform's batch processor interface: an object whose execute runs as one
// model batch of the transaction helper (used by the XMI exchange, 016).
namespace Elrevia.Together.OpenAPI3.Model.Utils.Batch
{
	public partial interface ModelBatchProcessor
	{
		object execute(object[] parameters);
	}
}
