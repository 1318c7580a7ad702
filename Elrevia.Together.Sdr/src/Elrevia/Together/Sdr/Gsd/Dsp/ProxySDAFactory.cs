/*
 * Wraps another SdaFactory so that every element the diagram builder creates is passed through
 * and, when it is created, reported to a progress counter. Each create method forwards its
 * arguments unchanged to the wrapped factory. It then hands the result to one shared helper, with
 * flags saying whether it is an object, a message or a block. Batch mode calls go straight through
 * without counting.
 */
using Elrevia.Together.OpenAPI3.SDA;
using Elrevia.Together.OpenAPI3.SDA.Events;
using Elrevia.Together.Sdr.Utils;

namespace Elrevia.Together.Sdr.Gsd.Dsp
{
	/// <summary>
	/// Passes every creation on to the model's factory and counts it on the progress
	/// (objects, messages, statement blocks); the progress may be null.
	/// </summary>
	internal class ProxySDAFactory : SdaFactory
	{
		/// <summary>
		/// The factory that does the actual creating; this class adds no elements of its own.
		/// </summary>
		private SdaFactory factory;
		private SdrProgress progress;

		internal ProxySDAFactory(SdaFactory factory, SdrProgress progress)
		{
			this.factory = factory;
			this.progress = progress;
		}

		/// <summary>
		/// Returns the created element unchanged, so every create method can be a one-line
		/// pass-through; a null result means the wrapped factory created nothing and is not
		/// counted.
		/// </summary>
		private T Count<T>(T created, bool isObject, bool isMessage, bool isBlock)
		{
			if (progress != null && created != null)
				progress.advance(isObject, isMessage, isBlock);
			return created;
		}

		/// <summary>
		/// Else events count as blocks, as do try, catch, finally, switch, case and default blocks,
		/// iterations and conditional branchings.
		/// </summary>
		public SdaElseEvent createElseEvent(SdaConditionalBranching branchingEvent) { return Count(factory.createElseEvent(branchingEvent), false, false, true); }
		public SdaMessage createInitialMessage(SdaObject sourceObject, SdaObject destinationObject) { return Count(factory.createInitialMessage(sourceObject, destinationObject), false, true, false); }
		public SdaDefaultBlock createDefault(SdaProcessingEvent predecessorEvent) { return Count(factory.createDefault(predecessorEvent), false, false, true); }
		public SdaIteration createIteration(SdaProcessingEvent predecessorEvent, IterationType type) { return Count(factory.createIteration(predecessorEvent, type), false, false, true); }
		public SdaCaseBlock createCaseBlock(SdaProcessingEvent predecessorEvent) { return Count(factory.createCaseBlock(predecessorEvent), false, false, true); }
		public SdaConditionalBranching createConditionalBranching(SdaProcessingEvent predecessorEvent) { return Count(factory.createConditionalBranching(predecessorEvent), false, false, true); }
		public SdaElseEvent createElse(SdaProcessingEvent predecessorEvent) { return Count(factory.createElse(predecessorEvent), false, false, true); }
		/// <summary>
		/// Objects are the only creations counted with the object flag.
		/// </summary>
		public SdaObject createObject() { return Count(factory.createObject(), true, false, false); }
		public SdaCatchBlock createCatchBlock(SdaProcessingEvent predecessorEvent) { return Count(factory.createCatchBlock(predecessorEvent), false, false, true); }
		public SdaMessage createMessage(SdaProcessingEvent predecessorEvent, SdaObject destinationObject) { return Count(factory.createMessage(predecessorEvent, destinationObject), false, true, false); }
		public SdaTryBlock createTryBlock(SdaProcessingEvent predecessorEvent) { return Count(factory.createTryBlock(predecessorEvent), false, false, true); }
		public SdaFinallyBlock createFinallyBlock(SdaProcessingEvent predecessorEvent) { return Count(factory.createFinallyBlock(predecessorEvent), false, false, true); }
		public SdaSwitchBlock createSwitchBlock(SdaProcessingEvent predecessorEvent) { return Count(factory.createSwitchBlock(predecessorEvent), false, false, true); }
		public void endBatchMode() { factory.endBatchMode(); }
		public void startBatchMode() { factory.startBatchMode(); }
	}
}
