/*
 * An exception type derived from java.lang.Exception that carries no message or extra data, with a
 * public MemberwiseClone.
 */
using System;

namespace com.tormera.modules.impl.nlayout.alg.legacy.geometry
{

	public class CannotShiftException : java.lang.Exception
	{
		public CannotShiftException()
		{
		}

		public new Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			Object obj = base.MemberwiseClone();
			return obj;
		}
	}
}
