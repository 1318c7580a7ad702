/*
 * Accepts a line segment whose length is at least the length given at construction and rejects
 * shorter ones; a null segment is accepted.
 */
using System;
using com.ms.vjsharp.lang;
namespace com.tormera.modules.impl.nlayout.graph.edge
{
	
	/**
	* LineSegmentLengthFilter
	*
	* <BR>Type: LineSegmentLengthFilter
	* <BR>Created: 2003-12-15 15:30:57
	* <BR>Modified: 2003-12-15 15:30:57
	* </BR></BR></BR></BR>
	*
	*  @version 1.0
	*/

    [com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/geometry/LineSegmentFilter;")]
	public class LineSegmentLengthFilter : com.tormera.modules.nlayout.geometry.LineSegmentFilter
	{
		/// <summary>
		/// Minimum length; a segment exactly this long passes.
		/// </summary>
		private int requiredLength;
		
		
		////////////////////////////////////////
		// CONSTRUCTORS
		////////////////////////////////////////
		public LineSegmentLengthFilter(int requiredLength)
		{
			this.requiredLength = requiredLength;
		}
		
		////////////////////////////////////////
		// FUNCTIONS
		////////////////////////////////////////
		
		public virtual bool checkCondition(com.tormera.modules.nlayout.geometry.LineSegment segment)
		{
			// Example: with requiredLength 5, a segment of length 4 is rejected, segments of
			// length 5 or 6 pass, and null passes.
			bool result;
			if (segment == null)
				result = true;
			else if (segment.getLength() < requiredLength)
				result = false;
			else
				result = true;
			return result;
		}

        [com.ms.vjsharp.cor.JavaFlags(4227076)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual System.Object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			System.Object generatedAux = base.MemberwiseClone();
			return generatedAux;
		}

        [com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
				// Uses the platform's default object text, not a description of the required
				// length.
				System.String result = ObjectImpl.jloToString(this);
				return result;
		}
	}
}
