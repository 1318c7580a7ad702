/*
 * Connects diagram nodes and links to a layout manager: each diagram event becomes vertex or edge
 * infos, the manager works on them, and the positions or link bodies it returns are written back
 * onto the diagram shapes. Two tables tie the sides together: elementInfos maps a diagram
 * element's ReferenceId to its info, and diagramElements maps the info's graph id back to the
 * diagram element, so results coming back from the manager reach the right shape. An element must
 * be created before it is reshaped, routed or deleted, because those calls look its info up by
 * ReferenceId and skip or return null when it is absent. The constructor's setup runs before any
 * other call, since every factory lookup goes through LayoutAccess.
 */
using System;

namespace Elrevia.Together.JDiagramLayout
{
	using com.tormera.modules.nlayout;
	using com.tormera.modules.nlayout.adjustment;
	using com.tormera.modules.nlayout.@event;
	using com.tormera.modules.nlayout.graph.edge;
	using com.tormera.modules.nlayout.graph.info;
	using com.tormera.modules.nlayout.identification;
	using com.tormera.modules.nlayout.uml;

	public class LayoutConverter
	{
		
		/// <summary>
		/// Created once per converter for the diagram type given to the constructor; every layout
		/// call goes through it.
		/// </summary>
		private LayoutManager layoutManager = null;

		/// <summary>
		/// Shared with the layout manager, so the ids given to new vertex and edge infos come from
		/// the same generator the manager uses.
		/// </summary>
		private IdGenerator idGenerator = null;

		/// <summary>
		/// Keyed by a java.lang.Integer of the diagram element's ReferenceId; the values are
		/// VertexInfo for nodes and EdgeInfo for links, so each caller casts to the kind it asked
		/// for.
		/// </summary>
		private java.util.Hashtable elementInfos;

		/// <summary>
		/// Reverse of elementInfos: graph element id to the IDiagramNode or IDiagramLink, used by
		/// applyInfoStore to find which shape a returned info belongs to.
		/// </summary>
		private java.util.Hashtable diagramElements;

		/// <summary>
		/// Kept from the last doLayout call and read by performLayout when it builds the request.
		/// </summary>
		private string  algorithmName = null;
		private PrintOptions printOptions = null;
		private static bool layoutInProgress = false;

		/// <summary>
		/// Order matters: install runs before the LayoutAccess factory lookups, and the id
		/// generator is given to the manager before any info is created.
		/// </summary>
		public LayoutConverter(DiagramType dt)
		{
			com.tormera.modules.impl.nlayout.LServiceManagerImpl.install();
			this.elementInfos = new java.util.Hashtable();
			this.diagramElements = new java.util.Hashtable();
			this.layoutManager = LayoutAccess.getLayoutFactoryManager().getLayoutFactory().createLayoutManager(dt, null);
			this.idGenerator = LayoutAccess.getLayoutFactoryManager().getIdentificationFactory().createIdGenerator();
			this.layoutManager.setIdGenerator(this.idGenerator);
		}

		
		/// <summary>
		/// Registers a node with the manager and moves its shape to the position the manager
		/// returns. It returns early when createVertexInfo gives null, which happens when the
		/// node's ReferenceId is already registered, so adding the same node twice does nothing. If
		/// the manager throws MethodCannotBeApplied, the node stays registered but keeps its
		/// current location.
		/// </summary>
		public virtual void  nodeAdded(Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramNode node, bool avoidOverlapping)
		{
			LayoutConverter self = this;
			VertexInfo vertexInfo = self.createVertexInfo(node, avoidOverlapping);
			if (vertexInfo == null)
			{
				return ;
			}
			
			try
			{
				// The manager may return a different info than the one it was given, or null; only
				// a non-null result is applied to the shape.
				vertexInfo = self.layoutManager.vertexCreated(vertexInfo, avoidOverlapping);
				if (vertexInfo != null)
				{
					self.applyVertexInfo(vertexInfo, node);
				}
			}
			catch (MethodCannotBeApplied e)
			{
			}
		}
		
		
		/// <summary>
		/// Copies the node's new bounds into its stored info, then writes back what the manager
		/// returns: vertices only when avoidOverlapping is set, edges in every case.
		/// </summary>
		public virtual void  nodeReshaped(Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramNode node, bool avoidOverlapping)
		{
			LayoutConverter self = this;
			VertexInfo vertexInfo = self.updateVertexInfo(node);
			try
			{
				InfoStore store = self.layoutManager.vertexReshaped(vertexInfo, avoidOverlapping);
				self.applyInfoStore(store, self.diagramElements, avoidOverlapping, true);
			}
			catch (MethodCannotBeApplied e)
			{
			}
		}
		
		
		/// <summary>
		/// Drops the node from both tables before telling the manager. An unknown id only removes a
		/// key that is not there and never reaches the manager.
		/// </summary>
		public virtual void  nodeDeleted(int nodeId)
		{
			VertexInfo vertexInfo = (VertexInfo) this.elementInfos.get(new java.lang.Integer(nodeId));
			this.elementInfos.remove(new java.lang.Integer(nodeId));
			if (vertexInfo != null)
			{
				this.diagramElements.remove(((GraphElementInfo) vertexInfo).getId());
				this.layoutManager.vertexDeleted(((GraphElementInfo) vertexInfo).getId());
			}
		}

		/// <summary>
		/// Builds the edge info from the link's current points and passes isBodyCalculationRequired
		/// to the manager. Nothing happens when either end is not a registered node, because
		/// createEdgeInfo then returns null.
		/// </summary>
		public virtual void  linkCreated(Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramLink link, bool isBodyCalculationRequired)
		{
			LayoutConverter self = this;
			EdgeInfo edgeInfo = self.createEdgeInfo(link), createdInfo = null;
			if (edgeInfo == null)
			{
				return ;
			}
			
			try
			{
				createdInfo = self.layoutManager.edgeCreated(edgeInfo, isBodyCalculationRequired);
			}
			catch (MethodCannotBeApplied e)
			{
			}
			// When the manager returns null or throws, the info built from the shape is applied,
			// so the link is rewritten with its own geometry.
			if (createdInfo != null)
			{
				edgeInfo = createdInfo;
			}
			self.applyEdgeInfo(edgeInfo, link);
		}
		
		
		/// <summary>
		/// Returns the manager's predicted body for a link as a polyline. The stored body is first
		/// refreshed from the shape's current points. The result has one more point than there are
		/// segments: the first segment's out point, then each segment's in point. For example,
		/// three segments give four points. It returns null for an unregistered link or when the
		/// manager gives no prediction.
		/// </summary>
		public virtual System.Drawing.Point[] calculateLink(Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramLink link, System.Drawing.Point actPt, int segNo, bool isPoint)
		{
			LayoutConverter self = this;
			EdgeInfo edgeInfo = self.updateEdgeInfo(link);
			if (edgeInfo == null)
			{
				return null;
			}
			// The request is keyed by the edge's graph id; actPt is converted to a java.awt.Point,
			// and segNo and isPoint are passed on unchanged.
			BodyPredictionRequest request = LayoutAccess.getLayoutFactoryManager().getEventFactory().createBodyPredictionRequest(((GraphElementInfo) edgeInfo).getId(), new java.awt.Point(actPt.X,actPt.Y), segNo, isPoint);
			edgeInfo = self.layoutManager.bodyPredictionUtil(request);
			if (edgeInfo == null)
			{
				return null;
			}
			
			java.util.ArrayList body = ((EdgeInfo) edgeInfo).getBody();
			int pointCount = body.size() + 1;
			System.Drawing.Point[] points;
			if (pointCount >= 0)
			{
				points = new System.Drawing.Point[pointCount];
			}
			else
			{
				throw new java.lang.NegativeArraySizeException();
			}
			
			for (int index = 0; index < body.size(); index++)
			{
				EdgeSegmentLine segment = (EdgeSegmentLine) body.get(index);
				// Later segments add only their in point, so the polyline takes each segment to
				// start where the previous one ended.
				if (index == 0)
				{
					java.awt.Point outPoint = segment.getOutPoint();
					points[index] = new System.Drawing.Point(outPoint.x,outPoint.y);
				}
				java.awt.Point inPoint = segment.getInPoint();
				points[index + 1] = new System.Drawing.Point(inPoint.x,inPoint.y);
			}
			
			return points;
		}
		
		
		/// <summary>
		/// Refreshes the stored body from the shape and writes it straight back without asking the
		/// manager. An unregistered link gives null, which applyEdgeInfo ignores.
		/// </summary>
		public virtual void  linkReshaped(Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramLink link)
		{
			LayoutConverter self = this;
			EdgeInfo edgeInfo = self.updateEdgeInfo(link);
			self.applyEdgeInfo(edgeInfo, link);
		}
		
		
		/// <summary>
		/// Unlike nodeDeleted, this tells the manager before the reverse table is cleared. The
		/// ReferenceId entry is removed whether or not it was known.
		/// </summary>
		public virtual void  linkDeleted(int linkId)
		{
			EdgeInfo edgeInfo = (EdgeInfo) this.elementInfos.get(new java.lang.Integer(linkId));
			if (edgeInfo != null)
			{
				this.layoutManager.edgeDeleted(((GraphElementInfo) edgeInfo).getId());
				this.diagramElements.remove(((GraphElementInfo) edgeInfo).getId());
			}
			this.elementInfos.remove(new java.lang.Integer(linkId));
		}
		
		
		/// <summary>
		/// Registers every element of the group in one store and lets the manager place them.
		/// createVertexInfo is always called with avoidOverlapping set to true here. Returned
		/// vertices are applied only when avoidNodeOverlapping is set, and edges in every case.
		/// Links must follow their end nodes in the enumeration, because createEdgeInfo leaves out
		/// a link whose ends are not yet registered.
		/// </summary>
		public virtual void  selectedGroupCreated(System.Collections.IEnumerator createdElements, bool avoidNodeOverlapping, bool recalculateLinkBody)
		{
			LayoutConverter self = this;
			InfoStore store = self.createInfoStore(createdElements, true);
			store = self.layoutManager.selectedGroupCreated(store, avoidNodeOverlapping, recalculateLinkBody);
			self.applyInfoStore(store, self.diagramElements, avoidNodeOverlapping, true);
		}
		
		
		/// <summary>
		/// Same flow as selectedGroupCreated, but it updates existing infos from the current shapes
		/// instead of registering new ones.
		/// </summary>
		public virtual void  selectedGroupReshaped(System.Collections.IEnumerator reshapedElements, bool avoidNodeOverlapping, bool recalculateLinkBody)
		{
			LayoutConverter self = this;
			InfoStore store = self.createInfoStore(reshapedElements, false);
			store = self.layoutManager.selectedGroupReshaped(store, avoidNodeOverlapping, recalculateLinkBody);
			self.applyInfoStore(store, self.diagramElements, avoidNodeOverlapping, true);
		}
		
		
		/// <summary>
		/// Collects the graph ids of known elements and clears both tables for each element, then
		/// tells the manager about all of them in one call. An unknown element adds no id, but its
		/// ReferenceId key is still removed.
		/// </summary>
		public virtual void  selectedGroupDeleted(System.Collections.IEnumerator deletedElements)
		{
			java.util.ArrayList deletedIds = new java.util.ArrayList();
			while (deletedElements.MoveNext())
			{
				Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramElement element = (Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramElement) deletedElements.Current;
				GraphElementInfo info = (GraphElementInfo) this.elementInfos.get(new java.lang.Integer(element.ReferenceId));
				if (info != null)
				{
					deletedIds.add(info.getId());
				}
			if (element != null)
				{
					this.elementInfos.remove(new java.lang.Integer(element.ReferenceId));
				}
			if (info != null)
				{
					this.diagramElements.remove(info.getId());
				}
			}
			this.layoutManager.selectedGroupDeleted(deletedIds);
		}
		
		
		/// <summary>
		/// Refreshes the stored infos from the current shapes and passes them to the manager;
		/// nothing it returns is applied to the diagram.
		/// </summary>
		public virtual void  selectedGroupUpdated(System.Collections.IEnumerator updatedElements)
		{
			LayoutConverter self = this;
			InfoStore store = self.createInfoStore(updatedElements, false);
			self.layoutManager.selectedGroupUpdated(store);
		}
		
		
		/// <summary>
		/// Reorders the given links, or passes null to orderEdges when no enumerator is given.
		/// Links that are not registered are left out of the id list. Only edges from the returned
		/// store are applied; vertices are not.
		/// </summary>
		public virtual void  routeLinks(System.Collections.IEnumerator diagramLinks)
		{
			LayoutConverter self = this;
			InfoStore store = null;
			try
			{
				if (diagramLinks != null)
				{
					java.util.List edgeIds = new java.util.ArrayList();
					while (diagramLinks.MoveNext())
					{
						Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramLink link = (Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramLink) diagramLinks.Current;
						EdgeInfo edgeInfo = (EdgeInfo) self.elementInfos.get(new java.lang.Integer(((Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramElement) link).ReferenceId));
						if (edgeInfo != null)
						{
							edgeIds.add(((GraphElementInfo) edgeInfo).getId());
						}
					}
					store = self.layoutManager.orderEdges(edgeIds);
				}
				else
				{
					store = self.layoutManager.orderEdges(null);
				}
			}
			catch (MethodCannotBeApplied e)
			{
			}
			// If orderEdges threw, store is still null here and nothing is applied.
			if (store != null)
			{
				self.applyInfoStore(store, self.diagramElements, false, true);
			}
		}

		/// <summary>
		/// The options and algorithm name stay in fields after the call.
		/// </summary>
		public virtual void  doLayout(PrintOptions po, string  algName)
		{
			LayoutConverter self = this;
			this.printOptions = po;
			this.algorithmName = algName;
			self.performLayout();
		}
		
		/// <summary>
		/// Copies every vertex and edge info from the response into a new store, so applyInfoStore
		/// writes both kinds back in one pass. Infos whose ids have no entry in diagramElements are
		/// skipped there.
		/// </summary>
		private void  performLayout()
		{
			LayoutConverter self = this;
			LayoutRequest request = LayoutAccess.getLayoutFactoryManager().getEventFactory().createLayoutRequest();
			
			request.setPrintOptions(this.printOptions);
			request.setAlgorithmName(this.algorithmName);
			LayoutResponse response = self.layoutManager.doLayout(request);
			InfoStore store = LayoutAccess.getLayoutFactoryManager().getGraphElementFactory().createInfoStore();
			java.util.Iterator vertices = response.getVerticesInfos();
			
			while (vertices.hasNext())
			{
				VertexInfo vertexInfo = (VertexInfo) vertices.next();
				store.addVertexInfo(vertexInfo);
			}
			java.util.Iterator edges = response.getEdgesInfos();
			while (edges.hasNext())
			{
				EdgeInfo edgeInfo = (EdgeInfo) edges.next();
				store.addEdgeInfo(edgeInfo);
			}
			self.applyInfoStore(store, self.diagramElements, true, true);
			layoutInProgress = false;
			return ;
		}
		
		public virtual void  setLinkRepresentation(sbyte linkRepresentation)
		{
			this.layoutManager.setEdgeRepresentation(linkRepresentation);
		}
		
		/// <summary>
		/// Copies the manager's Java list into a .NET ArrayList, casting each entry to string, so
		/// callers get a System.Collections enumerator.
		/// </summary>
		public virtual System.Collections.IEnumerator getAlgorithmsNames()
		{
			java.util.List names = this.layoutManager.getAlgorithmsNames();
			System.Collections.ArrayList result = new System.Collections.ArrayList();
			for (int ct = 0; ct < names.size(); ct++)
			{
				string name = (string) names.get(ct);
				result.Add(name);
			}
			System.Collections.IEnumerator enumerator = result.GetEnumerator();
			return enumerator;
		}
		
		/// <summary>
		/// Looks up each returned info by graph id in elements and writes it to the matching node
		/// or link. Ids with no diagram element are skipped, and a null iterator counts as empty.
		/// The two flags choose whether vertices, edges or both are written.
		/// </summary>
		private void  applyInfoStore(InfoStore store, java.util.Hashtable elements, bool applyVertices, bool applyEdges)
		{
			LayoutConverter self = this;
			if (applyVertices)
			{
				java.util.Iterator vertices = store.getVerticesInfos();
				if (vertices != null)
				{
					while (vertices.hasNext())
					{
						VertexInfo vertexInfo = (VertexInfo) vertices.next();
						Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramNode node = (Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramNode) elements.get(((GraphElementInfo) vertexInfo).getId());
						if (node != null)
						{
							self.applyVertexInfo(vertexInfo, node);
						}
					}
				}
			}
			if (applyEdges)
			{
				java.util.Iterator edges = store.getEdgesInfos();
				if (edges != null)
				{
					while (edges.hasNext())
					{
						EdgeInfo edgeInfo = (EdgeInfo) edges.next();
						Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramLink link = (Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramLink) elements.get(((GraphElementInfo) edgeInfo).getId());
						if (link != null)
						{
							self.applyEdgeInfo(edgeInfo, link);
						}
					}
				}
			}
		}
		
		
		/// <summary>
		/// Only the location is written; the size held in the info is not applied to the shape.
		/// </summary>
		private void  applyVertexInfo(VertexInfo vertexInfo, Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramNode node)
		{
			((Elrevia.Together.OpenAPI3.Diagram.Shape.INodeShape) node.NodeShape).Location = new System.Drawing.Point(vertexInfo.getX(), vertexInfo.getY());
		}
		
		
		/// <summary>
		/// Rewrites the link shape from the info's body. willChange is called first, then events
		/// are locked while the points are removed and rebuilt, and changed is called after they
		/// are unlocked. The first segment's out point becomes the source, the last segment's in
		/// point becomes the destination, and the out point of every later segment becomes a bend
		/// point.
		/// </summary>
		private void  applyEdgeInfo(EdgeInfo edgeInfo, Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramLink link)
		{
			if (edgeInfo == null)
			{
				return ;
			}
			
			Elrevia.Together.OpenAPI3.Diagram.Shape.ILinkShape shape = link.LinkShape;
			java.util.ArrayList body = edgeInfo.getBody();
			if (body != null)
			{
				((Elrevia.Together.OpenAPI3.Diagram.Shape.IShape) shape).willChange();
				((Elrevia.Together.OpenAPI3.Diagram.Shape.IShape) shape).EventsLocked = true;
				shape.removePoints();
				java.awt.Point sourcePoint = ((EdgeSegmentLine) body.get(0)).getOutPoint();
				java.awt.Point destinationPoint = ((EdgeSegmentLine) body.get(body.size() - 1)).getInPoint();
				shape.SourcePoint = new System.Drawing.Point(sourcePoint.x, sourcePoint.y);
				shape.DestinationPoint = new System.Drawing.Point(destinationPoint.x, destinationPoint.y);
				// Walks backwards and inserts each bend at index 1, just after the source, so the
				// bends end up in body order. With segments s0, s1 and s2, s2's out point goes in
				// first, then s1's out point is placed before it.
				for (int index = body.size() - 1; index >= 1; index += -1)
				{
					EdgeSegmentLine segment = (EdgeSegmentLine) body.get(index);
					java.awt.Point bendPoint = segment.getOutPoint();
					shape.insertPointAt(new System.Drawing.Point(bendPoint.x, bendPoint.y), 1);
				}
				((Elrevia.Together.OpenAPI3.Diagram.Shape.IShape) shape).EventsLocked = false;
				((Elrevia.Together.OpenAPI3.Diagram.Shape.IShape) shape).changed();
			}
		}
		
		
		/// <summary>
		/// Builds and registers a vertex info from the node's LinkAttachBox, and returns null when
		/// the ReferenceId is already registered. A parent id is set only when the node's container
		/// itself has a container. An unregistered container is first added through nodeAdded,
		/// which repeats this up the nesting chain, so parents are registered before their
		/// children.
		/// </summary>
		private VertexInfo createVertexInfo(Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramNode node, bool avoidOverlapping)
		{
			if (this.elementInfos.containsKey(new java.lang.Integer(((Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramElement) node).ReferenceId)))
			{
				return null;
			}
			
			System.Drawing.Rectangle bounds = ((Elrevia.Together.OpenAPI3.Diagram.Shape.INodeShape) node.NodeShape).LinkAttachBox;
			Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramNode container = ((Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramElement) node).ContainerHolder;
			GraphElementId parentId = null;
			if (((Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramElement) container).ContainerHolder != null)
			{
				VertexInfo containerInfo = (VertexInfo) this.elementInfos.get(new java.lang.Integer(((Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramElement) container).ReferenceId));
				if (containerInfo != null)
				{
					parentId = ((GraphElementInfo) containerInfo).getId();
				}
				else
				{
					this.nodeAdded(container, avoidOverlapping);
					containerInfo = (VertexInfo) this.elementInfos.get(new java.lang.Integer(((Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramElement) container).ReferenceId));
					if (containerInfo != null)
					{
						parentId = ((GraphElementInfo) containerInfo).getId();
					}
				}
			}
			VertexInfo vertexInfo = LayoutAccess.getLayoutFactoryManager().getGraphElementFactory().createVertexInfo(this.idGenerator.getWhiteId());
			if (parentId != null)
			{
				((GraphElementInfo) vertexInfo).setParentId(parentId);
			}
			vertexInfo.setPosition(bounds.X,bounds.Y);
			vertexInfo.setSize(bounds.Width, bounds.Height);
			// Both tables are filled before returning, so the node counts as registered even if
			// the manager later rejects it.
			this.elementInfos.put(new java.lang.Integer(((Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramElement) node).ReferenceId), vertexInfo);
			this.diagramElements.put(((GraphElementInfo) vertexInfo).getId(), node);
			VertexInfo result;
			result = vertexInfo;
			return result;
		}
		
		
		/// <summary>
		/// Returns null for an unregistered node. Otherwise it updates the info stored at creation
		/// in place with the current bounds.
		/// </summary>
		private VertexInfo updateVertexInfo(Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramNode node)
		{
			System.Drawing.Rectangle bounds = ((Elrevia.Together.OpenAPI3.Diagram.Shape.INodeShape) node.NodeShape).LinkAttachBox;
			VertexInfo vertexInfo = (VertexInfo) this.elementInfos.get(new java.lang.Integer(((Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramElement) node).ReferenceId));
			if (vertexInfo != null)
			{
				vertexInfo.setPosition(bounds.X,bounds.Y);
				vertexInfo.setSize(bounds.Width, bounds.Height);
			}
			VertexInfo result;
			result = vertexInfo;
			return result;
		}
		
		
		/// <summary>
		/// Returns null, without registering anything, when either end is not a registered node.
		/// Links whose Metaclass is Generalization Link or Implementation Link are marked
		/// hierarchical. The body has one segment for each pair of neighbouring shape points, so n
		/// points give n - 1 segments; for example, four points give three segments.
		/// </summary>
		private EdgeInfo createEdgeInfo(Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramLink link)
		{
			Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramElement source = link.Source;
			Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramElement destination = link.Destination;
			EdgeInfo edgeInfo = LayoutAccess.getLayoutFactoryManager().getGraphElementFactory().createEdgeInfo(this.idGenerator.getWhiteId());
			VertexInfo sourceInfo = (VertexInfo) this.elementInfos.get(new java.lang.Integer(source.ReferenceId)), destinationInfo = (VertexInfo) this.elementInfos.get(new java.lang.Integer(destination.ReferenceId));
			if (sourceInfo == null || destinationInfo == null)
			{
				return null;
			}
			
			edgeInfo.setStartElementId(((GraphElementInfo) sourceInfo).getId());
			edgeInfo.setEndElementId(((GraphElementInfo) destinationInfo).getId());
			if (((Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramElement) link).Metaclass.Equals("Generalization Link") || ((Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramElement) link).Metaclass.Equals("Implementation Link"))
			{
				edgeInfo.setHierarchical(true);
			}
			java.util.ArrayList body = new java.util.ArrayList();
			for (int index = 1; index < ((Elrevia.Together.OpenAPI3.Diagram.Shape.ILinkShape) link.LinkShape).pointCount(); index++)
			{
				System.Drawing.Point startPoint = ((Elrevia.Together.OpenAPI3.Diagram.Shape.ILinkShape) link.LinkShape).getPointAt(index - 1), endPoint = ((Elrevia.Together.OpenAPI3.Diagram.Shape.ILinkShape) link.LinkShape).getPointAt(index);
				java.awt.Point outPoint = new java.awt.Point(startPoint.X,startPoint.Y), inPoint = new java.awt.Point(endPoint.X,endPoint.Y);
				EdgeSegmentLine segment = LayoutAccess.getLayoutFactoryManager().getGraphElementFactory().createEdgeSegmentLine(outPoint, inPoint);
				body.add(segment);
			}
			edgeInfo.setBody(body);
			this.elementInfos.put(new java.lang.Integer(((Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramElement) link).ReferenceId), edgeInfo);
			this.diagramElements.put(((GraphElementInfo) edgeInfo).getId(), link);
			EdgeInfo result;
			result = edgeInfo;
			return result;
		}
		
		
		/// <summary>
		/// Replaces the stored body with segments rebuilt from the shape's current points, in the
		/// same way as createEdgeInfo, and returns the stored info. Unregistered links give null.
		/// </summary>
		private EdgeInfo updateEdgeInfo(Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramLink link)
		{
			EdgeInfo edgeInfo = (EdgeInfo) this.elementInfos.get(new java.lang.Integer(((Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramElement) link).ReferenceId));
			if (edgeInfo == null)
			{
				return null;
			}
			
			java.util.ArrayList body = new java.util.ArrayList();
			for (int index = 1; index < ((Elrevia.Together.OpenAPI3.Diagram.Shape.ILinkShape) link.LinkShape).pointCount(); index++)
			{
				System.Drawing.Point startPoint = ((Elrevia.Together.OpenAPI3.Diagram.Shape.ILinkShape) link.LinkShape).getPointAt(index - 1), endPoint = ((Elrevia.Together.OpenAPI3.Diagram.Shape.ILinkShape) link.LinkShape).getPointAt(index);
				java.awt.Point outPoint = new java.awt.Point(startPoint.X,startPoint.Y), inPoint = new java.awt.Point(endPoint.X,endPoint.Y);
				EdgeSegmentLine segment = LayoutAccess.getLayoutFactoryManager().getGraphElementFactory().createEdgeSegmentLine(outPoint, inPoint);
				body.add(segment);
			}
			edgeInfo.setBody(body);
			EdgeInfo result;
			result = edgeInfo;
			return result;
		}

		/// <summary>
		/// Any element that is not an IDiagramNode is cast to IDiagramLink. Links whose ends are
		/// not registered give a null edge info, which is left out of the store.
		/// </summary>
		private InfoStore createInfoStore(System.Collections.IEnumerator elements, bool isCreation)
		{
			LayoutConverter self = this;
			InfoStore store = LayoutAccess.getLayoutFactoryManager().getGraphElementFactory().createInfoStore();
			Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramNode node;
			VertexInfo vertexInfo;
			Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramLink link;
			EdgeInfo edgeInfo;
			while (elements.MoveNext())
			{
				if (elements.Current is Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramNode)
				{
					node = (Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramNode) elements.Current;
					vertexInfo = null;
					if (isCreation)
					{
						vertexInfo = self.createVertexInfo(node, true);
					}
					else
					{
						vertexInfo = self.updateVertexInfo(node);
					}
					store.addVertexInfo(vertexInfo);
				}
				else
				{
					link = (Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramLink) elements.Current;
					edgeInfo = null;
					if (isCreation)
					{
						edgeInfo = self.createEdgeInfo(link);
					}
					else
					{
						edgeInfo = self.updateEdgeInfo(link);
					}
					if (edgeInfo != null)
					{
						store.addEdgeInfo(edgeInfo);
					}
				}
			}
			InfoStore result = store;
			return result;
		}
		
		public static void  showProgressDialog()
		{
		}
		
		public static void  hideProgressDialog()
		{
		}
		
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;"), com.ms.vjsharp.cor.JavaFlags(4227076)]
		public virtual object  MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			object clone;
			clone = base.MemberwiseClone();
			return clone;
		} //method clone
		
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override string  ToString()
		{
			string text;
			text = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			return text;
		} //method toString
	}
	
}
