using java.io;
using java.lang;
using java.net;
using java.util;
using System;

namespace com.elrevia.velbero.@internal.core
{
	public partial class URLCoder
	{
		public static java.util.BitSet safeCharacters;
		public static readonly char[] hexadecimal;

		private URLCoder()
		{
		}
		
		/// <summary> Decodes <code>x-www-form-urlencoded</code> format.
		/// 
		/// </summary>
		/// <param name="str"><code>String</code> -
		/// The String to be decoded
		/// </param>
		/// <returns> the translated <code>String</code>.
		/// </returns>
		public static System.String decode(System.String str)
		{
			return decode(str, null);
		}
		
		/// <summary> Decodes <code>x-www-form-urlencoded</code> format.
		/// 
		/// </summary>
		/// <param name="enc"><code> String</code> -
		/// The name of the character decoding set (for instance "utf-8").
		/// </param>
		/// <param name="str"><code>String</code> -
		/// The String to be decoded
		/// </param>
		/// <returns> the translated <code>String</code>.
		/// </returns>
		public static System.String decode(System.String str, System.String enc)
		{
			if (str == null)
			{
				return null;
			}
			sbyte[] bytes;
			if (enc == null)
			{
				// Without an encoding, the platform default charset turns the text into bytes.
				bytes = com.ms.vjsharp.lang.StringImpl.getBytes(str);
			}
			else
			{
				try
				{
					bytes = com.ms.vjsharp.lang.StringImpl.getBytes(str, enc);
				}
				catch (java.io.UnsupportedEncodingException)
				{
					// An unknown encoding name falls back to the platform default instead of
					// failing.
					bytes = com.ms.vjsharp.lang.StringImpl.getBytes(str);
				}
			}
			return decode(bytes, enc);
		}
		
		/// <summary> Decodes <code>x-www-form-urlencoded</code> format.
		/// 
		/// </summary>
		/// <param name="bytes">
		/// The bytes to be decoded
		/// </param>
		/// <returns> the translated <code>String</code>.
		/// </returns>
		public static System.String decode(sbyte[] bytes)
		{
			return decode(bytes, null);
		}
		
		/// <summary>
		/// Any byte that is not a hex digit maps to 0, so malformed escapes decode silently rather
		/// than throwing.
		/// </summary>
		private static sbyte fromHexCharacter(sbyte c)
		{
			if (c >= '0' && c <= '9')
			{
				return (sbyte) (c - '0');
			}
			if (c >= 'a' && c <= 'f')
			{
				return (sbyte) (c - 'a' + 10);
			}
			if (c >= 'A' && c <= 'F')
			{
				return (sbyte) (c - 'A' + 10);
			}
			return 0;
		}
		
		public static java.net.URL fileToURL(java.io.File file)
		{
			System.String filePath = file.getAbsolutePath();
			if (java.io.File.separatorChar != '/')
			{
				filePath = filePath.Replace((System.Char) java.io.File.separatorChar, (System.Char) '/');
			}
			// A leading slash is required so a Windows path like C:/x becomes /C:/x.
			if (!filePath.StartsWith("/"))
			{
				filePath = "/" + filePath;
			}
			if (!filePath.EndsWith("/") && (file.isDirectory() == true))
			{
				filePath = filePath + "/";
			}
			// Matches a drive prefix such as /C:/ and leaves it unencoded so the colon survives;
			// for example /C:/a b becomes /C:/ followed by the encoded a b.
			if ((filePath.Length > 3) && (filePath[2] == ':') && (filePath[3] == '/'))
			{
				return new java.net.URL("file", "", filePath.Substring(0, 3) + encode(filePath.Substring(3), "UTF-8"));
			}
			else
			{
				return new java.net.URL("file", "", encode(filePath, "UTF-8"));
			}
		}
		
		public static java.io.File URLtoFile(java.net.URL url)
		{
			// The host is prepended so a URL whose path landed in the host part still yields a
			// path.
			System.String path = url.getHost() + url.getFile();
			return new java.io.File(decode(path));
		}
	}
}
