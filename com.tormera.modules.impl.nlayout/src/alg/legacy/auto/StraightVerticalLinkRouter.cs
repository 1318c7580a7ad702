/*
 * Routes one edge between two vertices as a polyline of up to four points: source injection point,
 * source bend, destination bend and destination injection point. remove takes the edge's current
 * points out of LinesManager and keeps any bends on the edge as srcFantom and dstFantom. route
 * then reuses those bends and moves them until LinesManager accepts the middle line, each end
 * segment and each bend, and hands the four points to LineTracer. Conflicts are resolved by
 * shifting one bend through Geometer. When a bend cannot stay inside the band between the two
 * levels, route throws RelayoutException or ExpandHorizontalPipeException. setLevels, setLevelsTop
 * and setLevelsBottom must be called before route, which indexes all three arrays.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;


namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
	[JavaFlags(48)]
	[JavaInterfaces("1;com/tormera/modules/impl/nlayout/alg/legacy/auto/LinkRouter;")]
	public sealed class StraightVerticalLinkRouter :  LinkRouter
	{
		
		private  Optioner optioner;
		private  LinesManager linesManager;
		private  Geometer geometer;
		/// <summary>
		/// One tracer is reused for every routed edge; each route call restarts it with start.
		/// </summary>
		private  LineTracer lineTracer = new LineTracer();
		private  Vertex[][] levels = null;
		private  System.Int32[] levelsTop = null;
		private  System.Int32[] levelsBottom = null;
		/// <summary>
		/// The fields from edge through minDstSegment are per-call state that route sets up and the
		/// private helpers read and change, so one instance can route only one edge at a time.
		/// </summary>
		private  Edge edge = null;
		private  Vertex srcVertex = null;
		private  Vertex dstVertex = null;
		private  System.Int32 srcLevel;
		private  System.Int32 dstLevel;
		private  Point srcPoint;
		private  Point dstPoint;
		private  Point srcBend;
		private  Point dstBend;
		private  System.Int32 srcDirection;
		private  System.Int32 dstDirection;
		private  System.Int32 pipeTop;
		/// <summary>
		/// Scratch objects reused on every check to avoid allocation; tmpLine always holds
		/// whichever segment was tested last.
		/// </summary>
		private  Line tmpLine = new Line(0, 0, 0, 0, null);
		private  Rectangle tmpRect = new Rectangle(0, 0, 0, 0, null);
		private  System.Int32 pipeBottom;
		private  Point tmpSrcPoint = new Point(0, 0, null);
		private  Point tmpDstPoint = new Point(0, 0, null);
		private  System.Int32 minSrcSegment;
		private  System.Int32 minDstSegment;
		public  StraightVerticalLinkRouter(Optioner optioner, LinesManager linesManager) : 
				base()
		{
			this.linesManager = null;
			this.optioner = optioner;
			this.linesManager = linesManager;
			geometer = new Geometer(this.optioner);
		}
		
		/// <summary>
		/// The queue is ignored; this router stores nothing from it.
		/// </summary>
		public  void  setLayoutingQueue(LayoutingQueue layoutingQueue)
		{
		}
		
		public  void  setLevels(Vertex[][] levels)
		{
			this.levels = levels;
		}
		
		public  void  setLevelsTop(System.Int32[] levelsTop)
		{
			this.levelsTop = levelsTop;
		}
		
		public  void  setLevelsBottom(System.Int32[] levelsBottom)
		{
			this.levelsBottom = levelsBottom;
		}
		
		/// <summary>
		/// Takes one segment of the edge out of LinesManager and records the bends that remain as
		/// fantoms, so a later route can reuse them; for a 2-point edge the whole straight line is
		/// removed.
		/// </summary>
		public  void  remove(Edge e)
		{
			edge = e;
			System.Int32 pointCount = edge.getPointCount();
			Point from = null;
			Point to = null;
			// Only straight, 3-point and 4-point edges are accepted; any other count fails at
			// once.
			if (pointCount < 2 || pointCount > 4)
			{
				throw new java.lang.RuntimeException("SVLR001");
			}
			if (pointCount == 2)
			{
				from = edge.getPointAt(0);
				to = edge.getPointAt(1);
			}
			else
			{
				Point first = edge.getPointAt(0);
				Point second = edge.getPointAt(1);
				Point third = edge.getPointAt(2);
				// A vertical first segment means the second point is a source bend, so the segment
				// from it to the third point is removed; with 4 points the third point is the
				// destination bend and is kept as dstFantom.
				if (first.x == second.x)
				{
					from = second;
					to = third;
					edge.srcFantom = from;
					edge.dstFantom = ((pointCount != 4)?null:to);
				}
				else
				{
					// A non-vertical first segment means there is no source bend, which only a
					// 3-point edge may have; its middle point becomes dstFantom.
					if (pointCount != 3)
					{
						throw new java.lang.RuntimeException("SVLR002");
					}
					from = first;
					to = second;
					edge.srcFantom = null;
					edge.dstFantom = to;
				}
			}
			tmpLine.set(from.x, from.y, to.x, to.y, edge);
			linesManager.remove(tmpLine);
		}
		
		[JavaThrownExceptions("2;com/tormera/modules/impl/nlayout/alg/legacy/auto/RelayoutException;com/tormera/modules/impl/nlayout/alg/legacy/auto/ExpandHorizontalPipeException;")]
		public  void  route(Edge e)
		{
			edge = e;
			srcPoint = edge.getSrcInjectionPoint();
			dstPoint = edge.getDstInjectionPoint();
			Point srcFantom = edge.srcFantom;
			// The old segment to the fantom and the fantom point itself are removed so they do not
			// count as obstacles, and the fantom object becomes srcBend and is moved in place.
			if (srcFantom != null)
			{
				tmpLine.set(srcPoint.x, srcPoint.y, srcFantom.x, srcFantom.y, edge);
				linesManager.remove(tmpLine);
				linesManager.remove(srcFantom);
				edge.srcFantom = null;
				srcBend = srcFantom;
			}
			else
			{
				// Without a fantom the bend starts on the injection point, so every later
				// srcPoint.Equals(srcBend) test skips the source segment until a shift moves the
				// bend.
				srcBend = new Point(srcPoint.x, srcPoint.y, edge);
			}
			Point dstFantom = edge.dstFantom;
			if (dstFantom != null)
			{
				tmpLine.set(dstPoint.x, dstPoint.y, dstFantom.x, dstFantom.y, edge);
				linesManager.remove(tmpLine);
				linesManager.remove(dstFantom);
				edge.dstFantom = null;
				dstBend = dstFantom;
			}
			else
			{
				dstBend = new Point(dstPoint.x, dstPoint.y, edge);
			}
			srcVertex = edge.vertex1;
			dstVertex = edge.vertex2;
			srcLevel = srcVertex.level;
			dstLevel = dstVertex.level;
			// Direction 1 when the source level is the same as or higher than the destination
			// level, 2 otherwise; dstDirection mirrors it, and vertices on the same level get 1
			// for both.
			srcDirection = ((srcLevel >= dstLevel)?1:2);
			dstDirection = ((dstLevel >= srcLevel)?1:2);
			// The band is the space between the two levels minus nRectanglesSpace on each side,
			// e.g. levelsBottom 100, levelsTop 300 and spacing 10 give pipeTop 110 and pipeBottom
			// 290.
			pipeTop = (levelsBottom[System.Math.Min(srcLevel, dstLevel)] + optioner.nRectanglesSpace);
			pipeBottom = (levelsTop[System.Math.Max(srcLevel, dstLevel)] - optioner.nRectanglesSpace);
			// The shortest allowed end segment is the icon height at that end plus
			// minFirstSegLength.
			minSrcSegment = (IconSpacing.calculateSrcIconHeight(edge) + optioner.minFirstSegLength);
			minDstSegment = (IconSpacing.calculateDstIconHeight(edge) + optioner.minFirstSegLength);
			// The source side goes first; each call moves only its own bend, so the destination
			// pass sees the shifted source bend.
			avoidNeighbours(true);
			avoidNeighbours(false);
			// Each pass either breaks or changes a bend through a resolver and retries; the loop
			// ends only by break or by an exception from a check or a resolver.
			while (true)
			{
				if (!srcPoint.Equals(srcBend))
				{
					System.Int32 srcInjectionY = srcPoint.y;
					System.Int32 srcBendY = srcBend.y;
					// A bend that is too close is put exactly minSrcSegment away, upward when
					// srcLevel >= dstLevel, e.g. injection y 200 and minimum 30 with srcLevel <
					// dstLevel gives bend y 230.
					if (System.Math.Abs(srcInjectionY - srcBendY) < minSrcSegment)
					{
						srcBend.y = srcInjectionY + ((srcLevel >= dstLevel)?(- minSrcSegment):minSrcSegment);
					}
					// A bend that passes the far edge of the band throws the overshoot, e.g. bend
					// y 300 with pipeBottom 290 throws 10; otherwise the band is narrowed to the
					// bend so the destination bend is checked against it.
					if (srcLevel < dstLevel)
					{
						if (srcBend.y > pipeBottom)
						{
							throw new ExpandHorizontalPipeException(srcBend.y - pipeBottom);
						}
						pipeTop = System.Math.Max(pipeTop, srcBend.y);
					}
					else
					{
						if (srcBend.y < pipeTop)
						{
							throw new ExpandHorizontalPipeException(pipeTop - srcBend.y);
						}
						pipeBottom = System.Math.Min(pipeBottom, srcBend.y);
					}
				}
				// Mirror of the source checks above, using the narrowed band.
				if (!dstPoint.Equals(dstBend))
				{
					System.Int32 dstInjectionY = dstPoint.y;
					System.Int32 dstBendY = dstBend.y;
					if (System.Math.Abs(dstInjectionY - dstBendY) < minDstSegment)
					{
						dstBend.y = dstInjectionY + ((dstLevel >= srcLevel)?(- minDstSegment):minDstSegment);
					}
					if (dstLevel < srcLevel)
					{
						if (dstBend.y > pipeBottom)
						{
							throw new ExpandHorizontalPipeException(dstBend.y - pipeBottom);
						}
						pipeTop = System.Math.Max(pipeTop, dstBend.y);
					}
					else
					{
						if (dstBend.y < pipeTop)
						{
							throw new ExpandHorizontalPipeException(pipeTop - dstBend.y);
						}
						pipeBottom = System.Math.Min(pipeBottom, dstBend.y);
					}
				}
				// The middle line is checked before the end segments and bends, and each failure
				// restarts the loop, so the end checks only run once the middle is accepted.
				tmpLine.set(srcBend.x, srcBend.y, dstBend.x, dstBend.y, edge);
				if (!linesManager.isCorrect(tmpLine))
				{
					resolveConflict();
					continue;
				}
				if (!srcPoint.Equals(srcBend))
				{
					tmpLine.set(srcPoint.x, srcPoint.y, srcBend.x, srcBend.y, edge);
					if (!linesManager.isCorrect(tmpLine))
					{
						resolveSrcSegmentConflict();
						continue;
					}
					if (!linesManager.isCorrect(srcBend))
					{
						resolveSrcBendConflict();
						continue;
					}
				}
				if (!dstPoint.Equals(dstBend))
				{
					tmpLine.set(dstPoint.x, dstPoint.y, dstBend.x, dstBend.y, edge);
					if (!linesManager.isCorrect(tmpLine))
					{
						resolveDstSegmentConflict();
						continue;
					}
					if (!linesManager.isCorrect(dstBend))
					{
						resolveDstBendConflict();
						continue;
					}
				}
				break;
			}
			// All four points are passed on, even when a bend equals its injection point.
			lineTracer.start(linesManager, edge);
			lineTracer.addPoint(srcPoint);
			lineTracer.addPoint(srcBend);
			lineTracer.addPoint(dstBend);
			lineTracer.addPoint(dstPoint);
			lineTracer.finish();
		}
		
		[JavaThrownExceptions("1;com/tormera/modules/impl/nlayout/alg/legacy/auto/RelayoutException;")]
		private  void  resolveConflict()
		{
			Element reason = linesManager.getReason();
			if (reason is Rectangle)
			{
				resolveConflict((Rectangle) reason);
			}
			else if (reason is Line)
			{
				resolveConflict((Line) reason);
			}
			else if (reason is Point)
			{
				resolveConflict((Point) reason);
			}
			else
			{
				throw new java.lang.RuntimeException("SVLR003");
			}
		}
		
		private  void  resolveConflict(Rectangle rect)
		{
			Vertex vertex = (Vertex) rect.getObject();
			System.Int32 level = vertex.level;
			if (level != srcLevel && level != dstLevel)
			{
				throw new java.lang.RuntimeException("SVLR004");
			}
			try
			{
				if (level == srcLevel)
				{
					geometer.shiftOnePointForOK(srcBend, dstBend, rect, srcDirection);
				}
				else
				{
					geometer.shiftOnePointForOK(dstBend, srcBend, rect, dstDirection);
				}
			}
			catch (CannotShiftException)
			{
				throw new java.lang.RuntimeException("SVLR005");
			}
		}
		
		[JavaThrownExceptions("1;com/tormera/modules/impl/nlayout/alg/legacy/auto/RelayoutException;")]
		private  void  resolveConflict(Line line)
		{
			Edge otherEdge = (Edge) line.getObject();
			System.Int32 side = chooseSide(otherEdge);
			try
			{
				if (side == 3)
				{
					geometer.shiftOnePointForNotCross(srcBend, dstBend, line, srcDirection);
					// E.g. a source above the destination (srcPoint.y < dstPoint.y) whose bend was
					// pushed below pipeBottom.
					if ((srcPoint.y < dstPoint.y && srcBend.y > pipeBottom) || (srcPoint.y > dstPoint.y && srcBend.y < pipeTop))
					{
						throw new RelayoutException(line, tmpLine);
					}
				}
				else
				{
					geometer.shiftOnePointForNotCross(dstBend, srcBend, line, dstDirection);
					if ((dstPoint.y < srcPoint.y && dstBend.y > pipeBottom) || (dstPoint.y > srcPoint.y && dstBend.y < pipeTop))
					{
						throw new RelayoutException(line, tmpLine);
					}
				}
			}
			catch (CannotShiftException)
			{
				throw new RelayoutException(line, tmpLine);
			}
		}
		
		[JavaThrownExceptions("1;com/tormera/modules/impl/nlayout/alg/legacy/auto/RelayoutException;")]
		private  void  resolveConflict(Point point)
		{
			System.Object owner = point.getObject();
			if (!(owner is Edge) || !(EdgesCrossPermitter.permitCrossing(edge, (Edge) owner)))
			{
				System.Int32 side = chooseSide(owner);
				try
				{
					if (side == 3)
					{
						geometer.shiftOnePointForOK(srcBend, dstBend, point, srcDirection);
					}
					else
					{
						geometer.shiftOnePointForOK(dstBend, srcBend, point, dstDirection);
					}
				}
				catch (CannotShiftException)
				{
					throw new RelayoutException(point, tmpLine);
				}
			}
			else
			{
				// For a crossing that is permitted, both bends are shifted as trial copies, and
				// the one that moves less vertically is applied; e.g. moves of 5 and 8 apply the
				// source shift, and ties apply the destination shift.
				tmpSrcPoint.set(srcBend.x, srcBend.y, edge);
				Point shiftedSrc = tmpSrcPoint;
				try
				{
					geometer.shiftOnePointForOK(shiftedSrc, dstBend, point, srcDirection);
				}
				catch (CannotShiftException)
				{
					shiftedSrc = null;
				}
				tmpDstPoint.set(dstBend.x, dstBend.y, edge);
				Point shiftedDst = tmpDstPoint;
				try
				{
					geometer.shiftOnePointForOK(shiftedDst, srcBend, point, dstDirection);
				}
				catch (CannotShiftException)
				{
					shiftedDst = null;
				}
				if (shiftedSrc == null && shiftedDst == null)
				{
					if (owner == null)
					{
						throw new java.lang.RuntimeException("SVLR006");
					}
					throw new RelayoutException(point, tmpLine);
				}
				if (shiftedSrc == null)
				{
					dstBend.set(shiftedDst.x, shiftedDst.y);
				}
				else if (shiftedDst == null)
				{
					srcBend.set(shiftedSrc.x, shiftedSrc.y);
				}
				else if (System.Math.Abs(srcBend.y - shiftedSrc.y) < System.Math.Abs(dstBend.y - shiftedDst.y))
				{
					srcBend.set(shiftedSrc.x, shiftedSrc.y);
				}
				else
				{
					dstBend.set(shiftedDst.x, shiftedDst.y);
				}
			}
		}
		
		private  void  avoidNeighbours(System.Boolean fromSource)
		{
			if (srcBend.x == dstBend.x)
			{
			}
			else
			{
				System.Int32 x1;
				System.Int32 y1;
				System.Int32 x2;
				System.Int32 y2;
				System.Int32 step;
				System.Int32 direction;
				Vertex vertex;
				if (fromSource)
				{
					x1 = srcBend.x;
					y1 = srcBend.y;
					x2 = dstBend.x;
					y2 = dstBend.y;
					vertex = srcVertex;
					// The scan goes toward the other bend, e.g. source bend x 50 and destination
					// bend x 200 give step 1, which walks the row to the right of the vertex.
					step = ((srcBend.x >= dstBend.x)?- (1):1);
					direction = srcDirection;
				}
				else
				{
					x1 = dstBend.x;
					y1 = dstBend.y;
					x2 = srcBend.x;
					y2 = srcBend.y;
					vertex = dstVertex;
					step = ((dstBend.x >= srcBend.x)?- (1):1);
					direction = dstDirection;
				}
				Vertex[] row = levels[vertex.level];
				for (System.Int32 pos = vertex.absPos + step; pos >= 0 && pos < row.Length; pos += step)
				{
					Vertex neighbour = row[pos];
					System.Int32 skip;
					// With direction 2 only neighbours whose top lies below y1 count, and with
					// direction 1 only those whose bottom lies above it; the others are skipped.
					if (direction == 2)
					{
						if (neighbour.getTop() > y1)
						{
							skip = 0;
						}
						else
						{
							skip = 1;
						}
					}
					else if (neighbour.getBottom() < y1)
					{
						skip = 0;
					}
					else
					{
						skip = 1;
					}
					if (skip != 0)
					{
					}
					else
					{
						System.Int32 top = neighbour.getTop();
						// crossX is where the current middle line meets the neighbour's top edge;
						// if it falls short of the neighbour, the line misses it and the scan
						// moves on.
						System.Int32 crossX = Geometer.calculateIntersectionWithHorizontal(x1, y1, x2, y2, top);
						if (step > 0)
						{
							if (crossX < neighbour.getLeft())
							{
								continue;
							}
							// The obstacle spans from the neighbour's near edge to the other
							// bend's x, at the neighbour's full height.
							tmpRect.set(neighbour.getLeft(), neighbour.getTop(), x2 - neighbour.getLeft(), neighbour.getHeight(), null);
						}
						else
						{
							if (crossX > neighbour.getRight())
							{
								continue;
							}
							tmpRect.set(x2, neighbour.getTop(), neighbour.getRight() - x2, neighbour.getHeight(), null);
						}
						try
						{
							if (fromSource)
							{
								geometer.shiftOnePointForOK(srcBend, dstBend, tmpRect, direction);
								// The moved bend becomes the new line start, so each later
								// neighbour is tested against the shifted line.
								x1 = srcBend.x;
								y1 = srcBend.y;
							}
							else
							{
								geometer.shiftOnePointForOK(dstBend, srcBend, tmpRect, direction);
								x1 = dstBend.x;
								y1 = dstBend.y;
							}
						}
						catch (CannotShiftException)
						{
							throw new java.lang.RuntimeException("SVLR007");
						}
					}
				}
			}
		}
		
		[JavaThrownExceptions("1;com/tormera/modules/impl/nlayout/alg/legacy/auto/RelayoutException;")]
		private  void  resolveSrcSegmentConflict()
		{
			Element reason = linesManager.getReason();
			if (reason is Line || reason is Point)
			{
				throw new RelayoutException(reason, tmpLine);
			}
			throw new java.lang.RuntimeException("SVLR008");
		}
		
		[JavaThrownExceptions("1;com/tormera/modules/impl/nlayout/alg/legacy/auto/RelayoutException;")]
		private  void  resolveDstSegmentConflict()
		{
			Element reason = linesManager.getReason();
			if (reason is Line || reason is Point)
			{
				throw new RelayoutException(reason, tmpLine);
			}
			throw new java.lang.RuntimeException("SVLR009");
		}
		
		[JavaThrownExceptions("1;com/tormera/modules/impl/nlayout/alg/legacy/auto/RelayoutException;")]
		private  void  resolveSrcBendConflict()
		{
			Element reason = linesManager.getReason();
			if (reason is Line)
			{
				geometer.shiftPointForOK(srcBend, (Line) reason, srcDirection);
				if (srcBend.y < pipeTop || srcBend.y > pipeBottom)
				{
					Edge otherEdge = (Edge) reason.getObject();
					System.Int32 otherSrcLevel = otherEdge.vertex1.level;
					System.Int32 otherDstLevel = otherEdge.vertex2.level;
					if (otherSrcLevel != otherDstLevel)
					{
						if (srcLevel == otherSrcLevel)
						{
							// E.g. other injection x 105, bend x 100 and nLinesSpace 8 give 5 <=
							// 8, so the bend cannot clear that edge and a relayout is thrown; a
							// wider gap returns and lets the loop's band checks decide.
							if (System.Math.Abs(otherEdge.getSrcInjectionX() - srcBend.x) <= optioner.nLinesSpace)
							{
								throw new RelayoutException(reason, srcBend);
							}
						}
						else if (srcLevel == otherDstLevel)
						{
							if (System.Math.Abs(otherEdge.getDstInjectionX() - srcBend.x) <= optioner.nLinesSpace)
							{
								throw new RelayoutException(reason, srcBend);
							}
						}
						else
						{
							throw new java.lang.RuntimeException("SVLR010");
						}
					}
				}
			}
			else if (reason is Point)
			{
				// A blocking point only shifts the bend; the loop checks again on its next pass.
				geometer.shiftPointForOK(srcBend, (Point) reason, srcDirection);
			}
			else
			{
				throw new java.lang.RuntimeException("SVLR011");
			}
		}
		
		[JavaThrownExceptions("1;com/tormera/modules/impl/nlayout/alg/legacy/auto/RelayoutException;")]
		private  void  resolveDstBendConflict()
		{
			Element reason = linesManager.getReason();
			if (reason is Line)
			{
				geometer.shiftPointForOK(dstBend, (Line) reason, dstDirection);
				if (dstBend.y < pipeTop || dstBend.y > pipeBottom)
				{
					Edge otherEdge = (Edge) reason.getObject();
					System.Int32 otherSrcLevel = otherEdge.vertex1.level;
					System.Int32 otherDstLevel = otherEdge.vertex2.level;
					if (otherSrcLevel != otherDstLevel)
					{
						if (dstLevel == otherSrcLevel)
						{
							if (System.Math.Abs(otherEdge.getSrcInjectionX() - dstBend.x) <= optioner.nLinesSpace)
							{
								throw new RelayoutException(reason, dstBend);
							}
						}
						else if (dstLevel == otherDstLevel)
						{
							if (System.Math.Abs(otherEdge.getDstInjectionX() - dstBend.x) <= optioner.nLinesSpace)
							{
								throw new RelayoutException(reason, dstBend);
							}
						}
						else
						{
							throw new java.lang.RuntimeException("SVLR012");
						}
					}
				}
			}
			else if (reason is Point)
			{
				geometer.shiftPointForOK(dstBend, (Point) reason, dstDirection);
			}
			else
			{
				throw new java.lang.RuntimeException("SVLR013");
			}
		}
		
		private  System.Int32 chooseSide(System.Object owner)
		{
			Vertex vertex;
			Edge otherEdge;
			Vertex vertex1, vertex2;
			System.Int32 level1, level2, injectionX, side;
			if (owner is Vertex)
			{
				vertex = (Vertex) owner;
				if (vertex.level == srcLevel)
				{
					side = 3;
				}
				else
				{
					side = 4;
				}
			}
			else if (owner is Edge)
			{
				otherEdge = (Edge) owner;
				vertex1 = otherEdge.vertex1;
				vertex2 = otherEdge.vertex2;
				level1 = vertex1.level;
				level2 = vertex2.level;
				if (level1 == level2)
				{
					if (level1 == srcLevel)
					{
						side = 3;
					}
					else if (level1 == dstLevel)
					{
						side = 4;
					}
					else
					{
						throw new java.lang.RuntimeException("SVLR014");
					}
				}
				else
				{
					injectionX = otherEdge.getInjectionX(level1 == srcLevel);
					if (injectionX < srcBend.x)
					{
						side = ((srcBend.x >= dstBend.x)?3:4);
					}
					else
					{
						side = ((srcBend.x >= dstBend.x)?4:3);
					}
				}
			}
			else
			{
				throw new java.lang.RuntimeException("SVLR015");
			}
			return side;
		}
		[JavaFlags(4227076)]
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public  System.Object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			System.Object clone = base.MemberwiseClone();
			return clone;
		}
		[JavaFlags(4227073)]
		public override System.String ToString()
		{
			System.String text = ObjectImpl.jloToString(this);
			return text;
		}
	}
}
