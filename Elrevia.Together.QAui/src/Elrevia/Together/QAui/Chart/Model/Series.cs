/*
 * Holds one labelled series as an ordered list of Dot entries, which addDot appends and the
 * indexer reads back in insertion order. The indexer casts each stored item to Dot. toString
 * builds a debug line from the type name, the hash code, the label and every dot.
 */
namespace Elrevia.Together.QAui.Chart.Model
{
	using System.Collections;
	
	internal class Series
	{
		private string myLabel;
		private string myFullName;
		private System.Collections.ArrayList myDots = new System.Collections.ArrayList();
		
		internal Series(string label, string fullName)
		{
			myLabel = label;
			myFullName = fullName;
		}
		
		public void  addDot(string label, string fullName, double val, double low, double up)
		{
			myDots.Add(new Dot(label, fullName, val, low, up));
		}
		
		public string FullName
		{
			get
			{
				return myFullName;
			}
			
		}
		
		public string Label
		{
			get
			{
				return myLabel;
			}
			
		}
		
		public int Count
		{
			get
			{
				return myDots.Count;
			}
			
		}
		
		public Dot this[int i]
		{
			get
			{
				return myDots[i] as Dot;
			}
			
		}
		public string toString()
		{
			System.Text.StringBuilder buff = new System.Text.StringBuilder(GetType().Name + "@" + GetHashCode() + " " + myLabel + " ");
			for (int i = 0; i < Count; i++)
			{
				buff.Append(" " + this[i]);
			}
			return buff.ToString();
		}
	}
}
