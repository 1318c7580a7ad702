/*
 * Holds the parts parsed from a trace string (version, tool id, project, name, icon id) plus a
 * table of extra string properties, and defines value equality over them.
 * VendorObjectIdPacker.ParseTraceString fills one and stores Uin and ReqId as properties.
 */
using System;
using System.Collections;

namespace CaliberRmTgNet
{
	/// <summary>
	/// the parsed parts of a trace string plus extra properties
	/// </summary>
	public class TraceData
	{
		#region construction
		/// <summary>
		/// Empty version, tool id and project, with name "Element" and icon "Together".
		/// ParseTraceString returns this whenever a string doesn't fit its layout.
		/// </summary>
		public TraceData() : this("", "", "", "Element", "Together")
		{
		}

		public TraceData(
			string Version,
			string ToolId,
			string ProjectName,
			string Name,
			string IconId)
		{
			version = Version;
			toolId = ToolId;
			projectName = ProjectName;
			name = Name;
			iconId = IconId;
			properties = new Hashtable();
		}
		#endregion

		#region properties
		public string Version { get { return version; } }
		public string ToolId { get { return toolId; } }
		public string ProjectName { get { return projectName; } }
		public string Name { get { return name; } }
		public string IconId { get { return iconId; } }
		#endregion

		#region methods
		public string GetProperty(string Name)
		{
			return (string)properties[Name];
		}

		public void SetProperty(string Name, string Value)
		{
			properties[Name] = Value;
		}
		#endregion

		#region equals
		/// <summary>
		/// Compares the property table and Version, ToolId, ProjectName and IconId. Name is not
		/// compared, so two objects differing only in name are equal.
		/// </summary>
		public override bool Equals(object o)
		{
			TraceData other = o as TraceData;
			if (null == other)
				return false;
			if (properties.Keys.Count != other.properties.Keys.Count)
				return false;

			// Keys are walked only on this side. Since the counts match, a key absent from the
			// other table reads as null there, so it matches only if this side's value is null
			// too.
			foreach (object key in properties.Keys)
			{
				if (!Object.Equals(properties[key], other.properties[key]))
					return false;
			}

			return Object.Equals(Version, other.Version) &&
				Object.Equals(ToolId, other.ToolId) &&
				Object.Equals(ProjectName, other.ProjectName) &&
				Object.Equals(IconId, other.IconId);
		}

		/// <summary>
		/// Hashes the same four strings that Equals compares, but not the properties, so equal
		/// objects still get equal hashes.
		/// </summary>
		public override int GetHashCode()
		{
			int res = 17;
			if (null != version)
				res += version.GetHashCode() * 37;
			if (null != toolId)
				res += toolId.GetHashCode() * 37;
			if (null != projectName)
				res += projectName.GetHashCode() * 37;
			if (null != iconId)
				res += iconId.GetHashCode() * 37;
			return res;
		}
		#endregion

		#region fields
		private string version;
		private string toolId;
		private string projectName;
		private string name;
		private string iconId;
		private Hashtable properties;
		#endregion
	}
}
