/*
 * Declares a comparable graph element id that has a long value, can be copied, and has incremented
 * and decremented forms.
 */
using GraphElementId=com.tormera.modules.nlayout.identification.GraphElementId;

namespace com.tormera.modules.nlayout.identification
{
	public interface GraphElementId : java.lang.Comparable
	{
		GraphElementId getIncremented();
		GraphElementId getDecremented();
		GraphElementId copy();
		long getValue();
	}
}
