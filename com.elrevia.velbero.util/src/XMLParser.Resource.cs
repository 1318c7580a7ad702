using System;

namespace com.elrevia.velbero.util
{
	public partial class XMLParser
	{
		// Parse an XML resource found by the container's class loader, return false if it is missing or parse fails.
		public virtual bool parse(System.Object container, System.String resource)
		{
			java.io.InputStream stream = com.ms.vjsharp.lang.ObjectImpl.getClass(container).getClassLoader().getResourceAsStream(resource);
			if (stream == null)
				return false;
			try
			{
				System.IO.MemoryStream content = new System.IO.MemoryStream();
				sbyte[] buffer = new sbyte[4096];
				for (int n; (n = stream.read(buffer, 0, buffer.Length)) > 0; )
					content.Write((byte[]) (object) buffer, 0, n);
				content.Position = 0;
				document.Load(content);
			}
			catch (System.Exception x)
			{
				java.lang.System.err.println(x.ToString());
				return false;
			}
			finally
			{
				stream.close();
			}
			return true;
		}
	}
}
