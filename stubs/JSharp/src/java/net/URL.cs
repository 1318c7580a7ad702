// Stands in for the J# class library's java.net.URL (file: URLs read through System.IO, others through WebRequest).
using System;

namespace java.net
{
	public partial class MalformedURLException : java.io.IOException { public MalformedURLException() { } public MalformedURLException(string m) : base(m) { } }

	public sealed partial class URL
	{
		private readonly string protocol, host, file, @ref;
		private readonly int port = -1;
		public URL(string spec) : this(null, spec) { }
		public URL(URL context, string spec)
		{
			if (spec == null) throw new MalformedURLException("null");
			string s = spec.Trim();
			int hash = s.IndexOf('#');
			if (hash >= 0) { @ref = s.Substring(hash + 1); s = s.Substring(0, hash); }
			int colon = s.IndexOf(':');
			if (colon > 1 && s.IndexOf('/') > colon || colon > 1 && s.IndexOf('/') < 0)
			{
				// Any protocol name is accepted here, unlike Java, which throws
				// MalformedURLException for a protocol it has no handler for.
				protocol = s.Substring(0, colon).ToLowerInvariant();
				s = s.Substring(colon + 1);
			}
			else if (context != null)
			{
				protocol = context.protocol; host = context.host; port = context.port;
				if (!s.StartsWith("/"))
				{
					string dir = context.file; int q = dir.IndexOf('?'); if (q >= 0) dir = dir.Substring(0, q);
					// The relative path is joined to the context's directory as it stands, so '.'
					// and '..' segments stay in the result, where Java removes them.
					s = dir.Substring(0, dir.LastIndexOf('/') + 1) + s;
				}
				file = s; return;
			}
			else throw new MalformedURLException("no protocol: " + spec);
			if (s.StartsWith("//"))
			{
				int end = s.IndexOf('/', 2); if (end < 0) end = s.Length;
				string authority = s.Substring(2, end - 2);
				int pc = authority.LastIndexOf(':');
				if (pc >= 0 && int.TryParse(authority.Substring(pc + 1), out int p)) { port = p; authority = authority.Substring(0, pc); }
				host = authority; s = s.Substring(end);
			}
			else host = "";
			file = s;
		}
		public URL(string protocol, string host, string file) : this(protocol, host, -1, file) { }
		public URL(string protocol, string host, int port, string file)
		{
			this.protocol = protocol.ToLowerInvariant(); this.host = host; this.port = port;
			int hash = file.IndexOf('#');
			if (hash >= 0) { @ref = file.Substring(hash + 1); file = file.Substring(0, hash); }
			this.file = file;
		}
		public string getHost() { return host; }
		public string getFile() { return file; }
		public string getPath() { int q = file.IndexOf('?'); return q < 0 ? file : file.Substring(0, q); }
		public string toExternalForm()
		{
			string a = protocol + ":";
			if (!string.IsNullOrEmpty(host) || protocol != "file") a += "//" + host + (port >= 0 ? ":" + port : "");
			return a + file + (@ref != null ? "#" + @ref : "");
		}
		public java.io.InputStream openStream()
		{
			if (protocol == "file")
			{
				string p = Uri.UnescapeDataString(getPath());
				if (System.IO.Path.DirectorySeparatorChar == '\\' && p.Length > 2 && p[0] == '/' && p[2] == ':') p = p.Substring(1);
				if (!string.IsNullOrEmpty(host)) p = "//" + host + p;
				return new java.io.FileInputStream(p);
			}
			try { return new java.io.StreamInputStream(System.Net.WebRequest.Create(toExternalForm()).GetResponse().GetResponseStream()); }
			catch (System.Net.WebException e) { throw new java.io.IOException(e.Message); }
		}
		/// <summary>
		/// Equality compares the external forms only, unlike Java's URL.equals, which may resolve
		/// both hosts to addresses.
		/// </summary>
		public override bool Equals(object o) { return o is URL u && u.toExternalForm() == toExternalForm(); }
		public override int GetHashCode() { return toExternalForm().GetHashCode(); }
		public override string ToString() { return toExternalForm(); }
	}
}
