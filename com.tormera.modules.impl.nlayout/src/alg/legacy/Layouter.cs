/*
 * Wraps one of three strategy layouters and prepares the graph before it runs. Links with
 * direction 2 are turned round, sync bars are turned to lie along the layout direction, and nested
 * vertices are folded into their outermost container, so the strategy sees only top-level vertices
 * and the links between them. Afterwards the nesting and the turned links are undone. myVertices
 * and myEdges are the working graph. While packed, the full graph sits in the saved fields, and
 * the other collections record what to restore, so each packVertices needs one unpackVertices
 * before the next.
 */
using System;
namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	public sealed partial class Layouter : com.tormera.modules.impl.nlayout.alg.legacy.AbstractLayouter
	{
		/// <summary>
		/// The strategy chosen in the constructor; it receives the packed working graph and never
		/// sees nested vertices.
		/// </summary>
		private com.tormera.modules.impl.nlayout.alg.legacy.AbstractLayouter myLayouter;
		private com.tormera.modules.impl.nlayout.alg.legacy.Optioner myOptioner;
		private global::java.util.Vector myVertices;
		private global::java.util.Vector myEdges;
		/// <summary>
		/// Non-null only between packVertices and unpackVertices; unpackVertices tests it to know
		/// whether anything was packed.
		/// </summary>
		private global::java.util.Vector mySavedVertices;
		private global::java.util.Vector mySavedEdges;
		private global::java.util.Vector myPackedVertices;
		/// <summary>
		/// Links whose two ends share one outermost container; they leave the working graph and
		/// keep points and icons relative to that container.
		/// </summary>
		private global::java.util.Vector myInnerEdges;
		private global::java.util.Vector myReconnectedEdges;
		/// <summary>
		/// Keyed by edge, these hold the real end vertex wherever an end was pointed at its
		/// container; an end that was not redirected has no entry.
		/// </summary>
		private global::java.util.HashMap mySourceVertices;
		private global::java.util.HashMap myTargetVertices;
		public Layouter(com.tormera.modules.impl.nlayout.alg.legacy.Optioner optioner)
		{
			myVertices = null;
			myEdges = null;
			mySavedVertices = null;
			mySavedEdges = null;
			myPackedVertices = null;
			myInnerEdges = null;
			myReconnectedEdges = null;
			mySourceVertices = null;
			myTargetVertices = null;
			myOptioner = optioner;
			// layoutType 1, 2 and 3 select the auto, increment and semiauto strategies; anything
			// else fails here.
			switch (optioner.layoutType)
			{
				case 1:
				{
					myLayouter = new com.tormera.modules.impl.nlayout.alg.legacy.auto.Layouter(optioner);
					break;
				}

				case 2:
				{
					myLayouter = new com.tormera.modules.impl.nlayout.alg.legacy.increment.Layouter(optioner);
					break;
				}

				case 3:
				{
					myLayouter = new com.tormera.modules.impl.nlayout.alg.legacy.semiauto.Layouter(optioner);
					break;
				}

				default:
				{
					throw new global::java.lang.RuntimeException();
				}
			}
		}
		/// <summary>
		/// For links with direction 2, swaps the ends, reverses the bend points and swaps icon
		/// horizontal positions 1 and 2 so the link reads the other way.
		/// </summary>
		private void revertEdges()
		{
			for (int i = 0; i < myEdges.size(); i++)
			{
				com.tormera.modules.impl.nlayout.alg.legacy.Edge edge = (com.tormera.modules.impl.nlayout.alg.legacy.Edge) myEdges.elementAt(i);
				// Reverting is its own inverse: running it twice restores the ends, the point
				// order and the icon codes. This is why it can run both before and after the
				// layout.
				if (edge.getDirected() == 2)
				{
					com.tormera.modules.impl.nlayout.alg.legacy.Vertex vertex = edge.vertex1;
					edge.vertex1 = edge.vertex2;
					edge.vertex2 = vertex;
					// revert points
					com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point[] points = new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point[edge.getPointCount()];
					for (int j = 0; j < points.Length; j++)
					{
						points[j] = edge.getPointAt(j);
					}
					edge.resetPoints();
					for (int k = points.Length - 1; k >= 0; k += -1)
					{
						edge.addPoint(points[k]);
					}
					// revert icons
					for (int l = 0; l < edge.getIconCount(); l++)
					{
						com.tormera.modules.impl.nlayout.alg.legacy.Icon icon = edge.getIconAt(l);
						// Only near-source and near-target codes swap; a medium icon stays because
						// the middle of the reversed line is the same place.
						if (icon.getHorPos() == 1)
						{
							icon.setHorPos(2);
						}
						else
						{
							if (icon.getHorPos() == 2)
							{
								icon.setHorPos(1);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Hides nested vertices inside their outermost container so the strategy lays out only
		/// top-level vertices; coordinates become relative to that container.
		/// </summary>
		private void packVertices()
		{
			global::java.util.Vector vertices = null;
			global::java.util.Vector edges = null;
			// create only in case we have packs
			for (int i = 0; i < myVertices.size(); i++)
			{
				com.tormera.modules.impl.nlayout.alg.legacy.Vertex vertex = (com.tormera.modules.impl.nlayout.alg.legacy.Vertex) myVertices.elementAt(i);
				if (vertex.myContainingVertex != null)
				{
					// Allocated only when some vertex is nested; otherwise unpackVertices sees no
					// saved graph and does nothing.
					vertices = new global::java.util.Vector();
					edges = new global::java.util.Vector();
					myPackedVertices = new global::java.util.Vector();
					myInnerEdges = new global::java.util.Vector();
					myReconnectedEdges = new global::java.util.Vector();
					mySourceVertices = new global::java.util.HashMap();
					myTargetVertices = new global::java.util.HashMap();
					break;
				}
			}
			if (vertices == null)
			{
				return;
			}
			// repack vertices
			for (int j = 0; j < myVertices.size(); j++)
			{
				com.tormera.modules.impl.nlayout.alg.legacy.Vertex vertex = (com.tormera.modules.impl.nlayout.alg.legacy.Vertex) myVertices.elementAt(j);
				com.tormera.modules.impl.nlayout.alg.legacy.Vertex container = com.tormera.modules.impl.nlayout.alg.legacy.Layouter.getOutermostVertex(vertex);
				// A nested vertex leaves the working graph and gets coordinates relative to its
				// outermost container, e.g. (150,80) inside a container at (100,50) becomes
				// (50,30).
				if (container != null)
				{
					myPackedVertices.addElement(vertex);
					vertex.setX(vertex.getX() - container.getX());
					vertex.setY(vertex.getY() - container.getY());
				}
				else
				{
					vertices.addElement(vertex);
				}
			}
			for (int k = 0; k < myEdges.size(); k++)
			{
				com.tormera.modules.impl.nlayout.alg.legacy.Edge edge = (com.tormera.modules.impl.nlayout.alg.legacy.Edge) myEdges.elementAt(k);
				com.tormera.modules.impl.nlayout.alg.legacy.Vertex source = edge.vertex1;
				com.tormera.modules.impl.nlayout.alg.legacy.Vertex target = edge.vertex2;
				com.tormera.modules.impl.nlayout.alg.legacy.Vertex sourceContainer = com.tormera.modules.impl.nlayout.alg.legacy.Layouter.getOutermostVertex(source);
				com.tormera.modules.impl.nlayout.alg.legacy.Vertex targetContainer = com.tormera.modules.impl.nlayout.alg.legacy.Layouter.getOutermostVertex(target);
				// A link between two top-level vertices stays in the working graph unchanged.
				if (sourceContainer == null && targetContainer == null)
				{
					edges.addElement(edge);
				}
				else
				{
					// A link crossing containers is reattached to the outermost containers and its
					// real ends are kept in the maps.
					if (sourceContainer != targetContainer)
					{
						myReconnectedEdges.addElement(edge);
						// Only a nested end is redirected; a top-level end keeps its vertex and
						// gets no map entry.
						if (sourceContainer != null)
						{
							mySourceVertices.put(edge, source);
							edge.vertex1 = sourceContainer;
						}
						if (targetContainer != null)
						{
							myTargetVertices.put(edge, target);
							edge.vertex2 = targetContainer;
						}
						edges.addElement(edge);
					}
					else
					{
						// remove link from the graph, save it on the side
						// and make literally the same that is done for
						// ordinary vertex
						myInnerEdges.addElement(edge);
						// Both ends share one outermost container, possibly at different depths;
						// bend points and icons are shifted by that container's position, like the
						// packed vertices.
						for (int l = 0; l < edge.getPointCount(); l++)
						{
							com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point point = edge.getPointAt(l);
							point.setX(point.getX() - sourceContainer.getX());
							point.setY(point.getY() - sourceContainer.getY());
						}
						for (int m = 0; m < edge.getIconCount(); m++)
						{
							com.tormera.modules.impl.nlayout.alg.legacy.Icon icon = edge.getIconAt(m);
							icon.setX(icon.getX() - sourceContainer.getX());
							icon.setY(icon.getY() - sourceContainer.getY());
						}
					}
				}
			}
			// The packed lists replace the working graph; the full graph is kept for
			// unpackVertices.
			mySavedVertices = myVertices;
			// remember old graph
			mySavedEdges = myEdges;
			// remember old graph
			myVertices = vertices;
			myEdges = edges;
		}
		/// <summary>
		/// Reverses packVertices; returns false when nothing was packed.
		/// </summary>
		private bool unpackVertices()
		{
			if (mySavedVertices == null)
			{
				return false;
			}
			int i;
			// reconnect links to its original end origin end vertex
			for (i = 0; i < myReconnectedEdges.size(); i++)
			{
				com.tormera.modules.impl.nlayout.alg.legacy.Edge edge = (com.tormera.modules.impl.nlayout.alg.legacy.Edge) myReconnectedEdges.elementAt(i);
				// restore reference reconnection
				com.tormera.modules.impl.nlayout.alg.legacy.Vertex source = (com.tormera.modules.impl.nlayout.alg.legacy.Vertex) mySourceVertices.@get(edge);
				// A null lookup means that end was never redirected, so it keeps its current
				// vertex.
				if (source != null)
				{
					edge.vertex1 = source;
				}
				com.tormera.modules.impl.nlayout.alg.legacy.Vertex target = (com.tormera.modules.impl.nlayout.alg.legacy.Vertex) myTargetVertices.@get(edge);
				if (target != null)
				{
					edge.vertex2 = target;
				}
			}
			// unpack ordinary vertices
			for (i = 0; i < myPackedVertices.size(); i++)
			{
				com.tormera.modules.impl.nlayout.alg.legacy.Vertex vertex = (com.tormera.modules.impl.nlayout.alg.legacy.Vertex) myPackedVertices.elementAt(i);
				com.tormera.modules.impl.nlayout.alg.legacy.Vertex container = com.tormera.modules.impl.nlayout.alg.legacy.Layouter.getOutermostVertex(vertex);
				// Uses the container's new position, so relative coordinates follow the moved
				// container.
				vertex.setX(vertex.getX() + container.getX());
				vertex.setY(vertex.getY() + container.getY());
			}
			// unpack links
			for (i = 0; i < myInnerEdges.size(); i++)
			{
				com.tormera.modules.impl.nlayout.alg.legacy.Edge innerEdge = (com.tormera.modules.impl.nlayout.alg.legacy.Edge) myInnerEdges.elementAt(i);
				// Inner links were never redirected, so vertex1 still leads to the container that
				// was used when they were packed.
				com.tormera.modules.impl.nlayout.alg.legacy.Vertex edgeContainer = com.tormera.modules.impl.nlayout.alg.legacy.Layouter.getOutermostVertex(innerEdge.vertex1);
				for (int j = 0; j < innerEdge.getPointCount(); j++)
				{
					com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point point = innerEdge.getPointAt(j);
					point.setX(point.getX() + edgeContainer.getX());
					point.setY(point.getY() + edgeContainer.getY());
				}
				for (int k = 0; k < innerEdge.getIconCount(); k++)
				{
					com.tormera.modules.impl.nlayout.alg.legacy.Icon icon = innerEdge.getIconAt(k);
					icon.setX(icon.getX() + edgeContainer.getX());
					icon.setY(icon.getY() + edgeContainer.getY());
				}
			}
			// restore links, return old graph back
			myVertices = mySavedVertices;
			myEdges = mySavedEdges;
			// Clearing the saved graph makes a later call without packing return false.
			mySavedVertices = null;
			mySavedEdges = null;
			myPackedVertices = null;
			myInnerEdges = null;
			myReconnectedEdges = null;
			mySourceVertices = null;
			myTargetVertices = null;
			return true;
		}

		/// <summary>
		/// Returns null for a top-level vertex rather than the vertex itself.
		/// </summary>
		private static com.tormera.modules.impl.nlayout.alg.legacy.Vertex getOutermostVertex(com.tormera.modules.impl.nlayout.alg.legacy.Vertex vertex)
		{
			// Follows the containment chain to its top, e.g. C inside B inside A gives A.
			if (vertex.myContainingVertex == null)
			{
				return null;
			}
			while (vertex.myContainingVertex != null)
			{
				vertex = vertex.myContainingVertex;
			}
			return vertex;
		}
		/// <summary>
		/// For each sync bar, when resize is set, swaps the item's width and height if its long
		/// side does not lie along the layout direction. E.g. horizontal with w 10, h 40: (40 &lt;
		/// 10) is false, which differs from true, so the node becomes 40 wide and 10 high. Every
		/// sync bar is marked long-side-only, whether or not it was resized.
		/// </summary>
		private void adjustSyncBars(global::java.util.Vector vertices, bool horizontal, bool resize)
		{
			for (int i = 0; i < vertices.size(); i++)
			{
				com.tormera.modules.impl.nlayout.alg.legacy.Vertex vertex = (com.tormera.modules.impl.nlayout.alg.legacy.Vertex) vertices.elementAt(i);
				com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutNode node = vertex;
				// The cast comes before the sync-bar test, so any non-null user object on any
				// vertex must be an Item.
				com.tormera.modules.impl.nlayout.alg.legacy.gate.Item item = (com.tormera.modules.impl.nlayout.alg.legacy.gate.Item) node.getUserObject();
				if (com.tormera.modules.impl.nlayout.alg.legacy.Layouter.isSyncBar(node))
				{
					if (resize)
					{
						int width = item.w();
						// orig width
						int height = item.h();
						// orig height
						if ((height < width) != horizontal)
						{
							item.justResize(height, width);
							item.setToAdjust(false);
							node.setWidth(height);
							node.setHeight(width);
						}
					}
					vertex.myLongSideOnly = true;
				}
			}
		}
		/// <summary>
		/// True only when the node's user object is an Item whose main property is a DiagramNode
		/// wrapping an RwiDesignNodeImpl with shape type SYNC_BAR. A null node, a null item or any
		/// other type gives false.
		/// </summary>
		public static bool isSyncBar(com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutNode lNode)
		{
			if (lNode == null)
			{
				return false;
			}
			bool result = false;
			com.tormera.modules.impl.nlayout.alg.legacy.gate.Item item = (com.tormera.modules.impl.nlayout.alg.legacy.gate.Item) lNode.getUserObject();
			if (item != null)
			{
				object mainProperty = item.getMainProperty();
				if (mainProperty is com.tormera.modules.impl.nlayout.alg.legacy.gate.DiagramNode)
				{
					object designNode = ((com.tormera.modules.impl.nlayout.alg.legacy.gate.DiagramNode) mainProperty).getObject();
					if (designNode is com.tormera.modules.impl.nlayout.alg.legacy.gate.RwiDesignNodeImpl && ((com.tormera.modules.impl.nlayout.alg.legacy.gate.RwiDesignNodeImpl) designNode).getShapeType().Equals(com.tormera.modules.impl.nlayout.alg.legacy.gate.RwiShapeType.SYNC_BAR))
					{
						result = true;
					}
				}
			}
			return result;
		}
		[global::com.ms.vjsharp.cor.JavaFlags(4227076)]
		public object MemberwiseClone()
		{
			global::com.ms.vjsharp.lang.ObjectImpl.clone(this);
			object @object = base.MemberwiseClone();
			return @object;
		}
		[global::com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override string ToString()
		{
			string @string = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			return @string;
		}
	}
}
