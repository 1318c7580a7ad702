using java.util;
using java.awt;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.impl.nlayout.graph;

namespace com.tormera.modules.impl.nlayout
{
	/// <summary>
	/// Static helper holder; it holds no state and only doPartialLayout is exposed.
	/// </summary>
	public abstract class PartialLayoutUtil
	{
		/// <summary>
		/// Key under which every moved child and a grown parent are grouped in the returned subset,
		/// and read back for the cascade step.
		/// </summary>
		private const sbyte Added = 1;

		/**
		* Shift the children of the vComposite. After this method returns, all of the
		* children are guaranteed to reside within the Area covered by the parent vComposite.
		* If the parent is a graph, then the parent is considered to cover the whole canvas.
		*
		* This method also calls cascadeEdgeUpdate method for all new updated/changed elements.
		*
		* @param parentGraph is the root of the graph to be re-laid out
		* @param parentVertex is the parent vertex (the children to be re-laid out are the children of parentVertex).
		* Can not be null
		* @param childrenToLayout contains all the vertices that must be checked and if
		* needed updated.
		*/
		public static GraphSubset doPartialLayout(GraphImpl parentGraph,
									Vertex parentVertex,
									ArrayList childrenToLayout,
									bool parentVertexIsAllowedToBeResized)
		{
			GraphSubset response = new GraphSubsetImpl();
			// When the parent is the graph itself, no bounds are captured and the parent is never
			// grown.
			bool parentVertexIsGraph = parentGraph.Equals(parentVertex);

			// These stay null for a graph parent; the growth step below reads them only when the
			// parent is not the graph.
			Point parentPosition = null;
			Dimension parentSize = null;
			if (!parentVertexIsGraph) {
				parentPosition = new Point(parentVertex.getX(), parentVertex.getY());
				parentSize = new Dimension(
					parentVertex.getWidth(), parentVertex.getHeight());
			}

			// Keeps the parent from being added to the response more than once when several
			// children push it outward.
			bool parentChanged = false;

			Debug.logMe("\n\t parentVertexIsGraph = " + (parentVertexIsGraph ? "true" : "false"), false);
			Debug.logMe("\n\t parentPosition  = " + (parentPosition == null ? "null" : parentPosition.ToString()), false);
			Debug.logMe("\n\t parentSize = " + (parentSize == null ? "null" : parentSize.ToString()), false);
			Debug.logMe("\n\t parentVertexIsAllowedToBeResized  = "
				+ (parentVertexIsAllowedToBeResized ? "true" : "false"), false);

			//this part is for the children if any.
			for (int i = 0; i < childrenToLayout.size(); i++) {

				Vertex v = (Vertex) childrenToLayout.get(i);
				Debug.logMe("\n\t child id = = " + v.getId(), false);

				//remember old vertex size/position
				int oldX = v.getX();
				int oldY = v.getY();
				int oldW = v.getWidth();
				int oldH = v.getHeight();
				Debug.logMe("\n\t old vertex bound = " + v.getBounds(), false);

				// The corrected bounds come back as a new rectangle; the vertex itself changes
				// only when they differ from the old values.
				Rectangle child = ShapeCorrector.correctShape(parentGraph, v, parentVertexIsAllowedToBeResized);
				Debug.logMe("\n\t new vertex bound = " + child, false);

				// An unchanged child is neither added to the response nor used for parent growth,
				// so it gets no edge cascade either.
				if (child.x == oldX &&
					child.y == oldY &&
					child.width == oldW &&
					child.height == oldH
				) {
					//for performance reason
					continue;
				}
				Debug.logMe("\n\t  == >  difference is detected ", false);

				// Position is set before size, and both before the growth check, which reads the
				// new bounds from the vertex.
				v.setPosition(child.x, child.y);
				v.setSize(child.width, child.height);
				Debug.logMe("\n\t new vertex seted to vertex (child) = " + v.getBounds(), false);

				response.addTo(v, Added);
				Debug.logMe("\n\t child has been added to respone ", false);

				//set the parent's Size if needed...
				if (!parentVertexIsGraph) { //if parent is Graph then no cosideration
					// The parent's right and bottom edges come from the position captured before
					// the loop and the parent's current size.
					int currentChildMaxX = v.getX() + v.getWidth();
					int currentChildMaxY = v.getY() + v.getHeight();

					int currentParentMaxX = parentPosition.x + parentVertex.getWidth();
					int currentParentMaxY = parentPosition.y + parentVertex.getHeight();

					// Growth only extends the right and bottom edges; a child sticking out to the
					// left or top does not move the parent. Example: parent at x 0 width 100,
					// child ending at 130 makes the parent 130 wide.
					if (currentChildMaxX > currentParentMaxX
						|| currentChildMaxY > currentParentMaxY) {

						//becomes the current parent's size
						parentVertex.setWidth(
							parentVertex.getWidth() + java.lang.Math.max(0,
								currentChildMaxX - currentParentMaxX)
						);
						// The max with 0 keeps one axis from shrinking when only the other axis
						// overflows.
						parentVertex.setHeight(
							parentVertex.getHeight() + java.lang.Math.max(0,
								currentChildMaxY - currentParentMaxY)
						);

						Debug.logMe("\n\t new Parent Size "
							+ parentVertex.getBounds(), false);

						// The flag changes only after the first add, so repeated growth still
						// updates the size but does not add the parent again.
						if (!parentChanged) {
							response.addTo(parentVertex, Added);
							Debug.logMe("\n\t child has been added to respone ", false);
						}
						parentChanged = true;
					}
				}//if Parent is Graph
			}//for

			//BEGIN: ************ Cascade updates **************************
			//update edges heigth here for all new/updated vertices.
			Iterator iterator = response.get(Added);
			// The lookup can yield null when no element was added under the key, for instance when
			// nothing moved.
			if (iterator != null) {
				while (iterator.hasNext()) {
					Vertex vertex = (Vertex) iterator.next();
					// Edge updates are merged into the same response, so the caller gets vertices
					// and affected edges together.
					response.replenish(CascadeUpdater.cascadeEdgeUpdate(parentGraph, vertex));
				}//while
			}//if
			//END: ************ Cascade updates **************************

			Debug.logMe("\n\t total updaed elements " + response + "\n\n\n", false);

			return response;
		}//doPartialLayout

	}//class
}
