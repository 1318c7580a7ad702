/*
 * Keeps a graph that is itself a vertex, so graphs can nest and an edge may end on the graph
 * itself. Vertices and simple edges live in a PithyStructure, semi-edges in a separate
 * SemiedgesKeeper, and super-edges in an id-keyed map. Each mutating call that gets past its null
 * checks sets the element's parent, hands it to the matching store, then calls fireContentChanged.
 * Vertex parent links form a hierarchy that deleteStar, moveWithSuccessors and getGraphCopy walk
 * through pickUpAllSuccessors or parent lookups. The nested classes are processors run by
 * GraphElementProcessorUser.process to filter, scan or rework edges and vertices.
 */
using com.ms.vjsharp;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.identification;
using java.awt;
using java.io;
using java.util;

namespace com.tormera.modules.impl.nlayout.graph {
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/graph/Graph;")]
    public class GraphImpl : VertexImpl, com.tormera.modules.nlayout.graph.Graph {
        /// <summary>
        /// Holds the vertices and simple edges. Both constructors assign a PithyStructure, and
        /// paint casts back to that type, so another implementation here would break painting.
        /// </summary>
        private com.tormera.modules.nlayout.graph.structure.GraphStructure structure;

        /// <summary>
        /// Semi-edges are stored apart from the structure, so lookups by id (getEdge, containsEdge)
        /// must try both stores, structure first.
        /// </summary>
        private com.tormera.modules.impl.nlayout.graph.structure.impl.semiedges.SemiedgesKeeper semiEdgesKeeper;

        /// <summary>
        /// Maps an edge id to its super-edge; addSuperEdge is the only writer and superEdgesIds the
        /// only reader in this class.
        /// </summary>
        private java.util.HashMap superEdges;

        /// <summary>
        /// Stays null until setIdGenerator is called, and addDummyVertex and addDummyEdge call it
        /// without a null check, so it must be set before either is used.
        /// </summary>
        private com.tormera.modules.nlayout.identification.IdGenerator idGenerator;

        /// <summary>
        /// GraphListener objects, called in the order they were added; a listener added twice is
        /// called twice per change.
        /// </summary>
        private java.util.ArrayList listeners;

        /// <summary>
        /// Defaults to position (10, 10) and a size of int.MaxValue in both dimensions, so the
        /// graph itself imposes no practical size limit.
        /// </summary>
        public GraphImpl(com.tormera.modules.nlayout.identification.GraphElementId id) : this(id, new java.awt.Point(10, 10), new java.awt.Dimension(2147483647, 2147483647)) {
        }

        /// <summary>
        /// The graph starts as a root element with no parent and with no id generator.
        /// </summary>
        public GraphImpl(com.tormera.modules.nlayout.identification.GraphElementId id, java.awt.Point position, java.awt.Dimension size) : base(id, position, size) {
            semiEdgesKeeper = new com.tormera.modules.impl.nlayout.graph.structure.impl.semiedges.SemiedgesKeeper();
            superEdges = new java.util.HashMap();
            idGenerator = null;
            listeners = new java.util.ArrayList();
            ((GraphElementImpl)this).setParent((com.tormera.modules.nlayout.graph.Vertex)null);
            // The structure is built last, after the graph's own parent has been cleared.
            structure = new com.tormera.modules.impl.nlayout.graph.structure.impl.pithy.PithyStructure();
        }

        /// <summary>
        /// A null vertex returns false and fires no event; otherwise listeners are told even when
        /// the structure rejects the vertex, and the structure's answer is returned.
        /// </summary>
        public virtual bool addVertex(com.tormera.modules.nlayout.graph.Vertex vertex) {
            bool added;
            bool result;
            if (vertex == null) {
                result = false;
            } else {
                // A vertex that already has a parent keeps it, so nested vertices stay under their
                // parent vertex; only parentless ones are attached to the graph.
                if (((com.tormera.modules.nlayout.graph.GraphElement) vertex).getParent() == null) {
                    ((com.tormera.modules.nlayout.graph.GraphElement) vertex).setParent(this);
                }

                added = structure.addVertex(vertex);
                fireContentChanged();
                result = added;
            }

            return result;
        }

        /// <summary>
        /// Unlike addVertex, this always replaces the vertex's id with a fresh white id and always
        /// makes the graph its parent. It has no null check on the vertex or on idGenerator.
        /// </summary>
        public virtual bool addDummyVertex(com.tormera.modules.nlayout.graph.Vertex vertex) {
            ((com.tormera.modules.nlayout.graph.GraphElement) vertex).setId(idGenerator.getWhiteId());
            ((com.tormera.modules.nlayout.graph.GraphElement) vertex).setParent(this);
            bool added = structure.addVertex(vertex);
            fireContentChanged();
            bool result = added;
            return result;
        }

        /// <summary>
        /// Endpoints are resolved through getVertex, which also matches the graph's own id, so an
        /// edge can run to the graph itself. If the edge id or either endpoint is missing, it
        /// returns false without building an edge or firing an event.
        /// </summary>
        public virtual bool addSimpleEdge(com.tormera.modules.nlayout.identification.GraphElementId edgeId, com.tormera.modules.nlayout.identification.GraphElementId startVertexId, com.tormera.modules.nlayout.identification.GraphElementId endVertexId, java.util.ArrayList edgeBody) {
            com.tormera.modules.nlayout.graph.Vertex startVertex = getVertex(startVertexId);
            com.tormera.modules.nlayout.graph.Vertex endVertex = getVertex(endVertexId);
            bool result;
            if (edgeId != null && startVertex != null && endVertex != null) {
                result = addSimpleEdge((com.tormera.modules.nlayout.graph.SimpleEdge) new com.tormera.modules.impl.nlayout.graph.SimpleEdgeImpl(edgeId, startVertex, endVertex, edgeBody));
            } else {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// The edge's parent becomes whatever GraphUtil.getNearestCommonPredecessor returns for its
        /// two ends, and the edge then goes into the structure. Listeners are notified whether or
        /// not the structure accepts it.
        /// </summary>
        public virtual bool addSimpleEdge(com.tormera.modules.nlayout.graph.SimpleEdge edge) {
            bool added;
            bool result;
            if (edge == null) {
                result = false;
            } else {
                ((com.tormera.modules.nlayout.graph.GraphElement) edge).setParent(GraphUtil.getNearestCommonPredecessor(((com.tormera.modules.nlayout.graph.Edge) edge).getStart(), ((com.tormera.modules.nlayout.graph.Edge) edge).getEnd()));
                added = structure.addEdge(edge);
                fireContentChanged();
                result = added;
            }

            return result;
        }

        /// <summary>
        /// Rejects null and any edge whose isSemi() is false, even when it is typed as SemiEdge.
        /// Accepted edges go to the keeper, not the structure, so getEdgesAmount and isEmpty do not
        /// count them.
        /// </summary>
        public virtual bool addSemiEdge(com.tormera.modules.nlayout.graph.SemiEdge edge) {
            bool added;
            bool result;
            if (edge == null || !((com.tormera.modules.nlayout.graph.Edge) edge).isSemi()) {
                result = false;
            } else {
                ((com.tormera.modules.nlayout.graph.GraphElement) edge).setParent(GraphUtil.getNearestCommonPredecessor(((com.tormera.modules.nlayout.graph.Edge) edge).getStart(), ((com.tormera.modules.nlayout.graph.Edge) edge).getEnd()));
                added = semiEdgesKeeper.addSemiEdge(edge);
                fireContentChanged();
                result = added;
            }

            return result;
        }

        /// <summary>
        /// No parent is set for super-edges. A second edge with an existing id replaces the stored
        /// one but reports false.
        /// </summary>
        public virtual bool addSuperEdge(com.tormera.modules.nlayout.graph.SuperEdge edge) {
            bool added;
            bool result;
            if (edge == null) {
                result = false;
            } else {
                int wasAbsent;
                // HashMap.put returns the previous value for the key. For example, a first put for
                // id e7 returns null, so wasAbsent is 1 and the method returns true; a repeat put
                // for e7 returns the old edge and yields false.
                if ((object) superEdges.put(((com.tormera.modules.nlayout.graph.GraphElement) edge).getId(), edge) != null) {
                    wasAbsent = 0;
                } else {
                    wasAbsent = 1;
                }

                added = (bool) (wasAbsent != 0);
                fireContentChanged();
                result = added;
            }

            return result;
        }

        /// <summary>
        /// The edge's own id is overwritten with a white id before it is stored. Listeners are told
        /// once here, once in addEdge, and once more in addSimpleEdge or addSemiEdge.
        /// </summary>
        public virtual bool addDummyEdge(com.tormera.modules.nlayout.graph.Edge edge) {
            bool added;
            bool result;
            if (edge == null) {
                result = false;
            } else {
                ((com.tormera.modules.nlayout.graph.GraphElement) edge).setId(idGenerator.getWhiteId());
                added = addEdge(edge);
                fireContentChanged();
                result = added;
            }

            return result;
        }

        /// <summary>
        /// The SimpleEdge test runs first, so an object that is both kinds is stored as a simple
        /// edge. An edge of neither kind returns false but still fires an event.
        /// </summary>
        public virtual bool addEdge(com.tormera.modules.nlayout.graph.Edge edge) {
            bool added = false;
            bool result;
            if (edge == null) {
                result = added;
            } else {
                if (edge is com.tormera.modules.nlayout.graph.SimpleEdge) {
                    added = addSimpleEdge((com.tormera.modules.nlayout.graph.SimpleEdge) edge);
                } else if (edge is com.tormera.modules.nlayout.graph.SemiEdge) {
                    added = addSemiEdge((com.tormera.modules.nlayout.graph.SemiEdge) edge);
                }

                fireContentChanged();
                result = added;
            }

            return result;
        }

        /// <summary>
        /// Simple edges are checked before semi-edges. An id in neither store returns false, yet
        /// listeners are still notified.
        /// </summary>
        public virtual bool deleteEdge(com.tormera.modules.nlayout.identification.GraphElementId edgeId) {
            bool deleted = false;
            bool result;
            if (edgeId == null) {
                result = deleted;
            } else {
                if (structure.containsEdge(edgeId)) {
                    // The simple edge is fetched and its attached semi-edges removed before
                    // structure.deleteEdge runs, because after that the edge can no longer be
                    // found by id.
                    com.tormera.modules.impl.nlayout.graph.edge.EdgesUtil.deleteSemiEdgesIncidentToSimpleEdge(semiEdgesKeeper, (com.tormera.modules.nlayout.graph.SimpleEdge) getEdge(edgeId));
                    deleted = structure.deleteEdge(edgeId);
                } else if (semiEdgesKeeper.containsEdge(edgeId)) {
                    deleted = semiEdgesKeeper.removeSemiEdge(edgeId);
                }

                fireContentChanged();
                result = deleted;
            }

            return result;
        }

        /// <summary>
        /// Deletes a vertex together with every descendant in its parent hierarchy, plus the
        /// semi-edges tied to each, and returns only the result of deleting the vertex itself.
        /// </summary>
        public virtual bool deleteStar(com.tormera.modules.nlayout.identification.GraphElementId vertexId) {
            java.util.ArrayList successors;
            com.tormera.modules.nlayout.identification.GraphElementId successorId;
            int index;
            bool deleted;
            bool result;
            if (vertexId == null) {
                result = false;
            } else {
                successors = new java.util.ArrayList();
                // The whole descendant list is gathered before anything is removed, because
                // removing vertices changes what structure.getChildren reports.
                pickUpAllSuccessors(vertexId, successors);

                // Walking backwards removes the last collected descendants first. For A with child
                // B, which has child C, the list is [B, C], so C goes, then B, then A at the end.
                for (index = successors.size() - 1; index > -1; index += -1) {
                    successorId = ((com.tormera.modules.nlayout.graph.GraphElement) (com.tormera.modules.nlayout.graph.Vertex) successors.@get(index)).getId();
                    // Semi-edges incident to each vertex are cleared before the vertex leaves the
                    // structure, while the vertex id is still resolvable through this graph.
                    com.tormera.modules.impl.nlayout.graph.edge.EdgesUtil.deleteIncidentSemiEdgesDeeply(semiEdgesKeeper, successorId, this);
                    structure.deleteStar(successorId);
                }

                com.tormera.modules.impl.nlayout.graph.edge.EdgesUtil.deleteIncidentSemiEdgesDeeply(semiEdgesKeeper, vertexId, this);
                deleted = structure.deleteStar(vertexId);
                fireContentChanged();
                result = deleted;
            }

            return result;
        }

        /// <summary>
        /// Returns the AND of the per-id results and carries on after a failure. For example, for
        /// [e1, v2] where e1 is deleted and v2 is not, the result is false. Null ids are skipped,
        /// and ids that are neither an edge nor a vertex count as deleted. This includes
        /// descendants already removed by an earlier deleteStar in the same list.
        /// </summary>
        public virtual bool deleteElements(java.util.List ids) {
            bool allDeleted;
            bool deleted;
            com.tormera.modules.nlayout.identification.GraphElementId id;
            int index;
            bool result;
            if (ids == null) {
                result = false;
            } else {
                allDeleted = true;

                for (index = 0; index < ids.size(); index++) {
                    id = (com.tormera.modules.nlayout.identification.GraphElementId) ids.@get(index);
                    if (id == null) {
                        continue;
                    }

                    deleted = true;
                    // Edges are tried before vertices, so an id present as both is treated as an
                    // edge.
                    if (containsEdge(id)) {
                        deleted = deleteEdge(id);
                    } else if (containsVertex(id)) {
                        deleted = deleteStar(id);
                    }

                    int bothDeleted;
                    if (!allDeleted || !deleted) {
                        bothDeleted = 0;
                    } else {
                        bothDeleted = 1;
                    }

                    allDeleted = (bool) (bothDeleted != 0);
                }

                fireContentChanged();
                result = allDeleted;
            }

            return result;
        }

        /// <summary>
        /// Returns the union of the bounds of the listed elements, or null for a null or empty
        /// list. Each id must resolve through getGraphElement, since the result is dereferenced
        /// without a check.
        /// </summary>
        public virtual java.awt.Rectangle getBounds(java.util.ArrayList ids) {
            java.awt.Rectangle bounds = null;
            int index;
            com.tormera.modules.nlayout.graph.GraphElement element;
            java.awt.Rectangle result;
            if (ids == null) {
                result = bounds;
            } else {
                for (index = 0; index < ids.size(); index++) {
                    element = getGraphElement((com.tormera.modules.nlayout.identification.GraphElementId) ids.@get(index));
                    if (bounds == null) {
                        bounds = element.getBounds();
                    } else {
                        // Joins the next element's box into bounds and writes the result back into
                        // the same rectangle.
                        com.tormera.modules.nlayout.geometry.BoxInfo.joinBoxes(bounds, element.getBounds(), bounds);
                    }
                }

                result = bounds;
            }

            return result;
        }

        public virtual com.tormera.modules.nlayout.graph.Vertex getVertex() {
            com.tormera.modules.nlayout.graph.Vertex vertex = structure.getVertex();
            return vertex;
        }

        /// <summary>
        /// If the structure has no such vertex, the graph returns itself when the id compares equal
        /// to its own id. So getVertex(graph id) yields this graph, and any other unknown id yields
        /// null.
        /// </summary>
        public virtual com.tormera.modules.nlayout.graph.Vertex getVertex(com.tormera.modules.nlayout.identification.GraphElementId vertexId) {
            com.tormera.modules.nlayout.graph.Vertex vertex = structure.getVertex(vertexId);
            com.tormera.modules.nlayout.graph.Vertex result;
            if (vertex != null) {
                result = vertex;
            } else {
                result = com.ms.vjsharp.util.Utilities.callCompareTo((java.lang.Comparable) myId, vertexId) != 0 ? null : this;
            }

            return result;
        }

        /// <summary>
        /// For a null id or the graph's own id, the top-level vertices are found by scanning every
        /// vertex and keeping those whose parent id compares equal to the graph's id. Other ids go
        /// to the structure.
        /// </summary>
        public virtual java.util.ArrayList getChildren(com.tormera.modules.nlayout.identification.GraphElementId vertexId) {
            java.util.ArrayList children;
            java.util.Iterator iterator;
            com.tormera.modules.nlayout.graph.GraphElement element;
            com.tormera.modules.nlayout.identification.GraphElementId parentId;
            java.util.ArrayList result;
            if (vertexId == null || com.ms.vjsharp.util.Utilities.callCompareTo((java.lang.Comparable) myId, vertexId) == 0) {
                children = new java.util.ArrayList();
                iterator = vertices();

                while (iterator.hasNext()) {
                    element = (com.tormera.modules.nlayout.graph.GraphElement) iterator.next();
                    parentId = GraphUtil.getElementId((com.tormera.modules.nlayout.graph.GraphElement) element.getParent());
                    if (com.ms.vjsharp.util.Utilities.callCompareTo((java.lang.Comparable) myId, parentId) == 0) {
                        children.@add(element);
                    }
                }

                result = children;
            } else {
                result = structure.getChildren(vertexId);
            }

            return result;
        }

        public virtual com.tormera.modules.nlayout.graph.SimpleEdge getSimpleEdge(com.tormera.modules.nlayout.identification.GraphElementId edgeId) {
            com.tormera.modules.nlayout.graph.SimpleEdge edge = structure.getEdge(edgeId);
            return edge;
        }

        public virtual com.tormera.modules.nlayout.graph.SemiEdge getSemiEdge(com.tormera.modules.nlayout.identification.GraphElementId edgeId) {
            com.tormera.modules.nlayout.graph.SemiEdge edge = semiEdgesKeeper.getSemiEdge(edgeId);
            return edge;
        }

        /// <summary>
        /// Simple edges take precedence: the keeper is asked only when the structure has no edge
        /// with this id.
        /// </summary>
        public virtual com.tormera.modules.nlayout.graph.Edge getEdge(com.tormera.modules.nlayout.identification.GraphElementId edgeId) {
            com.tormera.modules.nlayout.graph.Edge edge = structure.getEdge(edgeId);
            if (edge == null) {
                edge = semiEdgesKeeper.getSemiEdge(edgeId);
            }

            com.tormera.modules.nlayout.graph.Edge result = edge;
            return result;
        }

        /// <summary>
        /// Vertices win over edges for the same id. Because containsVertex asks only the structure,
        /// the graph's own id gives null here even though getVertex would return the graph.
        /// </summary>
        public virtual com.tormera.modules.nlayout.graph.GraphElement getGraphElement(com.tormera.modules.nlayout.identification.GraphElementId graphElementId) {
            com.tormera.modules.nlayout.graph.GraphElement element = null;
            if (graphElementId != null) {
                if (containsVertex(graphElementId)) {
                    element = getVertex(graphElementId);
                } else if (containsEdge(graphElementId)) {
                    element = getEdge(graphElementId);
                }
            }

            return element;
        }

        /// <summary>
        /// Simple edges come first in the list, followed by semi-edges.
        /// </summary>
        public virtual java.util.ArrayList getIncidentEdges(com.tormera.modules.nlayout.identification.GraphElementId vertexId) {
            java.util.ArrayList edges = new java.util.ArrayList();
            com.tormera.modules.nlayout.geometry.ListUtil.addAll(edges, getIncidentSimpleEdges(vertexId));
            com.tormera.modules.nlayout.geometry.ListUtil.addAll(edges, getIncidentSemiEdges(vertexId));
            java.util.ArrayList result = edges;
            return result;
        }

        public virtual java.util.ArrayList getIncidentSimpleEdges(com.tormera.modules.nlayout.identification.GraphElementId vertexId) {
            java.util.ArrayList edges = structure.getIncidentEdges(vertexId);
            return edges;
        }

        public virtual java.util.ArrayList getIncidentSemiEdges(com.tormera.modules.nlayout.identification.GraphElementId elementId) {
            java.util.ArrayList edges = com.tormera.modules.impl.nlayout.util.operation.CollectionUtil.getNonNullArray(semiEdgesKeeper.getIncidentSemiEdge(elementId));
            return edges;
        }

        /// <summary>
        /// Super-edges are not looked up here; the method returns null for every id.
        /// </summary>
        public virtual java.util.ArrayList getIncidentSuperEdges(com.tormera.modules.nlayout.identification.GraphElementId vertexId) {
            java.util.ArrayList edges = null;
            return edges;
        }

        /// <summary>
        /// Returns null for an unknown vertex. Otherwise LoopEdgesPacker scans the simple edges
        /// only and collects the loops that start at this vertex.
        /// </summary>
        public virtual java.util.ArrayList getIncidentLoopEdges(com.tormera.modules.nlayout.identification.GraphElementId vertexId) {
            java.util.ArrayList result;
            if (!containsVertex(vertexId)) {
                result = null;
            } else {
                com.tormera.modules.impl.nlayout.graph.processor.ArrayPacker packer = new GraphImpl.LoopEdgesPacker(this, vertexId);
                com.tormera.modules.impl.nlayout.graph.processor.GraphElementProcessorUser.process(packer);
                result = (java.util.ArrayList) packer.getResult();
            }

            return result;
        }

        public virtual java.util.ArrayList getIncomingSimpleEdges(com.tormera.modules.nlayout.identification.GraphElementId vertexId) {
            java.util.ArrayList edges = structure.getIncomingEdges(vertexId);
            return edges;
        }

        public virtual java.util.ArrayList getOutgoingSimpleEdges(com.tormera.modules.nlayout.identification.GraphElementId vertexId) {
            java.util.ArrayList edges = structure.getOutgoingEdges(vertexId);
            return edges;
        }

        public virtual java.util.ArrayList getIncidentVertices(com.tormera.modules.nlayout.identification.GraphElementId vertexId) {
            java.util.ArrayList incidentVertices = structure.getIncidentVertices(vertexId);
            return incidentVertices;
        }

        /// <summary>
        /// Returns -1 for a vertex that is not in the structure, so callers can tell it from a real
        /// degree of 0. Only simple edges are counted.
        /// </summary>
        public virtual int getVertexDegree(com.tormera.modules.nlayout.identification.GraphElementId vertexId) {
            int degree = !containsVertex(vertexId) ? -1 : structure.getIncidentEdges(vertexId).size();
            return degree;
        }

        public virtual int getVertexInDegree(com.tormera.modules.nlayout.identification.GraphElementId vertexId) {
            int degree = !containsVertex(vertexId) ? -1 : structure.getIncomingEdges(vertexId).size();
            return degree;
        }

        public virtual int getVertexOutDegree(com.tormera.modules.nlayout.identification.GraphElementId vertexId) {
            int degree = !containsVertex(vertexId) ? -1 : structure.getOutgoingEdges(vertexId).size();
            return degree;
        }

        public virtual java.util.Iterator verticesIds() {
            java.util.Iterator iterator = structure.verticesIds();
            return iterator;
        }

        public virtual java.util.Iterator simpleEdgesIds() {
            java.util.Iterator iterator = structure.edgesIds();
            return iterator;
        }

        public virtual java.util.Iterator semiEdgesIds() {
            java.util.Iterator iterator = semiEdgesKeeper.getSemiEdgesIds();
            return iterator;
        }

        public virtual java.util.Iterator superEdgesIds() {
            java.util.Iterator iterator = superEdges.keySet().iterator();
            return iterator;
        }

        /// <summary>
        /// Chains all simple edges and then all semi-edges; super-edges are not included.
        /// </summary>
        public virtual java.util.Iterator getAllEdges() {
            java.util.Iterator iterator = new com.tormera.modules.impl.nlayout.util.operation.Iterators(simpleEdges(), semiEdgesKeeper.getSemiEdges());
            return iterator;
        }

        public virtual java.util.Iterator simpleEdges() {
            java.util.Iterator iterator = structure.edges();
            return iterator;
        }

        public virtual java.util.Iterator semiEdges() {
            java.util.Iterator iterator = semiEdgesKeeper.getSemiEdges();
            return iterator;
        }

        /// <summary>
        /// The returned iterator looks up ids lazily as it is consumed, skipping ids that resolve
        /// to no edge; a null list gives a null iterator.
        /// </summary>
        public virtual java.util.Iterator getEdges(java.util.ArrayList edgeIds) {
            java.util.Iterator iterator;
            if (edgeIds == null) {
                iterator = null;
            } else {
                iterator = new GraphImpl.EdgeIterator(this, edgeIds);
            }

            return iterator;
        }

        public virtual java.util.Iterator vertices() {
            java.util.Iterator iterator = structure.vertices();
            return iterator;
        }

        /// <summary>
        /// Builds an independent graph in three passes: vertex copies, then their parent links,
        /// then edges rebuilt against the copied vertices. The copy shares this graph's id and id
        /// generator object, but listeners and super-edges are not carried over.
        /// </summary>
        public virtual com.tormera.modules.impl.nlayout.graph.GraphImpl getGraphCopy() {
            com.tormera.modules.impl.nlayout.graph.GraphImpl copy = new com.tormera.modules.impl.nlayout.graph.GraphImpl(((GraphElementImpl) this).getId());
            copy.setIdGenerator(getIdGenerator());
            // Pass one adds a copy of each vertex. addVertex keeps whatever parent getCopy left,
            // so those parents may still point into the original graph until pass two.
            java.util.Iterator idIterator = verticesIds();
            com.tormera.modules.nlayout.graph.Vertex vertex;
            while (idIterator.hasNext()) {
                vertex = getVertex((com.tormera.modules.nlayout.identification.GraphElementId) idIterator.next());
                copy.addVertex((com.tormera.modules.nlayout.graph.Vertex) ((com.tormera.modules.nlayout.graph.GraphElement) vertex).getCopy());
            }

            java.util.Iterator copyIdIterator = copy.verticesIds();
            com.tormera.modules.nlayout.graph.Vertex copyVertex;
            com.tormera.modules.nlayout.graph.Vertex originalVertex;
            com.tormera.modules.nlayout.graph.Vertex originalParent;
            com.tormera.modules.nlayout.graph.Vertex copyParent;
            while (copyIdIterator.hasNext()) {
                copyVertex = copy.getVertex((com.tormera.modules.nlayout.identification.GraphElementId) copyIdIterator.next());
                // This lookup relies on each copied vertex keeping its original's id.
                originalVertex = getVertex(((com.tormera.modules.nlayout.graph.GraphElement) copyVertex).getId());
                originalParent = ((com.tormera.modules.nlayout.graph.GraphElement) originalVertex).getParent();
                if (originalParent == null) {
                    ((com.tormera.modules.nlayout.graph.GraphElement) copyVertex).setParent(null);
                } else {
                    // Parents are remapped by id into the copy. A parent that was the original
                    // graph resolves to the copy itself, because the copy has the same id and
                    // getVertex falls back to the graph. A parent with no match in the copy also
                    // becomes the copy.
                    copyParent = copy.getVertex(((com.tormera.modules.nlayout.graph.GraphElement) ((com.tormera.modules.nlayout.graph.GraphElement) originalVertex).getParent()).getId());
                    if (copyParent == null) {
                        ((com.tormera.modules.nlayout.graph.GraphElement) copyVertex).setParent(copy);
                    } else {
                        ((com.tormera.modules.nlayout.graph.GraphElement) copyVertex).setParent(copyParent);
                    }
                }
            }

            // Simple edges are rebuilt against the copy's vertices, looked up by the original
            // endpoints' ids, so no copied edge refers to an original vertex.
            java.util.Iterator edgeIterator = simpleEdges();
            com.tormera.modules.impl.nlayout.graph.SimpleEdgeImpl simpleEdge;
            while (edgeIterator.hasNext()) {
                simpleEdge = (com.tormera.modules.impl.nlayout.graph.SimpleEdgeImpl) edgeIterator.next();
                if (simpleEdge == null) {
                    continue;
                }

                copy.addSimpleEdge((com.tormera.modules.nlayout.graph.SimpleEdge) simpleEdge.getCopyWithVertices(copy.getVertex(((com.tormera.modules.nlayout.graph.GraphElement) simpleEdge.getStartVertex()).getId()), copy.getVertex(((com.tormera.modules.nlayout.graph.GraphElement) simpleEdge.getEndVertex()).getId())));
            }

            // Semi-edges come last because their ends are resolved with getGraphElement, which can
            // return an edge as well as a vertex, so the copy's simple edges must already exist.
            edgeIterator = semiEdges();
            com.tormera.modules.impl.nlayout.graph.SemiEdgeImpl semiEdge;
            if (edgeIterator != null) {
                while (edgeIterator.hasNext()) {
                    semiEdge = (com.tormera.modules.impl.nlayout.graph.SemiEdgeImpl) edgeIterator.next();
                    if (semiEdge == null) {
                        continue;
                    }

                    copy.addSemiEdge(semiEdge.getCopyWithObjects(copy.getGraphElement(((EdgeImpl) semiEdge).getStart().getId()), copy.getGraphElement(((EdgeImpl) semiEdge).getEnd().getId())));
                }
            }

            com.tormera.modules.impl.nlayout.graph.GraphImpl result = copy;
            return result;
        }

        /// <summary>
        /// Reflects the structure only, so a graph that holds only semi-edges or super-edges still
        /// reports empty.
        /// </summary>
        public virtual bool isEmpty() {
            bool empty = structure.isEmpty();
            return empty;
        }

        public virtual int getVerticesAmount() {
            int amount = structure.getVerticesAmount();
            return amount;
        }

        public virtual int getEdgesAmount() {
            int amount = structure.getEdgesAmount();
            return amount;
        }

        public virtual bool containsVertex(com.tormera.modules.nlayout.identification.GraphElementId vertexId) {
            bool contains;
            if (vertexId == null) {
                contains = false;
            } else {
                contains = structure.containsVertex(vertexId);
            }

            return contains;
        }

        /// <summary>
        /// True when either the structure or the semi-edge keeper knows the id.
        /// </summary>
        public virtual bool containsEdge(com.tormera.modules.nlayout.identification.GraphElementId edgeId) {
            int found;
            if (!containsSimpleEdge(edgeId) && !containsSemiEdge(edgeId)) {
                found = 0;
            } else {
                found = 1;
            }

            bool contains = (bool) (found != 0);
            return contains;
        }

        /// <summary>
        /// The null check applies only to the structure lookup; containsSemiEdge passes its id to
        /// the keeper unchecked.
        /// </summary>
        public virtual bool containsSimpleEdge(com.tormera.modules.nlayout.identification.GraphElementId edgeId) {
            int found;
            if (edgeId != null && structure.containsEdge(edgeId)) {
                found = 1;
            } else {
                found = 0;
            }

            bool contains = (bool) (found != 0);
            return contains;
        }

        public virtual bool containsSemiEdge(com.tormera.modules.nlayout.identification.GraphElementId edgeId) {
            bool contains = semiEdgesKeeper.containsEdge(edgeId);
            return contains;
        }

        public virtual com.tormera.modules.nlayout.identification.IdGenerator getIdGenerator() {
            com.tormera.modules.nlayout.identification.IdGenerator generator = idGenerator;
            return generator;
        }

        /// <summary>
        /// When the graph has no id yet, the new generator also supplies one, using up one white
        /// id. A null generator is accepted and leaves the id untouched.
        /// </summary>
        public virtual void setIdGenerator(com.tormera.modules.nlayout.identification.IdGenerator idGenerator) {
            this.idGenerator = idGenerator;
            if (myId == null && this.idGenerator != null) {
                myId = this.idGenerator.getWhiteId();
            }
        }

        /// <summary>
        /// Moves a vertex to newPosition and shifts all its descendants by the same offset, then
        /// has CascadeUpdater adjust the affected edges. Returns that subset, or null when an
        /// argument is null, the vertex is unknown, or the shift is zero; no event is fired in
        /// those cases.
        /// </summary>
        public virtual com.tormera.modules.nlayout.graph.GraphSubset moveWithSuccessors(com.tormera.modules.nlayout.identification.GraphElementId vertexId, java.awt.Point newPosition) {
            com.tormera.modules.nlayout.graph.Vertex vertex;
            java.awt.Point shift;
            java.util.ArrayList movedVertices;
            com.tormera.modules.nlayout.graph.Vertex movedVertex;
            java.util.ArrayList simpleEdgesToUpdate;
            java.util.ArrayList semiEdgesToUpdate;
            int index;
            com.tormera.modules.nlayout.graph.GraphSubset updated;
            com.tormera.modules.nlayout.graph.GraphSubset result;
            if (vertexId != null && newPosition != null) {
                vertex = getVertex(vertexId);
                if (vertex != null) {
                    // For example, a vertex at (100, 50) moved to (130, 40) gives a shift of (30,
                    // -10), so a child at (110, 60) ends at (140, 50).
                    shift = new java.awt.Point(newPosition.x - vertex.getX(), newPosition.y - vertex.getY());
                    if (shift.x == 0 && shift.y == 0) {
                        result = null;
                    } else {
                        movedVertices = new java.util.ArrayList();
                        pickUpAllSuccessors(vertexId, movedVertices);
                        // The vertex is added after its descendants, so the list holds the
                        // descendants first and the moved vertex last.
                        movedVertices.@add(vertex);
                        simpleEdgesToUpdate = new java.util.ArrayList();
                        semiEdgesToUpdate = new java.util.ArrayList();

                        for (index = 0; index < movedVertices.size(); index++) {
                            movedVertex = (com.tormera.modules.nlayout.graph.Vertex) movedVertices.@get(index);
                            if (movedVertex == null) {
                                continue;
                            }

                            movedVertex.setPosition(movedVertex.getX() + shift.x, movedVertex.getY() + shift.y);
                            // Incident edges are gathered per moved vertex, so an edge between two
                            // moved vertices is offered once for each of its ends.
                            com.tormera.modules.impl.nlayout.util.operation.CollectionUtil.addAll(simpleEdgesToUpdate, getIncidentSimpleEdges(((com.tormera.modules.nlayout.graph.GraphElement) movedVertex).getId()));
                            com.tormera.modules.impl.nlayout.util.operation.CollectionUtil.addAll(semiEdgesToUpdate, getIncidentSemiEdges(((com.tormera.modules.nlayout.graph.GraphElement) movedVertex).getId()));
                        }

                        // The cascade runs only after every vertex has its new position, so edge
                        // updates see the final layout.
                        updated = com.tormera.modules.impl.nlayout.graph.CascadeUpdater.cascadeEdgeUpdate(this, semiEdgesKeeper, movedVertices, shift, simpleEdgesToUpdate, semiEdgesToUpdate);
                        fireContentChanged();
                        result = updated;
                    }
                } else {
                    result = null;
                }
            } else {
                result = null;
            }

            return result;
        }

        public virtual java.util.HashMap getEdgeTemplates() {
            java.util.HashMap templates = com.tormera.modules.impl.nlayout.graph.edge.EdgesUtil.getEdgeTemplates(this);
            return templates;
        }

        public virtual void completeEdges(java.util.HashMap edgeTemplates) {
            com.tormera.modules.impl.nlayout.graph.edge.EdgesUtil.completeEdges(this, edgeTemplates);
        }

        public virtual com.tormera.modules.nlayout.graph.Vertex getMaxDegreeVertex() {
            com.tormera.modules.impl.nlayout.graph.processor.SequenceTraverser finder = new GraphImpl.MaxDegreeFinder(this);
            com.tormera.modules.impl.nlayout.graph.processor.GraphElementProcessorUser.process(finder);
            com.tormera.modules.nlayout.graph.Vertex vertex = (com.tormera.modules.nlayout.graph.Vertex) finder.getResult();
            return vertex;
        }

        public override string ToString() {
            string result = "";
            return result;
        }

        /// <summary>
        /// Re-routes every simple edge and semi-edge, taking the ids from both stores.
        /// </summary>
        public virtual com.tormera.modules.nlayout.graph.GraphSubset orderEdges() {
            com.tormera.modules.nlayout.graph.GraphSubset subset = orderEdgeList(GraphUtil.getEdges(this, simpleEdgesIds(), semiEdgesIds()));
            return subset;
        }

        /// <summary>
        /// The ids list must not be null, since its iterator is taken directly.
        /// </summary>
        public virtual com.tormera.modules.nlayout.graph.GraphSubset orderEdges(java.util.List ids) {
            com.tormera.modules.nlayout.graph.GraphSubset subset = orderEdgeList(GraphUtil.getEdges(this, ids.iterator()));
            return subset;
        }

        /// <summary>
        /// Templates are read before any body is cleared, and completeEdges applies them after the
        /// new bodies exist. Every listed edge is cleared in one pass before any is recalculated.
        /// In the second pass each edge gets its default body, then its labels, and is added to the
        /// subset with flag value 2.
        /// </summary>
        private com.tormera.modules.nlayout.graph.GraphSubset orderEdgeList(java.util.ArrayList edges) {
            com.tormera.modules.nlayout.graph.GraphSubset subset = new GraphSubsetImpl();
            java.util.HashMap templates = getEdgeTemplates();
            com.tormera.modules.impl.nlayout.graph.processor.SequenceProcessor devastator = new GraphImpl.BodyDevastator(this, edges);
            com.tormera.modules.impl.nlayout.graph.processor.GraphElementProcessorUser.process(devastator);
            com.tormera.modules.impl.nlayout.graph.processor.SequenceProcessor calculator = new GraphImpl.DefaultBodyCalculator(this, subset, edges);
            com.tormera.modules.impl.nlayout.graph.processor.GraphElementProcessorUser.process(calculator);
            completeEdges(templates);
            fireContentChanged();
            com.tormera.modules.nlayout.graph.GraphSubset result = subset;
            return result;
        }

        public virtual com.tormera.modules.nlayout.graph.GraphSubset positionLabels() {
            com.tormera.modules.nlayout.graph.GraphSubset subset = com.tormera.modules.impl.nlayout.graph.edge.EdgesUtil.positionLabels(this);
            fireContentChanged();
            com.tormera.modules.nlayout.graph.GraphSubset result = subset;
            return result;
        }

        /// <summary>
        /// Appends descendants depth-first in preorder and never clears the list. For A with
        /// children [B, D], where B has child C, the list gains B, C, D. Parent links must form a
        /// tree, or the recursion does not end. Null arguments do nothing.
        /// </summary>
        public virtual void pickUpAllSuccessors(com.tormera.modules.nlayout.identification.GraphElementId vertexId, java.util.ArrayList successors) {
            if (vertexId == null || successors == null) {
            } else {
                java.util.ArrayList children = structure.getChildren(vertexId);

                for (int index = 0; index < children.size(); index++) {
                    com.tormera.modules.nlayout.graph.Vertex child = (com.tormera.modules.nlayout.graph.Vertex) children.@get(index);
                    successors.@add(child);
                    pickUpAllSuccessors(GraphUtil.getElementId((com.tormera.modules.nlayout.graph.GraphElement) child), successors);
                }
            }
        }

        public virtual java.util.ArrayList pickUpChildSimpleEdges(com.tormera.modules.nlayout.identification.GraphElementId parentId) {
            java.util.ArrayList children = collectChildElements(simpleEdges(), parentId);
            return children;
        }

        /// <summary>
        /// Returns null for a null parent id or iterator, and also for an iterator with no
        /// elements, because the list is created only on the first element. A non-empty iterator
        /// with no matches gives an empty list.
        /// </summary>
        private java.util.ArrayList collectChildElements(java.util.Iterator elements, com.tormera.modules.nlayout.identification.GraphElementId parentId) {
            java.util.ArrayList children;
            com.tormera.modules.nlayout.graph.GraphElement element;
            com.tormera.modules.nlayout.identification.GraphElementId elementParentId;
            java.util.ArrayList result;
            if (parentId != null && elements != null) {
                children = null;

                while (elements.hasNext()) {
                    element = (com.tormera.modules.nlayout.graph.GraphElement) elements.next();
                    elementParentId = GraphUtil.getElementId((com.tormera.modules.nlayout.graph.GraphElement) element.getParent());
                    if (children == null) {
                        children = new java.util.ArrayList();
                    }

                    // Matching uses compareTo on the requested parent id against each element's
                    // parent id, so ids that compare as equal count as the same parent.
                    if (com.ms.vjsharp.util.Utilities.callCompareTo((java.lang.Comparable) parentId, elementParentId) == 0) {
                        children.@add(element);
                    }
                }

                result = children;
            } else {
                result = null;
            }

            return result;
        }

        /// <summary>
        /// The structure paints vertices and simple edges first, then semi-edges are drawn on top
        /// in keeper order.
        /// </summary>
        public override void paint(java.awt.Graphics g) {
            ((com.tormera.modules.impl.nlayout.graph.structure.impl.pithy.PithyStructure) structure).paint(g);
            java.util.Iterator semiEdgeIterator = semiEdgesKeeper.getSemiEdges();
            if (semiEdgeIterator != null) {
                while (semiEdgeIterator.hasNext()) {
                    ((EdgeImpl) semiEdgeIterator.next()).paint(g);
                }
            }
        }

        /// <summary>
        /// Listeners run synchronously in order. Because the size is re-read on each pass, a
        /// listener added during notification is called in the same round.
        /// </summary>
        public virtual void fireContentChanged() {
            for (int index = 0; index < listeners.size(); index++) {
                com.tormera.modules.nlayout.graph.GraphListener listener = (com.tormera.modules.nlayout.graph.GraphListener) listeners.@get(index);
                listener.contentChanged();
            }
        }

        public virtual void addGraphListener(com.tormera.modules.nlayout.graph.GraphListener l) {
            listeners.@add(l);
        }

        [com.ms.vjsharp.cor.InnerAttribute]
        [com.ms.vjsharp.cor.JavaFlags(32)]
        public class LoopEdgesPacker : com.tormera.modules.impl.nlayout.graph.processor.ArrayPacker {
            private com.tormera.modules.impl.nlayout.graph.GraphImpl graph;

            [com.ms.vjsharp.cor.JavaFlags(16)]
            public readonly com.tormera.modules.nlayout.identification.GraphElementId vertexId;

            /// <summary>
            /// Every element is cast to Edge, so elements() must yield only edges. An edge matches
            /// only when it is a loop and starts at vertexId.
            /// </summary>
            public override bool checkCondition(com.tormera.modules.nlayout.graph.GraphElement graphElement) {
                com.tormera.modules.nlayout.graph.Edge edge = (com.tormera.modules.nlayout.graph.Edge) graphElement;
                edge.isLoop();
                int matches;
                if (!edge.isLoop() || !edge.startsWith(vertexId)) {
                    matches = 0;
                } else {
                    matches = 1;
                }

                bool result = (bool) (matches != 0);
                return result;
            }

            public override java.util.Iterator elements() {
                java.util.Iterator iterator = graph.simpleEdges();
                return iterator;
            }

            public LoopEdgesPacker(GraphImpl graph, com.tormera.modules.nlayout.identification.GraphElementId vertexId) {
                this.graph = graph;
                com.ms.vjsharp.lang.ObjectImpl.getClass(graph);
                this.vertexId = vertexId;
            }
        }

        [com.ms.vjsharp.cor.JavaFlags(32)]
        [com.ms.vjsharp.cor.InnerAttribute]
        [com.ms.vjsharp.cor.JavaInterfaces("1;java/util/Iterator;")]
        public class EdgeIterator : java.util.Iterator {
            private java.util.Iterator idIterator;

            private com.tormera.modules.nlayout.graph.Edge currentEdge;

            private com.tormera.modules.impl.nlayout.graph.GraphImpl graph;

            [com.ms.vjsharp.cor.JavaFlags(16)]
            public readonly java.util.ArrayList edgeIds;

            /// <summary>
            /// hasNext finds the next edge and holds it until next() returns it, so repeated
            /// hasNext calls keep the same edge.
            /// </summary>
            public virtual bool hasNext() {
                if (currentEdge == null) {
                    advance();
                }

                int found;
                if (currentEdge == null) {
                    found = 0;
                } else {
                    found = 1;
                }

                bool result = (bool) (found != 0);
                return result;
            }

            /// <summary>
            /// Returns the edge held by hasNext, or finds the next one. When no ids are left it
            /// returns null rather than throwing.
            /// </summary>
            public virtual object next() {
                if (currentEdge == null) {
                    advance();
                }

                object result = (object) currentEdge;
                currentEdge = null;
                return result;
            }

            /// <summary>
            /// Does nothing: edges cannot be removed through this iterator.
            /// </summary>
            public virtual void @remove() {
            }

            /// <summary>
            /// Clears the held edge first, then consumes ids until one resolves. If none does,
            /// currentEdge stays null, which is how hasNext detects the end.
            /// </summary>
            private void advance() {
                currentEdge = null;
                while (idIterator.hasNext()) {
                    currentEdge = graph.getEdge((com.tormera.modules.nlayout.identification.GraphElementId) idIterator.next());
                    if (currentEdge != null) {
                        break;
                    }
                }
            }

            public EdgeIterator(GraphImpl graph, java.util.ArrayList edgeIds) {
                this.graph = graph;
                com.ms.vjsharp.lang.ObjectImpl.getClass(graph);
                this.edgeIds = edgeIds;
                // The cast requires edgeIds to be an AbstractList, which an ArrayList is; the id
                // iterator is fixed here for the iterator's life.
                idIterator = ((java.util.AbstractList) this.edgeIds).iterator();
                currentEdge = null;
            }

            [com.ms.vjsharp.cor.JavaFlags(4227076)]
            [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
            public virtual object MemberwiseClone() {
                com.ms.vjsharp.lang.ObjectImpl.clone(this);
                object clone = base.MemberwiseClone();
                return clone;
            }

            [com.ms.vjsharp.cor.JavaFlags(4227073)]
            public override string ToString() {
                string result = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
                return result;
            }
        }

        [com.ms.vjsharp.cor.InnerAttribute]
        [com.ms.vjsharp.cor.JavaFlags(32)]
        public class MaxDegreeFinder : com.tormera.modules.impl.nlayout.graph.processor.SequenceTraverser {
            private com.tormera.modules.nlayout.graph.Vertex maxDegreeVertex;

            /// <summary>
            /// Starts at -1, so even a vertex of degree 0 replaces it on the first visit.
            /// </summary>
            private int maxDegree;

            private com.tormera.modules.impl.nlayout.graph.GraphImpl graph;

            /// <summary>
            /// The comparison is strict, so among vertices with equal degree the first one visited
            /// is kept.
            /// </summary>
            public override void doAction(com.tormera.modules.nlayout.graph.GraphElement vertex) {
                if (vertex == null) {
                } else {
                    int degree = graph.getVertexDegree(vertex.getId());
                    if (degree > maxDegree) {
                        maxDegree = degree;
                        maxDegreeVertex = (com.tormera.modules.nlayout.graph.Vertex) vertex;
                    }
                }
            }

            /// <summary>
            /// A maxDegree still at -1 means no vertex was visited, so the result is null for a
            /// graph with no vertices.
            /// </summary>
            public override object getResult() {
                object result;
                if (maxDegree < 0) {
                    result = null;
                } else {
                    result = maxDegreeVertex;
                }

                return result;
            }

            public override java.util.Iterator elements() {
                java.util.Iterator iterator = graph.vertices();
                return iterator;
            }

            public MaxDegreeFinder(GraphImpl graph) {
                this.graph = graph;
                com.ms.vjsharp.lang.ObjectImpl.getClass(graph);
                maxDegree = -1;
            }
        }

        [com.ms.vjsharp.cor.InnerAttribute]
        [com.ms.vjsharp.cor.JavaFlags(32)]
        public class BodyDevastator : com.tormera.modules.impl.nlayout.graph.processor.SequenceProcessor {
            private com.tormera.modules.impl.nlayout.graph.GraphImpl graph;

            [com.ms.vjsharp.cor.JavaFlags(16)]
            public readonly java.util.ArrayList edges;

            public override void doAction(com.tormera.modules.nlayout.graph.GraphElement graphElement) {
                ((com.tormera.modules.nlayout.graph.Edge) graphElement).devastateBody();
            }

            public override java.util.Iterator elements() {
                java.util.Iterator iterator = ((java.util.AbstractList) edges).iterator();
                return iterator;
            }

            public BodyDevastator(GraphImpl graph, java.util.ArrayList edges) {
                this.graph = graph;
                com.ms.vjsharp.lang.ObjectImpl.getClass(graph);
                this.edges = edges;
            }
        }

        [com.ms.vjsharp.cor.InnerAttribute]
        [com.ms.vjsharp.cor.JavaFlags(32)]
        public class DefaultBodyCalculator : com.tormera.modules.impl.nlayout.graph.processor.SequenceProcessor {
            private com.tormera.modules.impl.nlayout.graph.GraphImpl graph;

            [com.ms.vjsharp.cor.JavaFlags(16)]
            public readonly java.util.ArrayList edges;

            [com.ms.vjsharp.cor.JavaFlags(16)]
            public readonly com.tormera.modules.nlayout.graph.GraphSubset subset;

            /// <summary>
            /// Labels are positioned after calculateDefaultBody, since they are laid out on the
            /// newly computed body.
            /// </summary>
            public override void doAction(com.tormera.modules.nlayout.graph.GraphElement graphElement) {
                com.tormera.modules.nlayout.graph.Edge edge = (com.tormera.modules.nlayout.graph.Edge) graphElement;
                edge.calculateDefaultBody();
                edge.positionLabels();
                subset.addTo((com.tormera.modules.nlayout.graph.GraphElement) edge, (sbyte) 2);
            }

            public override java.util.Iterator elements() {
                java.util.Iterator iterator = ((java.util.AbstractList) edges).iterator();
                return iterator;
            }

            public DefaultBodyCalculator(GraphImpl graph, com.tormera.modules.nlayout.graph.GraphSubset subset, java.util.ArrayList edges) {
                this.graph = graph;
                com.ms.vjsharp.lang.ObjectImpl.getClass(graph);
                this.subset = subset;
                this.edges = edges;
            }
        }
    }
}
