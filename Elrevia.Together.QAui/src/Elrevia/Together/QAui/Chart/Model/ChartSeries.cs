/*
 * Wraps a Series under a title and gives the chart index-based access to its points. Every getter
 * returns 0 or an empty string for an index at or past the point count. Limits below zero are
 * clamped to 0. A point's axis position is its own index, so n points sit at 0 through n-1.
 */
namespace Elrevia.Together.QAui.Chart.Model
{
	
	internal class ChartSeries
	{
		private string myTitle;
		private Series mySeries;
		
		internal ChartSeries(string title, Series series)
		{
			myTitle = title;
			mySeries = series;
		}
		
		public Series Series
		{
			get
			{
				return mySeries;
			}
			
		}
		public double getLowerLimit(int point)
		{
			if (point >= NumPoints)
			{
				return 0d;
			}
			double val = Series[point].Low;
			if (val < 0d)
			{
				return 0d;
			}
			return val;
		}
		public double getUpperLimit(int point)
		{
			if (point >= NumPoints)
			{
				return 0d;
			}
			double val = Series[point].Up;
			if (val < 0d)
			{
				return 0d;
			}
			return val;
		}
		public int NumPoints
		{
			get
			{
				return Series.Count;
			}
			
		}
		public double getValue(int point)
		{
			if (point >= NumPoints)
			{
				return 0d;
			}
			return Series[point].Value;
		}
		public double getAxisPoint(int point)
		{
			if (point >= NumPoints)
			{
				return 0d;
			}
			return point;
		}
		public string getSeriesLabel()
		{
			return this.Series.Label;
		}
		public string getPointLabel(int point)
		{
			if (point >= NumPoints)
			{
				return "";
			}
			return Series[point].Label;
		}
		public string getPointFullName(int point)
		{
			if (point >= NumPoints)
			{
				return "";
			}
			return Series[point].FullName;
		}
	}
}
