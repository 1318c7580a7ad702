/*
 * A single callback, contentChanged, with no arguments, so a listener gets no details of what
 * changed in the graph.
 */
namespace com.tormera.modules.nlayout.graph
{
	public interface GraphListener
	{
		void contentChanged();
	}
}
