using System;

namespace CaliberRmTgNet
{
	public class RequirementParser
	{
		private RequirementParser() {}

		public static ModelRequirementInfo Parse(string ReqString)
		{
			Uri reqUri = new Uri(ReqString, true);
			
			// "requirement", scheme name are case insensitive.
			string scheme = reqUri.Scheme;
			if (!Object.Equals(scheme, "requirement"))
				throw new CacheException("unknown protocol " + scheme);
			
			// Server, Version, Id formatted as such
			// Id needs to be sliced off of fragment string
			// Project and name need to be split from path string
			string userinfo = reqUri.UserInfo;
			if (userinfo == null)
				throw new CacheException("no server and version data in " + ReqString);
			// For "CaliberRM_5.1:01" this gives "CaliberRM_5.1" and "01". An empty user info
			// yields one part and is rejected.
			string[] ver_part = userinfo.Split(':');
			if (2 != ver_part.Length)
				throw new CacheException("badly formatted user info in " + ReqString);
			string version = ver_part[1];
			if (!version.Equals("01"))
				throw new CacheException("Bad or unsupported requirement version " + version);
			// A type or version that itself contains '_' splits into more than two parts and is
			// rejected.
			string[] type_part = ver_part[0].Split('_');
			if (2 != type_part.Length)
				throw new CacheException("badly formatted server type string in " + ReqString);
			string type = type_part[0];
			if (!Object.Equals(type, ModelRequirementInfo.SERVER_TYPE))
				throw new CacheException("unknown server type " + type);
			string serverVersion = type_part[1];

			// UriEscaper.Escape decodes %XX sequences, undoing the hex escaping that Pack applied.
			string server = UriEscaper.Escape(reqUri.Host);

			string fragment = reqUri.Fragment;
			if (fragment == null || fragment.Length == 0)
				throw new CacheException("no id string (fragment) in " + ReqString);
			// Uri.Fragment keeps the leading '#', so "#42" becomes "42".
			fragment = fragment.Substring(1);
			int reqId = int.Parse(fragment);

			string path = reqUri.AbsolutePath;
			if (path == null || path.Length == 0)
				throw new CacheException("no project/name string in " + ReqString);
			// Project name must be first
			path = path.Substring(1); // remove leading slash
			// Exactly one '/' may remain: "/Proj/Name" becomes "Proj" and "Name".
			string[] project_name = path.Split('/');
			if (2 != project_name.Length)
				throw new CacheException("badly formatted project name string in " + ReqString);
			string project = UriEscaper.Escape(project_name[0]);
			string reqName = UriEscaper.Escape(project_name[1]);

			string query = reqUri.Query;
			string uin = null;
			// When there is no query, uin stays null. Otherwise the leading '?' is dropped before
			// decoding.
			if (query != null && query.Length > 0)
				uin = UriEscaper.Escape(query.Substring(1));

			return new ModelRequirementInfo(new RequirementInfo(server, reqId, reqName), project, uin);
		}
	}
}
