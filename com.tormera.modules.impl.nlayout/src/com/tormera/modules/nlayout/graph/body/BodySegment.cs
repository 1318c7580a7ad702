/*
 * An empty marker interface with no members.
 */
namespace com.tormera.modules.nlayout.graph.body
{
	public interface BodySegment
	{
	}
}
