/*
 * Asks for a layout inside one parent element, identified by GraphElementId, using a named
 * algorithm.
 */
namespace com.tormera.modules.nlayout.@event
{
	public interface InnerLayoutRequest
	{
		com.tormera.modules.nlayout.identification.GraphElementId getParent();
		void setParent(com.tormera.modules.nlayout.identification.GraphElementId parentId);
		System.String getAlgorithmName();
		void setAlgorithmName(System.String algorithmName);
	}
}
