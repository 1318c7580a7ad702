/*
 * Holds one audit record that can link to another through nextAuditData. Cloning and string
 * conversion go through the vjsharp runtime helpers.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
namespace com.elrevia.velbero.apt
{
	using System;
	
	public class AptAuditData
	{
		public AptAuditData nextAuditData;
		
		public AptAuditData()
		{
			this.nextAuditData = null;
		}
		
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(4227076)]
		public virtual System.Object MemberwiseClone()
		{
			// The helper's return value is ignored; callers get the shallow copy from
			// base.MemberwiseClone.
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		
		[JavaFlags(4227073)]
		public override System.String ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}
}
