/*
 * Models an edge joining a start vertex and an end vertex. Its body of segments is shaped by a
 * linear or orthogonal representation chosen from the myRepresentation code. Every operation that
 * changes the geometry ends by refreshing the semi-edges that the parent graph lists as incident
 * to this edge: body updates, default-body calculation, successful bends and point moves,
 * translations and end updates. That refresh goes through the nested IncidentSemiEdgesUpdater,
 * which is handed to GraphElementProcessorUser.process. A hierarchical flag, true by default, is
 * carried through getInfo/scanInfo and into copies. Rebuilding a body takes the current body's
 * template before its skeleton is separated and passes it to completeBody afterwards.
 */
using System;
using ArrayList = java.util.ArrayList;
using Iterator = java.util.Iterator;

namespace com.tormera.modules.impl.nlayout.graph
{
	using com.ms.vjsharp.cor;
    using Point = java.awt.Point;
    using Graphics = java.awt.Graphics;
	
	using EdgeRepresentation = com.tormera.modules.impl.nlayout.graph.edge.EdgeRepresentation;
	using EdgeRepresentationAuxiliaryUtils = com.tormera.modules.impl.nlayout.graph.edge.EdgeRepresentationAuxiliaryUtils;
	using EdgeRepresentationManager = com.tormera.modules.impl.nlayout.graph.edge.EdgeRepresentationManager;
	using BoxAttachPermissionImpl = com.tormera.modules.impl.nlayout.graph.edge.BoxAttachPermissionImpl;
	using LabelImpl = com.tormera.modules.impl.nlayout.graph.edge.LabelImpl;
	using GraphElementProcessorUser = com.tormera.modules.impl.nlayout.graph.processor.GraphElementProcessorUser;
	using SequenceProcessor = com.tormera.modules.impl.nlayout.graph.processor.SequenceProcessor;
	using CollectionUtil = com.tormera.modules.impl.nlayout.util.operation.CollectionUtil;
	using GraphElementId = com.tormera.modules.nlayout.identification.GraphElementId;
	using Graph = com.tormera.modules.nlayout.graph.Graph;
	using GraphElement = com.tormera.modules.nlayout.graph.GraphElement;
	using SimpleEdge = com.tormera.modules.nlayout.graph.SimpleEdge;
	using Vertex = com.tormera.modules.nlayout.graph.Vertex;
	using BodySegment = com.tormera.modules.nlayout.graph.body.BodySegment;
	using Edge = com.tormera.modules.nlayout.graph.Edge;
	using Label = com.tormera.modules.nlayout.graph.edge.Label;
	using EdgeInfo = com.tormera.modules.nlayout.graph.info.EdgeInfo;
	using GraphInfo = com.tormera.modules.nlayout.graph.info.GraphInfo;
	
    /// <remarks>
    /// это Simple ребро - те ребро, к-е соединяет две вершины.
    /// </remarks>
    [JavaInterfaces("1;com/tormera/modules/nlayout/graph/SimpleEdge;")]
	public  class SimpleEdgeImpl:EdgeImpl, SimpleEdge
	{
		/// <summary> значение по умолчанию</summary>
		private bool myHierarchical = true;
		
		/// <summary> конструктор</summary>
		public SimpleEdgeImpl(GraphElementId id, Vertex startVertex, Vertex endVertex):this(id, startVertex, endVertex, null)
		{
		}
		
		
		/// <summary> конструктор</summary>
		public SimpleEdgeImpl(GraphElementId id, Vertex startVertex, 
            Vertex endVertex, ArrayList body):base(id, (GraphElement) startVertex, (GraphElement) endVertex, body)
		{
			// Both ends start with separate BoxAttachPermissionImpl instances, and
			// getCopyWithVertices later copies each of them on its own with getCopy.
			myStartAttachPermission = new BoxAttachPermissionImpl();
			myEndAttachPermission = new BoxAttachPermissionImpl();
		}
		
        /// <summary> метод</summary>
		public virtual Vertex getStartVertex()
		{
			// The start vertex was passed to the base constructor as a GraphElement, so it is cast
			// back to Vertex here.
			Vertex start = (Vertex) myStart;
			
			return start;
		}
		
		/// <summary> метод</summary>
		public virtual Vertex getEndVertex()
		{
			Vertex end = (Vertex) myEnd;
			
			return end;
		}
		
		/// <summary> метод</summary>
		public override EdgeInfo getInfo()
		{
			// The base info is extended with the hierarchical flag, so that scanInfo can restore
			// it on another edge.
			EdgeInfo info = base.getInfo();
			info.setHierarchical(isHierarchical());
			return info;
		}
		
		/// <summary> метод</summary>
		public override void  scanInfo(EdgeInfo info)
		{
			base.scanInfo(info);
			// Reads back the flag that getInfo stores, after the base fields have been scanned.
			setHierarchical(info.getHierarchical());
		}
		
		/// <summary> метод</summary>
		public virtual bool isHierarchical()
		{
			bool  result = myHierarchical;

			return result;
		}
		
		/// <summary> метод</summary>
		public virtual void  setHierarchical(bool isHierarchical)
		{
			myHierarchical = isHierarchical;
		}
		
		/// <summary> метод</summary>
		public override GraphElement getCopy()
		{
			// The copy is attached to the same vertex objects as this edge; getCopyWithVertices is
			// the way to attach a copy to other vertices.
			GraphElement copy = getCopyWithVertices(getStartVertex(), getEndVertex());
			return copy;
		}
		
		/// <summary> метод</summary>
		public virtual SimpleEdgeImpl getCopyWithVertices(Vertex newStart, Vertex newEnd)
		{

            // The copy keeps this edge's id, and takes a structure copy of the body, or a null
            // body when this edge has none.
            SimpleEdgeImpl copy = new SimpleEdgeImpl(getId(), newStart, newEnd, (myBody != null)?myBody.getStructureCopy():null);
            copy.setDirection(this.getDirection());
            copy.setDirected(this.isDirected());
            copy.setHierarchical(isHierarchical());
            // Attach permissions are copied per end, while the representation code is passed as is
            // and the labels are rebuilt from their info objects.
            copy.setStartAttachPermission(myStartAttachPermission.getCopy());
            copy.setEndAttachPermission(myEndAttachPermission.getCopy());
            copy.setRepresentation(myRepresentation);
            copy.setData(this.getData());
            copy.scanLabels(this.getLabelsInfos());
			return copy;
		}
		
		
		/// <summary> метод</summary>
		[JavaFlags(4)]
		public override EdgeRepresentation getEdgeRepresentationUtil()
		{
            // Code 1 selects the linear utility and 2 the orthogonal one; any other code yields
            // null, which updateEnds, calculateDefaultBody and updateBody treat as no
            // representation and skip the work that depends on it.
            sbyte rep = myRepresentation;
            return ((rep == 1))?EdgeRepresentationManager.getLinearEdgeRepresentationUtil()
                :((rep == 2))?EdgeRepresentationManager.getOrthogonalEdgeRepresentationUtil()
                :null;
		}
		
		/// <summary> метод</summary>
		public override void  updateEnds()
		{
			EdgeRepresentation representation = getEdgeRepresentationUtil();
			// Without a representation nothing can be laid out, so the edge is left unchanged.
			if (representation == null)
			{
				return ;
			}

			// A missing body, or one with fewer core segments than the representation's default
			// (for example 1 when the default is 2), is rebuilt from scratch rather than patched.
			if (myBody == null || myBody.getCoreSegmentsAmount() < representation.getDefaultCoreSegmentsAmount())
			{
				calculateDefaultBody();
			}
            else if (this.isLoop())
			{
                // Loops are always rebuilt, because calculateDefaultBody has a dedicated loop
                // path.
                calculateDefaultBody();
			}
			else
            {
                // Otherwise only the ends that are no longer attached are recalculated, with the
                // skeleton treated as not separated.
                updateEnds(false);
			}
		}
		
		/// <summary> метод</summary>
		public virtual void  updateEnds(bool sceletonIsSeparated)
		{
			// Records whether either end changed, so that incident semi-edges are refreshed once
			// and only when needed.
			bool  updated = false;
			
			if (!startBodySegmentIsAttached(myBody))
			{    
				
				// The argument true selects the start end, as in updateStart; false in the next
				// call selects the end.
				EdgeRepresentationAuxiliaryUtils.updateOneEndQuietly(this, true, sceletonIsSeparated);
				updated = true;
			}
			if (!endBodySegmentIsAttached(myBody))
			{
                EdgeRepresentationAuxiliaryUtils.updateOneEndQuietly(this, false, sceletonIsSeparated);
				updated = true;
			}
			if (updated)
			{
				updateAllIncidentSemiEdges();
			}
		}
		
        /// <summary> метод</summary>
        public override void updateStart()
        {
            // Unlike updateEnds(bool), this recalculates the start without checking whether it is
            // attached, and always refreshes the semi-edges.
            EdgeRepresentationAuxiliaryUtils.updateOneEndQuietly(this, true, false);
            updateAllIncidentSemiEdges();
        }

        /// <summary> метод</summary>
        public override void updateEnd()
        {
            EdgeRepresentationAuxiliaryUtils.updateOneEndQuietly(this, false, false);
            updateAllIncidentSemiEdges();
        }
		
		/// <summary> метод</summary>
		public override void  updateBody(ArrayList newBody)
        {
            // The new body is installed first, so the template and skeleton below come from
            // newBody rather than from the old body.
            setBody(newBody);

            ArrayList template = null;
            if (myBody != null)
            {
                // The template has to be taken before separateSceleton, and it is passed to
                // completeBody once validation is done.
                template = myBody.getTemplate();
                // при обновлении тела, пересобираем его (отделяем скелет)
                myBody.separateSceleton(); 
            }
			
			if (myBody == null)
			{
                // A null newBody falls back to a default body; template stays null in that case,
                // so the completion step below is skipped.
                calculateDefaultBody();
			}
			else
			{
                // A body that is not logically valid goes through updateEnds, which may rebuild it
                // entirely through calculateDefaultBody.
                if (!(bodyIsValidLogically()))
				{
                    updateEnds();
				}
				
				EdgeRepresentation representation = getEdgeRepresentationUtil();
				if (representation != null)
				{
					// Skeleton validation runs even after updateEnds, and is skipped when there is
					// no representation.
					representation.validateSceleton(this);
				}
			}

            if (template != null) // образец
            {
                myBody.completeBody(template);
            }
            
			// Labels are placed against the final body before the incident semi-edges are updated.
			positionLabels();
			updateAllIncidentSemiEdges();
			
		}
		
		/// <summary> метод</summary>
		public override void  calculateDefaultBody()
		{
            //используется в процессе первоначального создания ребра, 
            //а такжеприформировании ребра, которое стало некорректно логически
            //в том числеми для loop -ов
            ArrayList template = null;
            if (myBody != null)
            {
                template = myBody.getTemplate();
                // при обновлении тела, пересобираем его (отделяем скелет)
                myBody.separateSceleton(); 
            }

            // Loops take the orthogonal loop body whatever myRepresentation is.
            if (this.isLoop())
            {
                ArrayList loopBody = EdgeRepresentationManager.getOrthogonalEdgeRepresentationUtil().calculateDefaultBodyForLoop(this);
                setBody(loopBody);
            }
            else
            {
                EdgeRepresentation representation = getEdgeRepresentationUtil();
                if (representation != null)
                {
                    // Unlike the loop path, setBody is not called here, so any new body has to
                    // come from the representation call.
                    representation.calculateDefaultBody(this);
                }
            }
            // The calculation above may leave no body when the representation is null, and
            // completion is skipped then.
            if (myBody != null)
            {
                myBody.completeBody(template);
            }

            positionLabels();
            updateAllIncidentSemiEdges();
		}
		
		/// <summary> метод</summary>
		public override bool bend(Point bendPoint, int segmentNo)
		{
			// Semi-edges are refreshed only when the base bend succeeds; a false result leaves
			// them untouched.
			bool  success = (base.bend(bendPoint, segmentNo));
			
			if (success)
			{
				updateAllIncidentSemiEdges();
			}

            return success;
		}
		
		/// <summary> метод</summary>
		public override bool movePoint(Point actionPoint, int movedElementNo)
		{
			// Same rule as bend: semi-edges are refreshed only after a successful move.
			bool  success = (base.movePoint(actionPoint, movedElementNo));
			
			if (success)
			{
				updateAllIncidentSemiEdges();
			}
			
            return success;
		}
		
		/// <summary> метод</summary>
		public override void  applyParallelTranslation(Point moveVector)
		{
			// A null vector, or an edge without a body, makes this a no-op, and then labels and
			// semi-edges are not refreshed.
			if (moveVector == null)
			{
				return ;
			}

			if (myBody != null)
            {
                myBody.applyParallelTranslation(moveVector);

                positionLabels();
	            updateAllIncidentSemiEdges();
            }
		}
		
		/// <summary> метод</summary>
		public virtual void  updateAllIncidentSemiEdges()
		{
			// An edge that is not placed in a graph has no incident semi-edges to refresh.
			Graph graph = getParentGraph();
			if (graph == null)
			{
				return ;
			}
			
			// The updater gathers semi-edges from the graph by this edge's id and calls updateEnd
			// on each.
			GraphElementProcessorUser.process(new SimpleEdgeImpl.IncidentSemiEdgesUpdater(this, graph));
		}

		/// <summary> meth </summary>
        public override String ToString()
        {
            String result = "SimpleEdgeImpl";
            return result;
        }

        /// <summary> meth </summary>
        public override void paint(Graphics g)
        {
            // Null graphics makes painting a no-op; otherwise the base edge is drawn first and its
            // labels after it.
            if (g == null)
            {
                return ;
            }
            
            base.paint(g);
            
            Iterator labels = getLabelsIterator();
            if (labels != null)
            {
                while (labels.hasNext()==true)
                {
                    Label label = (Label)labels.next();
                    // Null entries are skipped, and every other label must be a LabelImpl for the
                    // cast to succeed.
                    if (label!=null)
                        ((LabelImpl)label).paint(g);
                }


            }
        }

        /// <summary>
        /// Processor that lists the semi-edges incident to one edge and updates the end of each;
        /// the edge and the graph are fixed at construction.
        /// </summary>
        [JavaFlags(32)]
        [InnerAttribute]
        public class IncidentSemiEdgesUpdater:SequenceProcessor
        {
            private SimpleEdgeImpl myEdge;
            [JavaFlags(16)]
            public readonly Graph myGraph;
            /// <summary>
            /// Every element supplied by elements() must be a SemiEdgeImpl because of this cast.
            /// </summary>
            public override void doAction(GraphElement graphElement)
            {
                ((SemiEdgeImpl)graphElement).updateEnd();
            }

            public override Iterator elements()
            {
                // A null list from the graph gives a null iterator rather than an empty one.
                ArrayList semiEdges = myGraph.getIncidentSemiEdges(myEdge.getId());
                Iterator iterator = (semiEdges != null)?semiEdges.iterator():null;
                return iterator;
            }
            
            public IncidentSemiEdgesUpdater(SimpleEdgeImpl enclosingInstance, Graph graph)
            {
                myEdge = enclosingInstance;
                myGraph = graph;
            }
        }
	}
}
