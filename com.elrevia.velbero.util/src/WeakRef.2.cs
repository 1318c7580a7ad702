/*
 * WeakReference with a get method that returns Target, which is null once the referenced object
 * has been collected, so callers must check each result.
 */
using System;
using com.ms.vjsharp.lang;
namespace com.elrevia.velbero.util
{
	public class WeakRef:WeakReference
	{
		public WeakRef(System.Object o) : base(o)
		{
		}
		public System.Object get()
		{
			return base.Target;
		}
		[com.ms.vjsharp.cor.JavaFlags(4227076)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public override System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
			return (System.String) com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
