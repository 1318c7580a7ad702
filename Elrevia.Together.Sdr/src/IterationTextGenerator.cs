/*
 * Renders a loop block, choosing the form from the event type. For, while and foreach put the
 * expression in parentheses before the braced children's text. Do-while puts the braced children
 * first and the expression in a trailing while(...);.
 */
using Elrevia.Together.OpenAPI3.SDA.Events;
using Elrevia.Together.OpenAPI3.SDA;
using Elrevia.Together.Sdr.Gsc;

internal class IterationTextGenerator: BlockTextGenerator
{
	public IterationTextGenerator(SdaIteration ev):base( ev)
		{
		}
	public override string getText(OperationBodyContext opBodyContext)
		{
		string processed = GetChildrenText( opBodyContext);

		string loopText = null;
		SdaIteration sdaEvt = (SdaIteration)getSdaProcessingEvent();
		string parameter = sdaEvt.Expression;
		// Only null is replaced by undefined; an empty expression is kept, giving for example
		// for(){...}.
		if( parameter == null)
		{
			parameter = "undefined";
		}

		switch( ((SdaProcessingEvent) sdaEvt).Type)
		{
			case SdaEventType.FOR:
			{
				loopText = "for(" + parameter + "){" +
							processed + "}";
				break;
			}
			case SdaEventType.WHILE:
			{
				loopText = "while(" + parameter + "){" +
							processed + "}";
				break;
			}
			case SdaEventType.DO_WHILE:
			{
				loopText = "do{" + processed + "}while(" +
							parameter + ");";
				break;
			}
			case SdaEventType.FOREACH:
			{
				loopText = "foreach(" + parameter + "){" +
							processed + "}";

				break;
			}
		} // switch loop type
		// An event type other than the four loop kinds leaves loopText null, and null is returned.
		return loopText;
		}
}
