/*
 * Data for a bar chart of one metric: its id, name and limits, plus Count subjects, each with an
 * integer result.
 */
using System;

namespace Elrevia.Together.QAui.MetricView{
  internal interface BarChartDataProvider{
    String MetricID { get; }
    String MetricName { get; }
    int LowerLimit { get; }
    int UpperLimit { get; }

    /** No of units */
    int Count { get; }

    String GetSubject(int i);
    int GetResult(int i);
  }
}
