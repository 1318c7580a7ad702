/*
 * Holds shared string constants for the XMI exchange code; because they are const fields, their
 * values are compiled into each caller, so a change here takes effect only after those callers are
 * rebuilt.
 */
namespace Elrevia.Together.XMIExchange.util
{
	public class XMIConstants
	{
		public const string VIEW_TYPE = "viewType";

		public const string DOC = "$explanation";

		public const string UNIQUE_NAME = "$uniqueName";

		public const string NAMESPACE = "namespace";

		public const string POSITION = "$position";

		public const string CONST = "const";

		public const string DIRECTORY_PACKAGE = "$directoryPackage";

		public const string MODEL = "$model";

		public const string PHYSICAL_PACKAGE = "$physical_package";
	}
}
