/*
 * Integer codes for how a resolved name is classified, from ERROR 0 to NOTHING 9. The interface
 * itself declares no members.
 */
using com.ms.vjsharp.cor;
namespace com.elrevia.sci.csharp.resolution
{
	[JavaInterface]
	public interface ResolutionClassification
	{
	}

	public class ResolutionClassification_Fields
	{
		/// <summary>
		/// ERROR is 0, so an int field that was never assigned reads as ERROR.
		/// </summary>
		public const int ERROR = 0;
		public const int VALUE = 1;
		public const int VARIABLE = 2;
		public const int NAMESPACE = 3;
		public const int TYPE = 4;
		public const int METHOD_GROUP = 5;
		public const int PROPERTY = 6;
		public const int EVENT = 7;
		public const int INDEXER = 8;
		public const int NOTHING = 9;
	}
}
