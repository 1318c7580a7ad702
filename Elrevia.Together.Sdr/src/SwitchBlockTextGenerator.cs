/*
 * Renders a switch block as switch (expression){children}, taking the expression straight from the
 * event; a null expression is not replaced and renders as switch (){...}.
 */
using Elrevia.Together.OpenAPI3.SDA.Events;
using Elrevia.Together.Sdr.Gsc;

internal class SwitchBlockTextGenerator: BlockTextGenerator
{
	SdaSwitchBlock switchBlock;
	public SwitchBlockTextGenerator(SdaSwitchBlock ev):base( ev)
	{
		switchBlock = ev;
	}
	public override string getText(OperationBodyContext opBodyContext)
	{
	string processed = base.GetChildrenText( opBodyContext);

	return "switch (" + switchBlock.Expression + "){" +
		processed + "}";
	}
}
