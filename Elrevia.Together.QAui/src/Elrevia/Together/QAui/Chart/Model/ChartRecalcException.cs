/*
 * Exception thrown when the chart view cannot be recomputed without fonts.
 */
namespace Elrevia.Together.QAui.Chart.Model
{
	
	internal class ChartRecalcException:System.Exception
	{
		internal ChartRecalcException(string message):base(message)
		{
		}
	}
}
