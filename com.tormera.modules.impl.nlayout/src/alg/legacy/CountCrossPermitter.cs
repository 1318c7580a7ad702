using System;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;
#pragma warning disable 626
namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	/// <summary>
	///  Class CountCrossPermitter
	///
	///  A CrossPermitter implementation that permits crossings at most some number.
	/// </summary>
	public sealed class CountCrossPermitter : com.tormera.modules.impl.nlayout.alg.legacy.geometry.CrossPermitter
	{
		public int maxCrossings;
		public int crossCounter;
		
		/// <summary>
		///  Controls the merits of crossing two lines.
		///
		///  @param	l1 The first line.
		///  @param	l2 The second line.
		///
		///  @return	<code>true</code> if crossing is allowed, <code>false</code>
		///			otherwise.
		/// </summary>
		public bool permitCrossing(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line l1, com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line l2)
		{
			// The counter is never reset here and rises on every call, including refused ones;
			// with maxCrossings 2 the first two calls pass and the third and later fail.
			if (++crossCounter > maxCrossings)
				return false;
			else
				return true;
		}
		
		/// <summary>
		///  Constructs an instance of this class.
		/// </summary>
		public CountCrossPermitter()
		{
			// With both at zero, the very first crossing is already refused until maxCrossings is
			// raised.
			maxCrossings = 0;
			crossCounter = 0;
		}
		[com.ms.vjsharp.cor.JavaFlags(4227076)]
		public new System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			{
				System.Object tempCloneVariable14 = base.MemberwiseClone();
				return tempCloneVariable14;
			}
		}
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
			System.String tempVar15 = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			return tempVar15;
		}
	}
}
