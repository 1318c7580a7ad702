/*
 * Renders a default label as the fixed text "default : "; the block's children are not rendered
 * here.
 */
using Elrevia.Together.OpenAPI3.SDA.Events;
using Elrevia.Together.Sdr.Gsc;

internal class DefaultBlockTextGenerator: BlockTextGenerator
{
	public DefaultBlockTextGenerator(SdaDefaultBlock ev):base( ev)
		{
		}
	public override string getText(OperationBodyContext opBodyContext)
		{
		return "default : ";
		}
}
