/*
 * Renders a catch block as catch(parameter){children}. A null or empty parameter is replaced by
 * the word undefined, so the parentheses are never empty.
 */
using Elrevia.Together.OpenAPI3.SDA.Events;
using Elrevia.Together.Sdr.Gsc;

internal class CatchBlockTextGenerator: BlockTextGenerator
{
	public CatchBlockTextGenerator(SdaCatchBlock ev):base( ev)
		{
		}
	public override string getText(OperationBodyContext opBodyContext)
		{
		string processed = GetChildrenText( opBodyContext);

		SdaCatchBlock sdaEvent = (SdaCatchBlock)getSdaProcessingEvent();
		string parameter = sdaEvent.Parameter;
		if( parameter == null || parameter.Length== 0)
		{
			parameter = "undefined";
		}

		return "catch(" + parameter + "){" +
			processed + "}";
		}
}
