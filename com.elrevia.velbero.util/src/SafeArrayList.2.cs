/*
 * ArrayList whose toArray(a) copies a snapshot of the elements into a, or into a new array of a's
 * element type when a is too short.
 */
using System;
using com.ms.vjsharp.lang;

namespace com.elrevia.velbero.util
{
	
	public class SafeArrayList : java.util.ArrayList
	{
		public SafeArrayList() : base()
		{
		}
		public SafeArrayList(int capacity) : base(capacity)
		{
		}
		
		public override System.Object[] toArray(System.Object[] a)
		{
			System.Object[] values = this.toArray();
			
			if (a.Length < values.Length)
			{
				a = (System.Object[]) (object) java.lang.reflect.Array.newInstance(com.ms.vjsharp.lang.__n3dd5e814ad6b667eca28007b.getClass(a).getComponentType(), values.Length);
			}
			
			java.lang.System.arraycopy(values, 0, a, 0, values.Length);
			
			// With 2 elements and a length-5 array, a[2] becomes null while a[3] and a[4] keep
			// their values.
			if (a.Length > values.Length)
				a[values.Length] = null;
			
			return a;
		}
	}
}
