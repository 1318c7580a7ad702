/*
 * Renders a case block as the word case, its expression, a colon, then the children's text, with
 * no braces around the body.
 */
using Elrevia.Together.OpenAPI3.SDA.Events;
using Elrevia.Together.Sdr.Gsc;

internal class CaseBlockTextGenerator: BlockTextGenerator
{
		SdaCaseBlock caseBlock;
		public CaseBlockTextGenerator(SdaCaseBlock ev):base( ev)
		{
			caseBlock = ev;
		}
		public override string getText(OperationBodyContext opBodyContext)
		{
		string processed = base.GetChildrenText( opBodyContext);

		return "case " + caseBlock.Expression + " : " + processed;
		}
}
