/*
 * Wraps the children's text, as returned by GetChildrenText, in finally{ and }, adding no spaces
 * or newlines.
 */
using Elrevia.Together.OpenAPI3.SDA.Events;
using Elrevia.Together.Sdr.Gsc;

internal class FinallyBlockTextGenerator: BlockTextGenerator
{
	public FinallyBlockTextGenerator(SdaFinallyBlock ev):base( ev)
		{
		}
	public override string getText(OperationBodyContext opBodyContext)
		{
		string processed = GetChildrenText( opBodyContext);

		return "finally{" + processed + "}";
		}
}
