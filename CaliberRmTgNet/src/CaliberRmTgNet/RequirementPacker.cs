using System.Text;

namespace CaliberRmTgNet
{
	public class RequirementPacker
	{
		private RequirementPacker() {}

		/// <summary>
		/// Parse accepts only the literal "01", so a different value here produces strings it
		/// rejects.
		/// </summary>
		static public string VERSION = "01"; 
		
		public static string Pack(ModelRequirementInfo ReqInfo, string Uin)
		{
			StringBuilder result = new StringBuilder();

			result.Append("requirement://");
			result.Append(ReqInfo.ServerType);
			result.Append("_");
			result.Append(ReqInfo.ServerVersion);
			result.Append(":");
			result.Append(RequirementPacker.VERSION);
			result.Append("@");
			// '#', '/' and '?' are hex-escaped in each free-text part so they cannot be mistaken
			// for the URI's own separators. The type and version are appended unescaped.
			result.Append(UriEscaper.EscapeUri(ReqInfo.ReqId.Server, "#/?"));
			result.Append("/");
			result.Append(UriEscaper.EscapeUri(ReqInfo.Project, "#/?"));
			result.Append("/");
			result.Append(UriEscaper.EscapeUri(ReqInfo.ReqInfo.Name, "#/?"));
			result.Append("?");
			result.Append(UriEscaper.EscapeUri(Uin, "#/?"));
			result.Append("#");
			result.Append(ReqInfo.ReqId.Id.ToString());

			return result.ToString();
		}
	}
}
