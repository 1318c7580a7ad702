/*
 * Abstract visitor with one method per processing-event kind: plain events, message calls,
 * conditional branches, loop and foreach iterations, and try, catch, finally, switch, case and
 * default blocks. Each method takes the event and an extra object argument and returns an object,
 * so each subclass decides what is passed down and returned.
 */
using Elrevia.Together.OpenAPI3.SDA;
using Elrevia.Together.Sdr.Gsc;

internal abstract class ProcessingEventVisitor
{
	abstract internal object visitProcessingEvent( ProcessingEvent processingEvent, object o);
	abstract internal object visitMessage( MessageCall message, object o);
	abstract internal object visitConditionalBranching( ConditionalBranch conditionalBranching, object o);
	abstract internal object visitIteration( LoopIteration iteration, object o);
	abstract internal object visitForeach( ForeachIteration iteration, object o);
	abstract internal object visitTryBlock( TryBlock tryBlock, object o);
	abstract internal object visitCatchBlock( CatchBlock catchBlock, object o);
	abstract internal object visitFinallyBlock( FinallyBlock finallyBlock, object o);
	abstract internal object visitSwitchBlock( SwitchBlock finallyBlock, object o);
	abstract internal object visitCaseBlock( CaseBlock finallyBlock, object o);
	abstract internal object visitDefault( DefaultBlock defaultBlock, object o);
}
