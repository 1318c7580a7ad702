/*
 * Runs a smoke test inside one model transaction. It sets up a model for the diagram and creates
 * two named objects, the second stereotyped as an actor. It then adds an initial message between
 * them, a switch block under that message and one case block inside the switch.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils.Batch;
using Elrevia.Together.OpenAPI3.SDA;
using Elrevia.Together.OpenAPI3.SDA.Events;

namespace Elrevia.Together.DiagramInteraction.SDA
{
    public class SDATest
    {
        public SDATest(ReferenceCollection diagram)
        {
            ModelTransactionHelper auxHelper = ModelAccess.getInstance().getTransactionHelper();
            // The diagram goes in as the single batch argument, and DoTest unpacks it from
            // data[0].
            auxHelper.ExecuteBatchProcess( new ModelBatch( this.DoTest ), new Object[] { diagram } );
        }

        private Object DoTest( params Object[] data )
        {
            // An argument that is not a ReferenceCollection becomes null through the as cast.
            doTest( data[0] as ReferenceCollection );
            return null;
        }

        private void doTest(ReferenceCollection diagram)
        {
            SdaModel model = SdaModelAccess.Instance.setupModel(diagram);
            SdaObject object1 = model.Factory.createObject();
            object1.Name="SDATestObject1";
            SdaObject object2 = model.Factory.createObject();
            object2.Name="SDATestObject2";
            object2.setProperty(SdaProperties.STEREOTYPE,StereotypeValues.ACTOR);
            SdaMessage message = model.Factory.createInitialMessage(object1,object2);
            SdaSwitchBlock switchBlock = model.Factory.createSwitchBlock(message);
            model.Factory.createCaseBlock(switchBlock);
        }
    }
}
