/// <summary>
/// Decode and encode URL format characters
/// </summary>

using System;
using java.io;
using java.util;
using java.net;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace com.elrevia.velbero.@internal.core
{
	public partial class URLCoder
	{

		 /// <summary>
		 /// Contains a-z, A-Z, 0-9, '-', '_' and '.'; every other bit of the 256 stays clear.
		 /// </summary>
		 [JavaFlags(12)]
		 public static BitSet safeCharacters;

		 [JavaFlags(28)]
		 public static readonly char[] hexadecimal;
		
		 static URLCoder()
		{
			safeCharacters = new BitSet(256);
			{
				System.Char c;
				for (c = 'a'; c <= 'z'; c++)
				{
					safeCharacters.set(c);
				}
			}
			{
				System.Char c;
				for (c = 'A'; c <= 'Z'; c++)
				{
					safeCharacters.set(c);
				}
			}
			{
				System.Char c;
				for (c = '0'; c <= '9'; c++)
				{
					safeCharacters.set(c);
				}
			}
			safeCharacters.set('-');
			safeCharacters.set('_');
			safeCharacters.set('.');
			// Sixteen upper-case digits, one per 4-bit value.
			hexadecimal = new char[]{'0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F'};
		}

		 private URLCoder() {}

		 public static string decode(string str)
		{
			return decode(str, null);
		}

		 public static string decode(string str, string enc)
		{
			if (str == null)
			{
				return null;
			}
			sbyte [] buf;
			// An unsupported encoding falls back to the platform default bytes instead of failing,
			// and the same enc name is still passed on.
			if (enc != null)
			{
				try
				{
					buf = StringImpl.getBytes(str, enc);
				}
				catch (UnsupportedEncodingException e)
				{
					buf = StringImpl.getBytes(str);
				}
			}
			else
			{
				buf = StringImpl.getBytes(str);
			}
			return decode(buf, enc);
		}

		 /// <summary>
		 /// Maps one ASCII hex digit to its value: '7' gives 7, both 'c' and 'C' give 12; any other
		 /// byte gives 0 rather than an error.
		 /// </summary>
		 private static sbyte convertHexDigit(sbyte b)
		{
			if ((b >= '0') && (b <= '9')) return (sbyte) (b - '0');
			if ((b >= 'a') && (b <= 'f')) return (sbyte) (b - 'a' + 10);
			if ((b >= 'A') && (b <= 'F')) return (sbyte) (b - 'A' + 10);
			return 0;
		}

		 [JavaThrownExceptions("1;java/net/MalformedURLException;")]
		 public static URL fileToURL(File file)
		 {
			 string path = file.getAbsolutePath();
			 if (File.separatorChar != '/')
			 {
				 path = path.Replace(File.separatorChar, '/');
			 }
			 if (!path.StartsWith("/"))
			 {
				 path = "/" + path;
			 }
			 // Directories get a trailing slash; plain files and paths already ending in a slash
			 // are left as they are.
			 if (!path.EndsWith("/") && file.isDirectory())
			 {
				 path = path + "/";
			 }
			 // A Windows path such as C:\a b first becomes /C:/a b; the /C: prefix is kept
			 // unchanged and only the rest goes through encode with UTF-8, so the drive colon
			 // stays literal.
			 if (path.Length > 3 && path[2] == ':' && path[3] == '/')
			 {
				 return new URL("file", "", path.Substring(0, 3) + encode(path.Substring(3),"UTF-8"));
			 }
			 return new URL("file", "", encode(path,"UTF-8"));
		 }

		 public static File URLtoFile(URL url)
		{
			string temp = url.getHost() + url.getFile();
			// When the joined text contains a colon and starts with a slash or backslash, as in
			// /C:/a, that first character is dropped to give C:/a before decoding; text without a
			// colon keeps its leading slash.
			if (temp.IndexOf(':') > 0)
			{
				if (temp.StartsWith("\\") || temp.StartsWith("/"))
				{
					temp = temp.Substring(1);
				}
			}
			return new File(decode(temp));
		}
	}
}
