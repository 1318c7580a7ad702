using System;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;
#pragma warning disable 626
namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	/// <summary>
	///  Class HashSetIgnorer
	///
	///  A ConflictIgnorer implementation. It uses a java.util.HashSet to ignore the
	///  conflicts.
	///
	/// 	@see	ConflictIgnorer
	/// 	@see	java.util.HashSet
	/// </summary>
	public sealed class HashSetIgnorer : com.tormera.modules.impl.nlayout.alg.legacy.geometry.ConflictIgnorer
	{
		/// <summary>
		///  Table for storing conflicts, see java.util.HashSet.
		/// </summary>
		private java.util.HashSet table;
		
		private Conflict tempConflict;
		
		/// <summary>
		///  Controls the merits of ignoring a conflict.
		///
		///  @param	e1 The first geometry element of a pair.
		///  @param	e2 The second geometry element of a pair.
		///
		///  @return	<code>true</code> if conflict ignored, <code>false</code>
		///			otherwise.
		/// </summary>
		public bool ignoreConflict(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element e1, com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element e2)
		{
			// One scratch conflict is reused for every lookup to avoid allocation, so concurrent
			// calls on the same ignorer would overwrite each other's pair.
			tempConflict.set(e1, e2);
			bool retValue = table.contains(tempConflict);
			return retValue;
		}
		
		/// <summary>
		///  Clears the table.
		/// </summary>
		public void  clear()
		{
			table.clear();
		}
		
		/// <summary>
		///  Adds a conflict to the table.
		///
		///  @param	conflict A conflict to be ignored.
		/// </summary>
		public void  addConflict(Conflict conflict)
		{
			// The conflict is held by reference; calling set on it after adding would break
			// lookups in the table.
			table.add(conflict);
		}
		
		/// <summary>
		///  Constructs an empty HashSetIgnorer.
		/// </summary>
		public HashSetIgnorer()
		{
			table = new java.util.HashSet();
			tempConflict = new Conflict();
		}
		[com.ms.vjsharp.cor.JavaFlags(4227076)]
		public new System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			{
				System.Object tempCloneVariable59 = base.MemberwiseClone();
				return tempCloneVariable59;
			}
		}
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
			System.String tempVar60 = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			return tempVar60;
		}
	}
}
