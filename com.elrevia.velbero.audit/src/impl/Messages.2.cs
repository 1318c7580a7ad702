using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.elrevia.velbero.util;
namespace com.elrevia.velbero.audit.impl
{
	
	/// <summary>
	/// Static-only lookup of localized message strings; the private constructor blocks
	/// instantiation elsewhere; one instance is made here only to locate the bundle.
	/// </summary>
	public class Messages
	{
		private static readonly PropertyLoader LOADER = new PropertyLoader(new Messages(), "com.elrevia.velbero.audit.AuditPluginMessages");
		public static String getString(String key)
		{
			return LOADER.getString(key);
		}
		private Messages()
		{
		}
		[JavaFlags(0x408004)]
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual System.Object MemberwiseClone()
		{
			ObjectImpl.clone((System.Object) this);
			return base.MemberwiseClone();
		}
		[JavaFlags(0x408001)]
		public override System.String ToString()
		{
			return ObjectImpl.jloToString((System.Object) this);
		}
	}
}
