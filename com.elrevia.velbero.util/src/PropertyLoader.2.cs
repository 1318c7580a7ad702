/*
 * Reads strings from a resource bundle embedded in the assembly that defines the container's type.
 * When there is no bundle or no string for the key, getString returns the key between exclamation
 * marks, so "title" becomes "!title!".
 */
using System;
using System.Resources;
using com.ms.vjsharp.lang;
namespace com.elrevia.velbero.util
{
	
	public class PropertyLoader
	{
		
		private ResourceManager messages;
		public PropertyLoader(System.Object container, System.String bundleName)
		{
			
			try
			{
				// If this throws MissingManifestResourceException, messages stays null and each
				// later getString returns the marked key.
				this.messages = new ResourceManager(bundleName, container.GetType().Assembly);
			}
			catch (MissingManifestResourceException e)
			{
				java.lang.System.err.println(e.ToString());
			}
		}
		
		/// <summary> Return value for key
		/// 
		/// </summary>
		public virtual System.String getString(System.String key)
		{
			
			if (this.messages != null)
			{
				try
				{
					// A MissingManifestResourceException from this lookup is printed and then
					// handled like an absent key.
					System.String msg = messages.GetString(key);
					if (msg != null)
						return msg;
				}
				catch (MissingManifestResourceException e)
				{
					java.lang.System.err.println(e.ToString());
				}
			}
			
			return '!' + key + '!';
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
