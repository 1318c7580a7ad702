using System;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.util;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;
using com.tormera.modules.impl.nlayout.alg.legacy.gate;
using com.tormera.modules.impl.nlayout.alg.legacy.service.layout;

namespace com.tormera.modules.impl.nlayout.alg.legacy.semiauto
{
	public abstract partial class LinksLayouter
	{
		protected internal Optioner myOptioner = null;
		protected internal LinesManager myLinesManager = null;
		
		protected internal InjectionsAssigner myInjectionsAssigner = null;
		
		protected internal Edge[] myEdges = null;
		
		protected internal bool myTransponateFlag;
		
		/// <summary>
		/// Subclasses move the end points of a non-self-connecting edge after its path has changed.
		/// </summary>
		protected internal abstract void  changeInjections(Edge e);
		
		public LinksLayouter(Optioner optioner, LinesManager linesManager, bool transponate) : base()
		{
			// myVertices is declared in another part of this partial class.
			this.myVertices = null;
			this.myEdges = null;
			
			this.myOptioner = optioner;
			this.myLinesManager = linesManager;
			this.myTransponateFlag = transponate;
			
			this.myInjectionsAssigner = new InjectionsAssigner(myOptioner, myTransponateFlag);
		}
		
		
		/// <summary>
		/// Icons already registered on a selected edge are pulled out of the lines manager and
		/// marked selected, so that they are placed again after the edge moves.
		/// </summary>
		protected internal void  addToLinesManager()
		{
			for (int i = 0; i < myEdges.Length; i++)
			{
				Edge edge = myEdges[i];
				
				if (!edge.isProcessed())
				{
					edge.addToLinesManager(myLinesManager);
					edge.process();
					
					if (edge.isSelected())
					{
						for (int j = 0; j < edge.getIconCount(); j++)
						{
							Icon icon = edge.getIconAt(j);
							if (icon.isProcessed())
							{
								myLinesManager.remove((GRectangle) icon);
								icon.unprocess();
								icon.setSelected(true);
							}
						}
					}
				}
			}
		}
		
		protected internal void  makeInjections()
		{
			for (int i = 0; i < myEdges.Length; i++)
			{
				Edge edge = myEdges[i];
				
				if (edge.isSelected())
				{
					makeInjections(edge);
					
					// The change flags are cleared after each pass, so an edge is rerouted again
					// only when a later pass sets them.
					edge.srcChange = false;
					edge.dstChange = false;
				}
			}
		}
		
		protected internal void  makeInjections(Edge edge)
		{
			
			// Only ends changed by removeCycles cause rerouting.
			if (!edge.srcChange && !edge.dstChange)
			{
				return ;
			}
			
			//--- For self connect edges
			
			if (edge.vertex1 == edge.vertex2)
			{
				rerouteSelfConnect(edge);
			}
			else
			{
				changeInjections(edge);
			}
		}
		
		/// <summary> 
		/// Remakes self connect edges with custom size so that.
		/// </summary>
		protected internal void  rerouteSelfConnect(Edge e)
		{
			if (e.isYLink())
			{
				
				rerouteSelfConnectYLink(e);
			}
			else
			{
				//--- If the edge has had custom size before then don't remake it
				if (keepSelfLinkCustomSize(e))
				{
					return ;
				}
				
				Point src = e.getSrcInjectionPoint();
				Point dst = e.getDstInjectionPoint();
				
				//--- Calculate points shift. Set custom shift size value
				
				int mSize = myOptioner.nRectanglesSpace;
				
				// A five-point loop around the corner. Example: src (10,0), dst (20,10), space 5
				// gives corner (35,-5), with bends at (10,-5) and (35,10).
				int newX = 2 * dst.x - src.x + mSize;
				int newY = 2 * src.y - dst.y + mSize;
				
				//--- Making new points
				
				Point newPoint1 = new Point(newX, newY);
				Point newPoint2 = new Point(src.x, newY);
				Point newPoint3 = new Point(newX, dst.y);
				
				//--- Reset edge and assign new points
				
				e.resetPoints();
				
				e.addPoint(src);
				e.addPoint(newPoint2);
				e.addPoint(newPoint1);
				e.addPoint(newPoint3);
				e.addPoint(dst);
			}
		}
		
		/// <summary> 
		/// Remakes YLink type self connect edges with custom size so that 
		/// YLink type self connect edge's new position should be close to its previous position
		/// </summary>
		protected internal void  rerouteSelfConnectYLink(Edge e)
		{
			//--	Calculate new points
			
			Point src = e.getSrcInjectionPoint();
			Point dst = e.getDstInjectionPoint();
			
			Point newPoint1 = (Point) src.MemberwiseClone();
			Point newPoint2 = (Point) dst.MemberwiseClone();
			
			// Pushes both bends outward along x, or along y when the diagram is transposed, so the
			// loop stays beside the vertex.
			if (!myTransponateFlag)
			{
				newPoint1.x = newPoint1.x + myOptioner.selfConnectYLinkSize;
				newPoint2.x = newPoint2.x + myOptioner.selfConnectYLinkSize;
			}
			else
			{
				newPoint1.y = newPoint1.y + myOptioner.selfConnectYLinkSize;
				newPoint2.y = newPoint2.y + myOptioner.selfConnectYLinkSize;
			}
			
			//--	Reset edge and add new points
			
			e.resetPoints();
			
			e.addPoint(src);
			e.addPoint(newPoint1);
			e.addPoint(newPoint2);
			e.addPoint(dst);
		}
		
		/// <summary> 
		/// Removes the cycles of each edge from selected edges one by one.
		/// </summary>
		protected internal bool  removeCycles()
		{
			// True when any edge path was cut, so the caller knows the paths changed.
			bool notMonotonized = false;
			
			for (int i = 0; i < myEdges.Length; i++)
			{
				Edge edge = myEdges[i];
				
				if (!edge.isSelected())
				{
					continue;
				}
				
				Vertex srcVertex = edge.vertex1;
				Vertex dstVertex = edge.vertex2;
				
				bool isToContinue = true;
				
				// Cuts one loop at a time and then scans the edge again, because each cut changes
				// the point count and indices.
				while (isToContinue)
				{
					
					isToContinue = false;
					
					//--	Remove cycle from dstVertex side
					
					int numberOfPoints = edge.getPointCount();
					
					//--- Remove loops that point from outside the diagram inside it
					//--- Start deleting with pre-last point because of its
					//--- possible orthogonalism into edge point at position numberOfPoints - 1
					
					for (int index = 1; index < numberOfPoints; index++)
					{
						Point p = edge.getPointAt(index);
						Point prevP = edge.getPointAt(index - 1);
						
						//--- Decide whether Point p is in Rectangle dst:
						//--- calculate intersection between the [pp, p] line segment and the Rectangle dst.
						//--- If the intersections exist, return first intersection point nearest to Point pp.
						
						Point crossPoint = Geometer.calculateCrossPoint(

							prevP,
							p,
							dstVertex
							);

						if (crossPoint == null)
						{
							continue;
						}
						else
						{
							//--- If the returned point is the last point of this Link, or
							//--- if the returned point coincides with the point before the last point, then do nothing.
							//--- Except for the case when the whole Link cycles in Rectangle
							
							if (
								
								(
									index == numberOfPoints - 1
									&& crossPoint.x == p.x && crossPoint.y == p.y
								)
								
								||
								
								(
									index == 1
									&& crossPoint.x == prevP.x && crossPoint.y == prevP.y
								)
								
							)
							{
								continue;
							}
							
							// For long-side-only vertices, a crossing on the border is kept and
							// not cut.
							if (dstVertex.myLongSideOnly)
							{
								if (crossPoint.x == dstVertex.getLeft()
									|| crossPoint.x == dstVertex.getRight()
									|| crossPoint.y == dstVertex.getTop()
									|| crossPoint.y == dstVertex.getBottom())
								{
									continue;
								}
							}
							
							//--- We do not change this Point since it is a Selected Point
							if (edge.getSelectedPoint() != null)
							{
								// A dragged point must survive, so no cut is made that would
								// delete it.
								bool hasSelectedPoint = false;
								
								for (int k = index; k < numberOfPoints; k++)
								{
									if (edge.getPointAt(k) == edge.getSelectedPoint())
									{
										hasSelectedPoint = true;
										break;
									}
								}
								
								if (hasSelectedPoint)
								{
									continue;
								}
							}

							for (int k2 = index + 1; k2 < numberOfPoints; k2++)
							{
								// Removes by a fixed index, which shifts the later points down
								// each time.
								edge.deletePointAt(index + 1);
							}
							
							//--- Reset dstPoint so that it becomes coincide with the r
							//--- cross point between the [pp, p] line segment and the Rectangle dst.
							
							edge.setPointAt(index, crossPoint);
							
							edge.dstChange = true;
							
							isToContinue = true;
							break;
						}
					}
					
					//--- Remove cycle from srcVertex side
					
					numberOfPoints = edge.getPointCount();
					
					//--- Remove loops that point from outside the diagram inside it
					//--- Start deleting also with pre-last point because of its
					//--- possible orthogonalism into edge point at position 0
					
					for (int index = numberOfPoints - 2; index >= 0; index--)
					{
						Point p = edge.getPointAt(index);
						Point prevP = edge.getPointAt(index + 1);
						
						//--- Decide whether Point p is in Rectangle dst:
						//--- calculate intersection between the [p, pp] line segment and the Rectangle src.
						//--- If the intersections exist, return first intersection point nearest to Point p.
						
						Point crossPoint = Geometer.calculateCrossPoint(

							prevP,
							p,
							srcVertex
							);

						if (crossPoint == null)
						{
							continue;
						}
						else
						{
							//--- If the returned point is the last point of this Link, or
							//--- if the returned point coincides with the point before the last point,
							//--- then do nothing.
							//--- Except for the case when the whole Link cycles in Rectangle
							
							if (
								
								(
									index == 0
									&& crossPoint.x == p.x && crossPoint.y == p.y
								)
							
								||
							
								(
									index == numberOfPoints - 2
									&& crossPoint.x == prevP.x && crossPoint.y == prevP.y
								)
							
							)
							{
								continue;
							}
							
							if (srcVertex.myLongSideOnly)
							{
								if (crossPoint.x == srcVertex.getLeft()
									|| crossPoint.x == srcVertex.getRight()
									|| crossPoint.y == srcVertex.getTop()
									|| crossPoint.y == srcVertex.getBottom())
								{
									continue;
								}
							}
							
							//--- We do not change this Point since it is a Selected Point
							if (edge.getSelectedPoint() != null)
							{
								bool hasSelectedPoint = false;
								
								for (int k = 0; k <= index; k++)
								{
									if (edge.getPointAt(k) == edge.getSelectedPoint())
									{
										hasSelectedPoint = true;
										break;
									}
								}
								
								if (hasSelectedPoint)
								{
									continue;
								}
							}

							for (int k2 = 0; k2 < index; k2++)
							{
								edge.deletePointAt(0);
							}
							
							//--- Reset srcPoint so that it becomes coincide with the
							//--- cross point between the [p, pp] line segment and the Rectangle src.
							
							edge.setPointAt(0, crossPoint);
							
							edge.srcChange = true;
							
							isToContinue = true;
							break;
						}
					}
					
					//--- Remove self loops: useless cycles inside the diagram (help Monotonize to work better)
					
					numberOfPoints = edge.getPointCount();
					
					bool isLoopRemoved = false;
					
					// Two segments that cross and are not next to each other form a loop; the
					// points between them are replaced by the crossing point.
					for (int index = 0; index < numberOfPoints - 3 && !isLoopRemoved; index++)
					{
						
						for (int j = index + 2; j < numberOfPoints - 1; j++)
						{
							Point p1 = edge.getPointAt(index);
							Point p2 = edge.getPointAt(index + 1);
							Point p3 = edge.getPointAt(j);
							Point p4 = edge.getPointAt(j + 1);
							
							Point crossPoint = Geometer.calculateCrossPoint(

								p1.x, p1.y,
								p2.x, p2.y,
								p3.x, p3.y,
								p4.x, p4.y
								);
							
							if (crossPoint != null)
							{
								bool hasSelectedPoint = false;
								
								if (edge.getSelectedPoint() != null)
								{
									for (int k = index + 1; k <= j; k++)
									{
										if (edge.getPointAt(k) == edge.getSelectedPoint())
										{
											hasSelectedPoint = true;
											break;
										}
									}
								}
								
								if (hasSelectedPoint)
								{
									// Leaves the inner loop only, so the next starting segment is
									// still tried.
									break;
								}
								
								for (int k2 = index + 1; k2 <= j; k2++)
								{
									edge.deletePointAt(index + 1);
								}
								
								edge.insertPointAt(index + 1, crossPoint);
								
								isToContinue = true;
								isLoopRemoved = true;
								break;
							}
						}
					}

					if (isToContinue)
					{
						notMonotonized = true;
					}
				}	//--	End of while (isToContinue)
			}
			
			return notMonotonized;
		}
		
		/// <summary> 
		/// Decides whether the self connect link geometry can be made shorter.
		/// </summary>
		protected internal virtual bool  analyzeSelfLink(GraphLink link)
		{
			bool needsOrtho = false;
			
			java.awt.Point[] links = link.getPointsArray();
			int n = links.Length;
			
			//--- "Smart Analyzer part":
			//--- We can make this edge shorter
			if ((links.Length >= 3) && (links[0].x < links[n - 1].x) && (links[0].y > links[n - 1].y))
			{
				needsOrtho = true;
			}
			
			return needsOrtho;
		}

		/// <summary> 
		/// Calculates shifts of the self connect edge relative to its vertex.
		/// </summary>
		virtual protected internal Point calcShiftsForSelfLink(Edge e)
		{
			GraphLink gl = (GraphLink) e.getUserObject();
			
			java.awt.Point[] links = gl.getPointsArray();
			int n = links.Length;
			
			//--- Calculate side shifts using the analyzer data
			
			java.awt.Point p1 = links[0];
			java.awt.Point p2 = links[n - 1];
			
			Vertex r = e.getFrom();
			
			int oldRight = r.getRight();
			int oldBottom = r.getBottom();
			
			// Example: right edge 100, last point x 90 gives shift 10. Adding it puts the stored
			// shape back on the vertex's current right and bottom edges.
			int leftShift = oldRight - (int) System.Math.Round((float) p2.x);
			int topShift = oldBottom - (int) System.Math.Round((float) p1.y);
			
			Point shift = new Point(leftShift, topShift);
			
			return shift;
		}
		
		/// <summary> 
		/// Creates array of points to be assigned to selfconnect edge.
		/// </summary>
		protected internal virtual Point[] createPointsForSelfLink(GraphLink link, int shiftX, int shiftY)
		{
			
			java.awt.Point[] links = link.getPointsArray();
			
			int n = links.Length;
			Point[] points;
			points = new Point[n];
			
			for (int i = 0; i < n; i++)
			{
				//--- Calculate new x and y coordinates of the selfconnect edge and add to the
				//--- array using the analyse data and current Rectangle coordinates
				
				int x = (int) System.Math.Round((float) links[i].x);
				x = x + shiftX;
				
				int y = (int) System.Math.Round((float) links[i].y);
				y = y + shiftY;
				
				points[i] = new Point(x, y);
			}
			
			return points;
		}
		
		/// <summary> 
		/// Assigns points to selfconnect edge. If the new points can not be
		/// assigned then keeps the old points and returns false.
		/// </summary>
		virtual protected internal bool  assignPointsToSelfLink(Edge e, Point[] points)
		{
			
			bool deassign = false;
			
			int n = points.Length;
			Vertex r = e.getFrom();
			
			// The new points are rejected if the start falls left of the vertex or the end above
			// it. The old path then stays and false is returned.
			if (
				(points[0].getX() < r.getLeft())
				|| (points[n - 1].getY() < r.getTop())
				)
			{
				deassign = false;
			}
			else
			{
				e.resetPoints();
				
				for (int i = 0; i < n; i++)
				{
					e.addPoint(points[i]);
				}
				
				deassign = true;
			}
			
			return deassign;
		}
		
		public virtual System.Object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		
		public override System.String ToString()
		{
			System.String str;
			str = ObjectImpl.jloToString(this);
			return str;
		}
	}
}
