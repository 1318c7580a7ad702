/*
 * Builds the SDA model for a diagram inside one batch process. The constructor wraps
 * batchPerformer in a ModelBatch and passes the diagram as the only argument. batchPerformer takes
 * that argument back out of objects[0] and hands it to SdaModelAccess.Instance.setupModel.
 */
using Elrevia.Together.OpenAPI3.Model.Utils.Batch;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.SDA;

namespace Elrevia.Together.DiagramInteraction.SDA
{
	/// <summary>
	/// General SDA model setup staff.
	/// </summary>
    public class SDATest
    {
        public SDATest(ReferenceCollection diagram)
        {
            ModelTransactionHelper transactionHelper=ModelAccess.getInstance().getTransactionHelper();
            ModelBatch performer = new ModelBatch(batchPerformer);
            
	        transactionHelper.ExecuteBatchProcess(performer, new object[] {diagram});
        }
        
        private object batchPerformer(params object[] objects)
        {
            // The argument array is built by the constructor with the diagram as its only entry;
            // `as` gives null if that entry is not a ReferenceCollection.
            ReferenceCollection diagram=objects[0] as ReferenceCollection;
            performInBatch(diagram);
            return null;
        }
   
        private void performInBatch(ReferenceCollection diagram)
        {
            SdaModelAccess.Instance.setupModel(diagram);
        }         
    }
}
