/*
 * Immutable holder for one measured item: its short label, full name, value and lower and upper
 * limits, all set once in the constructor. Limits are kept exactly as given; ChartSeries clamps
 * negative ones to zero when they are read.
 */
namespace Elrevia.Together.QAui.Chart.Model
{
	
	internal class Dot
	{
		private string myLabel;
		private string myFullName;
		private double myUp;
		private double myLow;
		private double myValue;
		
		internal Dot(string label, string fullName, double val, double low, double up)
		{
			myLabel = label;
			myValue = val;
			myLow = low;
			myUp = up;
			myFullName = fullName;
		}
		
		public string Label
		{
			get
			{
				return myLabel;
			}
			
		}
		public string FullName
		{
			get
			{
				return myFullName;
			}
			
		}
		
		public double Value
		{
			get
			{
				return myValue;
			}
			
		}
		
		public double Low
		{
			get
			{
				return myLow;
			}
			
		}
		
		public double Up
		{
			get
			{
				return myUp;
			}
			
		}

		public string toString()
		{
			return Label + " " + Value;
		}
	}
}
