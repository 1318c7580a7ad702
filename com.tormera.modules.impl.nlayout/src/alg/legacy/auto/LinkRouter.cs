namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
	/// <summary>
	/// Routes the edges of one gap between two levels; LinksRouter hands each edge to the router
	/// for its kind (between levels, on one level, or from a vertex to itself).
	/// </summary>
	public interface LinkRouter
	{
		void setLayoutingQueue(LayoutingQueue layoutingQueue);
		void setLevels(Vertex[][] levels);
		void setLevelsTop(int[] levelsTop);
		void setLevelsBottom(int[] levelsBottom);
		void route(Edge e);
		void remove(Edge e);
	}
}
