/*
 * Converts the framework's graph to the legacy layout engine's objects and back. doLayout gets a
 * LayoutFactory, builds options and a layouter, and copies each vertex's size and position into a
 * new LayoutNode. Each simple edge becomes a LayoutLink between the matching nodes, and the
 * layouter runs on both lists. Node geometry is then written back onto the vertices, each edge
 * body is rebuilt as straight segments through the link's points, and the response is marked as
 * changed. Lookup maps keep each graph object paired with its engine object across these phases.
 */
using com.tormera.modules.nlayout.algorithm;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.edge;
using com.tormera.modules.impl.nlayout.alg.legacy.service.layout;

namespace com {
    namespace tormera {

        namespace modules {

            namespace impl {

                namespace nlayout {

                    namespace alg {

                        namespace legacy {

                            public class LegacyAlgorithm :  Algorithm {
                                /// <summary>
                                /// The actual layout. This function is called by the framework and gets a request with the graph data 
                                /// and sets the result in the given response. 
                                /// </summary>
                                /// <param name="request">the request containing the graph information</param>
                                /// <param name="response">the result of the layout</param>
                                /// <returns>always true</returns>
                                public virtual bool doLayout(ManagerRequest request, ManagerResponse response) {
                                    // The shared factory is used when getInstance returns one;
                                    // otherwise a default implementation is built, so the rest of
                                    // the method never works with a null factory.
                                    LayoutFactory factory = LayoutFactory.getInstance();

                                    if (factory == null) {
                                        factory = new LayoutFactoryImpl();
                                    }

                                    // Options are created with layout type 1 and links type 1 and
                                    // raised to quality 3, so they are complete before
                                    // createLayouter receives them.
                                    LayoutOptions options = factory.createOptions(1, 1);
                                    options.setLayoutQuality(3);

                                    // create the layouter for these options
                                    service.layout.Layouter layouter = factory.createLayouter(options);

                                    // retrieve the diagram to layout
                                    Graph graph = request.getGraph();

                                    // Maps each LayoutNode back to its vertex; the write-back loop
                                    // walks this map after the layout run.
                                    java.util.Map mapOfVertex = new java.util.HashMap();

                                    java.util.Vector layoutNodes = new java.util.Vector(graph.getVerticesAmount());

                                    // create the layouter nodes

                                    java.util.Map mapOfVertexToLayoutNode = new java.util.HashMap();

                                    com.tormera.modules.nlayout.graph.Vertex vertex;
                                    LayoutNode layoutNode;

                                    java.util.Iterator vIterator = graph.vertices();
                                    while (vIterator.hasNext()) {
                                        vertex = (com.tormera.modules.nlayout.graph.Vertex) vIterator.next();
                                        // Each node starts from the vertex's current height,
                                        // width, x and y, so the engine receives the existing
                                        // geometry as input.
                                        layoutNode = factory.createNode();

                                        layoutNode.setHeight(vertex.getHeight());
                                        layoutNode.setWidth(vertex.getWidth());
                                        layoutNode.setX(vertex.getX());
                                        layoutNode.setY(vertex.getY());

                                        mapOfVertex.put(layoutNode, vertex);
                                        mapOfVertexToLayoutNode.put(vertex, layoutNode);

                                        layoutNodes.addElement(layoutNode);
                                    }

                                    // create the mapping to associate edges and links
                                    java.util.Map mapOfLayoutLinkToOriginalEdge = new java.util.HashMap();

                                    // create the layouter links
                                    java.util.Vector layoutLinks = new java.util.Vector(graph.getEdgesAmount());

                                    SimpleEdge simpleEdge;
                                    LayoutLink layoutLink;

                                    // Only edges returned by simpleEdges become links; the edge
                                    // count used above only sets the vector's initial capacity.
                                    java.util.Iterator eIterator = graph.simpleEdges();
                                    while (eIterator.hasNext()) {
                                        simpleEdge = (SimpleEdge)eIterator.next();
                                        layoutLink = factory.createLink();
                                        // Endpoints are resolved through the vertex-to-node map
                                        // filled by the first loop, so nodes must exist before
                                        // links are built.
                                        layoutNode = (LayoutNode)mapOfVertexToLayoutNode.get(simpleEdge.getStart());
                                        layoutLink.setFromNode(layoutNode);
                                        layoutNode = (LayoutNode)mapOfVertexToLayoutNode.get(simpleEdge.getEnd());
                                        layoutLink.setVertical(simpleEdge.isHierarchical());
                                        layoutLink.setToNode(layoutNode);

                                        // The link-to-edge pairing lets the routed points be
                                        // written to the right edge after the run.
                                        mapOfLayoutLinkToOriginalEdge.put(layoutLink, simpleEdge);
                                        layoutLinks.addElement(layoutLink);
                                    }

                                    // do the layout
                                    layouter.doLayout(layoutNodes, layoutLinks);

                                    // set the results in the graph
                                    java.util.Iterator enumeration = mapOfVertex.entrySet().iterator();
                                    // Copies width, height, x and y from every node back to its
                                    // vertex; HashMap iteration order is unspecified, but each
                                    // vertex is updated on its own, so the order does not matter.
                                    while (enumeration.hasNext()) {
                                        java.util.Map.Entry aPair = (java.util.Map.Entry)enumeration.next();
                                        LayoutNode node = (LayoutNode)aPair.getKey();
                                        com.tormera.modules.nlayout.graph.Vertex laidOutVertex = (com.tormera.modules.nlayout.graph.Vertex)aPair.getValue();

                                        laidOutVertex.setWidth(node.getWidth());
                                        laidOutVertex.setHeight(node.getHeight());
                                        laidOutVertex.setX(node.getX());
                                        laidOutVertex.setY(node.getY());
                                    }

                                    GraphElementFactory geo_factory = com.tormera.modules.nlayout.LayoutAccess.getLayoutFactoryManager().getGraphElementFactory();

                                    java.util.ArrayList segments = null;

                                    enumeration = mapOfLayoutLinkToOriginalEdge.entrySet().iterator();
                                    while (enumeration.hasNext()) {
                                        java.util.Map.Entry aPair = (java.util.Map.Entry)enumeration.next();
                                        layoutLink = (LayoutLink)aPair.getKey();
                                        simpleEdge = (SimpleEdge)aPair.getValue();

                                        // A link with n points yields n - 1 segments, each from
                                        // one point to the next: for points A, B, C the body is A
                                        // to B, then B to C. With zero or one point the loop does
                                        // not run and the edge gets an empty body list.
                                        int n = layoutLink.getPointCount();
                                        segments = new java.util.ArrayList();

                                        // lnp holds the previous point; it is null only when n is
                                        // 0, and then the loop body never runs.
                                        LayoutPoint lnp = (n > 0 ? layoutLink.getPoint(0) : null);

                                        for (int i = 1; i < n; i++) {
                                            EdgeSegmentLine edgeSegmentLine = geo_factory.createEdgeSegmentLine();
                                            // New Point objects are built from the coordinates, so
                                            // the segments hold their own values rather than the
                                            // LayoutPoint instances.
                                            edgeSegmentLine.setOutPoint(new java.awt.Point(lnp.getX(), lnp.getY()));
                                            LayoutPoint temp = layoutLink.getPoint(i);
                                            edgeSegmentLine.setInPoint(new java.awt.Point(temp.getX(), temp.getY()));
                                            segments.add(edgeSegmentLine);
                                            // The current point becomes the next segment's out
                                            // point, so consecutive segments meet end to start.
                                            lnp = temp;
                                        }

                                        // A fresh list is built for every edge, so no two edges
                                        // share a body list.
                                        simpleEdge.setBody(segments);
                                    }

                                    // set the result in the response
                                    response.setGraph(graph);
                                    // Both change flags are raised unconditionally because every
                                    // vertex and every converted edge was rewritten above; the
                                    // method always reports success and returns true.
                                    response.setVertexPositionsChanged(true);
                                    response.setEdgeStructuresChanged(true);
                                    response.setResult(true);
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
