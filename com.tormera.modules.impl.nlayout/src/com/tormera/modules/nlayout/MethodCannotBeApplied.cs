/*
 * Exception caught by LayoutConverter around layout manager calls; when it is caught, the
 * diagram's current geometry stays in place instead of a result being applied.
 */
using System;

namespace com.tormera.modules.nlayout
{
	public class MethodCannotBeApplied : java.lang.Exception
	{
		public MethodCannotBeApplied(string  message) : base(message)
		{
		}

		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;"), com.ms.vjsharp.cor.JavaFlags(4227076)]
		public new object  MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			object clone;
			clone = base.MemberwiseClone();
			return clone;
		} //method clone
	}
	
}
