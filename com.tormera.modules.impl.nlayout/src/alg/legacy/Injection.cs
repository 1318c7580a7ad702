/*
 * Holds the placement state that InjectionsSolver reads and writes for one injection: a pixel
 * offset, icon space per side, two sort keys, an allowed range, an optional attractor and a
 * preferred offset. A new one is unplaced and has an unbounded range.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	public class Injection
	{
		// position in pixels, -1 while not placed
		public int offset;
		// icons space
		public int leftIconSpace;
		public int rightIconSpace;
		public int bary1;
		public int bary2;
		// acceptable region
		public int minBound;
		public int maxBound;
		public bool attractorFlag;
		public int attractorOffset;
		public int bestOffset;
		[global::com.ms.vjsharp.cor.JavaFlags(4227076)]
		public virtual object MemberwiseClone()
		{
			global::com.ms.vjsharp.lang.ObjectImpl.clone(this);
			object @object = base.MemberwiseClone();
			return @object;
		}
		[global::com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override string ToString()
		{
			string @string = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			return @string;
		}

		public Injection()
		{
			offset = - 1;
			// -1 means no icon space on that side.
			leftIconSpace = - 1;
			rightIconSpace = - 1;
			bary1 = 0;
			bary2 = 0;
			minBound = int.MinValue;
			maxBound = int.MaxValue;
			attractorFlag = false;
			bestOffset = - 1;
		}
	}
}
