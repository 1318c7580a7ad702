using com.ms.vjsharp.lang;

namespace com.elrevia.velbero.@internal.core
{
	public partial class URLCoder
	{
		/// <summary>
		/// Decodes x-www-form-urlencoded bytes: '+' is a space and %XY the byte XY; the bytes are
		/// then read in the encoding, or the default one when enc is null or unsupported.
		/// </summary>
		public static string decode(sbyte[] buf, string enc)
		{
			System.IO.MemoryStream bytes = new System.IO.MemoryStream(buf.Length);
			for (int i = 0; i < buf.Length; i++)
			{
				sbyte b = buf[i];
				if (b == '+')
				{
					bytes.WriteByte((byte) ' ');
				}
				else if (b == '%' && i + 2 < buf.Length)
				{
					bytes.WriteByte((byte) ((convertHexDigit(buf[i + 1]) << 4) | convertHexDigit(buf[i + 2])));
					i += 2;
				}
				else
				{
					bytes.WriteByte((byte) b);
				}
			}
			sbyte[] decoded = (sbyte[]) (object) bytes.ToArray();
			if (enc != null)
			{
				try
				{
					return StringImpl.createString(decoded, enc);
				}
				catch (java.io.UnsupportedEncodingException)
				{
				}
			}
			return StringImpl.createString(decoded);
		}

		/// <summary>
		/// Encodes to x-www-form-urlencoded: safe characters stay, a space becomes '+', every other
		/// character becomes %XY for each byte of it in the encoding.
		/// </summary>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/UnsupportedEncodingException;")]
		public static string encode(string str, string enc)
		{
			System.Text.StringBuilder result = new System.Text.StringBuilder(str.Length);
			for (int i = 0; i < str.Length; i++)
			{
				char c = str[i];
				if (c < 256 && safeCharacters.get(c))
				{
					result.Append(c);
				}
				else if (c == ' ')
				{
					result.Append('+');
				}
				else
				{
					sbyte[] bytes = StringImpl.getBytes(c.ToString(), enc);
					for (int j = 0; j < bytes.Length; j++)
					{
						result.Append('%').Append(hexadecimal[(bytes[j] >> 4) & 15]).Append(hexadecimal[bytes[j] & 15]);
					}
				}
			}
			return result.ToString();
		}
	}
}
