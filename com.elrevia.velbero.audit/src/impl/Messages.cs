/*
 * Supplies audit message text from one property resource. getMessages returns a single shared
 * IMessagesBundle whose getString passes each key straight to the static PropertyLoader.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace com.elrevia.velbero.audit.impl
{
	public class Messages
	{
		/// <summary>
		/// Stateless adapter; every instance reads the same static loader.
		/// </summary>
		[JavaFlags(32)]
		[JavaInterfaces("1;com/elrevia/velbero/core/audit/IMessagesBundle;")]
		[Inner]
		public class MessagesBundle : com.elrevia.velbero.core.audit.IMessagesBundle
		{
			public virtual System.String getString(System.String key)
			{
				return propertyLoader.getString(key);
			}

			public MessagesBundle()
			{
			}

			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			[JavaFlags(4227077)]
			public new virtual System.Object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}

			[JavaFlags(4227073)]
			public override System.String ToString()
			{
				return ObjectImpl.jloToString(this);
			}
		}

		private const System.String BUNDLE_NAME = "com.elrevia.velbero.audit.AuditPluginMessages";

		/// <summary>
		/// Created once during static initialization and shared by all lookups.
		/// </summary>
		private static readonly com.elrevia.velbero.util.PropertyLoader propertyLoader = new com.elrevia.velbero.util.PropertyLoader(new MessagesBundle(), BUNDLE_NAME);

		private static readonly com.elrevia.velbero.core.audit.IMessagesBundle messageBundle = new MessagesBundle();

		/// <summary>
		/// Always returns the same instance.
		/// </summary>
		public static com.elrevia.velbero.core.audit.IMessagesBundle getMessages()
		{
			return messageBundle;
		}

		/// <summary>
		/// Private, so the class is used only through its static members.
		/// </summary>
		private Messages()
		{
		}

		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(4227077)]
		public new virtual System.Object MemberwiseClone()
		{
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
