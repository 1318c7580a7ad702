/*
 * Assigns a connection side and an offset along that side (an injection) to each end of the edges
 * on rectangular vertices. start marks which selected edge ends may move. prepareInjections stores
 * the current side and offset of fixed ends and sets both to -1 on ends that may move.
 * assignInjections then picks sides for the -1 ends, builds MyInjection records per vertex side
 * for the shared InjectionsSolver, and copies the solved offsets back to the edges. Sides are
 * coded 1 left, 2 right, 3 top, 4 bottom, and -1 marks an unset side or offset; the transponate
 * flag matters only for Y-link ends.
 */
using System;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com.tormera.modules.impl.nlayout.alg.legacy.semiauto
{
	/// Class for edge injection calculation.	
	public sealed class InjectionsAssigner
	{
		/// Options.
		private Optioner myOptioner;
		
		/// Internal transponation flag.
		/// True if transponate mode is turned on.
		private bool myTransponate;
		
		/// Injections solver object.
		private InjectionsSolver myInjectionsSolver;
		
		/// Internal selected vertices.
		private Vertex[] myVertices;
		
		/// Internal selected edges.
		private Edge[] myEdges;
		
		/// True if strong mode is turned on.
		private bool myStrongMode;
		
		/// Prepare stage counter.
		private int myPrepareCounter;
		
		/// For magic number replacement.
		private int myDummyConst;
		
		/// InjectionsAssigner object constructor.	
		public InjectionsAssigner(Optioner optioner, bool transponateFlag)
		{
			// The vertex and edge arrays stay null until start runs, so start must be called
			// before prepareInjections or assignInjections. Strong mode is the default.
			myVertices = null;
			myEdges = null;
			myStrongMode = true;
			myDummyConst = 0;
			
			myOptioner = optioner;
			myTransponate = transponateFlag;
			
			// One solver is reused for every vertex side; assignInjectionsOfVertex resets it
			// before each use.
			myInjectionsSolver = new InjectionsSolver(myOptioner);
		}
		
		/// Turn on strong mode.
		public void  setStrongMode()
		{
			// In strong mode prepareInjections also frees fixed ends that must follow a freed
			// partner, and calculateOppositePoint walks orthogonal bends; set the mode before
			// preparing.
			myStrongMode = true;
		}
		
		/// Turn on weak mode.
		public void  setWeakMode()
		{
			// In weak mode fixed ends stay fixed, and calculateOppositePoint always uses the point
			// next to the end on multi-bend edges.
			myStrongMode = false;
		}
		
		/// Start selected reshaping.
		public void  start(Vertex[] vertices, Edge[] edges)
		{
			// Both arrays are kept by reference and used by every later call until start is called
			// again.
			myVertices = vertices;
			myEdges = edges;
			
			for (int i = 0; i < myEdges.Length; i++)
			{
				Edge edge = myEdges[i];
				
				if (edge.isSelected())
				{
					// An end of an edge with no points, or of any Y-link, is always free to
					// change; otherwise an end may change only when its own vertex is being
					// reshaped.
					if (edge.getPointCount() == 0 || edge.isYLink())
					{
						edge.srcChange = true;
						edge.dstChange = true;
					}
					else
					{
						edge.srcChange = edge.vertex1.isReshaped();
						edge.dstChange = edge.vertex2.isReshaped();
					}
					
					// srcWas and dstWas are reset to 0; calculateInjectionOrientationNonOrtho
					// treats only the value 2 differently, so 0 selects its default choices.
					edge.srcWas = 0;
					edge.dstWas = 0;
				}
			}
		}
		
		/// Assign injections.	
		public void  assignInjections()
		{
			// Same as assignInjections(true), so sides and offsets are re-read from the edge
			// geometry first.
			assignInjections(true);
		}
		
		/// Assign injections.	
		public void  assignInjections(bool prepare)
		{
			// Pass false only when prepareInjections has already run on the current arrays,
			// because the steps below depend on the -1 markers it writes.
			if (prepare)
				prepareInjections();
			
			// Sides must be chosen before the vertex loop, because assignInjectionsOfVertex
			// collects only ends whose side equals the side being processed, and an end left at -1
			// would never be placed.
			assignOrientationOfUnsetInjections();
			
			// Two full passes are made, and myPrepareCounter is read inside addInjection, which
			// applies facing-overlap bounds only in pass 0. Offsets written back in pass 0 are the
			// opposite-end offsets that calculateOppositePoint sees in pass 1.
			for (myPrepareCounter = 0; myPrepareCounter < 2; myPrepareCounter++)
			{
				for (int i = 0; i < myVertices.Length; i++)
				{
					Vertex vertex = myVertices[i];
					
					// Each vertex is handled in the order top, bottom, left, right; every call
					// solves one side on its own and writes its offsets back before the next call.
					assignInjectionsOfVertex(vertex, 3);
					assignInjectionsOfVertex(vertex, 4);
					assignInjectionsOfVertex(vertex, 1);
					assignInjectionsOfVertex(vertex, 2);
				}
			}
		}
		
		/// <summary>
		/// For every edge, stores the current side and offset of each end, or -1 for both when the
		/// end is on a selected edge and allowed to change. Ends of unselected edges are always
		/// re-read from geometry, which needs at least two points when the vertex is set, or
		/// getInjectionSide throws.
		/// </summary>
		public void  prepareInjections()
		{
			for (int i = 0; i < myEdges.Length; i++)
			{
				Edge edge = myEdges[i];
				
				if (myStrongMode && edge.isSelected())
				{
					// The src end is checked first, so a src end freed here can in turn free the
					// dst end on the next line, because needsSameSideInjection with srcFlag false
					// reads srcChange.
					if (!edge.srcChange)
						edge.srcChange = needsSameSideInjection(edge, true);
					
					if (!edge.dstChange)
						edge.dstChange = needsSameSideInjection(edge, false);
				}
				
				if (edge.isSelected() && edge.srcChange)
				{
					edge.srcInject = - 1;
					edge.srcOffset = - 1;
				}
				else
				{
					// The side is stored before the offset because calculateInjectionOffset reads
					// the srcInject value written on this line.
					edge.srcInject = getInjectionSide(edge, true);
					edge.srcOffset = calculateInjectionOffset(edge, true);
				}
				
				if (edge.isSelected() && edge.dstChange)
				{
					edge.dstInject = - 1;
					edge.dstOffset = - 1;
				}
				else
				{
					edge.dstInject = getInjectionSide(edge, false);
					edge.dstOffset = calculateInjectionOffset(edge, false);
				}
			}
		}
		
		/// Assign injection side and offset for defined vertex.	
		private void  assignInjectionsOfVertex(Vertex vertex, int injectSide)
		{
			// Top and bottom sides span the vertex width, and left and right sides span its
			// height.
			int injectSideLength = (injectSide == 3 || injectSide == 4)?vertex.getWidth():vertex.getHeight();
			
			myInjectionsSolver.setSize(injectSideLength);
			
			// The outermost space is a percentage of the smaller dimension, truncated by integer
			// division; for example, an 80x40 vertex with nOutermostSpacePercents 25 gives
			// 40*25/100 = 10.
			int outmostSpace = System.Math.Min(vertex.getWidth(), vertex.getHeight()) * myOptioner.nOutermostSpacePercents / 100;
			
			myInjectionsSolver.setMaxOutermostSpace(outmostSpace);
			myInjectionsSolver.resetInjections();
			// Reset for each side so that self-loop ends on this side get distinct keys counting
			// down from Int32.MaxValue.
			myDummyConst = 0;
			
			// An edge with both ends on this vertex can add two injections, one per end, when both
			// ends use this side.
			foreach (Link link in vertex.myLinks)
			{
				Edge edge = link.myEdge;
				
				if (edge.vertex1 == vertex && edge.srcInject == injectSide)
					addInjection(edge, true);
				
				if (edge.vertex2 == vertex && edge.dstInject == injectSide)
					addInjection(edge, false);
			}
			
			// Runs only after every end on the side has been added, because it derives bary1 for
			// unset injections from the fixed ones.
			moveUnsetInjections();
			
			// Call solver for normal vertices, not dummy ones.	
			if (!vertex.isDummy)
				myInjectionsSolver.solve();
			
			// These write-backs are what the next side, the next vertex and pass 1 read as the
			// current offsets.
			getOffsetFromInjections();
		}
		
		/// Adds one the injection of link end.	
		private void  addInjection(Edge edge, bool srcFlag)
		{
			// Builds one MyInjection for an edge end on the side being processed. The names assume
			// a top or bottom side: "Inject" values are the across-side bounds (top/bottom) and
			// "Side" values the along-side bounds (left/right). For left and right sides the two
			// are swapped, so every offset is measured from currentVertexSideLeft.
			Vertex currentVertex = srcFlag?edge.vertex1:edge.vertex2;
			Vertex oppositeVertex = srcFlag?edge.vertex2:edge.vertex1;
			int pointCount = edge.getPointCount();
			int injectSide = srcFlag?edge.srcInject:edge.dstInject;
			
			bool hasInjectSideTopOrBottom = injectSide == 3 || injectSide == 4;
			int currentVertexInjectLeft = hasInjectSideTopOrBottom?currentVertex.getTop():currentVertex.getLeft();
			int currentVertexInjectRight = hasInjectSideTopOrBottom?currentVertex.getBottom():currentVertex.getRight();
			int currentVertexSideLeft = hasInjectSideTopOrBottom?currentVertex.getLeft():currentVertex.getTop();
			int currentVertexSideRight = hasInjectSideTopOrBottom?currentVertex.getRight():currentVertex.getBottom();
			
			MyInjection injection = new MyInjection(edge, srcFlag);
			
			if (edge.isYLink())
			{
				// A Y-link end keeps its first or last point; its offset is that point's y (or x
				// when transponated) minus the start of the side.
				Point firstPoint = edge.getPointAt(srcFlag?0:pointCount - 1);
				injection.offset = !myTransponate?firstPoint.y - currentVertexSideLeft:firstPoint.x - currentVertexSideLeft;
				myInjectionsSolver.addInjection(injection);
			}
			else
			{
				bool changeFlag = srcFlag?edge.srcChange:edge.dstChange;
				int injectionOffset = srcFlag?edge.srcOffset:edge.dstOffset;
				
				// Do injection replacement if needs
				if (changeFlag || injectionOffset == - 1)
				{
					// An end whose edge loops back to the same vertex takes the else branch and
					// gets a large attractor key instead of a geometric target.
					if (currentVertex != oppositeVertex)
					{
						int oppositeCenterX = 0;
						int oppositeCenterY = 0;
						
						// oppositePoint is null when the far end has no usable position on a
						// matching side; the target then falls back to a point derived from the
						// opposite vertex below.
						Point oppositePoint = calculateOppositePoint(edge, srcFlag, hasInjectSideTopOrBottom);
						
						if (oppositePoint != null)
						{
							if (hasInjectSideTopOrBottom)
							{
								oppositeCenterY = oppositePoint.y;
								oppositeCenterX = oppositePoint.x;
							}
							else
							{
								// On left and right sides the axes are swapped, so oppositeCenterX
								// always holds the coordinate along this side and oppositeCenterY
								// the one across it.
								oppositeCenterY = oppositePoint.x;
								oppositeCenterX = oppositePoint.y;
							}
							
							// bestOffset is where the known opposite point projects onto this
							// side, measured from the side's start.
							injection.bestOffset = oppositeCenterX - currentVertexSideLeft;
						}
						
						// Prepare parameters for injection offset calculation
						int oppositeVertexSideLeft = hasInjectSideTopOrBottom?oppositeVertex.getLeft():oppositeVertex.getTop();
						int oppositeVertexSideRight = hasInjectSideTopOrBottom?oppositeVertex.getRight():oppositeVertex.getBottom();
						int oppositeVertexInjectLeft = hasInjectSideTopOrBottom?oppositeVertex.getTop():oppositeVertex.getLeft();
						int oppositeVertexInjectRight = hasInjectSideTopOrBottom?oppositeVertex.getBottom():oppositeVertex.getRight();
						
						int oppositeInjectSide = srcFlag?edge.dstInject:edge.srcInject;
						
						// Restrict injections to facing sides
						if ((hasInjectSideTopOrBottom && (oppositeInjectSide == 3 || oppositeInjectSide == 4)) || (!hasInjectSideTopOrBottom && (oppositeInjectSide == 1 || oppositeInjectSide == 2)))
						{
							// No opposite point set yet. Probably we have to go around.
							if (oppositePoint == null)
							{
								// With no known point, the target is the middle of the opposite
								// vertex's chosen side: its near bound for sides 1 and 3, its far
								// bound for 2 and 4.
								oppositeCenterY = oppositeInjectSide == 1 || oppositeInjectSide == 3?oppositeVertexInjectLeft:oppositeVertexInjectRight;
								oppositeCenterX = (oppositeVertexSideLeft + oppositeVertexSideRight) / 2;
							}
							
							// The overlap is measured from this side's start; for example, this
							// side spanning 100..200 and the opposite spanning 150..300 gives
							// bounds 50..100.
							int facingOppositeInjectLeft = System.Math.Max(oppositeVertexSideLeft, currentVertexSideLeft) - currentVertexSideLeft;
							int facingOppositeInjectRight = System.Math.Min(oppositeVertexSideRight, currentVertexSideRight) - currentVertexSideLeft;
							
							// Bounds are set only in the first pass and only when the vertices
							// overlap along the side; in the second pass they are not touched
							// here.
							if (myPrepareCounter == 0 && facingOppositeInjectLeft <= facingOppositeInjectRight)
							{
								injection.minBound = facingOppositeInjectLeft;
								injection.maxBound = facingOppositeInjectRight;
							}
						}
						// 1.2 Support not facing sides too
						else
						{
							if (oppositePoint == null)
							{
								// For non-facing sides with no known point, the target is the
								// centre of the opposite vertex.
								oppositeCenterY = (oppositeVertexInjectLeft + oppositeVertexInjectRight) / 2;
								oppositeCenterX = (oppositeVertexSideLeft + oppositeVertexSideRight) / 2;
							}
						}
						
						// If injection is on left or right and opposite middle is out of 
						// this vertex side then use more strict restriction: attractor.
						if (!hasInjectSideTopOrBottom)
						{
							// On left and right sides, an attractor toward the target is set
							// whenever the opposite point is known, or the opposite vertex lies
							// wholly above or wholly below this side.
							if (oppositePoint != null || oppositeVertexSideRight < currentVertexSideLeft || oppositeVertexSideLeft > currentVertexSideRight)
							{
								injection.attractorFlag = true;
								injection.attractorOffset = oppositeCenterX - currentVertexSideLeft;
							}
						}
						
						// Calculate injection y coordinate
						if (!myOptioner.bOrthogonalMode)
						{
							// In non-orthogonal mode, bary2 comes from
							// Geometer.calculateIntersectionWithVertical for the line through the
							// target and this vertex's centre at px (the near or far bound of this
							// side). The result is scaled by 1000 and converted to an int.
							int currentCenterY = (currentVertexInjectLeft + currentVertexInjectRight) / 2;
							int currentCenterX = (currentVertexSideLeft + currentVertexSideRight) / 2;
							
							// Two points can not be equal
							if (oppositeCenterY != currentCenterY)
							{
								double px;
								if (injectSide == 1 || injectSide == 3)
								{
									px = currentVertexInjectLeft;
								}
								else
								{
									px = currentVertexInjectRight;
								}
								
								int injectPos = com.ms.vjsharp.util.Utilities.floatToInt(1000.0F * com.tormera.modules.impl.nlayout.alg.legacy.geometry.Geometer.calculateIntersectionWithVertical(oppositeCenterY, oppositeCenterX, currentCenterY, currentCenterX, (float) px));
								
								injection.bary2 = injectPos;
							}
						}
						else
						{
							// In orthogonal mode, the key is just the target's position along the
							// side.
							injection.bary2 = oppositeCenterX;
						}
						
						// oppositeX and oppositeY are stored in real x/y order, which undoes the
						// swap used for left and right sides.
						if (hasInjectSideTopOrBottom)
						{
							injection.oppositeX = oppositeCenterX;
							injection.oppositeY = oppositeCenterY;
						}
						else
						{
							injection.oppositeX = oppositeCenterY;
							injection.oppositeY = oppositeCenterX;
						}
					}
					else
					{
						// Self-loop ends get the values Int32.MaxValue, MaxValue-1 and so on, in
						// the order they are added on this side, so each one is large and
						// distinct.
						injection.attractorOffset = injection.bary1 = injection.bary2 = System.Int32.MaxValue - myDummyConst++;
						injection.attractorFlag = true;
					}
				}
				else
				{
					// A kept end must have a non-negative offset; values below -1 arise only when
					// the stored end point lies before the side's start.
					if (injectionOffset < 0)
					// impossible in normal completed scheme
						throw new java.lang.RuntimeException("SIJAS001");
					
					injection.offset = injectionOffset;
					
					// The neighbour point gives moveUnsetInjections a line from this fixed end to
					// compare unset ends against.
					Point neighborPoint = calculateOppositePoint(edge, srcFlag, hasInjectSideTopOrBottom);
					
					// if there is a single edge from vertex
					if (neighborPoint == null)
						neighborPoint = edge.getPointAt(srcFlag?1:pointCount - 2);
					
					injection.oppositeX = neighborPoint.x;
					injection.oppositeY = neighborPoint.y;
				}
				
				// The side code passed to IconSpacing is 3 or 4 for horizontal sides and 1 or 2
				// for vertical ones.
				injection.leftIconSpace = IconSpacing.calculateInjectionIconsSpace(edge, srcFlag, hasInjectSideTopOrBottom?3:1);
				injection.rightIconSpace = IconSpacing.calculateInjectionIconsSpace(edge, srcFlag, hasInjectSideTopOrBottom?4:2);
				
				// If this vertex is dummy place injection on currently processed line
				if (currentVertex.isDummy)
				{
					int vertexInjectPos;
					
					// Check if there is more then 1 edge from dummy
					if (pointCount > 2)
					{
						// Use neighbor point for injection calculation
						vertexInjectPos = edge.getPointAt(srcFlag?1:pointCount - 2).x;
					}
					else
					{
						// Copy opposite injection as we suppose that dummy is in the same line as next one  
						vertexInjectPos = edge.getInjectionX(!srcFlag);
					}
					
					// For example, a neighbour x of 130 on a dummy whose side starts at 100 gives
					// offset 30.
					injection.offset = vertexInjectPos - currentVertexSideLeft;
				}
				
				myInjectionsSolver.addInjection(injection);
			}
		}
		
		/// Move unset injections to the defined offset.	
		private void  moveUnsetInjections()
		{
			// Sets bary1 for every injection. A fixed injection uses its offset. An unset one
			// (offset -1) gets one more than the largest fixed offset whose line, from its
			// injection point to its opposite point, passes on the smaller-offset side of this
			// end's opposite point. For example, with qualifying neighbours at offsets 10 and 40,
			// bary1 is 41; with only the first, 11; with none, 0.
			for (int i = 0; i < myInjectionsSolver.getInjectionCount(); i++)
			{
				MyInjection injection = (MyInjection) myInjectionsSolver.getInjection(i);
				
				// Nothing to do for injection with calculated offset
				if (injection.offset != - 1)
				{
					injection.bary1 = injection.offset;
					continue;
				}
				
				/*
				*  Find offset left neighbor injection position
				*  -1 - refers to significant left side of vertex
				*   n - refers to injection position from 0 to vertex width
				*/
				Edge edge = injection.myEdge;
				
				// No calc for self injection
				if (edge.vertex1 == edge.vertex2)
					continue;
				
				bool srcFlag = injection.mySrcFlag;
				int injectSide = srcFlag?edge.srcInject:edge.dstInject;
				
				bool hasInjectSideTopOrBottom = (injectSide == 3 || injectSide == 4);
				
				int injectionCenterX;
				int injectionCenterY;
				
				// The axes are swapped for top and bottom sides so that X is the across-side axis
				// and Y the along-side axis, matching the neighbour coordinates below.
				if (hasInjectSideTopOrBottom)
				{
					injectionCenterX = injection.oppositeY;
					injectionCenterY = injection.oppositeX;
				}
				else
				{
					injectionCenterX = injection.oppositeX;
					injectionCenterY = injection.oppositeY;
				}
				
				int leftNeighborInjection = - 1;
				
				for (int j = 0; j < myInjectionsSolver.getInjectionCount(); j++)
				{
					MyInjection neighborInjection = (MyInjection) myInjectionsSolver.getInjection(j);
					
					int neighborInjectionOffset = neighborInjection.offset;
					
					// Nothing to compare left injections if neighbor injection is not calculated
					if (neighborInjectionOffset == - 1)
						continue;
					
					// Get best offset
					if (neighborInjectionOffset <= leftNeighborInjection)
						continue;
					
					Edge neighborEdge = neighborInjection.myEdge;
					bool neighborSrcFlag = neighborInjection.mySrcFlag;
					
					int neighborInjectionX, neighborInjectionY;
					int neighborOffsetX, neighborOffsetY;
					
					if (hasInjectSideTopOrBottom)
					{
						neighborInjectionX = neighborEdge.getInjectionY(neighborSrcFlag);
						neighborInjectionY = neighborEdge.getInjectionX(neighborSrcFlag);
						neighborOffsetX = neighborInjection.oppositeY;
						neighborOffsetY = neighborInjection.oppositeX;
					}
					else
					{
						neighborInjectionX = neighborEdge.getInjectionX(neighborSrcFlag);
						neighborInjectionY = neighborEdge.getInjectionY(neighborSrcFlag);
						neighborOffsetX = neighborInjection.oppositeX;
						neighborOffsetY = neighborInjection.oppositeY;
					}
					
					// Injection coords can't be the same
					if (neighborInjectionX == neighborOffsetX)
						continue;
					
					// If middle of vertex on this side is on the right then calculate injection for new offset
					int currentInjectPos = com.tormera.modules.impl.nlayout.alg.legacy.geometry.Geometer.calculateIntersectionWithVertical(neighborOffsetX, neighborOffsetY, neighborInjectionX, neighborInjectionY, injectionCenterX);
					
					// Use possibly new better offset
					if (injectionCenterY <= currentInjectPos)
						continue;
					
					leftNeighborInjection = neighborInjectionOffset;
				}
				
				// With no qualifying neighbour, leftNeighborInjection stays -1, so bary1 becomes
				// 0.
				injection.bary1 = leftNeighborInjection + 1;
			}
		}
		
		/// <summary>
		/// Copies each solver injection's offset to the src or dst offset of its own edge.
		/// </summary>
		private void  getOffsetFromInjections()
		{
			for (int i = 0; i < myInjectionsSolver.getInjectionCount(); i++)
			{
				MyInjection injection = (MyInjection) myInjectionsSolver.getInjection(i);
				Edge edge = injection.myEdge;
				
				if (injection.mySrcFlag)
					edge.srcOffset = injection.offset;
				else
					edge.dstOffset = injection.offset;
			}
		}
		
		/// Calculate unset injection orientation.	
		private void  assignOrientationOfUnsetInjections()
		{
			// Fills only the sides that are still -1 on selected edges; ends of unselected edges
			// keep whatever side prepareInjections read, even -1.
			for (int i = 0; i < myEdges.Length; i++)
			{
				Edge edge = myEdges[i];
				
				if (edge.isSelected())
				{
					if (edge.srcInject == - 1)
						edge.srcInject = calculateInjectionOrientation(edge, true);
					
					if (edge.dstInject == - 1)
						edge.dstInject = calculateInjectionOrientation(edge, false);
				}
			}
		}
		
		/// <summary>
		/// Y-links get side 2, or 4 when transponated. In orthogonal mode an edge with points
		/// follows the direction of its first segment; otherwise the position-based rules decide.
		/// </summary>
		private int calculateInjectionOrientation(Edge edge, bool srcFlag)
		{
			int ret;
			
			if (edge.isYLink())
			{
				ret = !myTransponate?2:4;
			}
			else
			{
				if (!myOptioner.bOrthogonalMode)
				{
					ret = calculateInjectionOrientationNonOrtho(edge, srcFlag);
				}
				else
				{
					int pointCount = edge.getPointCount();
					
					if (pointCount == 0)
					{
						ret = calculateInjectionOrientationNonOrtho(edge, srcFlag);
					}
					else
					{
						Point firstPoint = edge.getPointAt(srcFlag?0:pointCount - 1);
						Point secondPoint = edge.getPointAt(srcFlag?1:pointCount - 2);
						
						// Equal x means the first segment is vertical, so the end must go on the
						// top or the bottom.
						bool verticalFlag = firstPoint.x == secondPoint.x;
						
						ret = calculateInjectionOrientationOrtho(edge, srcFlag, verticalFlag);
					}
				}
			}
			
			return ret;
		}
		
		/// <summary>
		/// A vertical segment gives top (3) when this vertex's centre is lower (larger y) than the
		/// opposite centre, otherwise bottom (4). A horizontal segment gives left (1) when this
		/// centre is to the right, otherwise right (2); ties give 4 or 2.
		/// </summary>
		private int calculateInjectionOrientationOrtho(Edge edge, bool srcFlag, bool verticalFlag)
		{
			Vertex currentVertex = srcFlag?edge.vertex1:edge.vertex2;
			Vertex oppositeVertex = srcFlag?edge.vertex2:edge.vertex1;
			
			if (verticalFlag)
			{
				int currentVertexCenterY = (currentVertex.getTop() + currentVertex.getBottom()) / 2;
				int oppositeVertexCenterY = (oppositeVertex.getTop() + oppositeVertex.getBottom()) / 2;
				
				return currentVertexCenterY > oppositeVertexCenterY?3:4;
			}
			else
			{
				int currentVertexCenterX = (currentVertex.getLeft() + currentVertex.getRight()) / 2;
				int oppositeVertexCenterX = (oppositeVertex.getLeft() + oppositeVertex.getRight()) / 2;
				
				return currentVertexCenterX > oppositeVertexCenterX?1:2;
			}
		}
		
		/// <summary>
		/// Chooses a side from where the opposite point lies relative to this vertex, or from a
		/// point on the opposite vertex when there is no opposite point. A wasOption of 2 asks
		/// calculateOppositePoint for a left/right target and turns diagonal choices toward the
		/// left or right sides.
		/// </summary>
		private int calculateInjectionOrientationNonOrtho(Edge edge, bool srcFlag)
		{
			int ret;
			
			Vertex currentVertex = srcFlag?edge.vertex1:edge.vertex2;
			Vertex oppositeVertex = srcFlag?edge.vertex2:edge.vertex1;
			int wasOption = srcFlag?edge.srcWas:edge.dstWas;
			
			// Check if self link part
			if (currentVertex == oppositeVertex)
			{
				// For a self-loop, the src end goes on the bottom (4) and the dst end on the right
				// (2).
				ret = !srcFlag?2:4;
			}
			else
			{
				Point opposite = calculateOppositePoint(edge, srcFlag, (wasOption != 2));
				
				int currentCenterY = (currentVertex.getTop() + currentVertex.getBottom()) / 2;
				int currentCenterX = (currentVertex.getLeft() + currentVertex.getRight()) / 2;
				
				if (opposite != null)
				{
					int oppositePosition = calculateOppositePosition(opposite, currentVertex);
					
					// Determine side if vertex is thin and long
					if (currentVertex.myLongSideOnly && (oppositePosition == 2 || oppositePosition == 3 || oppositePosition == 4 || oppositePosition == 1))
					{
						if (currentVertex.getWidth() > currentVertex.getHeight())
						{
							ret = currentCenterY <= opposite.y?4:3;
						}
						else
						{
							ret = currentCenterX <= opposite.x?2:1;
						}
					}
					else
					{
						// A point directly above, right, below or left maps to the facing side;
						// the negative codes (point inside the vertex) map to the nearest side.
						switch (oppositePosition)
						{
							case  1:
							case  - 1:
								ret = 3; 
								break;
							
							case  3:
							case  - 3:
								ret = 4; 
								break;
							
							case  4:
							case  - 4:  
								ret = 1; 
								break;
							
							case  2:
							case  - 2:  
								ret = 2; 
								break;
							
							default:  
								// For a diagonal position, the opposite vertex is reduced to one
								// point and that point is classified as well, to decide between
								// the two candidate sides.
								Point oppositeVertexPos = calculateOppositePosition(oppositeVertex, currentVertex);
								int oppositeVertexPosition = calculateOppositePosition(oppositeVertexPos, currentVertex);
								
								// Determine side if vertex is thin and long
								if (currentVertex.myLongSideOnly)
								{
									if (currentVertex.getWidth() > currentVertex.getHeight())
										ret = currentCenterY <= oppositeVertexPos.y?4:3;
									else
										ret = currentCenterX <= oppositeVertexPos.x?2:1;
								}
								else
								{
									switch (oppositePosition)
									{
										// For example, an upper-left point (5) whose vertex point
										// is directly above (1) gives top (3), while one whose
										// vertex point is to the left (4) gives the left side (1).
										case  5:  
											switch (oppositeVertexPosition)
											{
												case  1:
												case  6:
													ret = 3; 
													break;
												
												case  8:
												case  4:
												case  3:
													ret = 1; 
													break;
												
												default:  
													ret = 3; 
													break;
											}
											break;
										
										case  6:  
											switch (oppositeVertexPosition)
											{
												case  5:
												case  1:
												case  4:  
													ret = 3; 
													break;
												
												case  7:
												case  3:
												case  2:
													ret = 2; 
													break;
												
												default:  
													ret = 3; 
													break;
											}
											break;
										
										case  7:  
											switch (oppositeVertexPosition)
											{
												case  8:
												case  3:
												case  4:  
													ret = 4; 
													break;
												
												case  6:
												case  2:
												case  1:
													ret = 2; 
													break;
												
												default:  
													ret = 4; 
													break;
											}
											break;
										
										case  8:  
											switch (oppositeVertexPosition)
											{
												case  7:
												case  3:
												case  2:
													ret = 4; 
													break;
												
												case  4:
													ret = 1; 
													break;
												
												case  1:
												case  5:  
													ret = 1; 
													break;
												
												default:  
													ret = 4; 
													break;
											}
											break;
										
										default:  
											throw new java.lang.RuntimeException("SIJAS002");
									}
								}
								
								break;
						}
					}
				}
				else
				{
					// Check is is thin and long
					Point oppositePos = calculateOppositePosition(oppositeVertex, currentVertex);
					
					// Without an opposite point, the same rules are applied to a point taken from
					// the opposite vertex.
					if (currentVertex.myLongSideOnly)
					{
						if (currentVertex.getWidth() > currentVertex.getHeight())
						{
							ret = currentCenterY <= oppositePos.y?4:3;
						}
						else
						{
							ret = currentCenterX <= oppositePos.x?2:1;
						}
					}
					else
					{
						int oppositePosition = calculateOppositePosition(oppositePos, currentVertex);
						
						switch (oppositePosition)
						{
							case  1:
							case  - 1:
								ret = 3; 
								break;
							
							case  3:
							case  - 3:  
								ret = 4; 
								break;
							
							case  4:
							case  - 4:  
								ret = 1; 
								break;
							
							case  2:
							case  - 2:  
								ret = 2; 
								break;
							
							// Diagonal codes are 5 upper-left, 6 upper-right, 7 lower-right and 8
							// lower-left; the top or bottom side is chosen unless wasOption is 2.
							case  5:  
								ret = wasOption != 2?3:1; 
								break;
							
							case  6:  
								ret = wasOption != 2?3:2; 
								break;
							
							case  7:  
								ret = wasOption != 2?4:2; 
								break;
							
							case  8:  
								ret = wasOption != 2?4:1; 
								break;
							
							default:  
								throw new java.lang.RuntimeException("SIJAS003");
						}
					}
				}
			}
			
			return ret;
		}
		
		/// Calculate opposite position for vertex
		private int calculateOppositePosition(Point opposite, Vertex vertex)
		{
			// Classifies a point against the vertex box widened by nInjectionChangeThreshold on
			// every side: 1 above, 2 right, 3 below, 4 left, 5 to 8 for the diagonals, and the
			// negated nearest side for a point inside the box.
			int oppoX = opposite.x;
			int oppoY = opposite.y;
			
			int left = vertex.getLeft();
			int right = vertex.getRight();
			int top = vertex.getTop();
			int bottom = vertex.getBottom();
			
			// For example, with threshold 10 and a box with left 100, right 200, top 50 and bottom
			// 80, point (95, 40) has y at or above 40 and x strictly between 90 and 210, so it
			// returns 1.
			int leftsensestep = left - myOptioner.nInjectionChangeThreshold;
			int rightsensestep = right + myOptioner.nInjectionChangeThreshold;
			int topsensestep = top - myOptioner.nInjectionChangeThreshold;
			int bottomsensestep = bottom + myOptioner.nInjectionChangeThreshold;
			
			if (oppoY <= topsensestep)
			// Check if upper
			{
				if (oppoX <= leftsensestep)
				// if left
				{
					return 5;
				}
				else if (oppoX >= rightsensestep)
				// too far right
				{
					return 6;
				}
				else
				{
					return 1;
				}
			}
			else if (oppoY >= bottomsensestep)
			// lower
			{
				if (oppoX <= leftsensestep)
				// if left
				{
					return 8;
				}
				else if (oppoX >= rightsensestep)
				// right
				{
					return 7;
				}
				else
				{
					return 3;
				}
			}
			else
			// In range of vertical
			{
				if (oppoX <= leftsensestep)
				// if left
				{
					return 4;
				}
				else if (oppoX >= rightsensestep)
				// right
				{
					return 2;
				}
				else
				{
					// A point inside the margin band but beyond a corner gets top or bottom when
					// its horizontal gap is not larger than its vertical gap, and left or right
					// otherwise.
					if (oppoY <= top)
					{
						if (oppoX <= left)
						{
							return ((left - oppoX) <= (top - oppoY)?1:4);
						}
						else if (oppoX >= right)
						{
							return ((oppoX - right) <= (top - oppoY)?1:2);
						}
						else
						{
							return 1;
						}
					}
					else if (oppoY >= bottom)
					{
						if (oppoX <= left)
						{
							return ((left - oppoX) <= (oppoY - bottom)?3:4);
						}
						else if (oppoX >= right)
						{
							return ((oppoX - right) <= (oppoY - bottom)?3:2);
						}
						else
						{
							return 3;
						}
					}
					
					if (oppoX <= left)
					{
						return 4;
					}
					else if (oppoX >= right)
					{
						return 2;
					}
				}
			}
			
			// When middle of vertex
			int topLen = oppoY - top;
			// A point within the box takes the side it is closest to, tested in the order top,
			// right, bottom, left so that ties keep the earlier side; the negative sign marks it
			// as inside.
			int rightLen = right - oppoX;
			int bottomLen = bottom - oppoY;
			int leftLen = oppoX - left;
			
			int min = topLen;
			int id = 1;
			
			if (rightLen < min)
			{
				min = rightLen;
				id = 2;
			}
			
			if (bottomLen < min)
			{
				min = bottomLen;
				id = 3;
			}
			
			if (leftLen < min)
			{
				min = leftLen;
				id = 4;
			}
			// opposite point is in vertex
			
			return - id;
		}
		
		/// <summary>
		/// Returns a point for the vertex as seen from onVertex. When the boxes overlap in both
		/// axes, calculateConnectionMode chooses the middle of one of onVertex's sides. Otherwise
		/// the result is onVertex's centre clamped into the vertex's box.
		/// </summary>
		private Point calculateOppositePosition(Vertex vertex, Vertex onVertex)
		{
			int oppoLeft = vertex.getLeft();
			int oppoRight = vertex.getRight();
			int oppoTop = vertex.getTop();
			int oppoBottom = vertex.getBottom();
			
			int vertLeft = onVertex.getLeft();
			int vertRight = onVertex.getRight();
			int vertTop = onVertex.getTop();
			int vertBottom = onVertex.getBottom();
			
			int commonLeft = System.Math.Max(oppoLeft, vertLeft);
			int commonRight = System.Math.Min(oppoRight, vertRight);
			
			Point opposite;
			
			if (commonLeft <= commonRight)
			{
				int commonTop = System.Math.Max(oppoTop, vertTop);
				int commonBottom = System.Math.Min(oppoBottom, vertBottom);
				
				if (commonTop <= commonBottom)
				{
					switch (calculateConnectionMode(vertex, onVertex))
					{
						
						case 1: 
							// top
							opposite = new Point((vertLeft + vertRight) / 2, vertTop);
							break;
						
						
						case 2: 
							// right
							opposite = new Point(vertRight, (vertTop + vertBottom) / 2);
							break;
						
						
						case 3: 
							// bottom
							opposite = new Point((vertLeft + vertRight) / 2, vertBottom);
							break;
						
						
						case 4: 
							// left
							opposite = new Point(vertLeft, (vertTop + vertBottom) / 2);
							break;
						
						
						default: 
							opposite = new Point((vertLeft + vertRight) / 2, (vertTop + vertBottom) / 2);
							opposite.x = System.Math.Min(opposite.x, oppoRight);
							opposite.x = System.Math.Max(opposite.x, oppoLeft);
							opposite.y = System.Math.Min(opposite.y, oppoBottom);
							opposite.y = System.Math.Max(opposite.y, oppoTop);
							break;
						
					}
				}
				else
				{
					opposite = new Point((vertLeft + vertRight) / 2, (vertTop + vertBottom) / 2);
					opposite.x = System.Math.Min(opposite.x, oppoRight);
					opposite.x = System.Math.Max(opposite.x, oppoLeft);
					opposite.y = System.Math.Min(opposite.y, oppoBottom);
					opposite.y = System.Math.Max(opposite.y, oppoTop);
				}
			}
			else
			{
				// For example, onVertex spanning x 200..300 and the vertex spanning 0..100 gives x
				// = min(250, 100) = 100, the vertex's near edge.
				opposite = new Point((vertLeft + vertRight) / 2, (vertTop + vertBottom) / 2);
				opposite.x = System.Math.Min(opposite.x, oppoRight);
				opposite.x = System.Math.Max(opposite.x, oppoLeft);
				opposite.y = System.Math.Min(opposite.y, oppoBottom);
				opposite.y = System.Math.Max(opposite.y, oppoTop);
			}
			
			return opposite;
		}
		
		/// <summary>
		/// Returns the side (1 top, 2 right, 3 bottom, 4 left) on which the two boxes' edges are
		/// closest; ties keep the earlier side.
		/// </summary>
		private int calculateConnectionMode(Vertex vertex, Vertex onVertex)
		{
			bool isOnParentVertex = (vertex.getContainingNode() == onVertex || onVertex.getContainingNode() == vertex);
			
			int[] distance = new int[4];
			
			distance[0] = System.Math.Abs(onVertex.getTop() - vertex.getTop());
			distance[1] = System.Math.Abs(onVertex.getRight() - vertex.getRight());
			distance[2] = System.Math.Abs(onVertex.getBottom() - vertex.getBottom());
			distance[3] = System.Math.Abs(onVertex.getLeft() - vertex.getLeft());
			
			int minIndex = 0;
			
			for (int i = 0; i < 4; i++)
			{
				if (distance[i] < distance[minIndex])
					minIndex = i;
			}
			
			const int staticVertexIslandTreshold = 15;
			
			// Looks like vertex is aligned to neighbor side but trick with treshold
			// if closest side is ~regular child > 15
			if (isOnParentVertex && distance[minIndex] < staticVertexIslandTreshold)
			{
				// Search for a next minimal side in 15 bound
				minIndex = - 1;
				
				for (int i = 0; i < 4; i++)
				{
					if (distance[i] < staticVertexIslandTreshold)
						continue;
					
					if (minIndex < 0)
					{
						minIndex = i;
					}
					else
					{
						if (distance[i] < distance[minIndex])
							minIndex = i;
					}
				}
				
				if (minIndex < 0)
					minIndex = 0;
			}
			
			return minIndex + 1;
		}
		
		/// Calculate point of line between specified vertex and middle of opposite vertex.	
		private Point calculateOppositePoint(Edge edge, bool srcFlag, bool orientationFlag)
		{
			// Returns the point this end should aim at, or null if there is none. An edge with at
			// most two points uses the other end's injection point, but only when that end has an
			// offset and its side matches the orientation (top/bottom when orientationFlag is
			// true). Strong orthogonal mode walks the bends. Otherwise the point next to this end
			// is used.
			int pointCount = edge.getPointCount();
			int offset = srcFlag?edge.dstOffset:edge.srcOffset;
			int side = srcFlag?edge.dstInject:edge.srcInject;
			
			Point opposite;
			
			if (pointCount <= 2)
			{
				if (offset == - 1)
				{
					opposite = null;
				}
				else
				{
					Point opposPoint = edge.getInjectionPoint(!srcFlag);
					
					if (orientationFlag)
					{
						if (side == 3 || side == 4)
						{
							opposite = opposPoint;
						}
						else
						{
							opposite = null;
						}
					}
					else
					{
						if (side == 1 || side == 2)
						{
							opposite = opposPoint;
						}
						else
						{
							opposite = null;
						}
					}
				}
			}
			else
			{
				if (myStrongMode && myOptioner.bOrthogonalMode)
				{
					Point neighborPoint = null;
					int i;
					
					// The walk returns at once on the object that is the edge's selected point,
					// and otherwise stops at the first bend whose next segment runs in the
					// requested direction (same x for vertical).
					for (i = 1; i < pointCount - 1; i++)
					{
						neighborPoint = edge.getPointAt(srcFlag?i:pointCount - 1 - i);
						
						if (neighborPoint == edge.getSelectedPoint())
						{
							return neighborPoint;
						}
						else
						{
							Point nextPoint = edge.getPointAt(srcFlag?i + 1:pointCount - 1 - i - 1);
							
							if ((orientationFlag && neighborPoint.x == nextPoint.x) || (!orientationFlag && neighborPoint.y == nextPoint.y))
							{
								break;
							}
						}
					}
					
					// If i reaches pointCount-1, no such segment exists. If i is pointCount-2, the
					// segment found is the last one, which ends at the other end's injection, so
					// that end's offset and side decide the point.
					if (i == pointCount - 1)
					{
						opposite = null;
					}
					else if (i == pointCount - 2)
					{
						if (offset == - 1)
						{
							opposite = null;
						}
						else
						{
							if (orientationFlag)
							{
								if (side == 3 || side == 4)
								{
									opposite = new Point(edge.getInjectionX(!srcFlag), neighborPoint.y);
								}
								else
								{
									opposite = neighborPoint;
								}
							}
							else
							{
								if (side == 1 || side == 2)
								{
									opposite = new Point(neighborPoint.x, edge.getInjectionY(!srcFlag));
								}
								else
								{
									opposite = neighborPoint;
								}
							}
						}
					}
					else
					{
						opposite = neighborPoint;
					}
				}
				else
				{
					opposite = edge.getPointAt(srcFlag?1:pointCount - 2);
				}
			}
			
			return (opposite);
		}
		
		/// Check is injection must necessarily has same side with previous one	
		private bool needsSameSideInjection(Edge edge, bool srcFlag)
		{
			// An end of an edge with no points is always freed. Otherwise it is freed only when
			// its partner end is changing and the edge is short: at most 2 points in
			// non-orthogonal mode, or 4 in orthogonal mode. For example, in orthogonal mode with
			// the partner changing, 4 points give true and 5 give false.
			int count = edge.getPointCount();
			
			if (count == 0)
				return true;
			
			bool ret;
			bool change = srcFlag?edge.dstChange:edge.srcChange;
			
			if (!change)
				return false;
			
			if (!myOptioner.bOrthogonalMode)
			{
				if (count > 2)
					return false;
				
				ret = true;
			}
			else
			{
				if (count > 4)
					return false;
				
				ret = true;
			}
			
			return ret;
		}
		
		/// <summary> Find injection side that edge is connected to from specified point.
		/// </summary>
		public static int getInjectionSide(Edge edge, bool srcFlag)
		{
			// Reads the side from where the end point sits on the boundary. A point strictly
			// inside the left, right, top or bottom edge gives 1, 2, 3 or 4, but -1 when a
			// long-side-only vertex would be reached on its short side. A point off the boundary
			// also gives -1.
			Vertex vertex = srcFlag?edge.vertex1:edge.vertex2;
			
			if (vertex == null)
				return - 1;
			
			int count = edge.getPointCount();
			
			if (count < 2)
			// impossible in normal completed scheme
				throw new java.lang.RuntimeException("SIJAS004");
			
			Point point = edge.getPointAt(srcFlag?0:count - 1);
			int pointX = point.x;
			int pointY = point.y;
			
			int vertexLeft = vertex.getLeft();
			int vertexRight = vertex.getRight();
			int vertexTop = vertex.getTop();
			int vertexBottom = vertex.getBottom();
			
			bool onlyLongSide = vertex.myLongSideOnly;
			
			int section;
			
			// At the injection side
			if (pointX == vertexLeft && vertexTop < pointY && pointY < vertexBottom)
			{
				section = (onlyLongSide && (vertex.getWidth() > vertex.getHeight()))?- 1:1;
			}
			else if (pointX == vertexRight && vertexTop < pointY && pointY < vertexBottom)
			{
				section = (onlyLongSide && (vertex.getWidth() > vertex.getHeight()))?- 1:2;
			}
			else if (pointY == vertexTop && vertexLeft < pointX && pointX < vertexRight)
			{
				section = (onlyLongSide && (vertex.getWidth() < vertex.getHeight()))?- 1:3;
			}
			else if (pointY == vertexBottom && vertexLeft < pointX && pointX < vertexRight)
			{
				section = (onlyLongSide && (vertex.getWidth() < vertex.getHeight()))?- 1:4;
			}
			// Corner injections like upper right
			else
			{
				Point neighborPoint = edge.getPointAt(srcFlag?1:count - 2);
				
				int dx = System.Math.Abs(neighborPoint.x - pointX);
				int dy = System.Math.Abs(neighborPoint.y - pointY);
				
				// At a corner, a segment that is steeper than or as steep as 45 degrees goes to
				// top or bottom; a long-side-only vertex takes its long side. For example, a
				// top-left end whose next point is 5 across and 20 up has dx 5 <= dy 20, so the
				// result is 3.
				if (pointX == vertexLeft && pointY == vertexTop)
				{
					section = !onlyLongSide?(dx <= dy?3:1):((vertex.getWidth() <= vertex.getHeight())?1:3);
				}
				else if (pointX == vertexRight && pointY == vertexTop)
				{
					section = !onlyLongSide?(dx <= dy?3:2):((vertex.getWidth() <= vertex.getHeight())?2:3);
				}
				else if (pointX == vertexLeft && pointY == vertexBottom)
				{
					section = !onlyLongSide?(dx <= dy?4:1):((vertex.getWidth() <= vertex.getHeight())?1:4);
				}
				else if (pointX == vertexRight && pointY == vertexBottom)
				{
					section = !onlyLongSide?(dx <= dy?4:2):((vertex.getWidth() <= vertex.getHeight())?2:4);
				}
				else
				{
					section = - 1;
				}
			}
			
			return section;
		}
		
		/// Calculate injection offset.	
		private static int calculateInjectionOffset(Edge edge, bool srcFlag)
		{
			/*
			*  Do not modify point count, neighbor vertex, offset, side
			*  because this function must be used separately
			*  from these params and is less dependent.
			*/
			Vertex vertex = srcFlag?edge.vertex1:edge.vertex2;
			
			// The offset is the end point's distance from the vertex's left for top and bottom
			// sides, or from its top for left and right sides, and -1 for a missing vertex or an
			// unset side. For example, point (130, 50) on the top of a vertex with left 100 gives
			// 30.
			if (vertex == null)
				return - 1;
			
			int pointCount = edge.getPointCount();
			
			if (pointCount < 2)
			// impossible in normal completed scheme
				throw new java.lang.RuntimeException("SIJAS005");
			
			Point point = edge.getPointAt(srcFlag?0:pointCount - 1);
			
			// The side is read from the edge, so it must be stored before this is called.
			int injectSide = srcFlag?edge.srcInject:edge.dstInject;
			
			// calculating the offset
			int offset;
			switch (injectSide)
			{
				
				case 3:
				case 4:  
					offset = point.x - vertex.getLeft();
					break;
				
				case 1:
				case 2:  
					offset = point.y - vertex.getTop();
					break;
				
				
				default:  
					offset = - 1;
					break;
				
			}
			
			return offset;
		}
		
		/// <summary>
		/// Calls the runtime's clone hook and then returns a shallow copy, so the copy shares the
		/// arrays and the solver.
		/// </summary>
		public new object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			object newObj = base.MemberwiseClone();
			return newObj;
		}
		
		/// <summary>
		/// Delegates to the runtime's object string conversion.
		/// </summary>
		public override System.String ToString()
		{
			string tmpString = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			return tmpString;
		}
		
		/// <summary>
		/// Solver record for one edge end: the edge, which end it is, and the real x/y of the point
		/// it aims at, which moveUnsetInjections uses to order unset ends.
		/// </summary>
		private sealed class MyInjection : Injection
		{
			public Edge myEdge;
			public bool mySrcFlag;
			public int oppositeX;
			public int oppositeY;
			
			public MyInjection(Edge edge, bool srcFlag)
			{
				myEdge = edge;
				mySrcFlag = srcFlag;
			}
		}
	}
}
