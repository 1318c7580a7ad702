using System;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;
#pragma warning disable 626
namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	/// <summary>
	///  Class Conflict
	///
	///  A conflict is a pair of geometry elements (see Element) which are neither
	///  connected nor conflict ignored (see HashSetIgnorer). A conflict table
	///  stores all the conflicts of a layout process.
	/// </summary>
	public sealed class Conflict
	{
		private System.Object obj1;
		private System.Object obj2;
		private int type1;
		private int type2;
		private int hashCode;
		
		/// <summary>
		///  Constructs an empty conflict.
		/// </summary>
		public Conflict()
		{
			obj1 = null;
			obj2 = null;
			type1 = 0;
			type2 = 0;
			hashCode = 0;
		}
		
		/// <summary>
		///  Constructs a conflict by two intersected geometry items.
		/// </summary>
		public Conflict(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element e1, com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element e2)
		{
			obj1 = null;
			obj2 = null;
			type1 = 0;
			type2 = 0;
			hashCode = 0;
			obj1 = e1.getObject();
			obj2 = e2.getObject();
			type1 = getGeometryType(e1);
			type2 = getGeometryType(e2);
			{
				object tempVar6 = obj1;
				// The hash adds both object hashes and both type codes, so it is the same
				// whichever element comes first; Equals relies on this to match reversed pairs.
				// Strings are hashed through the J# string hash so they agree with Java string
				// hashing.
				int tempVar7 = (!(tempVar6 is System.String))?tempVar6.GetHashCode():com.ms.vjsharp.lang.StringImpl.hashCode((System.String) tempVar6);
				object tempVar8 = obj2;
				hashCode = tempVar7 + ((!(tempVar8 is System.String))?tempVar8.GetHashCode():com.ms.vjsharp.lang.StringImpl.hashCode((System.String) tempVar8)) + type1 + type2;
			}
		}
		
		/// <summary>
		///  Specifies the geometry elements of a conflict.
		/// </summary>
		public void  set(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element e1, com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element e2)
		{
			// Reuses this instance in place, so a conflict that is already stored in a hash set
			// must not be set again, or its cached hash would no longer match its bucket.
			obj1 = e1.getObject();
			obj2 = e2.getObject();
			type1 = getGeometryType(e1);
			type2 = getGeometryType(e2);
			{
				object tempVar9 = obj1;
				int tempVar10 = (!(tempVar9 is System.String))?tempVar9.GetHashCode():com.ms.vjsharp.lang.StringImpl.hashCode((System.String) tempVar9);
				object tempVar11 = obj2;
				hashCode = tempVar10 + ((!(tempVar11 is System.String))?tempVar11.GetHashCode():com.ms.vjsharp.lang.StringImpl.hashCode((System.String) tempVar11)) + type1 + type2;
			}
		}
		
		/// <summary>
		///  Compares two conflicts.
		///
		///  @param	obj A conflict to compare with this conflict.
		///
		///  @return	<code>true</code> if contents of two conflicts are same,
		///			<code>false</code> otherwise.
		///
		///  @see java.util.HashSet
		///  @see	java.lang.Object#equals(java.lang.Object)
		/// </summary>
		public  override bool Equals(System.Object obj)
		{
			// Equal conflicts always have equal hash codes, so comparing the cached hash first
			// rejects most mismatches cheaply before the full field test.
			if (obj is Conflict)
			{
				Conflict conflict = (Conflict) obj;
				if (hashCode == conflict.hashCode)
				{
					// The pair is unordered: (A,B) equals (B,A) when each object keeps its own
					// type code. Objects are compared by reference, not by Equals.
					if ((obj1 == conflict.obj1) && (obj2 == conflict.obj2) && (type1 == conflict.type1) && (type2 == conflict.type2) || (obj2 == conflict.obj1) && (obj1 == conflict.obj2) && (type2 == conflict.type1) && (type1 == conflict.type2))
						return true;
				}
			}
			return false;
		}
		
		/// <summary>
		///  Returns the hashcode value of this conflict.
		///
		///  @return	Hashcode value of this conflict.
		///
		///  @see java.util.HashSet
		///  @see	java.lang.Object#hashCode()
		/// </summary>
		public  override int GetHashCode()
		{
			return hashCode;
		}
		
		/// <summary>
		///  Returns a type code of a geometry element.
		///
		///  @return	Type code of the geometry element: 1 for a point, 2 for a
		///			vertical line, 3 for a horizontal line, 4 for any other line,
		///			5 for a rectangle and 6 for a GRectangle.
		/// </summary>
		private static int getGeometryType(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element elem)
		{
			// A line whose two ends coincide has equal X values and so counts as vertical (2), not
			// horizontal (3).
			if (elem is Point)
				return 1;
			else if (elem is Line)
			{
				Line line = (Line) elem;
				if (line.getX1() == line.getX2())
					return 2;
				else if (line.getY1() == line.getY2())
					return 3;
				else
					return 4;
			}
			else if (elem is Rectangle)
				return 5;
			else if (elem is GRectangle)
				return 6;
			else
				throw new java.lang.RuntimeException("CFLT001");
		}
		[com.ms.vjsharp.cor.JavaFlags(4227076)]
		public new System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			{
				System.Object tempCloneVariable12 = base.MemberwiseClone();
				return tempCloneVariable12;
			}
		}
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
			System.String tempVar13 = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			return tempVar13;
		}
	}
}
