namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	public sealed partial class Layouter
	{
		/// <summary>
		/// Lays out the nodes and links: links drawn the other way are turned first, contained
		/// nodes are packed into their outermost container, the chosen layouter runs, and then
		/// both steps are undone.
		/// </summary>
		public override void doLayout(global::java.util.Vector verticesArray, global::java.util.Vector edgesArray)
		{
			myVertices = verticesArray;
			myEdges = edgesArray;
			revertEdges();
			adjustSyncBars(myVertices, myOptioner.orientation == 1 || myOptioner.orientation == 2, true);
			packVertices();
			myLayouter.doLayout(myVertices, myEdges);
			unpackVertices();
			revertEdges();
		}
	}
}
