/*
 * Value types that identify a requirement: RequirementId pairs a server name with a numeric id,
 * RequirementInfo adds a display name, and ModelRequirementInfo adds a project, a Uin string and a
 * server type and version. Each type wraps the one before it, so equality and hashing cascade:
 * ModelRequirementInfo compares its RequirementInfo, which compares its RequirementId, and there
 * the server name is matched case-insensitively. All three are immutable after construction, and
 * their ToString prints every field, with "(null)" for null ones.
 */
using System;
using System.Text;

namespace CaliberRmTgNet
{
	public class RequirementId
	{
		private string mServer;
		private int mId;

		public RequirementId(string Server, int Id)
		{
			mServer = Server;
			mId = Id;
		}

		public string Server
		{
			get {return mServer;}
		}

		public int Id
		{
			get {return mId;}
		}

		/// <summary>
		/// Server names compare case-insensitively; a null Server is allowed here,
		/// as GetHashCode allows it.
		/// </summary>
		public override bool Equals(object o)
		{
			if (o == null || !(o is RequirementId))
				return false;

			RequirementId other = o as RequirementId;
			// Both sides are lowered before comparing, so "SRV"/5 equals "srv"/5. Two null servers
			// compare equal through Object.Equals, while a null server and a non-null server do
			// not.
			return 
				Object.Equals(other.Server != null ? other.Server.ToLower() : null,
					this.Server != null ? this.Server.ToLower() : null) &&
				other.Id == this.Id;
		}

		public override int GetHashCode ()
		{
			// Lowering here as in Equals keeps equal ids on equal hashes: "SRV"/5 and "srv"/5 both
			// give 5 XOR the hash of "srv". A null server contributes 0, which leaves just the id.
			return (Id ^ (this.Server != null ? this.Server.ToLower().GetHashCode() : 0));
		}

		public override string ToString()
		{
			StringBuilder result = new StringBuilder();

			result.Append("server=");
			result.Append(this.mServer != null ? this.mServer : "(null)");
			result.Append(" id=");
			result.Append(this.mId);

			return result.ToString();
		}
	}

	public class RequirementInfo
	{
		private RequirementId mReqId;
		private string mName;

		public RequirementInfo(string Server, int Id, string Name)
		{
			this.mReqId = new RequirementId(Server, Id);
			this.mName = Name;
		}

		public RequirementInfo(RequirementId ReqId, string Name)
		{
			this.mReqId = ReqId;
			this.mName = Name;
		}

		public RequirementId ReqId
		{
			get {return mReqId;}
		}

		public string Name
		{
			get {return mName;}
		}

		public override bool Equals(object o)
		{
			if (o == null || !(o is RequirementInfo))
				return false;

			RequirementInfo other = o as RequirementInfo;
			// Delegates to RequirementId.Equals, so server case is ignored, but the name
			// comparison is case-sensitive.
			return Object.Equals(other.ReqId, this.ReqId) &&
					Object.Equals(other.Name, this.Name);
		}

		public override int GetHashCode ()
		{
			// Each part's hash is multiplied by 37 and added onto 17. A null name adds nothing.
			int result = 17 + this.mReqId.GetHashCode() * 37;
			if (this.mName != null)
				result += this.mName.GetHashCode() * 37;
			return result;
		}

		public override string ToString()
		{
			StringBuilder result = new StringBuilder();

			result.Append("id=");
			result.Append(this.ReqId != null ? this.ReqId.ToString() : "(null)");
			result.Append(" name=");
			result.Append(this.Name != null ? this.Name : "(null)");

			return result.ToString();
		}
	}

	public class ModelRequirementInfo
	{
		private RequirementInfo mReqInfo;
		private string mProject;
		private string mUin;
		private string mServerType;
		private string mServerVersion;

		public ModelRequirementInfo(RequirementInfo ReqInfo, string Project, string Uin)
		{
			this.mReqInfo = ReqInfo;
			this.mProject = Project;
			this.mUin = Uin;

			// Type and version never come from arguments: every instance carries the SERVER_TYPE
			// and SERVER_VERSION constants.
			this.mServerType = SERVER_TYPE;
			this.mServerVersion = SERVER_VERSION;
		}

		public const string SERVER_TYPE = "CaliberRM";
		public const string SERVER_VERSION = "5.1";

		public RequirementInfo ReqInfo
		{
			get {return this.mReqInfo;}
		}

		public RequirementId ReqId
		{
			// Reads through the wrapped RequirementInfo, so ReqInfo must be non-null.
			get {return this.mReqInfo.ReqId;}
		}

		public string Project
		{
			get {return this.mProject;}
		}

		public string Uin
		{
			get {return this.mUin;}
		}

		public string ServerType
		{
			get {return this.mServerType;}
		}

		public string ServerVersion
		{
			get {return this.mServerVersion;}
		}

		public override bool Equals(object o)
		{
			if (o == null || !(o is ModelRequirementInfo))
				return false;

			ModelRequirementInfo other = o as ModelRequirementInfo;
			// All five fields must match. Because ServerType and ServerVersion come from
			// constants, in practice the requirement, project and Uin decide.
			return 
				Object.Equals(other.ReqInfo, this.ReqInfo) &&
				Object.Equals(other.Project, this.Project) &&
				Object.Equals(other.Uin, this.Uin) &&
				Object.Equals(other.ServerType, this.ServerType) &&
				Object.Equals(other.ServerVersion, this.ServerVersion);
		}

		public override int GetHashCode ()
		{
			int result = 17 + this.mReqInfo.GetHashCode() * 37;
			if (this.mProject != null)
				result += this.mProject.GetHashCode() * 37;
			if (this.mUin != null)
				result += this.mUin.GetHashCode() * 37;
			if (this.mServerType != null)
				result += this.mServerType.GetHashCode() * 37;
			if (this.mServerVersion != null)
				result += this.mServerVersion.GetHashCode() * 37;
			return result;
		}

		public override string ToString()
		{
			StringBuilder result = new StringBuilder();

			result.Append("info=");
			result.Append(this.ReqInfo != null ? this.ReqInfo.ToString() : "(null)");
			result.Append(" project=");
			result.Append(this.Project != null ? this.Project : "(null)");
			result.Append(" uin=");
			result.Append(this.Uin != null ? this.Uin : "(null)");
			result.Append(" type=");
			result.Append(this.ServerType != null ? this.ServerType : "(null)");
			result.Append(" version=");
			result.Append(this.ServerVersion != null ? this.ServerVersion : "(null)");

			return result.ToString();
		}
	}
}
