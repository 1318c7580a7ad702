/*
 * Groups the vertices and edges of one component in two TreeMaps keyed by element id, so later
 * stages can treat the component as a unit. Adding a vertex also writes this subset's id into the
 * vertex's SVertexInfo, so every vertex must carry SVertexInfo data before it is added. merge
 * pulls another subset in through the same add methods. move shifts every member. getBounds unites
 * only the vertex rectangles.
 */
using System;
using java.awt;
using System.Xml.Serialization;

using com.tormera.modules.nlayout.identification;
using com.tormera.modules.nlayout.geometry;
using com.tormera.modules.nlayout.graph;

namespace com.tormera.modules.impl.nlayout.alg.sugiyama.structure
{
/*
   Класс, описывающий набор вершин и рёбер, принадлежащих одной КС.
   Он нужен для того, чтобы по окончании этапа размещения,
   можно было быстро работать с одним набором.
   Факт принадлежности вершины или ребра одной и той же КС
   можно проверить и без этого класса, но в этом случае,
   при зацикливании алгоритма возникает огромное количество проверок.
*/
public class SGraphSubset {
    /// <summary>
    /// Keys are GraphElementIds, so they must be comparable with each other. Putting an id that is
    /// already present replaces the entry, so counts do not grow on duplicates.
    /// </summary>
    private java.util.TreeMap verticesMap;

    private java.util.TreeMap edgesMap;
    private GraphElementId componentId;

    public SGraphSubset(GraphElementId componentId)
    {
        this.verticesMap = new java.util.TreeMap();
        this.edgesMap    = new java.util.TreeMap();
        this.componentId = componentId;
    }

    public virtual GraphElementId getId()
    {
        return this.componentId;
    }

    public virtual void  addVertex(Vertex vertex)
    {
        // The cast on the next line fails unless the data is SVertexInfo. The vertex's component
        // id ends up as that of the last subset that added it.
        this.verticesMap.put(((GraphElement) vertex).getId(), vertex);
        ((SVertexInfo) ((GraphElement) vertex).getData()).setCCId(this.componentId);
    }

    public virtual void  addEdge(Edge edge)
    {
        this.edgesMap.put(((GraphElement) edge).getId(), edge);
    }

    public virtual System.Boolean containsVertex(GraphElementId vertexId)
    {
        return this.verticesMap.containsKey(vertexId);
    }

    public virtual System.Boolean containsEdge(GraphElementId edgeId)
    {
        return this.edgesMap.containsKey(edgeId);
    }

    public virtual Vertex getVertex(GraphElementId vertexId)
    {
        return ((Vertex) this.verticesMap.get(vertexId));
    }

    public virtual Edge getEdge(GraphElementId edgeId)
    {
        return ((Edge) this.edgesMap.get(edgeId));
    }

    public virtual java.util.Iterator getVerticesIds()
    {
        return this.verticesMap.keySet().iterator();
    }

    public virtual java.util.Iterator getEdgesIds()
    {
        return this.edgesMap.keySet().iterator();
    }

    /// <summary>
    /// Both loops go through addVertex and addEdge, so merged vertices get this subset's id. The
    /// other subset keeps its own contents, and ids present in both keep the other subset's
    /// element.
    /// </summary>
    public virtual void merge(SGraphSubset anotherGraphSubset)
    {
        java.util.Iterator iter = anotherGraphSubset.getVerticesIds();
        while (iter.hasNext())
        {
            this.addVertex(anotherGraphSubset.getVertex((GraphElementId) iter.next()));
        }
        
        iter = anotherGraphSubset.getEdgesIds();
        while (iter.hasNext())
        {
            this.addEdge(anotherGraphSubset.getEdge((GraphElementId) iter.next()));
        }
    }

    /// <summary>
    /// The SVertexInfo is moved first. The Vertex then takes the real, offset-corrected corner from
    /// it, so the view position follows. Edges are translated by their own method.
    /// </summary>
    public virtual void  move(Point moveVector)
    {
        java.util.Iterator iter = this.verticesMap.keySet().iterator();
        while (iter.hasNext())
        {
            Vertex vertex = (Vertex) this.verticesMap.get(iter.next());
            SVertexInfo vinfo = (SVertexInfo) ((GraphElement) vertex).getData();
            vinfo.move(moveVector);
            // This must come after vinfo.move, or the vertex would get its position from before
            // the shift.
            vertex.setPosition(vinfo.getRealX(), vinfo.getRealY());
        }
        iter = this.edgesMap.keySet().iterator();
        while (iter.hasNext())
        {
            Edge edge = (Edge) this.edgesMap.get(iter.next());
            ((GraphElement) edge).applyParallelTranslation(moveVector);
        }
    }

    /// <summary>
    /// Returns null when there are no vertices. Edges are not taken into account.
    /// </summary>
    public virtual Rectangle getBounds()
    {
        Rectangle boundingBox = null;

        if (this.verticesMap.size() == 0)
            return null;

        java.util.Iterator iter = this.getVerticesIds();
        while (iter.hasNext())
        {
            Vertex vertex = (Vertex) this.verticesMap.get(iter.next());
            SVertexInfo vinfo = (SVertexInfo) ((GraphElement) vertex).getData();
            Rectangle vertexBounds = vinfo.getBounds();
            // The first box is copied, and joinBoxes then grows it in place because boundingBox is
            // passed as both input and output.
            if (boundingBox == null)
                boundingBox = new Rectangle(vertexBounds);
            else
                BoxInfo.joinBoxes(boundingBox, vertexBounds, boundingBox);
        }
        return boundingBox;
    }

    public virtual int getEdgesAmount()
    {
        return this.edgesMap.size();
    }

    public virtual int getVerticesAmount()
    {
        return this.verticesMap.size();
    }

    public override System.String ToString()
    {
        System.String retValue = "";
        return retValue;
    }

    /// <summary>
    /// This is a shallow copy, so the clone shares both maps and the component id with the
    /// original.
    /// </summary>
    public new virtual System.Object MemberwiseClone()
    {
        System.Object retValue = base.MemberwiseClone();
        return retValue;
    }
}
}
