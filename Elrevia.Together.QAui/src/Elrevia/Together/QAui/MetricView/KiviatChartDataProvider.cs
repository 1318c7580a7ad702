/*
 * Data for a Kiviat chart of one subject: Count metrics, each with its own id, name, limits and
 * result.
 */
using System;

namespace Elrevia.Together.QAui.MetricView{
  internal interface KiviatChartDataProvider{
    String GetMetricID(int i);
    String GetMetricName(int i);
    int GetLowerLimit(int i);
    int GetUpperLimit(int i);
    int Count { get; }
    String Subject { get; }
    int GetResult(int i);
  }
}
