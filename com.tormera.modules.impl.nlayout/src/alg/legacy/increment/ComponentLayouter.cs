/*
 * Lays out one component incrementally: it assigns levels, adds dummy vertices for edges that span
 * several levels, orders the vertices within each level, and then lets the auto ComponentLayouter
 * place them. The constructor builds every helper once, and doLayout stores each call's inputs in
 * fields before running the stages in sequence.
 */
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com.tormera.modules.impl.nlayout.alg.legacy.increment
{
	public sealed partial class ComponentLayouter : AbstractComponentLayouter
	{
		public ComponentLayouter(Optioner optioner)
		{
			myVertices = null;
			myEdges = null;
			absLevels = null;
			startRightBound = null;
			this.optioner = optioner;
			levelsAssigner = new LevelsAssigner(this.optioner);
			dummyManager = new com.tormera.modules.impl.nlayout.alg.legacy.auto.DummyVerticesManager();
			absPosAssigner = new AbsPosAssigner();
			// The auto layouter gets the same dummy manager instance, so it works with the dummies
			// this class created.
			componentLayouter
					= new com.tormera.modules.impl.nlayout.alg.legacy.auto.ComponentLayouter(this.optioner, dummyManager);
		}

		public override void doLayout(
			Vertex[] vertices,
			Edge[] edges,
			RightBound startX,
			int startY)
		{
			myVertices = vertices;
			myEdges = edges;
			startRightBound = startX;
			this.startY = startY;
			// Order matters: levels must exist before dummies are created for edges spanning
			// several levels, and positions must be assigned on the arrays that include dummies.
			this.levelsAssigner.assignLevels(myVertices, myEdges);
			dummyManager.start(myVertices, myEdges);
			dummyManager.createDummyVertices();
			myVertices = dummyManager.getVertices();
			myEdges = dummyManager.getEdges();
			this.absPosAssigner.assignAbsPos(myVertices, myEdges, this.levelsAssigner.getLevelCount());
			// Each level array from the assigner already holds the selected vertices moved into
			// their best positions.
			this.absLevels = this.absPosAssigner.getLevels();
			this.componentLayouter.doLayoutForIncrement(
				myVertices, myEdges, this.absLevels, this.startRightBound, startY);
		}

		private Optioner optioner;
		private LevelsAssigner levelsAssigner;
		private com.tormera.modules.impl.nlayout.alg.legacy.auto.DummyVerticesManager dummyManager;
		private AbsPosAssigner absPosAssigner;
		private com.tormera.modules.impl.nlayout.alg.legacy.auto.ComponentLayouter componentLayouter;
		private Edge[] myEdges;
		private RightBound startRightBound;
		private int startY;
	}
}
