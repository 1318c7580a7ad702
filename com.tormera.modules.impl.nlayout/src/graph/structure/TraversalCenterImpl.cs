/*
 * Runs depth-first walks over a Graph and hands each element it reaches to a
 * GraphApplicableFunction, which either collects the elements into a Traverse or acts on them
 * directly. The public get methods wrap a new Traverse in a collector and pass it to the matching
 * apply method. Each apply method builds a map from every vertex id to a visited flag and drives a
 * private recursive helper. The topological walk starts at vertices with no incoming simple edges,
 * follows outgoing edges and applies each vertex after its descendants. The depth-first walk
 * follows incident edges in either direction and applies elements before or after their subtrees,
 * as the order flag chooses.
 */
using System;
using System.Drawing;
using com.tormera.modules;
using com.tormera.modules.nlayout;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.structure;
using com.tormera.modules.nlayout.identification;

namespace com.tormera.modules.impl.nlayout.graph.structure
{
    /// <summary>
    /// Has no fields; all walk state lives in the locals and parameters of each call, so successive
    /// walks share nothing.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/graph/structure/TraversalCenter;")]
    public class TraversalCenterImpl : com.tormera.modules.nlayout.graph.structure.TraversalCenter
    {
        public TraversalCenterImpl()
        {
        }

        /// <summary>
        /// Returns null for a null graph; otherwise a new Traverse that receives each vertex once,
        /// in the order the topological walk applies it, and stays empty for an empty graph.
        /// </summary>
        public virtual com.tormera.modules.nlayout.graph.structure.Traverse getTopologicalTraversal(com.tormera.modules.nlayout.graph.Graph graph)
        {
            if (graph == null)
            {
                return null;
            }
            Traverse traverse = new TraverseImpl();
            applyTopologicalTraversal(graph, new TraversalCenterImpl.TopologicalCollector(this, traverse));
            return traverse;
        }

        public virtual void applyTopologicalTraversal(Graph graph, GraphApplicableFunction actor)
        {
            // Returns without calling the actor when the graph is null or empty or the actor is
            // null.
            if (graph == null || graph.isEmpty() || actor == null)
            {
                return;
            }

            // Every vertex id starts as unvisited; a TreeMap without a comparator orders its keys
            // by natural ordering, so the GraphElementId values must be mutually comparable.
            java.util.TreeMap visitedMap = new java.util.TreeMap();
            java.util.Iterator itor = graph.verticesIds();
            while (itor.hasNext())
            {
                visitedMap.put(itor.next(), new java.lang.Boolean(false));
            }

            // The roots of the walk are the vertices with no incoming simple edges, in verticesIds
            // order. If every vertex has an incoming edge, as in a single cycle, this list stays
            // empty and nothing is applied; a vertex that no such root can reach is never applied.
            java.util.ArrayList firstStack = new java.util.ArrayList();
            itor = graph.verticesIds();
            GraphElementId vsId = null;
            while (itor.hasNext())
            {
                vsId = (GraphElementId)itor.next();
                if (graph.getIncomingSimpleEdges(vsId).size() == 0)
                {
                    firstStack.add(graph.getVertex(vsId));
                }
            }

            itor = firstStack.iterator();
            while (itor.hasNext())
            {
                // Each root is wrapped with a null second argument, the slot that holds the vertex
                // the walk came from.
                this.recursiveSubTraverse(graph, new TraversedVertexImpl((Vertex)itor.next(), null), visitedMap, actor);
            }
        }

        /// <summary>
        /// Post-order walk along outgoing edges: a vertex is applied only after every unvisited
        /// vertex reachable from it. With edges D to E and E to G, G is applied first, then E, then
        /// D, so in an acyclic graph each vertex comes after all its successors.
        /// </summary>
        private void recursiveSubTraverse(Graph graph, TraversedVertex tVertex, java.util.TreeMap visitedMap, GraphApplicableFunction actor)
        {
            // The flag is set before the descendants are processed, so a vertex on a cycle is not
            // re-entered and the recursion ends.
            if (((java.lang.Boolean)visitedMap.get(tVertex.getId())).booleanValue())
            {
                return;
            }
            visitedMap.put(tVertex.getId(), new java.lang.Boolean(true));
            java.util.ArrayList edgeList = graph.getOutgoingSimpleEdges(tVertex.getId());
            java.util.Iterator itor = edgeList.iterator();
            Vertex element = null;
            while (itor.hasNext())
            {
                // Each end vertex gets a new wrapper whose predecessor is the current vertex; an
                // end vertex that is already flagged returns at once in the recursive call.
                element = ((SimpleEdge)itor.next()).getEndVertex();
                TraversedVertex tv = new TraversedVertexImpl(element, tVertex);
                recursiveSubTraverse(graph, tv, visitedMap, actor);
            }
            //start to apply this vertex!but after applying its out-going edges!
            actor.doSomething(tVertex);
            visitedMap.remove(tVertex.getId());
            visitedMap.put(tVertex.getId(), new java.lang.Boolean(true));
        }

        /// <summary>
        /// Returns null for a null graph; otherwise a new Traverse filled with the vertices and the
        /// edges that first reached them, in the order the depth-first walk applies them.
        /// </summary>
        public virtual com.tormera.modules.nlayout.graph.structure.Traverse getDeepFirstTraversal(com.tormera.modules.nlayout.graph.Graph graph, java.util.ArrayList startVertexIds, bool order)
        {
            if (graph == null)
            {
                return null;
            }
            Traverse traverse = new TraverseImpl();
            applyDeepFirstTraversal(graph, startVertexIds, new TraversalCenterImpl.DeepFirstCollector(this, traverse), order);
            return traverse;
        }

        /// <summary>
        /// Treats the graph as undirected. The walk starts from startVertexIds and takes further
        /// start vertices from getAnUnVisitedVertex until it returns null. With order false each
        /// vertex is applied before its neighbours are explored, with order true after them.
        /// </summary>
        public virtual void applyDeepFirstTraversal(Graph graph, java.util.ArrayList startVertexIds, GraphApplicableFunction actor, bool order)
        {
            if (graph == null || graph.isEmpty() || actor == null)
            {
                return;
            }

            // With no start ids, the walk begins at the single vertex returned by
            // graph.getVertex().
            if (startVertexIds == null || startVertexIds.size() == 0)
            {
                startVertexIds = new java.util.ArrayList();
                startVertexIds.add(graph.getVertex().getId());
            }
            // Copied because getAnUnVisitedVertex removes ids from the list it is given; without
            // the copy the caller's list would be emptied.
            startVertexIds = new java.util.ArrayList(startVertexIds);

            java.util.TreeMap visitedMap = new java.util.TreeMap(); //key elt=vertex id, content = Boolean
            java.util.Iterator itor = graph.verticesIds();
            while (itor.hasNext())
            {
                visitedMap.put(itor.next(), new java.lang.Boolean(false));
            }
            // Each pass starts a new tree with no predecessor vertex and no arriving edge.
            GraphElementId unStackedVerteId = getAnUnVisitedVertex(visitedMap, startVertexIds);
            while (unStackedVerteId != null)
            {
                recursiveSubTraverse(graph, new TraversedVertexImpl(graph.getVertex(unStackedVerteId), null), null, visitedMap, actor, order);
                unStackedVerteId = getAnUnVisitedVertex(visitedMap, startVertexIds);
            }
        }

        /// <summary>
        /// Returns the next start vertex that is still unvisited, or null. While the list holds ids
        /// it is consumed from the front. Only once a previous call has emptied it does the method
        /// scan every key of visitedMap in key order, so after the last start id has been used the
        /// walk goes on to the remaining vertices. If every id still in the list is already
        /// visited, the list is emptied and null is returned.
        /// </summary>
        private GraphElementId getAnUnVisitedVertex(java.util.TreeMap visitedMap, java.util.ArrayList vertexIdArray)
        {
            if (vertexIdArray.size() == 0)
            {
                java.util.Iterator motherkeys = visitedMap.keySet().iterator();
                while (motherkeys.hasNext())
                {
                    GraphElementId tid = (GraphElementId)motherkeys.next();
                    if (!((java.lang.Boolean)visitedMap.get(tid)).booleanValue())
                    {
                        return tid;
                    }
                }
            }
            else
            {
                // Each id is taken off the front of the list as it is read, so the local copy
                // of startVertexIds is emptied. The i-- keeps the index at 0.
                for (int i = 0; i < vertexIdArray.size(); i++)
                {
                    GraphElementId id = (GraphElementId)vertexIdArray.get(i);
                    vertexIdArray.remove(i);
                    i--;
                    if (!((java.lang.Boolean)visitedMap.get(id)).booleanValue())
                    {
                        return id;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Depth-first helper over incident edges. A flagged vertex returns before its arriving
        /// edge is applied, so each vertex is applied once, and an edge is applied only when it
        /// reaches a new vertex; edges leading back to visited vertices are never applied.
        /// </summary>
        private void recursiveSubTraverse(Graph graph, TraversedVertex tVertex, TraversedEdge tEdge, java.util.TreeMap visitedMap, GraphApplicableFunction actor, bool order)
        {
            if (((java.lang.Boolean)visitedMap.get(tVertex.getId())).booleanValue())
            {
                return;
            }

            // Pre-order: the arriving edge, then the vertex, before any neighbour. For a start
            // vertex tEdge is null, so only the vertex is applied.
            if (!order && tEdge != null)
            {
                actor.doSomething(tEdge);
            }

            if (!order)
            {
                actor.doSomething(tVertex);
            }
            // The flag is set before the neighbours are explored; otherwise the edge back to the
            // predecessor would re-enter this vertex without end.
            visitedMap.remove(tVertex.getId());
            //put the result visitedMap!
            visitedMap.put(tVertex.getId(), new java.lang.Boolean(true));
            java.util.ArrayList edgeList = graph.getIncidentSimpleEdges(tVertex.getId());

            //current vertex is visited!
            java.util.Iterator itor = edgeList.iterator();
            Vertex element = null;
            SimpleEdge edge = null;
            while (itor.hasNext())
            {
                edge = (SimpleEdge)itor.next();
                // getAnotherEndPoint gives the end opposite the current vertex, so an edge is
                // followed whichever way it points.
                element = (Vertex)edge.getAnotherEndPoint(tVertex.getVertex().getId());
                TraversedVertex tv = new TraversedVertexImpl(element, tVertex);
                recursiveSubTraverse(graph, tv, new TraversedEdgeImpl(edge), visitedMap, actor, order);
            }
            // Post-order: after all neighbours have been walked, the arriving edge is applied and
            // then the vertex, so a child's edge and vertex come before its parent's.
            if (order == true)
            {
                if (tEdge != null)
                {
                    actor.doSomething(tEdge);
                }
                actor.doSomething(tVertex);
            }
        }

        /// <summary>
        /// Has no null check; a new Traverse is returned in every case and holds whatever
        /// applyBreathFirstTraversal passes to the collector.
        /// </summary>
        public virtual com.tormera.modules.nlayout.graph.structure.Traverse getBreathFirstTraversal(com.tormera.modules.nlayout.graph.Graph graph, java.util.ArrayList startVertexIds)
        {
            Traverse traverse = new TraverseImpl();
            applyBreathFirstTraversal(graph, startVertexIds, new TraversalCenterImpl.BreathFirstCollector(this, traverse));
            return traverse;
        }

        public virtual void applyBreathFirstTraversal(Graph graph, java.util.ArrayList startVertexIds, GraphApplicableFunction actor)
        {
        }

        [com.ms.vjsharp.cor.JavaFlags(25)]
        public static void main(System.String[] agrv)
        {
            // Forces the static constructor of ObjectImpl to run before any other code in the
            // method.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(com.ms.vjsharp.lang.ObjectImpl).TypeHandle);
            GraphElementFactory factory = LayoutAccess.getLayoutFactoryManager().getGraphElementFactory();
            IdGenerator idgen = LayoutAccess.getLayoutFactoryManager().getIdentificationFactory().createIdGenerator();
            Graph graph = factory.createGraph(idgen.getWhiteId());
            Vertex vertexA = factory.createVertex(idgen.getWhiteId(), new java.awt.Point(21, 21), (java.awt.Dimension)null);
            Vertex vertexB = factory.createVertex(idgen.getWhiteId(), new java.awt.Point(22, 22), (java.awt.Dimension)null);
            Vertex vertexC = factory.createVertex(idgen.getWhiteId(), new java.awt.Point(23, 23), (java.awt.Dimension)null);
            Vertex vertexD = factory.createVertex(idgen.getWhiteId(), new java.awt.Point(24, 24), (java.awt.Dimension)null);
            Vertex vertexE = factory.createVertex(idgen.getWhiteId(), new java.awt.Point(25, 25), (java.awt.Dimension)null);
            Vertex vertexF = factory.createVertex(idgen.getWhiteId(), new java.awt.Point(26, 26), (java.awt.Dimension)null);
            Vertex vertexG = factory.createVertex(idgen.getWhiteId(), new java.awt.Point(27, 27), (java.awt.Dimension)null);
            Vertex vertexH = factory.createVertex(idgen.getWhiteId(), new java.awt.Point(28, 28), (java.awt.Dimension)null);
            graph.addVertex(vertexA);
            graph.addVertex(vertexB);
            graph.addVertex(vertexC);
            graph.addVertex(vertexD);
            graph.addVertex(vertexE);
            graph.addVertex(vertexF);
            graph.addVertex(vertexG);
            graph.addVertex(vertexH);
            // The edges join D with C, E and A, H with A, B with E, E with G and F with E, so the
            // graph is connected when edge direction is ignored.
            SimpleEdge edge1 = factory.createSimpleEdge(idgen.getWhiteId(), vertexD, vertexC);
            SimpleEdge edge2 = factory.createSimpleEdge(idgen.getWhiteId(), vertexD, vertexE);
            SimpleEdge edge3 = factory.createSimpleEdge(idgen.getWhiteId(), vertexD, vertexA);
            SimpleEdge edge4 = factory.createSimpleEdge(idgen.getWhiteId(), vertexH, vertexA);
            SimpleEdge edge5 = factory.createSimpleEdge(idgen.getWhiteId(), vertexB, vertexE);
            SimpleEdge edge6 = factory.createSimpleEdge(idgen.getWhiteId(), vertexE, vertexG);
            SimpleEdge edge7 = factory.createSimpleEdge(idgen.getWhiteId(), vertexF, vertexE);
            graph.addSimpleEdge(edge5);
            graph.addSimpleEdge(edge3);
            graph.addSimpleEdge(edge1);
            graph.addSimpleEdge(edge2);
            graph.addSimpleEdge(edge6);
            graph.addSimpleEdge(edge7);
            graph.addSimpleEdge(edge4);
            Console.Error.WriteLine(graph);
            // The center comes from the factory manager rather than being built here, so the walk
            // runs on whatever center that factory supplies.
            TraversalCenter center = LayoutAccess.getLayoutFactoryManager().getTraversalFactory().getTraversalCenter();
            GraphApplicableFunction actor = new TraversalCenterImpl.IdPrinter();
            center.applyDeepFirstTraversal(graph, null, actor, false);
            com.ms.vjsharp.util.Utilities.cleanupAfterMainReturns();
        }

        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227076)]
        public virtual System.Object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            System.Object tempObject3;
            tempObject3 = base.MemberwiseClone();
            return tempObject3;
        }

        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override System.String ToString()
        {
            System.String tempString3;
            tempString3 = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
            return tempString3;
        }

        [com.ms.vjsharp.cor.JavaFlags(32)]
        [com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/graph/structure/GraphApplicableFunction;")]
        [com.ms.vjsharp.cor.InnerAttribute]
        public class TopologicalCollector : com.tormera.modules.nlayout.graph.structure.GraphApplicableFunction
        {
            private TraversalCenterImpl _enclosingInstance;

            /// <summary>Related traverse</summary>
            [com.ms.vjsharp.cor.JavaFlags(16)]
            public readonly com.tormera.modules.nlayout.graph.structure.Traverse traverse;

            public virtual void doSomething(com.tormera.modules.nlayout.graph.structure.TraversedGraphElement graphEl)
            {
                traverse.attachGraphElementToProcess(graphEl);
            }

            public TopologicalCollector(TraversalCenterImpl enclosingInstance, com.tormera.modules.nlayout.graph.structure.Traverse traverse) : base()
            {
                this._enclosingInstance = enclosingInstance;
                com.ms.vjsharp.lang.ObjectImpl.getClass(enclosingInstance);
                this.traverse = traverse;
            }

            /// <summary>
            /// A shallow copy made by base.MemberwiseClone shares the same Traverse with the
            /// original.
            /// </summary>
            [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
            [com.ms.vjsharp.cor.JavaFlags(4227076)]
            public virtual System.Object MemberwiseClone()
            {
                com.ms.vjsharp.lang.ObjectImpl.clone(this);
                System.Object tempObject4;
                tempObject4 = base.MemberwiseClone();
                return tempObject4;
            }

            [com.ms.vjsharp.cor.JavaFlags(4227073)]
            public override System.String ToString()
            {
                System.String tempString4;
                tempString4 = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
                return tempString4;
            }
        }


        /// <summary>
        /// Collects the same way as TopologicalCollector; in the depth-first walk it receives both
        /// vertices and the edges that reached them.
        /// </summary>
        [com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/graph/structure/GraphApplicableFunction;")]
        [com.ms.vjsharp.cor.JavaFlags(32)]
        [com.ms.vjsharp.cor.InnerAttribute]
        public class DeepFirstCollector : com.tormera.modules.nlayout.graph.structure.GraphApplicableFunction
        {
            private TraversalCenterImpl _enclosingInstance;

            /// <summary>Related traverse</summary>
            [com.ms.vjsharp.cor.JavaFlags(16)]
            public readonly com.tormera.modules.nlayout.graph.structure.Traverse traverse;

            public virtual void doSomething(com.tormera.modules.nlayout.graph.structure.TraversedGraphElement graphEl)
            {
                traverse.attachGraphElementToProcess(graphEl);
            }

            public DeepFirstCollector(TraversalCenterImpl enclosingInstance, com.tormera.modules.nlayout.graph.structure.Traverse traverse) : base()
            {
                this._enclosingInstance = enclosingInstance;
                com.ms.vjsharp.lang.ObjectImpl.getClass(enclosingInstance);
                this.traverse = traverse;
            }

            [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
            [com.ms.vjsharp.cor.JavaFlags(4227076)]
            public virtual System.Object MemberwiseClone()
            {
                com.ms.vjsharp.lang.ObjectImpl.clone(this);
                System.Object tempObject5;
                tempObject5 = base.MemberwiseClone();
                return tempObject5;
            }

            [com.ms.vjsharp.cor.JavaFlags(4227073)]
            public override System.String ToString()
            {
                System.String tempString5;
                tempString5 = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
                return tempString5;
            }
        }


        /// <summary>
        /// Collects the same way as the other collectors; getBreathFirstTraversal hands it to
        /// applyBreathFirstTraversal.
        /// </summary>
        [com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/graph/structure/GraphApplicableFunction;")]
        [com.ms.vjsharp.cor.JavaFlags(32)]
        [com.ms.vjsharp.cor.InnerAttribute]
        public class BreathFirstCollector : com.tormera.modules.nlayout.graph.structure.GraphApplicableFunction
        {
            private TraversalCenterImpl _enclosingInstance;

            /// <summary>Related traverse</summary>
            [com.ms.vjsharp.cor.JavaFlags(16)]
            public readonly com.tormera.modules.nlayout.graph.structure.Traverse traverse;

            public virtual void doSomething(com.tormera.modules.nlayout.graph.structure.TraversedGraphElement graphEl)
            {
                traverse.attachGraphElementToProcess(graphEl);
            }

            public BreathFirstCollector(TraversalCenterImpl enclosingInstance, com.tormera.modules.nlayout.graph.structure.Traverse traverse) : base()
            {
                this._enclosingInstance = enclosingInstance;
                com.ms.vjsharp.lang.ObjectImpl.getClass(enclosingInstance);
                this.traverse = traverse;
            }

            [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
            [com.ms.vjsharp.cor.JavaFlags(4227076)]
            public virtual System.Object MemberwiseClone()
            {
                com.ms.vjsharp.lang.ObjectImpl.clone(this);
                System.Object tempObject6;
                tempObject6 = base.MemberwiseClone();
                return tempObject6;
            }

            [com.ms.vjsharp.cor.JavaFlags(4227073)]
            public override System.String ToString()
            {
                System.String tempString6;
                tempString6 = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
                return tempString6;
            }
        }


        /// <summary>
        /// Writes each element's id on its own line to standard error; main uses it as the actor.
        /// </summary>
        [com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/graph/structure/GraphApplicableFunction;")]
        [com.ms.vjsharp.cor.JavaFlags(32)]
        [com.ms.vjsharp.cor.InnerAttribute]
        public class IdPrinter : com.tormera.modules.nlayout.graph.structure.GraphApplicableFunction
        {
            public virtual void doSomething(com.tormera.modules.nlayout.graph.structure.TraversedGraphElement graphElement)
            {
                Console.Error.WriteLine(graphElement.getId());
            }

            public IdPrinter() : base()
            {
            }

            [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
            [com.ms.vjsharp.cor.JavaFlags(4227076)]
            public virtual System.Object MemberwiseClone()
            {
                com.ms.vjsharp.lang.ObjectImpl.clone(this);
                System.Object tempObject7;
                tempObject7 = base.MemberwiseClone();
                return tempObject7;
            }

            [com.ms.vjsharp.cor.JavaFlags(4227073)]
            public override System.String ToString()
            {
                System.String tempString7;
                tempString7 = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
                return tempString7;
            }
        }
    }
}
