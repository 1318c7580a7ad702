/*
 * Wraps the children's text from GetChildrenText in try{ and }, adding no catch or finally text
 * itself.
 */
using Elrevia.Together.OpenAPI3.SDA.Events;
using Elrevia.Together.Sdr.Gsc;

internal class TryBlockTextGenerator: BlockTextGenerator
{
	public TryBlockTextGenerator(SdaTryBlock ev):base( ev)
		{
		}
	public override string getText(OperationBodyContext opBodyContext)
		{
		string processed = GetChildrenText( opBodyContext);

		return "try{" + processed + "}";
		}
}
