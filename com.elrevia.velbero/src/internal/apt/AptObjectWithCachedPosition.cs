/*
 * Caches a node's source position when the accessor asks for caching, and then drops the
 * underlying parser object. Without caching, the position is fetched from the accessor on each
 * call.
 */
using System;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt
{
	public class AptObjectWithCachedPosition : AptObjectImpl
	{
		public AptObjectWithCachedPosition(AptSourceAccessor sourceAccessor, int kind, System.Object ast)
			: base(sourceAccessor, kind, ast)
		{
		}
		#region Code supposed to be in separate subclass

		AptPosition myPosition;
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual void  copyInfo(AptObjectWithCachedPosition from)
		{
			myPosition = from.myPosition;
		}

		public override void  setUnderlyingObject(System.Object object_Renamed)
		{
			base.setUnderlyingObject(object_Renamed);
			if (sourceAccessor.needCache())
			{
				// The position is read while the parser object is still set, before the next line
				// clears it.
				myPosition = sourceAccessor.getPosition(this);
				base.setUnderlyingObject(null);
			}
		}

		public override AptPosition getPosition()
		{
			if (sourceAccessor.needCache())
				return myPosition;
			else
				return base.getPosition();
		}
		#endregion Code supposed to be in separate subclass
	}
}
