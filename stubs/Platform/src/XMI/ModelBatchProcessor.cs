// Stands in for the platform's batch processor: an object whose execute runs as one model batch
// of the transaction helper (used by the XMI exchange, XMIExchange).
namespace Elrevia.Together.OpenAPI3.Model.Utils.Batch
{
	public partial interface ModelBatchProcessor
	{
		object execute(object[] parameters);
	}

	public partial class ModelTransactionHelper
	{
		public object ExecuteBatchProcess(ModelBatchProcessor processor, object[] arguments)
		{
			return ExecuteBatchProcess(new ModelBatch(processor.execute), arguments);
		}
	}
}
