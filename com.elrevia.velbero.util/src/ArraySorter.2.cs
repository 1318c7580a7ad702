/*
 * Sorts an object array in place in the order a java.util.Comparator defines: sort wraps the
 * comparator in ComparatorAdapter, an IComparer, and System.Array.Sort calls its Compare for each
 * pair it needs to order. Compare forwards to the comparator's compare and returns its sign as is.
 */
using System;
using com.ms.vjsharp.lang;
namespace com.elrevia.velbero.util
{
	public class ArraySorter
	{
		public static void  sort(object[] arr, java.util.Comparator cmp)
		{
			// Array.Sort is not stable, so elements the comparator reports as equal can end up in
			// any relative order.
			System.Array.Sort(arr, new ComparatorAdapter(cmp));
		}
		[com.ms.vjsharp.cor.JavaFlags(40)]
		[com.ms.vjsharp.cor.JavaInterfaces("1;System/Collections/IComparer;")]
		public class ComparatorAdapter:System.Collections.IComparer
		{
			[com.ms.vjsharp.cor.JavaFlags(0)]
			public java.util.Comparator cmp;
			[com.ms.vjsharp.cor.JavaFlags(0)]
			public ComparatorAdapter(java.util.Comparator cmp)
			{
				// A null comparator is accepted here and only fails when the first Compare call
				// uses it.
				this.cmp = cmp;
			}
			public virtual int Compare(object o1, object o2)
			{
				return cmp.compare(o1, o2);
			}
			[com.ms.vjsharp.cor.JavaFlags(4227073)]
			public override System.String ToString()
			{
				return (System.String) com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
			[com.ms.vjsharp.cor.JavaFlags(4227076)]
			[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public virtual System.Object MemberwiseClone()
			{
				// The copy returned is the shallow one from base.MemberwiseClone, made only after
				// ObjectImpl.clone(this) returns without throwing.
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
		}
		public ArraySorter()
		{
		}
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
			return (System.String) com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
		[com.ms.vjsharp.cor.JavaFlags(4227076)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
