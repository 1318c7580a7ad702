/*
 * Creates sequence diagram events and objects and records each one in a shared model, so that a
 * model element can later be mapped back to its wrapper. Each event-creating method follows the
 * same order: cast the interface arguments to their implementation types, construct the wrapper
 * from them, then register the wrapper's element and the wrapper as a pair in the model. Initial
 * messages are also added to the model's list of initial messages, and the batch mode calls do
 * nothing.
 */
using Elrevia.SCI;
using Elrevia.Together.DiagramInteraction.SDA.Events;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.SDA;
using Elrevia.Together.OpenAPI3.SDA.Events;
using static Elrevia.Together.OpenAPI3.SCI.SciHelperAccess;

namespace Elrevia.Together.DiagramInteraction.SDA
{
	public class SdaFactoryImpl : Elrevia.Together.OpenAPI3.SDA.SdaFactory
	{
		/// <summary>
		/// Holds the model that keeps the element-to-wrapper pairs; every create method writes into
		/// it, so two factories built on one model share the same pairs.
		/// </summary>
		private SdaModelImpl sdaModel;
    	
		/// <summary>
		/// Expects an SdaModelImpl; any other model leaves the field null and every create method
		/// then fails.
		/// </summary>
		public SdaFactoryImpl(SdaModel sdaModel)
		{
			this.sdaModel = sdaModel as SdaModelImpl;
		}

		/// <summary>
		/// Each create method registers the new element with its event in the model so later
		/// lookups find the wrapper from the element.
		/// </summary>
		public SdaElseEvent createElseEvent(SdaConditionalBranching branchingEvent)
		{
			// Unlike createElse, the new else event is built from the conditional branching it
			// belongs to rather than from a predecessor event.
			SdaElseEventImpl elseBlock = new SdaElseEventImpl(branchingEvent as SdaConditionalBranchingImpl);
			sdaModel.addCorrespondingPair(elseBlock.CorrespondingElement, elseBlock);
			return elseBlock;
		}

		public SdaMessage createInitialMessage(SdaObject sourceObject, SdaObject destinationObject)
		{
			// The message is placed by its offset in the diagram's message chain, one past the
			// current count, and not by row in an activation. Arguments that are not SdaObjectImpl
			// become null, and the constructor then throws when it reads their element.
			SdaMessageImpl sdaMessage = new SdaMessageImpl(sourceObject as SdaObjectImpl, destinationObject as SdaObjectImpl);
			this.sdaModel.addCorrespondingPair(sdaMessage.CorrespondingElement, sdaMessage);
			// Initial messages are also tracked separately, as starting points of the diagram.
			this.sdaModel.addInitialMessage(sdaMessage);
			return sdaMessage;
		}

		public SdaDefaultBlock createDefault(SdaProcessingEvent predecessorEvent)
		{
			SdaDefaultBlockImpl defaultElement = new SdaDefaultBlockImpl(predecessorEvent as SdaProcessingEventImpl);
			sdaModel.addCorrespondingPair(defaultElement.CorrespondingElement, defaultElement);
			return defaultElement;
		}

		public SdaIteration createIteration(SdaProcessingEvent predecessorEvent, Elrevia.Together.OpenAPI3.SDA.Events.IterationType type)
		{
			SdaIterationImpl iteration = new SdaIterationImpl(predecessorEvent as SdaProcessingEventImpl, type);
			sdaModel.addCorrespondingPair(iteration.CorrespondingElement, iteration);
			return iteration;
		}

		public SdaCaseBlock createCaseBlock(SdaProcessingEvent predecessorEvent)
		{
			SdaCaseBlockImpl caseBlock = new SdaCaseBlockImpl(predecessorEvent as SdaProcessingEventImpl);
			sdaModel.addCorrespondingPair(caseBlock.CorrespondingElement, caseBlock);
			return caseBlock;
		}

		public SdaConditionalBranching createConditionalBranching(SdaProcessingEvent predecessorEvent)
		{
			SdaConditionalBranchingImpl condBranching = new SdaConditionalBranchingImpl(predecessorEvent as SdaProcessingEventImpl);
			sdaModel.addCorrespondingPair(condBranching.CorrespondingElement, condBranching);
			return condBranching;
		}

		public SdaElseEvent createElse(SdaProcessingEvent predecessorEvent)
		{
			SdaElseEventImpl elsedEvent = new SdaElseEventImpl(predecessorEvent as SdaProcessingEventImpl);
			sdaModel.addCorrespondingPair(elsedEvent.CorrespondingElement, elsedEvent);
			return elsedEvent;
		}

		public SdaObject createObject()
		{
			// Objects have no predecessor, so the new object is built from the diagram the model
			// corresponds to.
			SdaObjectImpl sdaObject = new SdaObjectImpl(sdaModel.CorrespondingDiagram);
			sdaModel.addCorrespondingPair(sdaObject.CorrespondingElement, sdaObject);
			return sdaObject;
		}

		public SdaCatchBlock createCatchBlock(SdaProcessingEvent predecessorEvent)
		{
			SdaCatchBlockImpl catchBlock = new SdaCatchBlockImpl(predecessorEvent as SdaProcessingEventImpl);
			sdaModel.addCorrespondingPair(catchBlock.CorrespondingElement, catchBlock);
			return catchBlock;
		}

		public SdaMessage createMessage(SdaProcessingEvent predecessorEvent, SdaObject destinationObject)
		{
			// The sender is the predecessor's receiver when the predecessor is a message, and
			// otherwise the predecessor's own object. The message goes one row below those already
			// in the source activation, for example row 3 after 2 messages. A predecessor that is
			// not an SdaProcessingEventImpl becomes null, and the constructor throws on it.
			SdaMessageImpl sdaMessage = new SdaMessageImpl(predecessorEvent as SdaProcessingEventImpl, destinationObject as SdaObjectImpl);
			sdaModel.addCorrespondingPair(sdaMessage.CorrespondingElement, sdaMessage);
			return sdaMessage;
		}

		public SdaTryBlock createTryBlock(SdaProcessingEvent predecessorEvent)
		{
			SdaTryBlockImpl tryBlock = new SdaTryBlockImpl(predecessorEvent as SdaProcessingEventImpl);
			sdaModel.addCorrespondingPair(tryBlock.CorrespondingElement, tryBlock);
			return tryBlock;
		}

		public SdaFinallyBlock createFinallyBlock(SdaProcessingEvent predecessorEvent)
		{
			SdaFinallyBlockImpl finallyBlock = new SdaFinallyBlockImpl(predecessorEvent as SdaProcessingEventImpl);
			sdaModel.addCorrespondingPair(finallyBlock.CorrespondingElement, finallyBlock);
			return finallyBlock;
		}

		public SdaSwitchBlock createSwitchBlock(SdaProcessingEvent predecessorEvent)
		{
			SdaSwitchBlockImpl switchBlock = new SdaSwitchBlockImpl(predecessorEvent as SdaProcessingEventImpl);
			sdaModel.addCorrespondingPair(switchBlock.CorrespondingElement, switchBlock);
			return switchBlock;
		}

		/// <summary>
		/// Batch mode has no effect here; creation always happens at once.
		/// </summary>
		public void endBatchMode()
		{
		}

		public void startBatchMode()
		{
		}
	}
}
