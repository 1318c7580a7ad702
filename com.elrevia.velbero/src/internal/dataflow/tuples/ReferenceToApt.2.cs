/*
 * Holds a replaceable reference to an AptObject and orders it by that object's position.
 */
#pragma warning disable 1591 

using System;

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	using com.elrevia.velbero.dataflow.values;
	using com.elrevia.velbero.@internal.dataflow.flowgraph;
	using com.elrevia.velbero.apt;
	using com.elrevia.velbero.dataflow.flowgraph;
	
	public class ReferenceToApt
	{
		private AptObject aptObject;
		
		public AptObject getAptObject()
		{
			return aptObject;
		}
		
		public void setAptObject(AptObject ast)
		{
			aptObject = ast;
		}
		
		public ReferenceToApt(AptObject astObjectValue)
		{
			aptObject = astObjectValue;
		}

		/// <summary>
		/// Returns 0 when there is no object or no position. Otherwise the position must implement
		/// IComparable, or the cast throws, and the position is compared directly with o.
		/// </summary>
		public virtual int compareTo(Object o)
		{
			if (aptObject == null || aptObject.getPosition() == null)
				return 0;
			else
				return ((System.IComparable) aptObject.getPosition()).CompareTo(o);
		}
	}
}
#pragma warning restore 1591 
