/*
 * The result of an inner layout: an InfoStore of updated elements and the Rectangle that the
 * laid-out content occupies.
 */
using InfoStore = com.tormera.modules.nlayout.graph.info.InfoStore;
using Rectangle = java.awt.Rectangle;

namespace com.tormera.modules.nlayout.@event
{
	public interface InnerLayoutResponse
	{
		InfoStore getInfoStore();
		void setInfoStore(InfoStore updatedElements);
		Rectangle getOccupiedAreaSize();
		void setOccupiedAreaSize(Rectangle areaSize);
	}
}
