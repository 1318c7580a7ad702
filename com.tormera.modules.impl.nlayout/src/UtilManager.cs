/*
 * Hands out one shared AlignVerticesUtil, creating it on the first call and returning that
 * instance afterwards.
 */
namespace com.tormera.modules.impl.nlayout
{
	public class UtilManager
	{

		//cache the created util!
		private static AlignVerticesUtil alignVerticesUtil = null;


		public static AlignVerticesUtil getAlignVerticesUtil()
		{
			if (alignVerticesUtil == null) {
				alignVerticesUtil = new AlignVerticesUtil();
			}
			return alignVerticesUtil;
		}

	}
}
