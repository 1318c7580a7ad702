/*
 * Lays out a graph's vertices with a spring model, one connected component at a time, and then
 * packs the components next to each other. Each doLayout call first runs init, which splits the
 * graph into components (or treats a given subset as one component), builds per-component vertex
 * and edge lists and an average target edge length, and scatters the vertices at random.
 * runIterations then repeatedly sums a force for every vertex and moves all of them together.
 * packComponents finally shifts each component to a packed location. The per-component arrays
 * share indexes with myConnectedComponents and are rebuilt on each call, so two layouts running at
 * once on one instance would overwrite each other's state.
 */
using System;
using System.Runtime.CompilerServices;
using com.ms.vjsharp.lang;
using com.tormera.modules.nlayout;
using com.tormera.modules.nlayout.geometry;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.nlayout.algorithm;
using com.ms.vjsharp.util;
using ArrayList = java.util.ArrayList;
using Iterator = java.util.Iterator;
using Point = java.awt.Point;
using Rectangle = java.awt.Rectangle;
using Dimension = java.awt.Dimension;

namespace com.tormera.modules.impl.nlayout.alg.sugiyama
{
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/algorithm/Algorithm;")]
    public class SpringEmbedder:Algorithm
    {
        /// <summary>
        /// The visible-area proportion is stored before layout because packComponents passes it to
        /// the box packer. The graph is laid out in place, and the same object is returned through
        /// the response. If either argument is null, it returns false without touching the
        /// response.
        /// </summary>
        public virtual bool doLayout(ManagerRequest request, ManagerResponse response)
        {
            if (request == null || response == null)
                return false;
            this.myVisibleAreaProportion = request.getVisibleAreaProportion();
            bool b = this.doLayout(request.getGraph());
            response.setGraph(request.getGraph());
            return b;
        }

        public virtual bool doLayout(Graph graph)
        {
            if (graph == null)
                return false;
            this.init(graph);
            this.runIterations();
            this.packComponents();
            return true;
        }

        /// <summary>
        /// The subset is treated as a single component whether or not it is actually connected. Its
        /// vertices are still packed, as one box.
        /// </summary>
        public virtual bool doLayout(GraphSubset graphSubset)
        {
            if (graphSubset == null)
                return false;
            this.init(graphSubset);
            this.runIterations();
            this.packComponents();
            return true;
        }

        /// <summary>
        /// Measures each component's bounding rectangle and packs the sizes with at least 30 units
        /// of horizontal space. Each component is then shifted by the difference between its packed
        /// corner and its current corner. For example, bounds at (100,40) packed to (0,0) give a
        /// translation of (-100,-40). A component already sitting at its packed point is not moved.
        /// </summary>
        private void packComponents()
        {
            int num = this.myConnectedComponents.size();
            Dimension[] array = new Dimension[num];
            Rectangle[] rectangleArray = new Rectangle[num];
            for (int i = 0; i < num; ++i)
            {
                GraphSubset graphSubset = (GraphSubset)this.myConnectedComponents.@get(i);
                // Selector 1 yields the vertices and selector 2 yields the edges, matching the
                // casts in initComponent.
                Rectangle graphElementsCumulativeShape = LayoutUtil.getGraphElementsCumulativeShape(graphSubset.@get((sbyte) 1), graphSubset.@get((sbyte) 2));
                rectangleArray[i] = graphElementsCumulativeShape;
                array[i] = graphElementsCumulativeShape.getSize();
            }
            int minHorizontalSpace = 30;
            Point[] packBoxes = BoxInfo.packBoxes(array, minHorizontalSpace, this.myVisibleAreaProportion);
            for (int j = 0; j < num; ++j)
            {
                GraphSubset graphSubset = (GraphSubset)this.myConnectedComponents.@get(j);
                if (!packBoxes[j].Equals((object)rectangleArray[j].getLocation()))
                    LayoutUtil.applyParallelTranslation(graphSubset.@get((sbyte) 1), graphSubset.@get((sbyte) 2), new Point(packBoxes[j].x - rectangleArray[j].x, packBoxes[j].y - rectangleArray[j].y));
            }
        }

        private void init(Graph graph)
        {
            // The arrays below are sized to the number of components, and every later loop indexes
            // them with the same component index.
            this.myConnectedComponents = LayoutAccess.getLayoutFactoryManager().getGraphElementFactory().getTopolotyManager().getConnectedComponents(graph);
            int index1 = this.myConnectedComponents.size();
            this.myVertices = new ArrayList[index1];
            this.myEdges = new ArrayList[index1];
            this.myMidCCEdgeLength = new int[index1];
            for (int index2 = 0; index2 < this.myConnectedComponents.size(); ++index2)
                this.initComponent(index2);
        }

        private void init(GraphSubset graphSubset)
        {
            this.myConnectedComponents = new ArrayList();
            this.myConnectedComponents.@add((object)graphSubset);
            this.myVertices = new ArrayList[1];
            this.myEdges = new ArrayList[1];
            this.myMidCCEdgeLength = new int[1];
            this.initComponent(0);
        }

        /// <summary>
        /// Each edge adds the half-diagonals of both endpoint bounds plus the base length, and the
        /// sum is then averaged over the edges. For example, two 30x40 vertices (diagonal 50) give
        /// 25+25+50 = 100 per edge. A component with no edges gets the base length. The += relies
        /// on the freshly allocated int array starting at zero.
        /// </summary>
        private void initComponent(int index)
        {
            GraphSubset ccs = (GraphSubset)this.myConnectedComponents.@get(index);
            this.myEdges[index] = this.toList(ccs.@get((sbyte) 2));
            for (int index1 = 0; index1 < this.myEdges[index].size(); ++index1)
            {
                SimpleEdge obj = (SimpleEdge)this.myEdges[index].@get(index1);
                this.myMidCCEdgeLength[index] += this.getDiagonal(((GraphElement)obj.getStartVertex()).getBounds()) / 2 + this.getDiagonal(((GraphElement)obj.getEndVertex()).getBounds()) / 2 + this.myBaseEdgeLength;
            }
            this.myMidCCEdgeLength[index] = this.myEdges[index].size() != 0 ? this.myMidCCEdgeLength[index] / this.myEdges[index].size() : this.myBaseEdgeLength;
            this.myVertices[index] = this.toList(ccs.@get((sbyte) 1));
            // The scatter square grows with the vertex count. With 3 vertices, x and y are drawn
            // from [0, 3000).
            int num = this.myVertices[index].size() * 1000;
            for (int index1 = 0; index1 < this.myVertices[index].size(); ++index1)
                ((Vertex)this.myVertices[index].@get(index1)).setPosition(com.ms.vjsharp.util.Utilities.doubleToInt(java.lang.Math.random() * (double)num), com.ms.vjsharp.util.Utilities.doubleToInt(java.lang.Math.random() * (double)num));
        }

        /// <summary>
        /// Null bounds count as 0, so that endpoint adds only the base length to the edge estimate.
        /// For example, a 30x40 rectangle gives sqrt(2500) = 50.
        /// </summary>
        private int getDiagonal(Rectangle rect)
        {
            if ((object)rect == null)
                return 0;
            else
                return com.ms.vjsharp.util.Utilities.doubleToInt(java.lang.Math.sqrt((double)(rect.width * rect.width + rect.height * rect.height)));
        }

        /// <summary>
        /// The force points are allocated once per component and reused in every pass. Each pass
        /// computes every force before applying any move, so all forces in a pass see the positions
        /// from the start of that pass. With 3 vertices, 3*3*22.2 = 199.8 is truncated to 199
        /// passes.
        /// </summary>
        private void runIterations()
        {
            for (int index1 = 0; index1 < this.myConnectedComponents.size(); ++index1)
            {
                int length = this.myVertices[index1].size();
                Point[] points = new Point[length];
                for (int index2 = 0; index2 < length; ++index2)
                    points[index2] = new Point(0, 0);
                int num = com.ms.vjsharp.util.Utilities.doubleToInt((double)length * (double)length * 22.2);
                for (int index2 = 0; index2 < num; ++index2)
                {
                    for (int index3 = 0; index3 < length; ++index3)
                    {
                        Vertex vertex = (Vertex)this.myVertices[index1].@get(index3);
                        this.computeForce(vertex, index1, points[index3]);
                    }
                    for (int index3 = 0; index3 < length; ++index3)
                    {
                        Vertex vertex = (Vertex)this.myVertices[index1].@get(index3);
                        // The move is 10.5 times the integer force, truncated, so a force of 2
                        // moves the vertex 21 units.
                        vertex.setX(vertex.getX() + com.ms.vjsharp.util.Utilities.doubleToInt(10.5 * (double)points[index3].x));
                        vertex.setY(vertex.getY() + com.ms.vjsharp.util.Utilities.doubleToInt(10.5 * (double)points[index3].y));
                    }
                }
            }
        }

        private void computeForce(Vertex vertex, int ccIndex, Point force)
        {
            // For any other method value, the force point is left unchanged.
            if (this.myMethod == SIMPLE)
                this.computeSimpleForce(vertex, ccIndex, force);
            else if (this.myMethod == FRUCHTERMAN_RIENGOLD)
                this.computeFruchtermanReingoldForce(vertex, ccIndex, force);
        }

        /// <summary>
        /// Each incident non-loop edge pulls the vertex toward its neighbour with strength
        /// 3*ln(d/L), where L is the component's average length. When d &lt; L the log is negative,
        /// which pushes the vertices apart. With L=100, d=200 and the neighbour straight to the
        /// right, 3*ln 2 ≈ 2.08 adds 2 to force.x. Every other vertex in the component repels
        /// instead with strength 3/d².
        /// </summary>
        private void computeSimpleForce(Vertex vertex, int ccIndex, Point force)
        {
            GraphElementId id = ((GraphElement)vertex).getId();
            force.x = 0;
            force.y = 0;
            int x1 = vertex.getX();
            int y1 = vertex.getY();
            ArrayList vertexNeighbours1 = this.getOtherVertices(this.myVertices[ccIndex], vertex);
            ArrayList neighbours = (ArrayList)null;
            Point point = new Point(0, 0);
            for (int index = 0; index < this.myEdges[ccIndex].size(); ++index)
            {
                SimpleEdge simpleEdge = (SimpleEdge)this.myEdges[ccIndex].@get(index);
                if (!((Edge)simpleEdge).isLoop() && this.isIncident(simpleEdge, id))
                {
                    Vertex vertex1 = (Vertex)((Edge)simpleEdge).getAnotherEndPoint(((GraphElement)vertex).getId());
                    if (neighbours == null)
                        neighbours = new ArrayList();
                    // The neighbour may be shifted away from neighbours already collected for this
                    // vertex before it is added. Its position is read only after this call.
                    this.resolveOverlaps(neighbours, vertex1);
                    neighbours.@add((object)vertex1);
                    // Removing the neighbour here means each other vertex either attracts or
                    // repels, never both.
                    ListUtil.remove(vertexNeighbours1, vertex1);
                    int x2 = vertex1.getX();
                    int y2 = vertex1.getY();
                    double num1 = java.lang.Math.sqrt(this.getDistanceSquaredAsDouble(x1, y1, x2, y2));
                    double num2 = 3.0 * java.lang.Math.log(num1 / (double)this.myMidCCEdgeLength[ccIndex]);
                    force.x += com.ms.vjsharp.util.Utilities.doubleToInt(num2 * (float)(x2 - x1) / num1);
                    force.y += com.ms.vjsharp.util.Utilities.doubleToInt(num2 * (float)(y2 - y1) / num1);
                    force.x -= point.x;
                    force.y -= point.y;
                }
            }
            for (int index = 0; index < vertexNeighbours1.size(); ++index)
            {
                Vertex vertex1 = (Vertex)vertexNeighbours1.@get(index);
                int x2 = vertex1.getX();
                int y2 = vertex1.getY();
                // Squares are taken in double arithmetic, so distant coordinates do not overflow
                // the sum.
                double distanceSquared = this.getDistanceSquaredAsDouble(x1, y1, x2, y2);
                double num1 = java.lang.Math.sqrt((double)distanceSquared);
                // After truncation to int, repulsion contributes only when d² ≤ 3, because the
                // unit-direction component never exceeds 1.
                double num2 = 3.0 / (double)distanceSquared;
                force.x += com.ms.vjsharp.util.Utilities.doubleToInt(num2 * ((float)(x1 - x2) / num1));
                force.y += com.ms.vjsharp.util.Utilities.doubleToInt(num2 * ((float)(y1 - y2) / num1));
            }
        }

        /// <summary>
        /// For every listed vertex whose box overlaps on both axes, the moved vertex is pushed by
        /// that axis's intersection amount plus 20 on each axis. The push direction is negative
        /// when its coordinate is at or below the other vertex's coordinate, so ties move left and
        /// up. The comparison always uses the position captured before the loop, not the position
        /// after earlier pushes.
        /// </summary>
        private void resolveOverlaps(ArrayList neighbours, Vertex vertexToMove)
        {
            int x1 = vertexToMove.getX();
            int y1 = vertexToMove.getY();
            int width = vertexToMove.getWidth();
            int height = vertexToMove.getHeight();
            int num1 = 20;
            for (int index = 0; index < neighbours.size(); ++index)
            {
                Vertex vertex = (Vertex)neighbours.@get(index);
                int x2 = vertex.getX();
                int y2 = vertex.getY();
                int width1 = vertex.getWidth();
                int height1 = vertex.getHeight();
                int num2 = com.ms.vjsharp.util.Utilities.floatToInt(LineSegment.getIntersectionAmount(x1, x1 + width, x2, x2 + width1));
                int num3 = com.ms.vjsharp.util.Utilities.floatToInt(LineSegment.getIntersectionAmount(y1, y1 + height, y2, y2 + height1));
                if (num2 != 0 && num3 != 0)
                {
                    int num4 = x1 <= x2 ? -1 : 1;
                    vertexToMove.setX(vertexToMove.getX() + (num2 + num1) * num4);
                    int num5 = y1 <= y2 ? -1 : 1;
                    vertexToMove.setY(vertexToMove.getY() + (num3 + num1) * num5);
                }
            }
        }

        /// <summary>
        /// The component's list is copied so that removals here and in computeSimpleForce leave it
        /// intact.
        /// </summary>
        private ArrayList getOtherVertices(ArrayList fromNeighbours, Vertex vertexToMove)
        {
            ArrayList list = new ArrayList();
            ListUtil.addAll((java.util.List) list, (java.util.List) fromNeighbours);
            ListUtil.remove(list, vertexToMove);
            return list;
        }

        private bool isIncident(SimpleEdge sEdge, GraphElementId id)
        {
            // A loop edge also passes this test, which is why the caller excludes loops
            // separately.
            return ((Edge)sEdge).startsWith(id) || ((Edge)sEdge).endsWith(id);
        }

        private int getDistanceSquared(int x1, int y1, int x2, int y2)
        {
            return (x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2);
        }

        /// <summary>
        /// Coordinate differences of 50,000 give 2.5e9, which already exceeds int range and is why
        /// doubles are used.
        /// </summary>
        private double getDistanceSquaredAsDouble(int x1, int y1, int x2, int y2)
        {
            double dx = (double)x1 - (double)x2;
            double dy = (double)y1 - (double)y2;
            return dx * dx + dy * dy;
        }

        private void computeFruchtermanReingoldForce(Vertex vertex, int ccIndex, Point force)
        {
        }

        /// <summary>
        /// The iterator is consumed, so the graph subset must be asked for a new one on each use.
        /// </summary>
        private ArrayList toList(Iterator iterator)
        {
            ArrayList list = new ArrayList();
            while (iterator.hasNext())
                list.@add((object)iterator.next());
            return list;
        }

        /// <summary>
        /// Builds a triangle of three differently sized vertices, all starting at (10,10), and lays
        /// it out. The result is not printed.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(25)]
        public static void main(string[] s)
        {
            GraphElementFactory graphElementFactory = LayoutAccess.getLayoutFactoryManager().getGraphElementFactory();
            IdGenerator idGenerator = LayoutAccess.getLayoutFactoryManager().getIdentificationFactory().createIdGenerator();
            Graph figure = graphElementFactory.createGraph(idGenerator.getWhiteId());
            figure.setIdGenerator(idGenerator);
            Vertex vertex1 = graphElementFactory.createVertex(idGenerator.getWhiteId(), new Point(10, 10), new Dimension(50, 50));
            Vertex vertex2 = graphElementFactory.createVertex(idGenerator.getWhiteId(), new Point(10, 10), new Dimension(20, 50));
            Vertex vertex3 = graphElementFactory.createVertex(idGenerator.getWhiteId(), new Point(10, 10), new Dimension(50, 20));
            figure.addVertex(vertex1);
            figure.addVertex(vertex2);
            figure.addVertex(vertex3);
            SimpleEdge simpleEdge1 = graphElementFactory.createSimpleEdge(idGenerator.getWhiteId(), vertex1, vertex2);
            SimpleEdge simpleEdge2 = graphElementFactory.createSimpleEdge(idGenerator.getWhiteId(), vertex2, vertex3);
            SimpleEdge simpleEdge3 = graphElementFactory.createSimpleEdge(idGenerator.getWhiteId(), vertex3, vertex1);
            figure.addSimpleEdge(simpleEdge1);
            figure.addSimpleEdge(simpleEdge2);
            figure.addSimpleEdge(simpleEdge3);
            new SpringEmbedder().doLayout(figure);
            com.ms.vjsharp.util.Utilities.cleanupAfterMainReturns();
        }

        /// <summary>
        /// The defaults are the SIMPLE method, a base edge length of 50 and a proportion of 1.0.
        /// The per-component arrays stay null until an init call fills them.
        /// </summary>
        public SpringEmbedder()
        {
            this.myMethod = (sbyte) 0;
            this.myBaseEdgeLength = 50;
            this.myConnectedComponents = new ArrayList();
            this.myEdges = (ArrayList[]) null;
            this.myVertices = (ArrayList[]) null;
            this.myMidCCEdgeLength = (int[]) null;
            this.myVisibleAreaProportion = 1.0;
        }

        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227076)]
        public virtual object MemberwiseClone()
        {
            ObjectImpl.clone((object) this);
            return base.MemberwiseClone();
        }

        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override string ToString()
        {
            return ObjectImpl.jloToString((object) this);
        }

        /// <summary>
        /// Holds the average target edge length per component, indexed like myConnectedComponents.
        /// It is read as L in the attraction formula.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public int[] myMidCCEdgeLength;
        private sbyte myMethod;
        public const sbyte SIMPLE = 0;
        public const sbyte FRUCHTERMAN_RIENGOLD = 1;
        private int myBaseEdgeLength;
        /// <summary>
        /// Element i holds a GraphSubset, and its vertex and edge lists live at index i of
        /// myVertices and myEdges.
        /// </summary>
        private ArrayList myConnectedComponents;
        private ArrayList[] myEdges;
        private ArrayList[] myVertices;
        /// <summary>
        /// This value is passed to BoxInfo.packBoxes. It stays at 1.0 unless a request supplies
        /// one.
        /// </summary>
        private double myVisibleAreaProportion;
    }
}
