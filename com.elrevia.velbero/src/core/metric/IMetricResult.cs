/*
 * One metric value, set as an int, as a numerator over a denominator, or as void, and read back
 * with its limits.
 */
namespace com.elrevia.velbero.core.metric
{
	[com.ms.vjsharp.cor.JavaInterface]
	public interface IMetricResult
	{
		IMetric getMetric();
		IMetricSurvey getSurvey();
		void setVoid();
		void setValue(int value);
		void setValue(int numerator, int denominator);
		int getValue();
		int getUpperLimit();
		int getLowerLimit();
		void setNotAggregate();
	}
}
