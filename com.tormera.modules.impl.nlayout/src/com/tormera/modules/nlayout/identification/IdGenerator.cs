/*
 * Declares an id source that tracks a current white id and a current gray id from their start ids.
 * It shifts each one, reports a bad id, and tells white ids from gray ids.
 */
using IdGenerator=com.tormera.modules.nlayout.identification.IdGenerator;
using GraphElementId=com.tormera.modules.nlayout.identification.GraphElementId;

namespace com.tormera.modules.nlayout.identification
{
	public interface IdGenerator
	{
		GraphElementId getStartWhiteId();
		GraphElementId getStartGrayId();
		GraphElementId getBadId();
		GraphElementId getWhiteId();
		GraphElementId getGrayId();
		void setGrayId(GraphElementId newGrayId);
		void shiftWhite();
		void shiftGray();
		bool isIdWhite(GraphElementId id);
		bool isIdGray(GraphElementId id);
	}
}
