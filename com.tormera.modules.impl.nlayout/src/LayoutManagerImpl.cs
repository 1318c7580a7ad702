/*
 * Handles the edit and layout requests for a diagram against the graph `myGraph`, which is
 * inherited from the base class. The requests cover creating, reshaping and deleting vertices and
 * edges, resetting labels, previewing an edge body, and running full, initial, partial, inner and
 * constrained layouts. It also handles ordering edges and aligning or arranging vertices. Most
 * methods turn incoming info objects into graph changes through the vertex and edge helpers,
 * gather the changed elements in a `GraphSubset`, and pack their info into an `InfoStore` or
 * response for the caller. The layout methods run the algorithm on `myGraph` or on a separated
 * graph, then scan the results back into `myGraph`. The helper flag `lastElementWasUpdated` is
 * read straight after the helper call whose outcome it reports.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace com.tormera.modules.impl.nlayout
{
	/// <summary>
	/// Adds no fields of its own; `myGraph`, `myPropertyManager`, `myDiagramType` and
	/// `myLayoutingAlgorithm` are not declared here, so they come from `LayoutManagerAdapter` and
	/// are shared by every method below.
	/// </summary>
	public class LayoutManagerImpl
		: LayoutManagerAdapter
	{
		/// <summary>
		/// Passes the diagram type and property manager to the base class; later requests read them
		/// back through `createRequest`.
		/// </summary>
		public LayoutManagerImpl(com.tormera.modules.nlayout.uml.DiagramType diagramType, com.tormera.modules.nlayout.adjustment.PropertyManager propertyManager)
			: base(diagramType, propertyManager)
		{
		}
		
		/// <summary>
		/// Builds a vertex from the given info with the vertex helper and adds it to `myGraph`.
		/// Returns the vertex's own info only when the helper reports the element as updated. Null
		/// is returned in three cases: for null info, when the helper builds no vertex, and when
		/// the helper reports no update. In the last case the vertex has still been added, so a
		/// null return does not by itself mean nothing changed.
		/// </summary>
		public override com.tormera.modules.nlayout.graph.info.VertexInfo vertexCreated(com.tormera.modules.nlayout.graph.info.VertexInfo vertexInfo, bool avoidOverlapping)
		{
			com.tormera.modules.nlayout.graph.info.VertexInfo response;
			if ((vertexInfo == null))
			{
				response = null;
				return response;
			}
			// `avoidOverlapping` is passed through to the helper; this method itself does no
			// overlap check.
			com.tormera.modules.nlayout.graph.Vertex vertex = HelperService.getVertexHelper().createVertexFromInfo(this.myGraph, vertexInfo, avoidOverlapping, true);
			if ((vertex == null))
			{
				response = null;
				return response;
			}
			this.myGraph.addVertex(vertex);
			// The helper flag is read only after `addVertex`, and it reports on the last element
			// the helper handled.
			if (HelperService.getVertexHelper().lastElementWasUpdated())
			{
				response = vertex.getInfo();
				return response;
			}
			response = null;
			return response;
		}
		
		
		/// <summary>
		/// Applies new location parameters from the info to an existing vertex, then cascades the
		/// change to its edges. Returns the info of the elements that changed, or null when the
		/// info is null or nothing changed.
		/// </summary>
		public override com.tormera.modules.nlayout.graph.info.InfoStore vertexReshaped(com.tormera.modules.nlayout.graph.info.VertexInfo vertexInfo, bool avoidOverlapping)
		{
			if ((vertexInfo == null))
			{
				com.tormera.modules.nlayout.graph.info.InfoStore infoStore2 = null;
				return infoStore2;
			}
			com.tormera.modules.nlayout.graph.info.VertexInfo vertexInfo2 = vertexInfo;
			com.tormera.modules.nlayout.graph.Vertex vertex = HelperService.getVertexHelper().scanVertexLocationParametersFromInfo(this.myGraph, vertexInfo2, avoidOverlapping);
			// The flag is captured before `cascadeEdgeUpdate` runs, so it describes the scan of
			// this vertex and not anything done during the cascade.
			bool lastElementWasUpdated = HelperService.getVertexHelper().lastElementWasUpdated();
			com.tormera.modules.nlayout.graph.GraphSubset graphSubset = com.tormera.modules.impl.nlayout.graph.CascadeUpdater.cascadeEdgeUpdate(this.myGraph, vertex);
			com.tormera.modules.nlayout.graph.info.InfoStore infoStore = null;
			// When the helper did not update the vertex, the vertex is dropped from group 1 of the
			// subset, and only the elements reached by the cascade are reported.
			if (!lastElementWasUpdated && (graphSubset != null))
			{
				graphSubset.removeFrom(vertex, 1);
			}
			// A null or empty subset gives a null result instead of an empty store.
			if ((graphSubset != null) && !graphSubset.isEmpty())
			{
				infoStore = new com.tormera.modules.impl.nlayout.graph.info.InfoStoreImpl();
				this.packInfoToSelectedGroupResponse(graphSubset, infoStore);
			}
			com.tormera.modules.nlayout.graph.info.InfoStore infoStore3 = infoStore;
			return infoStore3;
		}
		
		/// <summary>
		/// Delegates removal of the vertex to `myGraph.deleteStar` with the given id; no null check
		/// is made here.
		/// </summary>
		public override void vertexDeleted(com.tormera.modules.nlayout.identification.GraphElementId vertexId)
		{
			this.myGraph.deleteStar(vertexId);
		}
		/// <summary>
		/// Builds an edge from the info with the edge helper, adds it to `myGraph` and returns the
		/// edge's info. Returns null for null info or when the helper builds no edge. Unlike
		/// `vertexCreated`, no helper flag is consulted.
		/// </summary>
		public override com.tormera.modules.nlayout.graph.info.EdgeInfo edgeCreated(com.tormera.modules.nlayout.graph.info.EdgeInfo edgeInfo, bool isBodyCalculationRequired)
		{
			com.tormera.modules.nlayout.graph.info.EdgeInfo response;
			if ((edgeInfo == null))
			{
				response = null;
				return response;
			}
			com.tormera.modules.nlayout.graph.Edge edge = HelperService.getEdgeHelper().createEdgeFromInfo(this.myGraph, edgeInfo);
			if ((edge == null))
			{
				response = null;
				return response;
			}
			this.myGraph.addEdge(edge);
			response = edge.getInfo();
			return response;
		}
		
		public override void edgeDeleted(com.tormera.modules.nlayout.identification.GraphElementId edgeId)
		{
			this.myGraph.deleteEdge(edgeId);
		}
		
		/// <summary>
		/// Previews the body an edge would get after one of its points is moved or bent, and leaves
		/// the graph holding the original edge afterwards. It swaps the original for a copy with a
		/// fresh id, applies `movePoint` or `bend` to the copy, and takes the copy's info if the
		/// action succeeded. Every path after the swap deletes the copy and re-adds the original.
		/// </summary>
		public override com.tormera.modules.nlayout.graph.info.EdgeInfo bodyPredictionUtil(com.tormera.modules.nlayout.@event.BodyPredictionRequest request)
		{
			// `isElement` is fixed at true. A true element essence therefore selects `movePoint`,
			// and a false one selects `bend`.
			bool isElement = true;
			com.tormera.modules.nlayout.graph.info.EdgeInfo response = null;
			
			Debug.logMe(new java.lang.StringBuffer().append("LM::bodyPredictionUtil() - request = ").append(request).ToString(), false);
			
			if ((request == null))
			{
				com.tormera.modules.nlayout.graph.info.EdgeInfo edgeInfo = response;
				return edgeInfo;
			}
			com.tormera.modules.nlayout.identification.GraphElementId edgeId = request.getEdgeId();
			com.tormera.modules.nlayout.graph.info.EdgeInfo edgeInfo2;
			// Returns null without touching the graph when the edge id is unknown.
			if ((!this.myGraph.containsEdge(edgeId)))
			{
				edgeInfo2 = response;
				return edgeInfo2;
			}
			else
			{
				com.tormera.modules.nlayout.graph.Edge edge = this.myGraph.getEdge(edgeId);
				Debug.logMe(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("LM::bodyPredictionUtil() - copiedEdge = \n").append(edge).ToString()).append("\n").ToString(), false);
				// The copy gets a new id from the graph's id generator. The original is deleted
				// before the copy is added, so only one of the two is in the graph while the
				// action runs.
				com.tormera.modules.nlayout.graph.Edge edge2 = (com.tormera.modules.nlayout.graph.Edge)edge.getCopy();
				edge2.setId(this.myGraph.getIdGenerator().getWhiteId());
				this.myGraph.deleteEdge(edge.getId());
				this.myGraph.addEdge(edge2);
				Debug.logMe(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("LM::bodyPredictionUtil() - copyEdge = \n").append(edge2).ToString()).append("\n").ToString(), false);
				java.awt.Point actionPoint = request.getActionPoint();
				com.tormera.modules.nlayout.graph.info.EdgeInfo edgeInfo3;
				// With no action point there is nothing to preview: the original is restored at
				// once and null is returned.
				if ((actionPoint == null))
				{
					this.myGraph.deleteEdge(edge2.getId());
					this.myGraph.addEdge(edge);
					edgeInfo3 = response;
					return edgeInfo3;
				}
				else
				{
					int elementNo = request.getMovedElementNo();
					bool elementEssence = request.getElementEssence();
					bool actionPerformed = false;
					if (elementEssence == isElement)
					{
						Debug.logMe("LM::bodyPredictionUtil() - copyEdge.movePoint() called", false);
						actionPerformed = edge2.movePoint(actionPoint, elementNo);
					}
					else if (!elementEssence)
					{
						Debug.logMe("LM::bodyPredictionUtil() - copyEdge.bend() called", false);
						actionPerformed = edge2.bend(actionPoint, elementNo);
					}
					
					Debug.logMe(new java.lang.StringBuffer().append("LM::bodyPredictionUtil() - actionPerformed = ").append(actionPerformed).ToString(), false);
					
					// When the edge reports that the move or bend was not performed, the response
					// stays null.
					if (actionPerformed)
					{
						response = edge2.getInfo();
					}
					// The copy is removed and the original put back, whatever the outcome, so the
					// preview never changes `myGraph`'s edges.
					this.myGraph.deleteEdge(edge2.getId());
					this.myGraph.addEdge(edge);
					com.tormera.modules.nlayout.graph.info.EdgeInfo edgeInfo = response;
					return edgeInfo;
				}
			}
		}
		
		/// <summary>
		/// Rescans the label infos of an existing edge and repositions its labels. Returns a fresh
		/// `EdgeInfoImpl` that carries only the edge id and the new label infos. Returns null for a
		/// null request or an unknown edge id.
		/// </summary>
		public override com.tormera.modules.nlayout.graph.info.EdgeInfo labelsReseted(com.tormera.modules.nlayout.@event.LabelsResetedRequest request)
		{
			com.tormera.modules.nlayout.graph.info.EdgeInfo response = null;
			
			Debug.logMe(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("LM::labelsReseted()").append("*************************************************************").ToString()).append(" \n request = \n ").ToString()).append(request).ToString(), false);
			
			if ((request == null))
			{
				com.tormera.modules.nlayout.graph.info.EdgeInfo edgeInfo = response;
				return edgeInfo;
			}
			com.tormera.modules.nlayout.identification.GraphElementId edgeId = request.getEdgeId();
			if (this.myGraph.containsEdge(edgeId))
			{
				// The edge is cast to `EdgeImpl`, so a graph edge of any other type throws
				// `InvalidCastException` here.
				com.tormera.modules.impl.nlayout.graph.EdgeImpl eimpl = (com.tormera.modules.impl.nlayout.graph.EdgeImpl)this.myGraph.getEdge(edgeId);
				eimpl.scanLabels(request.getLabelsInfos());
				eimpl.positionLabels();
				response = new com.tormera.modules.impl.nlayout.graph.info.EdgeInfoImpl(edgeId, null, null, (java.util.ArrayList)null, true);
				response.setLabelsInfos(eimpl.getLabelsInfos());
			}
			Debug.logMe(new java.lang.StringBuffer().append("LM::labelsReseted() - response = \n ").append(response).ToString(), false);
			com.tormera.modules.nlayout.graph.info.EdgeInfo edgeInfo2 = response;
			return edgeInfo2;
		}
		
		/// <summary>
		/// Runs a full layout of `myGraph` with the requested algorithm, print options and
		/// visible-area proportion, and returns the manager response wrapped in a
		/// `LayoutResponseImpl`. Returns null for a null request.
		/// </summary>
		public override com.tormera.modules.nlayout.@event.LayoutResponse doLayout(com.tormera.modules.nlayout.@event.LayoutRequest request)
		{
			Debug.logMe(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("LM::doLayout(): \n").append("*************************************************************").ToString()).append("\nrequest = \n").ToString()).append(request).ToString(), false);
			
			if ((request == null))
			{
				com.tormera.modules.nlayout.@event.LayoutResponse layoutResponse3 = null;
				return layoutResponse3;
			}
			// The edge templates are taken before the layout runs and applied with `completeEdges`
			// after it.
			java.util.HashMap edgeTemplates = this.myGraph.getEdgeTemplates();
			com.tormera.modules.nlayout.@event.LayoutResponse layoutResponse = new com.tormera.modules.impl.nlayout.@event.LayoutResponseImpl();
			layoutResponse.setManagerResponse(this.layoutGraph(request.getPrintOptions(), this.myGraph, request.getAlgorithmName(), request.getVisibleAreaProportion()));
			this.myGraph.completeEdges(edgeTemplates);
			// The whole graph is composed into an info store and fed back through
			// `selectedGroupUpdated`. That writes every vertex's and edge's location parameters
			// back into `myGraph`, with overlap avoidance off.
			com.tormera.modules.nlayout.graph.info.InfoStore infoStore = this.composeUpdate(this.myGraph);
			this.selectedGroupUpdated(infoStore);
			Debug.logMe(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("LM::layoutRequired(): \nresponse = \n ").append("*************************************************************").ToString()).append(layoutResponse).ToString(), false);
			com.tormera.modules.nlayout.@event.LayoutResponse layoutResponse2 = layoutResponse;
			return layoutResponse2;
		}
		
		/// <summary>
		/// Fills `myGraph` from the request's created elements and then lays it out the same way as
		/// `doLayout`. A null algorithm name is passed, so the layouter chooses. Returns null when
		/// the request is null or reports no created elements.
		/// </summary>
		public override com.tormera.modules.nlayout.@event.LayoutResponse doInitialLayout(com.tormera.modules.nlayout.@event.LayoutRequest request)
		{
			Debug.logMe(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("LM::doInitialLayout(): \n").append("*************************************************************").ToString()).append("\nrequest = \n").ToString()).append(request).ToString(), false);
			
			if ((request == null) || request.thereAreNoCreatedElements())
			{
				com.tormera.modules.nlayout.@event.LayoutResponse layoutResponse3 = null;
				return layoutResponse3;
			}
			
			this.fillGraphWithInfos(request.getCreatedElements());
			java.util.HashMap edgeTemplates = this.myGraph.getEdgeTemplates();
			com.tormera.modules.nlayout.@event.LayoutResponse layoutResponse = new com.tormera.modules.impl.nlayout.@event.LayoutResponseImpl();
			layoutResponse.setManagerResponse(this.layoutGraph(request.getPrintOptions(), this.myGraph, null, request.getVisibleAreaProportion()));
			this.myGraph.completeEdges(edgeTemplates);
			com.tormera.modules.nlayout.graph.info.InfoStore infoStore = this.composeUpdate(this.myGraph);
			this.selectedGroupUpdated(infoStore);
			Debug.logMe(new java.lang.StringBuffer().append("LM::doInitialLayout(): \nresponse (after) = \n ").append(layoutResponse).ToString(), false);
			com.tormera.modules.nlayout.@event.LayoutResponse layoutResponse2 = layoutResponse;
			return layoutResponse2;
		}
		/// <summary>
		/// Re-lays out only the requested vertices, one parent at a time. It first groups the
		/// vertices by parent, then runs `PartialLayoutUtil.doPartialLayout` once per parent with
		/// that parent's children. The changed elements are merged into one store. Returns null for
		/// a null request or one without vertex info.
		/// </summary>
		public override com.tormera.modules.nlayout.graph.info.InfoStore doPartialLayout(com.tormera.modules.nlayout.@event.PartialLayoutRequest request)
		{
			Debug.logMe(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("LM: doPartialLayout() \n ").append("*************************************************************").ToString()).append("\n request = \n").ToString()).append(request).ToString()).append("\n").ToString(), false);
			
			if ((request == null) || request.getInfoStore().thereIsNoVertexInfo())
			{
				com.tormera.modules.nlayout.graph.info.InfoStore infoStore2 = null;
				return infoStore2;
			}
			com.tormera.modules.nlayout.graph.info.InfoStore infoStore = new com.tormera.modules.impl.nlayout.graph.info.InfoStoreImpl();
			com.tormera.modules.nlayout.graph.GraphSubset graphSubset = new com.tormera.modules.impl.nlayout.graph.GraphSubsetImpl();
			// Maps each parent vertex to the list of its requested children. For example, A and B
			// under P and C under the graph give two entries, P→[A,B] and graph→[C], and so two
			// partial layout calls.
			java.util.HashMap hashtable = new java.util.HashMap();
			java.util.Iterator enumerator = request.getInfoStore().getVerticesInfos();
			while (enumerator.hasNext())
			{
				// Infos whose element id cannot be obtained are skipped. For the rest, `getVertex`
				// must find a vertex, because its parent is read straight away.
				com.tormera.modules.nlayout.identification.GraphElementId elementId = com.tormera.modules.impl.nlayout.graph.GraphUtil.getElementId((com.tormera.modules.nlayout.graph.info.GraphElementInfo)(com.tormera.modules.nlayout.graph.info.VertexInfo)(enumerator.next()));
				if ((elementId != null))
				{
					com.tormera.modules.nlayout.graph.Vertex vertex1 = this.myGraph.getVertex(elementId);
					com.tormera.modules.nlayout.graph.Vertex parent = vertex1.getParent();
					java.util.ArrayList children = (java.util.ArrayList)hashtable.get(parent);
					if ((children == null))
					{
						children = new java.util.ArrayList();
						hashtable.put(parent, children);
					}
					children.add(vertex1);
				}
			}
			java.util.Iterator enumerator2 = hashtable.keySet().iterator();
			while (enumerator2.hasNext())
			{
				com.tormera.modules.nlayout.graph.Vertex vertexParent = (com.tormera.modules.nlayout.graph.Vertex)(enumerator2.next());
				Debug.logMe(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("\n\n for parent : ").append(vertexParent.getId()).ToString()).append(" following children havebeen founded : \n").ToString()).append(hashtable.get(vertexParent)).ToString()).append("\n\n\n").ToString(), false);
				// A parent that equals `myGraph` may always be resized. Any other parent is
				// resized only if the request allows it for that parent's id.
				com.tormera.modules.nlayout.graph.GraphSubset sdpfGraph = PartialLayoutUtil.doPartialLayout(this.myGraph, vertexParent, (java.util.ArrayList)hashtable.get(vertexParent), (!this.myGraph.Equals(vertexParent)) ? request.isVertexAllowedToBeResized(vertexParent.getId()) : true);
				graphSubset.replenish(sdpfGraph);
			}
			this.packInfoToSelectedGroupResponse(graphSubset, infoStore);
			Debug.logMe(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("LM: doPartialLayout() \nresponse = \n").append(infoStore).ToString()).append("\n").ToString(), false);
			com.tormera.modules.nlayout.graph.info.InfoStore infoStore3 = infoStore;
			return infoStore3;
		}
		/// <summary>
		/// Lays out the children of one parent vertex on their own, copies the result back and fits
		/// it into the parent. The children are copied into a separate graph, laid out there, and
		/// scanned back into `myGraph`. They are then shifted to sit inside the parent, and the
		/// parent and its ancestors are grown as needed. Finally the edges are cascaded, and the
		/// changed elements and the occupied box are returned. An unknown parent or a parent
		/// without children gives an empty response, not null.
		/// </summary>
		public override com.tormera.modules.nlayout.@event.InnerLayoutResponse doInnerLayout(com.tormera.modules.nlayout.@event.InnerLayoutRequest request)
		{
			Debug.logMe(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("\nLM::doInnerLayout()\n").append("*************************************************************").ToString()).append("\n request = ").ToString()).append(request).ToString(), false);
			
			if ((request == null))
			{
				com.tormera.modules.nlayout.@event.InnerLayoutResponse innerLayoutResponse3 = null;
				return innerLayoutResponse3;
			}
			com.tormera.modules.nlayout.@event.InnerLayoutResponse innerLayoutResponse = new com.tormera.modules.impl.nlayout.@event.InnerLayoutResponseImpl();
			com.tormera.modules.nlayout.identification.GraphElementId parent = request.getParent();
			com.tormera.modules.nlayout.graph.Vertex vertexParent = this.myGraph.getVertex(parent);
			if ((vertexParent == null))
			{
				com.tormera.modules.nlayout.@event.InnerLayoutResponse innerLayoutResponse4 = innerLayoutResponse;
				return innerLayoutResponse4;
			}
			// The parent's width-to-height ratio becomes the visible-area proportion; for example,
			// 200×100 gives 2.0. The division is in double, so a zero height gives infinity, or
			// NaN for 0/0, and not an exception.
			double proportion = (double)vertexParent.getWidth() / vertexParent.getHeight();
			java.util.HashMap separateGraphCorresponding = new java.util.HashMap();
			// `separateGraphAdditive` builds a new graph from the parent's children and fills
			// `separateGraphCorresponding` with native id → id in the inner graph. That map is the
			// only link back from the layout result.
			com.tormera.modules.nlayout.graph.Graph innerGraph = com.tormera.modules.impl.nlayout.graph.GraphUtil.separateGraphAdditive(this.myGraph, this.myGraph.getChildren(parent), separateGraphCorresponding);
			if (innerGraph.isEmpty())
			{
				com.tormera.modules.nlayout.@event.InnerLayoutResponse innerLayoutResponse5 = innerLayoutResponse;
				return innerLayoutResponse5;
			}
			
			Debug.logMe(new java.lang.StringBuffer().append("\n\n\t innerGraph = ").append(innerGraph).ToString(), false);
			com.tormera.modules.nlayout.algorithm.ManagerRequest managerRequest = this.createRequest(innerGraph, null, proportion);
			com.tormera.modules.nlayout.algorithm.ManagerResponse managerResponse = new com.tormera.modules.impl.nlayout.algorithm.ManagerResponseImpl();
			// The algorithm is called directly on the inner graph here, not through
			// `HierarchicalLayouter` as in `layoutGraph`.
			this.myLayoutingAlgorithm.doLayout(managerRequest, managerResponse, request.getAlgorithmName());
			
			Debug.logMe(new java.lang.StringBuffer().append("\n\n\t layout response = ").append(managerResponse).ToString(), false);
			
			java.util.Iterator enumerator = separateGraphCorresponding.keySet().iterator();
			com.tormera.modules.nlayout.graph.Graph layoutedGraph = managerResponse.getGraph();
			com.tormera.modules.nlayout.graph.GraphSubset updatedElements = new com.tormera.modules.impl.nlayout.graph.GraphSubsetImpl();
			// Every mapped element takes over the layouted element's parameters through `scan` and
			// is recorded as updated.
			while (enumerator.hasNext())
			{
				com.tormera.modules.nlayout.identification.GraphElementId nativeElement = (com.tormera.modules.nlayout.identification.GraphElementId)(enumerator.next());
				com.tormera.modules.nlayout.identification.GraphElementId layoutedElement = (com.tormera.modules.nlayout.identification.GraphElementId)(separateGraphCorresponding.get(nativeElement));
				com.tormera.modules.nlayout.graph.GraphElement layoutedGraphElement = layoutedGraph.getGraphElement(layoutedElement);
				com.tormera.modules.nlayout.graph.GraphElement nativeGraphElement = this.myGraph.getGraphElement(nativeElement);
				nativeGraphElement.scan(layoutedGraphElement);
				updatedElements.addTo(nativeGraphElement);
			}
			// Joins the bounds of every element in groups 1 and 2 of the updated set into
			// `innerBox`; `joinBoxes` writes the union into its third argument.
			java.util.Iterator enumeratorInBoth = new com.tormera.modules.impl.nlayout.util.operation.Iterators(updatedElements.get(1), updatedElements.get(2));
			java.awt.Rectangle innerBox = null;
			while (enumeratorInBoth.hasNext())
			{
				com.tormera.modules.nlayout.graph.GraphElement ithElement = (com.tormera.modules.nlayout.graph.GraphElement)(enumeratorInBoth.next());
				java.awt.Rectangle shape = ithElement.getBounds();
				if ((innerBox == null))
				{
					innerBox = shape;
				}
				else
				{
					com.tormera.modules.nlayout.geometry.BoxInfo.joinBoxes(innerBox, shape, innerBox);
				}
			}
			com.tormera.modules.nlayout.graph.GraphSubset resizedParents = new com.tormera.modules.impl.nlayout.graph.GraphSubsetImpl();
			// The children are placed 10 units inside the parent, so the parent needs that margin
			// on every side of the inner box.
			int shiftWithParent = 10;
			com.tormera.modules.nlayout.graph.Vertex ancestor = vertexParent;
			// Walks up from the parent towards the graph, stopping at the first ancestor that
			// needs no growth. Each ancestor is grown to hold `innerBox` plus the margin on both
			// sides. For example, a 150×80 box needs 170×100, and a 160×120 parent becomes
			// 170×120. Every ancestor is tested against that same requirement, not against the
			// grown child.
			for (bool resized = true; !this.myGraph.Equals(ancestor) && resized; ancestor = ancestor.getParent())
			{
				resized = false;
				if (ancestor.getWidth() < innerBox.width + 2 * shiftWithParent)
				{
					ancestor.setWidth(innerBox.width + 2 * shiftWithParent);
					resized = true;
				}
				if (ancestor.getHeight() < innerBox.height + 2 * shiftWithParent)
				{
					// The height is set through `setSize` with the current width, so a width just
					// enlarged above is kept.
					ancestor.setSize(ancestor.getWidth(), innerBox.height + 2 * shiftWithParent);
					resized = true;
				}
				if (resized)
				{
					resizedParents.addTo(ancestor, 1);
				}
			}
			
			// Moves every updated element by (parent.x + 10 − box.x, parent.y + 10 − box.y) so the
			// box's top-left sits 10 units inside the parent. For example, a parent at (100,50)
			// and a box at (30,40) give a shift of (80,20), and the box lands at (110,60).
			com.tormera.modules.impl.nlayout.graph.GraphUtil.applyParallelTranslation(new com.tormera.modules.impl.nlayout.util.operation.Iterators(updatedElements.get(1), updatedElements.get(2)), new java.awt.Point(vertexParent.getX() + shiftWithParent - innerBox.x, vertexParent.getY() + shiftWithParent - innerBox.y));
			
			//form a info store
			updatedElements.replenish(resizedParents);
			// Cascades edge updates from every updated vertex, so edges attached to moved children
			// or resized ancestors are reported as well.
			java.util.Iterator vertices = updatedElements.get(1);
			while (vertices.hasNext())
			{
				com.tormera.modules.nlayout.graph.Vertex vertex = (com.tormera.modules.nlayout.graph.Vertex)(vertices.next());
				updatedElements.replenish(com.tormera.modules.impl.nlayout.graph.CascadeUpdater.cascadeEdgeUpdate(this.myGraph, vertex));
			}
			updatedElements.replenish(resizedParents);
			Debug.logMe(new java.lang.StringBuffer().append("\n\n\t updatedElements = ").append(updatedElements).ToString(), false);
			innerLayoutResponse.setInfoStore(this.composeUpdate(updatedElements));
			innerLayoutResponse.setOccupiedAreaSize(innerBox);
			
			Debug.logMe(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("\nLM::doInnerLayout()\n").append("*************************************************************").ToString()).append("\n response = ").ToString()).append(innerLayoutResponse).ToString(), false);
			
			com.tormera.modules.nlayout.@event.InnerLayoutResponse innerLayoutResponse2 = innerLayoutResponse;
			return innerLayoutResponse2;
		}
		
		/// <summary>
		/// Packs the proportion, the inherited property manager and diagram type, the print options
		/// (which may be null, as `doInnerLayout` passes) and the graph into a
		/// `ManagerRequestImpl`.
		/// </summary>
		private com.tormera.modules.nlayout.algorithm.ManagerRequest createRequest(com.tormera.modules.nlayout.graph.Graph layoutableGraph, com.tormera.modules.nlayout.@event.PrintOptions printOptions, double proportion)
		{
			com.tormera.modules.impl.nlayout.algorithm.ManagerRequestImpl managerRequest = new com.tormera.modules.impl.nlayout.algorithm.ManagerRequestImpl();
			managerRequest.setVisibleAreaProportion(proportion);
			managerRequest.setPropertyManager(this.myPropertyManager);
			managerRequest.setPrintOptions(printOptions);
			managerRequest.setDiagramType(this.myDiagramType);
			managerRequest.setGraph(layoutableGraph);
			com.tormera.modules.nlayout.algorithm.ManagerRequest managerRequest2 = managerRequest;
			return managerRequest2;
		}
		
		/// <summary>
		/// Runs the inherited algorithm through a `HierarchicalLayouter` over the given graph and
		/// returns the manager response. Returns null for a null graph.
		/// </summary>
		private com.tormera.modules.nlayout.algorithm.ManagerResponse layoutGraph(com.tormera.modules.nlayout.@event.PrintOptions printOptions, com.tormera.modules.nlayout.graph.Graph layoutableGraph, string algorithmName, double proportion)
		{
			com.tormera.modules.nlayout.algorithm.ManagerResponse response;
			Debug.logMe(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("LM::layoutGraph(): \nPrintOptions= \n").append(printOptions).ToString()).append("\nlayoutableGraph = \n").ToString()).append(layoutableGraph).ToString()).append("\n").ToString(), false);
			
			if ((layoutableGraph == null))
			{
				response = null;
				return response;
			}
			com.tormera.modules.nlayout.algorithm.ManagerResponse layoutResponse = new com.tormera.modules.impl.nlayout.algorithm.ManagerResponseImpl();
			com.tormera.modules.nlayout.algorithm.ManagerRequest layoutRequest = this.createRequest(layoutableGraph, printOptions, proportion);
			// The graph is cast to `GraphImpl`, so other `Graph` implementations throw here.
			HierarchicalLayouter layouter = new HierarchicalLayouter(this.myLayoutingAlgorithm, (com.tormera.modules.impl.nlayout.graph.GraphImpl)layoutableGraph);
			layouter.doLayout(layoutRequest, layoutResponse, algorithmName);
			com.tormera.modules.nlayout.graph.Graph layoutedGraph = layoutResponse.getGraph();
			// Edges in the result are completed with `myGraph`'s edge templates, even when the
			// graph laid out is a separated one. Labels are positioned afterwards.
			if ((layoutedGraph != null))
			{
				layoutResponse.getGraph().completeEdges(this.myGraph.getEdgeTemplates());
				((com.tormera.modules.impl.nlayout.graph.GraphImpl)layoutedGraph).positionLabels();
			}
			response = layoutResponse;
			return response;
		}
		
		/// <summary>
		/// Orders every edge in `myGraph` when the list is null, otherwise only the listed edges.
		/// Always returns a non-null store, even when nothing changed.
		/// </summary>
		public override com.tormera.modules.nlayout.graph.info.InfoStore orderEdges(java.util.List edgesIdsToOrder)
		{
			com.tormera.modules.nlayout.graph.info.InfoStore response = null;
			
			// The response printed in this first log entry is still null at this point.
			Debug.logMe(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("LM: orderEdges() \n ").append("*************************************************************").ToString()).append("\n request = \n").ToString()).append(edgesIdsToOrder).ToString()).append("\nresponse = \n").ToString()).append(response).ToString()).append("\n").ToString(), false);
			
			com.tormera.modules.nlayout.graph.GraphSubset updatedElements;
			if (edgesIdsToOrder == null)
			{
				updatedElements = this.myGraph.orderEdges();
			}
			else
			{
				updatedElements = this.myGraph.orderEdges(edgesIdsToOrder);
			}
			response = new com.tormera.modules.impl.nlayout.graph.info.InfoStoreImpl();
			this.packInfoToSelectedGroupResponse(updatedElements, response);
			
			Debug.logMe(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("LM: orderEdges() \nresponse (final) = \n").append(response).ToString()).append("\n").ToString(), false);
			
			com.tormera.modules.nlayout.graph.info.InfoStore infoStore = response;
			return infoStore;
		}
		
		/// <summary>
		/// Aligns the listed vertices on one side through the align utility and returns the changed
		/// elements. Returns null when the list is null or empty, or when `BoxInfo.sideIsValid`
		/// rejects the side.
		/// </summary>
		public override com.tormera.modules.nlayout.graph.info.InfoStore alignVertices(java.util.List verticesIdsToAlign, sbyte alignSide)
		{
			com.tormera.modules.nlayout.graph.info.InfoStore response = null;
			
			if (verticesIdsToAlign == null || !com.tormera.modules.nlayout.geometry.BoxInfo.sideIsValid(alignSide))
			{
				com.tormera.modules.nlayout.graph.info.InfoStore infoStore = response;
				return infoStore;
			}
			if (verticesIdsToAlign.size() == 0)
			{
				com.tormera.modules.nlayout.graph.info.InfoStore infoStore = response;
				return infoStore;
			}
			
			response = new com.tormera.modules.impl.nlayout.graph.info.InfoStoreImpl();
			com.tormera.modules.nlayout.graph.GraphSubset updatedElements = UtilManager.getAlignVerticesUtil().doAlign(verticesIdsToAlign.iterator(), alignSide, this.myGraph);
			this.packInfoToSelectedGroupResponse(updatedElements, response);
			
			com.tormera.modules.nlayout.graph.info.InfoStore infoStore2 = response;
			return infoStore2;
		}
		
		/// <summary>
		/// Moves each listed vertex to a legal location derived from the guide point, together with
		/// its successors. Unknown ids are skipped. Returns null only when the list or the guide
		/// point is null; an empty list gives an empty store.
		/// </summary>
		public override com.tormera.modules.nlayout.graph.info.InfoStore arrangeVertives(java.util.List verticesIdsToArange, java.awt.Point guidePoint)
		{
			Debug.logMe(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("\n@\n@\n@\nLM: arrangeVertives() \nverticesIdsToArange = ").append(verticesIdsToArange).ToString()).append("   guide = ").ToString()).append(guidePoint).ToString()).append("\n").ToString(), false);
			
			com.tormera.modules.nlayout.graph.info.InfoStore response = null;
			
			if (verticesIdsToArange == null || guidePoint == null)
			{
				com.tormera.modules.nlayout.graph.info.InfoStore infoStore = response;
				return infoStore;
			}
			
			com.tormera.modules.nlayout.graph.GraphSubset updatedElements = new com.tormera.modules.impl.nlayout.graph.GraphSubsetImpl();
			
			for (int i = 0; i < verticesIdsToArange.size(); i++)
			{
				com.tormera.modules.nlayout.identification.GraphElementId vertexId = (com.tormera.modules.nlayout.identification.GraphElementId)verticesIdsToArange.get(i);
				com.tormera.modules.nlayout.graph.Vertex vertex = this.myGraph.getVertex(vertexId);
				if ((vertex == null))
				{
					continue;
				}
				// The vertex is set at the guide point only so the shape corrector can compute a
				// legal location from it. It is then put back at its old place, and the real move
				// is done by moveWithSuccessors, which moves its successors by the same amount.
				int v_x = vertex.getX();
				int v_y = vertex.getY();
				vertex.setPosition(guidePoint.x, guidePoint.y);
				// The corrected shape is computed inside the vertex's parent, whose id is passed
				// to `ShapeCorrector`.
				java.awt.Rectangle shape = com.tormera.modules.impl.nlayout.graph.ShapeCorrector.correctShape(this.myGraph, vertex, com.tormera.modules.impl.nlayout.graph.GraphUtil.getElementId((com.tormera.modules.nlayout.graph.GraphElement)vertex.getParent()));
				vertex.setPosition(v_x, v_y);
				updatedElements.replenish(this.myGraph.moveWithSuccessors(vertexId, shape.getLocation()));
			}
			response = new com.tormera.modules.impl.nlayout.graph.info.InfoStoreImpl();
			this.packInfoToSelectedGroupResponse(updatedElements, response);
			
			Debug.logMe(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("LM: arrangeVertives() \nresponse = \n").append(response).ToString()).append("\n").ToString(), false);
			
			com.tormera.modules.nlayout.graph.info.InfoStore infoStore2 = response;
			return infoStore2;
		}
		
		/// <summary>
		/// Lays out the graph while the elements in `getElementsToSave` keep their positions
		/// relative to each other. Those elements are taken out into a separated graph and replaced
		/// by one aggregate vertex covering their joined bounds. Edges that cross into the group
		/// are reconnected to the aggregate vertex, and the separated graph is laid out. The other
		/// elements then take over their layouted parameters, and the saved group is shifted by the
		/// distance the aggregate moved. An empty save list falls back to `doLayout`.
		/// </summary>
		public override com.tormera.modules.nlayout.@event.LayoutResponse doLayoutWith(com.tormera.modules.nlayout.@event.LayoutRequest request)
		{
			Debug.logMe(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("\nLM::doLayoutWith ").append("*************************************************************").ToString()).append(" \nrequest = \n").ToString()).append(request).ToString(), true);
			
			if ((request == null))
			{
				com.tormera.modules.nlayout.@event.LayoutResponse layoutResponse3 = null;
				return layoutResponse3;
			}
			if (com.tormera.modules.impl.nlayout.util.operation.CollectionUtil.arrayIsEmpty(request.getElementsToSave()))
			{
				com.tormera.modules.nlayout.@event.LayoutResponse layoutResponse4 = this.doLayout(request);
				return layoutResponse4;
			}
			
			java.util.List subgraphElementsIds = request.getElementsToSave();
			com.tormera.modules.nlayout.graph.Graph separatedGraph;
			java.util.HashMap correspondingNativeCreatedElements = new java.util.HashMap();
			
			// `separateGraphSubtractive` fills the map with native id → id in the separated graph;
			// saved elements get no entry, which is what the edge loop below relies on.
			separatedGraph = com.tormera.modules.impl.nlayout.graph.GraphUtil.separateGraphSubtractive(this.myGraph, subgraphElementsIds, correspondingNativeCreatedElements);
			Debug.logMe(new java.lang.StringBuffer().append("\n\t separated graph: ").append(separatedGraph).ToString(), true);		
			
			java.awt.Rectangle agregateVertexShape = null;
			
			// Joins the bounds of every saved element found in `myGraph` into the aggregate's box;
			// ids not found are skipped.
			for (int i = 0; i < subgraphElementsIds.size(); i++)
			{
				com.tormera.modules.nlayout.identification.GraphElementId elementId = (com.tormera.modules.nlayout.identification.GraphElementId)subgraphElementsIds.get(i);
				com.tormera.modules.nlayout.graph.GraphElement element = this.myGraph.getGraphElement(elementId);
				if (element != null)
				{
					if (agregateVertexShape == null)
					{
						agregateVertexShape = element.getBounds();
					}
					else
					{
						com.tormera.modules.nlayout.geometry.BoxInfo.joinBoxes(agregateVertexShape, element.getBounds(), agregateVertexShape);
					}
				}
			}
			Debug.logMe(new java.lang.StringBuffer().append("\n\t agregateVertexShape = ").append(agregateVertexShape).ToString(), true);
			
			// The aggregate vertex takes a new id from the separated graph's generator and the
			// joined box as its position and size.
			com.tormera.modules.nlayout.graph.Vertex agregateVertex = new com.tormera.modules.impl.nlayout.graph.VertexImpl(separatedGraph.getIdGenerator().getWhiteId());
			agregateVertex.setPosition(agregateVertexShape.x, agregateVertexShape.y);
			agregateVertex.setSize(agregateVertexShape.width, agregateVertexShape.height);
			separatedGraph.addVertex(agregateVertex);
			
			Debug.logMe(new java.lang.StringBuffer().append("\n\t agregateVertex  = ").append(agregateVertex).ToString(), true);
			
			java.util.Iterator simpleEdges = this.myGraph.simpleEdges();
			while (simpleEdges.hasNext())
			{
				com.tormera.modules.nlayout.graph.SimpleEdge simpleEdge = (com.tormera.modules.nlayout.graph.SimpleEdge)(simpleEdges.next());
				com.tormera.modules.nlayout.graph.Vertex startVertex = separatedGraph.getVertex((com.tormera.modules.nlayout.identification.GraphElementId)correspondingNativeCreatedElements.get(((com.tormera.modules.nlayout.graph.GraphElement)simpleEdge.getStartVertex()).getId()));
				com.tormera.modules.nlayout.graph.Vertex endVertex = separatedGraph.getVertex((com.tormera.modules.nlayout.identification.GraphElementId)correspondingNativeCreatedElements.get(((com.tormera.modules.nlayout.graph.GraphElement)simpleEdge.getEndVertex()).getId()));
				// An edge whose endpoints map to exactly one vertex of the separated graph crosses
				// into the saved group. It is recreated there with the missing end replaced by the
				// aggregate vertex. Edges with both ends mapped or neither mapped are left as they
				// are.
				if ((startVertex == null ^ endVertex == null))
				{
					separatedGraph.addSimpleEdge(new com.tormera.modules.impl.nlayout.graph.SimpleEdgeImpl(separatedGraph.getIdGenerator().getWhiteId(), (startVertex != null)?startVertex:agregateVertex, (endVertex != null)?endVertex:agregateVertex));
				}
			}
			
			Debug.logMe(new java.lang.StringBuffer().append("\n\t graphToLayout (betw-edges added) = ").append(separatedGraph).ToString(), true);
			
			com.tormera.modules.nlayout.algorithm.ManagerResponse layoutResponse = this.layoutGraph(request.getPrintOptions(), separatedGraph, request.getAlgorithmName(), request.getVisibleAreaProportion());
			
			Debug.logMe(new java.lang.StringBuffer().append("\n\t layoutResponse(fl paerformed) = ").append(layoutResponse).ToString(), true);
			
			com.tormera.modules.nlayout.graph.Graph layoutedGraph = layoutResponse.getGraph();
			Debug.logMe(new java.lang.StringBuffer().append("\n\n\n \t layoutedGraph ").append(layoutedGraph).ToString(), true);
			
			java.util.Iterator correspondEnum = correspondingNativeCreatedElements.keySet().iterator();
			// Each mapped native element takes over its layouted counterpart's parameters, as a
			// vertex when `getVertex` finds one and otherwise as an edge.
			while (correspondEnum.hasNext())
			{
				com.tormera.modules.nlayout.identification.GraphElementId nativeGElementId = (com.tormera.modules.nlayout.identification.GraphElementId)(correspondEnum.next());
				com.tormera.modules.nlayout.identification.GraphElementId layoutGElementId = (com.tormera.modules.nlayout.identification.GraphElementId)(correspondingNativeCreatedElements.get(nativeGElementId));
				
				Debug.logMe(new java.lang.StringBuffer().append("\n \t nativeElementId = ").append(nativeGElementId).ToString(), true);
				Debug.logMe(new java.lang.StringBuffer().append("\n \t layoutedElementId = ").append(layoutGElementId).ToString(), true);
				
				com.tormera.modules.nlayout.graph.Vertex nativeGVertex = this.myGraph.getVertex(nativeGElementId);
				Debug.logMe(new java.lang.StringBuffer().append("\n\t element [to scan to] is vertex = ").append(nativeGVertex != null).ToString(), true);
				
				if (nativeGVertex != null)
				{
					nativeGVertex.scan(layoutedGraph.getVertex(layoutGElementId));
				}
				else
				{
					com.tormera.modules.nlayout.graph.Edge edge = this.myGraph.getEdge(nativeGElementId);
					
					Debug.logMe(new java.lang.StringBuffer().append("\n\t scan edge  = ").append(layoutedGraph.getEdge(layoutGElementId)).ToString(), true);
					Debug.logMe(new java.lang.StringBuffer().append("\n\t to native edge = ").append(edge).ToString(), true);
					
					edge.scan(layoutedGraph.getEdge(layoutGElementId));
					
					Debug.logMe(new java.lang.StringBuffer().append("\n\t ===>>> native edge = ").append(edge).ToString(), true);
				}
			}
			
			com.tormera.modules.nlayout.graph.Vertex agregateFromGraphlayouted = layoutedGraph.getVertex(agregateVertex.getId());
			// The saved group follows the aggregate. For example, an aggregate box at (40,30) laid
			// out to (200,90) gives a shift of (160,60) for every saved element.
			java.awt.Point shiftPoint = new java.awt.Point(agregateFromGraphlayouted.getX() - agregateVertexShape.x, agregateFromGraphlayouted.getY() - agregateVertexShape.y);
			com.tormera.modules.impl.nlayout.graph.GraphUtil.applyParallelTranslation(new LayoutManagerImpl.SubgraphElementsIterator(this, subgraphElementsIds), shiftPoint);
			
			java.util.List allEdges = com.tormera.modules.impl.nlayout.util.operation.CollectionUtil.getList(this.myGraph.getAllEdges());
			// An edge with exactly one end in the saved group gets its default body recalculated,
			// because its ends were moved by different amounts. Every other edge only has its ends
			// updated.
			for (int i = 0; i < allEdges.size(); i++)
			{
				com.tormera.modules.nlayout.graph.Edge edg = (com.tormera.modules.nlayout.graph.Edge)allEdges.get(i);
				bool startVertexInLayoutGroup = subgraphElementsIds.contains(edg.getStart().getId());
				bool endVertexInLayoutGroup = subgraphElementsIds.contains(edg.getEnd().getId());
				if (startVertexInLayoutGroup ^ endVertexInLayoutGroup)
				{
					edg.calculateDefaultBody();
				}
				else
				{
					edg.updateEnds();
				}
			}
			
			// The response's graph is replaced with `myGraph`, so the caller gets the native graph
			// and not the separated one.
			layoutResponse.setGraph(this.myGraph);
			
			Debug.logMe(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("\nLM::doLayoutWith ").append("*************************************************************").ToString()).append(" \nlayoutResponse = \n").ToString()).append(layoutResponse).ToString(), true);
			
			com.tormera.modules.nlayout.@event.LayoutResponse layoutResponse2 = new com.tormera.modules.impl.nlayout.@event.LayoutResponseImpl(layoutResponse);
			return layoutResponse2;
		}
		
		/// <summary>
		/// Adds the created vertices and then the created edges to `myGraph`, and returns the info
		/// of everything changed. Returns null only for null input.
		/// </summary>
		public override com.tormera.modules.nlayout.graph.info.InfoStore selectedGroupCreated(com.tormera.modules.nlayout.graph.info.InfoStore createdElements, bool avoidVertexOverlapping, bool recalculateEdgeBody)
		{
			com.tormera.modules.nlayout.graph.info.InfoStore response = null;
			
			Debug.logMe(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("LM::selectedGroupCreated() ").append("*************************************************************").ToString()).append("\n CREATED  REQUEST  = ").ToString()).append(createdElements).ToString(), false);
			
			if ((createdElements == null))
			{
				com.tormera.modules.nlayout.graph.info.InfoStore infoStore3 = response;
				return infoStore3;
			}
			com.tormera.modules.nlayout.graph.GraphSubset updatedAfterCreation = new com.tormera.modules.impl.nlayout.graph.GraphSubsetImpl();
			response = new com.tormera.modules.impl.nlayout.graph.info.InfoStoreImpl();
			java.util.ArrayList verticesAvoidingOverlapping = this.addVerticesToGraph(createdElements.getVerticesInfos(), avoidVertexOverlapping, true, updatedAfterCreation);
			// The helper returns vertices it could not place yet, such as those waiting for a
			// parent, and they are retried. This repeats until it returns null or a pass places
			// none of them, so a vertex that can never be placed is left out.
			while ((verticesAvoidingOverlapping != null))
			{
				java.util.ArrayList left = this.addVerticesToGraph(verticesAvoidingOverlapping.iterator(), avoidVertexOverlapping, true, updatedAfterCreation);
				verticesAvoidingOverlapping = (left != null && left.size() == verticesAvoidingOverlapping.size()) ? null : left;
			}
			// Edges are added only after all vertex passes are done. Edges the helper hands back
			// get exactly one more try, and any left after that are not added.
			java.util.ArrayList edgesAvoidingCollision = this.addEdgesToGraph(createdElements.getEdgesInfos(), updatedAfterCreation);
			if ((edgesAvoidingCollision != null))
			{
				edgesAvoidingCollision = this.addEdgesToGraph(edgesAvoidingCollision.iterator(), updatedAfterCreation);
			}
			this.packInfoToSelectedGroupResponse(updatedAfterCreation, response);
			
			Debug.logMe(new java.lang.StringBuffer().append("LM::selectedGroupCreated()\n CREATED RESPONE  =  ").append(response).ToString(), false);
			
			com.tormera.modules.nlayout.graph.info.InfoStore infoStore = response;
			return infoStore;
		}
		
		/// <summary>
		/// Deletes the listed elements from `myGraph` in one call and returns nothing; a null list
		/// is only logged.
		/// </summary>
		public override void selectedGroupDeleted(java.util.List deletedElementsIds)
		{
			Debug.logMe(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("LM::selectedGroupDeleted() ").append("*************************************************************").ToString()).append("\n DELETED REQUEST = ").ToString()).append(deletedElementsIds).ToString(), false);
			
			if ((deletedElementsIds == null))
			{
				Debug.logMe("LM::selectedGroupDeleted() - request is null, will exit", false);
				return;
			}
			
			this.myGraph.deleteElements(deletedElementsIds);
			Debug.logMe("LM::selectedGroupDeleted() \n DELETED RESPONSE is inane", false);
		}
		
		/// <summary>
		/// Applies reshape infos for vertices and edges and returns every element changed as a
		/// result. For a vertex whose position changes, the move is replayed through
		/// `moveWithSuccessors`, so its successors move by the same offset. A vertex whose position
		/// is unchanged only has its edges cascaded. Returns null only for null input.
		/// </summary>
		public override com.tormera.modules.nlayout.graph.info.InfoStore selectedGroupReshaped(com.tormera.modules.nlayout.graph.info.InfoStore reshapedElements, bool avoidVertexOverlapping, bool recalculateEdgeBody)
		{
			com.tormera.modules.nlayout.graph.info.InfoStore response = null;
			
			Debug.logMe(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("LM::selectedGroupReshaped() ").append("*************************************************************").ToString()).append("\n RESHAPED REQUEST = ").ToString()).append(reshapedElements).ToString(), false);
			
			if ((reshapedElements == null))
			{
				com.tormera.modules.nlayout.graph.info.InfoStore infoStore2 = response;
				return infoStore2;
			}
			
			response = new com.tormera.modules.impl.nlayout.graph.info.InfoStoreImpl();
			com.tormera.modules.nlayout.graph.GraphSubset updatedAfterResize = new com.tormera.modules.impl.nlayout.graph.GraphSubsetImpl();
			java.util.Iterator verticesInformations = reshapedElements.getVerticesInfos();
			if ((verticesInformations != null))
			{
				while (verticesInformations.hasNext())
				{
					com.tormera.modules.nlayout.graph.info.VertexInfo ithVertex = (com.tormera.modules.nlayout.graph.info.VertexInfo)(verticesInformations.next());
					if (ithVertex == null)
					{
						continue;
					}
					com.tormera.modules.nlayout.graph.Vertex v = this.myGraph.getVertex(ithVertex.getId());
					// When the vertex is not yet in the graph, its old position counts as (0,0). A
					// vertex scanned to (0,0) is then treated as unmoved.
					int v_x = 0;
					int v_y = 0;
					if (v != null)
					{
						v_x = v.getX();
						v_y = v.getY();
					}
					v = HelperService.getVertexHelper().scanVertexLocationParametersFromInfo(this.myGraph, ithVertex, avoidVertexOverlapping);
					if (v == null)
					{
						continue;
					}
					// Captured straight after the scan, before any move or cascade. It is true
					// when the helper did not update the vertex.
					bool vertexVerification = !HelperService.getVertexHelper().lastElementWasUpdated();
					java.awt.Point shiftPoint = new java.awt.Point(v.getX(), v.getY());
					com.tormera.modules.nlayout.graph.GraphSubset updatedDueToTranslation = null;
					// For example, a vertex at (10,20) scanned to (40,20) is put back at (10,20)
					// and then moved to (40,20) with its successors, which shifts them all by +30
					// in x.
					if (v_x != shiftPoint.x || v_y != shiftPoint.y)
					{
						v.setPosition(v_x, v_y);
						updatedDueToTranslation = this.myGraph.moveWithSuccessors(v.getId(), shiftPoint);
					}
					else
					{
						updatedDueToTranslation = com.tormera.modules.impl.nlayout.graph.CascadeUpdater.cascadeEdgeUpdate(this.myGraph, v);
					}
					Debug.logMe(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("updated elements after vertex reshape:\n").append(updatedDueToTranslation).ToString()).append("\n\n").ToString(), false);
					
					updatedAfterResize.replenish(updatedDueToTranslation);
					// A vertex the helper did not update is kept out of group 1 of the result;
					// elements changed because of it stay in.
					if (vertexVerification)
					{
						updatedAfterResize.removeFrom(v, 1);
					}
				}
			}
			
			java.util.Iterator edgesWithMovedBend = reshapedElements.getEdgesInfos();
			if ((edgesWithMovedBend != null))
			{
				while (edgesWithMovedBend.hasNext())
				{
					com.tormera.modules.nlayout.graph.info.EdgeInfo bendpointsInfoPart = (com.tormera.modules.nlayout.graph.info.EdgeInfo)(edgesWithMovedBend.next());
					com.tormera.modules.nlayout.graph.Edge e = HelperService.getEdgeHelper().scanEdgeLocationParametersFromInfo(this.myGraph, bendpointsInfoPart, true);
					if (e == null)
					{
						continue;
					}
					// Simple edges cascade their update to related elements. Any other edge is
					// recorded on its own in group 4.
					if ((e is com.tormera.modules.nlayout.graph.SimpleEdge))
					{
						updatedAfterResize.replenish(com.tormera.modules.impl.nlayout.graph.CascadeUpdater.cascadeEdgeUpdate(this.myGraph, (com.tormera.modules.nlayout.graph.SimpleEdge)e));
					}
					else
					{
						updatedAfterResize.addTo(e, 4);
					}
				}
			}
			
			Debug.logMe(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("TOTAL updated elements after vertex reshape:\n").append(updatedAfterResize).ToString()).append("\n\n").ToString(), false);
			
			this.packInfoToSelectedGroupResponse(updatedAfterResize, response);
			Debug.logMe(new java.lang.StringBuffer().append("LM::SelectedGroupReshaped() \n RESHAPED RESPONSE = ").append(response).ToString(), false);
			
			com.tormera.modules.nlayout.graph.info.InfoStore infoStore = response;
			return infoStore;
		}
		
		/// <summary>
		/// Writes the location parameters from the given infos into `myGraph` through the helpers,
		/// with overlap avoidance off for vertices and `false` passed for edges. Nothing is
		/// collected or returned. `doLayout` and `doInitialLayout` use this to write a composed
		/// update back into `myGraph`.
		/// </summary>
		public override void selectedGroupUpdated(com.tormera.modules.nlayout.graph.info.InfoStore updatedElements)
		{
			Debug.logMe(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("LM::selectedGroupUpdated() ").append("*************************************************************").ToString()).append(" \n UPDATED REQUSET = ").ToString()).append(updatedElements).ToString(), false);
			
			if (updatedElements == null)
			{
				return;
			}
			java.util.Iterator verticesInformations = updatedElements.getVerticesInfos();
			if ((verticesInformations != null))
			{
				while (verticesInformations.hasNext())
				{
					com.tormera.modules.nlayout.graph.info.VertexInfo ithVertex = (com.tormera.modules.nlayout.graph.info.VertexInfo)(verticesInformations.next());
					HelperService.getVertexHelper().scanVertexLocationParametersFromInfo(this.myGraph, ithVertex, false);
				}
			}
			java.util.Iterator edgesWithMovedBend = updatedElements.getEdgesInfos();
			if ((edgesWithMovedBend != null))
			{
				while (edgesWithMovedBend.hasNext())
				{
					com.tormera.modules.nlayout.graph.info.EdgeInfo bendpointsInfoPart = (com.tormera.modules.nlayout.graph.info.EdgeInfo)(edgesWithMovedBend.next());
					HelperService.getEdgeHelper().scanEdgeLocationParametersFromInfo(this.myGraph, bendpointsInfoPart, false);
				}
			}
		}
		
		/// <summary>
		/// Iterates over a list of element ids and resolves each one to an element of the owner's
		/// `myGraph` only when `next` is called. `doLayoutWith` uses it to translate the saved
		/// group.
		/// </summary>
		[InnerAttribute]
		[JavaInterfaces("1;java/util/Iterator;")]
		[JavaFlags(32)]
		public class SubgraphElementsIterator
			: java.util.Iterator
		{
			/// <summary>
			/// Position in the id list of the next element to hand out; starts at 0 and only grows.
			/// </summary>
			private int index;
			private LayoutManagerImpl owner;
			[JavaFlags(16)]
			public readonly java.util.List subgraphElementsIds;
			
			/// <summary>
			/// Keeps a reference to the given list, not a copy, so changes made to the list before
			/// iteration ends are seen.
			/// </summary>
			public SubgraphElementsIterator(LayoutManagerImpl owner, java.util.List subgraphElementsIds)
			{
				this.owner = owner;
				this.subgraphElementsIds = subgraphElementsIds;
				this.index = 0;
			}
			
			public virtual bool hasNext()
			{
				bool result = this.index < this.subgraphElementsIds.size();
				return result;
			}
			
			/// <summary>
			/// Returns the element for the id at the current index and then advances. Calling it
			/// past the end makes `List.get` throw `IndexOutOfBoundsException`.
			/// </summary>
			public virtual object next()
			{
				com.tormera.modules.impl.nlayout.graph.GraphImpl graph = this.owner.myGraph;
				java.util.List elementIds = this.subgraphElementsIds;
				int current = this.index;
				this.index = current + 1;
				object result = graph.getGraphElement((com.tormera.modules.nlayout.identification.GraphElementId)(elementIds.get(current)));
				return result;
			}
			
			public virtual void remove()
			{
			}
		}
	}
}
