/*
 * An empty interface with no members.
 */
namespace com.tormera.modules.nlayout.graph.info
{
	public interface GraphInfo
	{
	}
}
