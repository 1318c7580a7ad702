/*
 * Gives chart documents a parameterless Close that calls Close(false).
 */
namespace Elrevia.Together.QAui.MetricView
{
	internal abstract partial class ChartDocument
	{
		public void Close()
		{
			Close(false);
		}
	}
}
