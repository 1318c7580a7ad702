/*
 * Lays out a graph whose vertices may contain child vertices, one connected component at a time.
 * dealWithSubgraph first sorts components by whether an edge leaves a container, records each
 * container with its children and inner edges, and clears the data of top-level leaves and
 * crossing edges through dataSaver. Sugiyama then lays out each plain component and each
 * container's content, and containers are resized to fit. Crossing components go to the spring
 * embedder on subsets where containers stand in for children, joined by temporary edges. Finally
 * the component boxes are packed, saved data is restored and temporary edges are deleted.
 */
using java.util;

using com.tormera.modules.nlayout;
using com.tormera.modules.nlayout.algorithm;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.geometry;

using java.awt;

namespace com.tormera.modules.impl.nlayout.alg.sugiyama.uc
{
public class UCLayoutAlgorithm : Algorithm{
  public UCLayoutAlgorithm(){
  }
  /// <summary>
  /// Components with no edge leaving a container; each is laid out whole by Sugiyama.
  /// </summary>
  ArrayList elementsInNoBoxes = new ArrayList();
  /// <summary>
  /// Components with at least one edge from a container's child to a vertex outside that container,
  /// each added once.
  /// </summary>
  ArrayList elementsInBoxes = new ArrayList();
  /// <summary>
  /// Vertex lists keyed by a component's content, read by solveConflict as the vertices that start
  /// its subset.
  /// </summary>
  HashMap differentItems = new HashMap();
  /// <summary>
  /// Maps each container vertex to the subset of its direct children and the edges among them.
  /// </summary>
  HashMap differentBoxes = new HashMap();
  SpringEmbedder springEmbedder = new SpringEmbedder();
  SugiyamaAlgorithm sugiyamaAlgorithm = new SugiyamaAlgorithm();
  DataSaver dataSaver = new DataSaver();
  /// <summary>
  /// Temporary edges added to the graph by solveConflict; null until the first one, and deleted
  /// from the graph at the end of doLayout.
  /// </summary>
  ArrayList edges = null;
  double visibleAreaProportion = 1;
  public virtual bool doLayout(ManagerRequest request, ManagerResponse response) {
    Graph graph = request.getGraph();
    ArrayList subgraphs = LayoutAccess.getLayoutFactoryManager().getGraphElementFactory().getTopolotyManager().getConnectedComponents(graph);
    int i;
    this.visibleAreaProportion = request.getVisibleAreaProportion();
    // Every component is sorted before any layout runs, since the layout steps read the lists and
    // maps filled here.
    for(i = 0; i < subgraphs.size(); i++){
        dealWithSubgraph((GraphSubset)subgraphs.get(i));
    }
    int k;
    bool ok = doLayoutInterior(request);
    // Stops at the first subset whose layout reports failure; boxes are packed only when every
    // step succeeded.
    for(k = 0; ok && k < elementsInBoxes.size(); k++){
        DifficultSBContent part = (DifficultSBContent)elementsInBoxes.get(k);
        ok = doLayoutInterior(graph,part);
    }
    if(ok){
        positionBoxes();
    }
    // Saved data is restored and temporary edges removed even after a failure, before the result
    // is decided.
    dataSaver.restoreData();
    if(edges != null) {
      for(int j = 0; j < edges.size(); j++)
      {
        graph.deleteEdge(((SimpleEdge)edges.get(j)).getId());
      }
    }
    if(!ok){
        return false;
    }
    response.setGraph(graph);
    return true;
  }
  private void positionBoxes(){
    int keyGap = 20;
    int noBoxCt = elementsInNoBoxes.size();
    int boxCt = elementsInBoxes.size();
    // Plain components fill indexes 0 to noBoxCt-1 and crossing ones follow, the same order used
    // below to map packed corners back to components.
    Point[] boxesX = new Point[noBoxCt + boxCt];
    Dimension[] boxesS = new Dimension[noBoxCt + boxCt];
    for(int i = 0; i < noBoxCt; i++){
        GraphSubset part = (GraphSubset)elementsInNoBoxes.get(i);
        Rectangle bounds = LayoutUtil.getGraphElementsCumulativeShape(part.get((sbyte)1), part.get((sbyte)2));
        boxesX[i] = bounds.getLocation();
        boxesS[i] = bounds.getSize();
    }
    for(int j = 0; j < boxCt; j++){
        GraphSubset part = (GraphSubset)elementsInBoxes.get(j);
        Rectangle bounds = LayoutUtil.getGraphElementsCumulativeShape(part.get((sbyte)1), part.get((sbyte)2));
        boxesX[noBoxCt + j] = bounds.getLocation();
        boxesS[noBoxCt + j] = bounds.getSize();
    }
    Point[] newXY = BoxInfo.packBoxes(boxesS,keyGap,visibleAreaProportion);
    for(int k = 0; k < noBoxCt; k++){
        GraphSubset part = (GraphSubset)elementsInNoBoxes.get(k);
        // Each component moves by its packed corner minus its current corner; a box at (40,10)
        // packed at (0,0) moves by (-40,-10).
        LayoutUtil.applyParallelTranslation(part.get((sbyte)1),part.get((sbyte)2),new Point(newXY[k].x - boxesX[k].x,newXY[k].y - boxesX[k].y));
    }
    for(int l = noBoxCt; l < newXY.Length; l++){
        GraphSubset part = (GraphSubset)elementsInBoxes.get(l - noBoxCt);
        LayoutUtil.applyParallelTranslation(part.get((sbyte)1),part.get((sbyte)2),new Point(newXY[l].x - boxesX[l].x,newXY[l].y - boxesX[l].y));
    }
  }
  /// <summary>
  /// Builds the substituted subset for one component and lays it out with the spring embedder.
  /// </summary>
  private bool doLayoutInterior(Graph graph, DifficultSBContent noBox){
    GraphSubset part = solveConflict(graph, noBox);
    springEmbedder.doLayout(part);
    bool ans = false;
    return ans;
  }
  private GraphSubset solveConflict(Graph graph, DifficultSBContent noBox){
    GraphElementFactory factory = LayoutAccess.getLayoutFactoryManager().getGraphElementFactory();
    GraphSubset part = factory.createGraphSubset();
    com.tormera.modules.nlayout.identification.IdGenerator generator = LayoutAccess.getLayoutFactoryManager().getIdentificationFactory().createIdGenerator();
    ArrayList vertices = (ArrayList)differentItems.get(noBox);
    for(int i = 0; i < vertices.size(); i++){
        Vertex vertex = (Vertex)vertices.get(i);
        part.addTo(vertex,(sbyte)1);
    }
    Iterator A_iter = noBox.get((sbyte)2);
    while(A_iter.hasNext()){
        SimpleEdge edge = (SimpleEdge)A_iter.next();
        Vertex u = edge.getStartVertex();
        Vertex v = edge.getEndVertex();
        object x = u.getData();
        object y = v.getData();
        // An endpoint with no data is kept as is; one with data is replaced by the vertex stored
        // in its data.
        if(x == null)
        {
            part.addTo(u, (sbyte)1);
        }
        else
        {
            u = (Vertex)x;
        }
        if(y == null)
        {
            part.addTo(v, (sbyte)1);
        }
        else
        {
            v = (Vertex)y;
        }
        // Edges still holding data are skipped, edges between two kept endpoints are added
        // unchanged, and the rest are redrawn between the replacement vertices, so an edge from a
        // to a child of container B becomes a new edge from a to B.
        if(edge.getData() != null)
        {
            continue;
        }else if( (x == null) && (y == null)){
            part.addTo(edge, (sbyte)2);
            continue;
        }
        // The new edge gets a fresh id and also goes into the graph, so it is recorded for
        // deletion when layout ends.
        SimpleEdge element = factory.createSimpleEdge(generator.getGrayId(), u, v);
        addSimpleEdgeTo(graph, element);
        part.addTo(element, (sbyte)2);
    }
    return part;
  }
  private void addSimpleEdgeTo(Graph graph, SimpleEdge edge){
        graph.addSimpleEdge(edge);
        if(edges == null){
            edges = new ArrayList();
        }
        edges.add(edge);
  }
  /// <summary>
  /// Lays out plain components, then container contents, with Sugiyama; any subset with at most one
  /// vertex is skipped.
  /// </summary>
  private bool doLayoutInterior(ManagerRequest request){
    bool firstTime = true;
    for(int i = 0; i < elementsInNoBoxes.size(); i++){
        GraphSubset subGraph = (GraphSubset)elementsInNoBoxes.get(i);
        if(subGraph.getSize((sbyte)1) <= 1){
            continue;
        }
        ManagerResponse subrep = LayoutAccess.getLayoutFactoryManager().getEventFactory().createManagerResponse();
        // Once a layout fails, && stops calling the algorithm for the rest and no more positions
        // are copied back.
        firstTime = firstTime && sugiyamaAlgorithm.doLayoutForGraphSubset(request, subrep, subGraph);
        if(firstTime){
            updateSubgraphPositions(subGraph, subrep.getGraph());
        }
    }
    if(differentBoxes.size() == 0){
        return firstTime;
    }
    Iterator A_iter = differentBoxes.keySet().iterator();
    // Containers are sized to their content plus this margin: content 200 by 80 gives a 210 by 90
    // container.
    int gap = 10;
    while(A_iter.hasNext()){
        Vertex key = (Vertex)A_iter.next();
        GraphSubset subGraph= (GraphSubset)differentBoxes.get(key);
        if(subGraph.getSize((sbyte)1) <= 1){
            continue;
        }
        ManagerResponse subrep = LayoutAccess.getLayoutFactoryManager().getEventFactory().createManagerResponse();
        firstTime = firstTime && sugiyamaAlgorithm.doLayoutForGraphSubset(request, subrep, subGraph);
        if(firstTime){
            updateSubgraphPositions(subGraph, subrep.getGraph());
        }
        Rectangle rectBounds = LayoutUtil.getGraphElementsCumulativeShape(subGraph.get((sbyte)1),null);
        key.setWidth(rectBounds.width + gap);
        key.setHeight(rectBounds.height + gap);
    }
    return firstTime;
  }
  /// <summary>
  /// Copies positions and edge bodies from the laid-out graph back onto the subset's own elements,
  /// matching them by id.
  /// </summary>
  private void updateSubgraphPositions(GraphSubset subGraph, Graph graph){
    Iterator A_iter = subGraph.get((sbyte)1);
    while(A_iter.hasNext()){
        Vertex vertex = (Vertex)A_iter.next();
        Vertex temp = graph.getVertex(vertex.getId());
        vertex.setPosition(temp.getX(),temp.getY());
    }
    A_iter = subGraph.get((sbyte)2);
    while (A_iter.hasNext())
    {
	      SimpleEdge element = (SimpleEdge)A_iter.next();
	      SimpleEdge temp = (SimpleEdge)graph.getEdge(element.getId());
	      element.setBody(temp.getBody().getStructureCopy());
    }
  }
  /// <summary>
  /// Sorts one component: each vertex with children becomes a container record, and flag turns
  /// false at the first edge from a child to a vertex outside that container.
  /// </summary>
  private void dealWithSubgraph(GraphSubset part){
        Iterator A_iter = part.get((sbyte)1);
        Graph graph = null;
        GraphElementFactory factory = LayoutAccess.getLayoutFactoryManager().getGraphElementFactory();
        bool flag = true;
        while(A_iter.hasNext()){
            Vertex vertex = (Vertex)A_iter.next();
            // The graph is taken from the first vertex that has one; vertices seen before it are
            // skipped.
            if(graph == null){
                graph = vertex.getParentGraph();
            }
            if(graph == null) {
                continue;
            }
            ArrayList children = graph.getChildren(vertex.getId());
            if((children == null) || (children.size() == 0)){
                // Leaf vertices at the top level have their data saved and cleared so that later
                // steps treat them as unsubstituted. A container's leaf child is left to its
                // container, which saves its data and substitutes the container for it.
                if(vertex.getParent() == graph){
                    dataSaver.saveAndNullData(vertex);
                }
                continue;
            }
            DifficultSBContent items = new DifficultSBContent(factory.createGraphSubset(),(Vertex)vertex,dataSaver);
            differentBoxes.put(vertex, items);
            for(int i = 0; i < children.size(); i++){
                Vertex child = (Vertex)children.get(i);
                items.addTo(child,(sbyte)1);
            }
            for(int i = 0; i < children.size(); i++){
                Vertex tempVertex = (Vertex)children.get(i);
                ArrayList edges = graph.getIncidentSimpleEdges(tempVertex.getId());
                for(int j = 0; j < edges.size(); j++){
                    SimpleEdge edge = (SimpleEdge)edges.get(j);
                    Vertex anotherEnd = (Vertex)edge.getAnotherEndPoint(tempVertex.getId());
                    // Edges between two children are met from both ends, so this check keeps one
                    // copy.
                    if(items.contains(anotherEnd.getId(),(sbyte)1)){
                        if(!items.contains(edge.getId(),(sbyte)2)){
                            items.addTo(edge,(sbyte)2);
                        }
                    }else{
                        // An edge leaving two containers is met from each; it is saved only the
                        // first time, while it still holds its own data.
                        if(edge.getData() != null){
                            dataSaver.saveAndNullData(edge);
                        }
                        if(flag) {
                            elementsInBoxes.add(part);
                            flag = false;
                        }
                    }
                }
            }
        }
        // Only components without crossing edges are added here; those with crossing edges are
        // already in elementsInBoxes.
        if(flag){
            elementsInNoBoxes.add(part);
        }
  }
}
}
