/*
 * Routes the edges of a layered graph one horizontal gap ("pipe") at a time, from the gap above
 * the first level down to the gap below the last. Each pass collects the same-level edges of the
 * upper level, the same-level edges of the lower level and the edges crossing between them into
 * three LayoutingQueues. It fixes an order among their items, sizes the gap by moving the lower
 * level down, and in orthogonal mode assigns every item a y. It then merges the queues and hands
 * items to a vertical, horizontal or self-connect router. Routers can ask, through exceptions, for
 * a blocking edge to be rerouted or for the pipe to be widened.
 */
using System.Collections.Generic;
using com.tormera.modules.impl.nlayout.alg.legacy.collections;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;
using Point = com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point;

namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
	public partial class LinksRouter
	{
		/// <summary>
		/// Routing options shared with the routers and the LinesManager; spacing values such as
		/// nLinesSpace and nRectanglesSpace come from here.
		/// </summary>
		private Optioner options;
		/// <summary>
		/// Collects the vertices and dummy points of the two current levels; in straight mode it is
		/// rebuilt on each pass of the routing loop.
		/// </summary>
		private LinesManager linesManager;
		/// <summary>
		/// Index of the level above the current pipe; -1 for the pipe above the first level.
		/// </summary>
		private int upperLevel;
		/// <summary>
		/// Always upperLevel + 1; equals absLevels.Length for the pipe below the last level.
		/// </summary>
		private int lowerLevel;
		/// <summary>
		/// Merged queue of the current pipe: upper items, then lower items, then cross items; the
		/// routers receive this same instance.
		/// </summary>
		private LayoutingQueue queue;
		/// <summary>
		/// Holds the upper-level same-level edges until combineQueues merges the queues; it is null
		/// between passes.
		/// </summary>
		private LayoutingQueue upperQueue;
		private LayoutingQueue lowerQueue;
		/// <summary>
		/// Edges and edge groups running between upperLevel and lowerLevel; sortYList assigns their
		/// y in orthogonal mode.
		/// </summary>
		private LayoutingQueue crossQueue;
		/// <summary>
		/// Conflicts that a RelayoutException cannot resolve by reordering are recorded here, and
		/// the LinesManager ignores them on later attempts; it is cleared at the start of each
		/// pipe.
		/// </summary>
		private HashSetIgnorer conflictIgnorer;
		private LinkRouter verticalRouter;
		private LinkRouter horizontalRouter;
		private LinkRouter selfConnectRouter;
		/// <summary>
		/// Places a level's vertices at a given y; it is called when a level must sit below the one
		/// above it or must move down.
		/// </summary>
		private YCoordsAssigner yAssigner;
		/// <summary>
		/// Every edge of the graph; used only to reset the tempFlag of edge groups before queues
		/// are built.
		/// </summary>
		private Edge[] allEdges;
		/// <summary>
		/// Per-level top and bottom y, icon extents included; the routers receive these same
		/// arrays, so later updates by assignYLevel are visible to them.
		/// </summary>
		private int[] levelsTop;
		private int[] levelsBottom;

		/// <summary>
		/// Wires the LinesManager with a cross permitter and with ignorers applied before and after
		/// conflict detection, then picks router implementations by orthogonal mode; self loops use
		/// SelfConnectLinkRouter in both modes.
		/// </summary>
		public LinksRouter(Optioner optioner, YCoordsAssigner yCoordsAssigner)
		{
			queue = null;
			upperQueue = null;
			lowerQueue = null;
			crossQueue = null;
			conflictIgnorer = new HashSetIgnorer();
			allEdges = null;
			absLevels = null;
			levelsTop = null;
			levelsBottom = null;
			options = optioner;
			yAssigner = yCoordsAssigner;
			linesManager = new LinesManager(options);
			linesManager.setCrossPermitter(new EdgesCrossPermitter());
			linesManager.setConflictIgnorerBefore(new StandardIgnorer());
			linesManager.setConflictIgnorerAfter(conflictIgnorer);
			linesManager.setFlags(options.routingFlags);
			if (options.bOrthogonalMode)
			{
				verticalRouter = new OrthogonalVerticalLinkRouter();
				horizontalRouter = new OrthogonalHorizontalLinkRouter(options);
				selfConnectRouter = new SelfConnectLinkRouter(options, linesManager);
			}
			else
			{
				verticalRouter = new StraightVerticalLinkRouter(options, linesManager);
				horizontalRouter = new StraightHorizontalLinkRouter(options, linesManager);
				selfConnectRouter = new SelfConnectLinkRouter(options, linesManager);
			}
		}

		/// <summary>
		/// Shares levels and the top/bottom arrays with the three routers, then routes each pipe in
		/// top-down order. Later pipes depend on earlier ones, because each pass places its lower
		/// level below the bottom recorded for the level above.
		/// </summary>
		public void routeLinks(Vertex[] vertices, Edge[] edges, Vertex[][] levels, int startY)
		{
			allEdges = edges;
			absLevels = levels;
			verticalRouter.setLevels(absLevels);
			horizontalRouter.setLevels(absLevels);
			selfConnectRouter.setLevels(absLevels);
			// The values stored below are only placeholders; a level's real extents are written by
			// assignYLevel when a pass first reaches that level.
			levelsTop = new int[absLevels.Length];
			levelsBottom = new int[absLevels.Length];
			for (int level = 0; level < absLevels.Length; level++)
			{
				levelsTop[level] = 1000;
				levelsBottom[level] = -1000;
			}

			verticalRouter.setLevelsTop(levelsTop);
			horizontalRouter.setLevelsTop(levelsTop);
			selfConnectRouter.setLevelsTop(levelsTop);
			verticalRouter.setLevelsBottom(levelsBottom);
			horizontalRouter.setLevelsBottom(levelsBottom);
			selfConnectRouter.setLevelsBottom(levelsBottom);
			// Starting at -1 routes the gap above level 0 first; the last pass, with upperLevel =
			// Length - 1, routes the gap below the last level.
			for (int level = -1; level < absLevels.Length; level++)
			{
				route(level);
			}
		}

		/// <summary>
		/// Runs one pipe. First comes layout work: y of the lower level, queues, icon spaces, pipe
		/// height and orthogonal y. Then comes routing, which retries items on RelayoutException
		/// and restarts the whole queue after a pipe expansion.
		/// </summary>
		private void route(int level)
		{
			upperLevel = level;
			lowerLevel = upperLevel + 1;
			// Skipped for the first pipe, so level 0 keeps its incoming y, and for the last pipe,
			// where there is no lower level. Otherwise the lower level is placed nSpaceV below the
			// upper level's bottom.
			if (upperLevel != -1 && lowerLevel != absLevels.Length)
			{
				yAssigner.assignYCoords(lowerLevel, levelsBottom[upperLevel] + options.nSpaceV);
			}

			if (lowerLevel != absLevels.Length)
			{
				assignYLevel(lowerLevel);
			}

			// These steps read upperQueue, lowerQueue and crossQueue separately, so they must run
			// before combineQueues merges and clears them.
			getQueuesWithEdges();
			computeIconSpaces();
			computeStartY();
			if (options.bOrthogonalMode)
			{
				computeYOrthogonal();
			}

			// An empty merged queue means no edge touches this pipe, so there is nothing to route.
			combineQueues();
			if (queue.size() == 0)
			{
				return;
			}

			verticalRouter.setLayoutingQueue(queue);
			horizontalRouter.setLayoutingQueue(queue);
			selfConnectRouter.setLayoutingQueue(queue);
			// Ignored conflicts are per pipe, so conflicts recorded for the previous gap do not
			// leak into this one.
			conflictIgnorer.clear();
			if (!options.bOrthogonalMode)
			{
				prepareStraightRouting();
			}

			bool restart;
			// Each restart follows an ExpandHorizontalPipeException. The lower level has moved by
			// then, so straight mode rebuilds its line data before routing again.
			do
			{
				restart = false;
				if (!options.bOrthogonalMode)
				{
					// Clears the fantom references of every queued edge before the LinesManager is
					// refilled.
					InputIterator iterator = queue.begin();
					while (!iterator.atEnd())
					{
						object item = iterator.get();
						if (item is Edge)
						{
							Edge fantomEdge = (Edge)item;
							fantomEdge.srcFantom = null;
							fantomEdge.dstFantom = null;
						}

						iterator.advance();
					}

					linesManager.clear();
					// Adds vertices of upperLevel and lowerLevel only, skipping the virtual
					// indices -1 and Length. Real vertices go in as rectangles and dummy vertices
					// as a single point.
					for (int index = upperLevel; index <= lowerLevel; index++)
					{
						if (index == -1 || index == absLevels.Length)
						{
							continue;
						}

						foreach (Vertex vertex in absLevels[index])
						{
							if (!vertex.isDummy)
							{
								linesManager.add(vertex);
							}
							else
							{
								// A dummy vertex is represented by the midpoint of its top edge;
								// for example left 40 and width 10 give the point (45, top).
								Point point = new Point(((Rectangle)vertex).getLeft() + ((Rectangle)vertex).getWidth() / 2, ((Rectangle)vertex).getTop(), vertex);
								linesManager.add(point);
							}
						}
					}
				}

				Processible current;
				// Items are taken from the queue's current position; process() advances it only
				// after an item was routed without an exception.
				while ((current = queue.current()) != null)
				{
					try
					{
						if (current is Edge)
						{
							Edge edge = (Edge)current;
							Vertex source = edge.vertex1;
							Vertex target = edge.vertex2;
							int sourceLevel = source.level;
							int targetLevel = target.level;
							// Router choice: endpoints on different levels go to the vertical
							// router, different vertices on the same level go to the horizontal
							// router, and a vertex linked to itself goes to the self-connect
							// router.
							if (sourceLevel != targetLevel)
							{
								verticalRouter.route(edge);
							}
							else if (source != target)
							{
								horizontalRouter.route(edge);
							}
							else
							{
								selfConnectRouter.route(edge);
							}
						}
						else if (current is EdgesGroup)
						{
							// All members of a group share the group's y from sortYList, and each
							// member is routed vertically and marked processed here. The queue
							// then processes the group itself.
							EdgesGroup group = (EdgesGroup)current;
							foreach (Edge member in group.myEdges)
							{
								member.y = group.y;
								verticalRouter.route(member);
								((EdgeBase)member).process();
							}
						}
						else
						{
							throw new System.Exception("LNRT001");
						}
					}
					catch (RelayoutException exception)
					{
						// The exception carries the edge whose route blocks the current one.
						Edge blocking = (Edge)exception.obj;
						// If the blocker is not routed yet, or the queue already orders it
						// relative to current, reordering cannot help. The conflict is then
						// ignored, and current is retried through continue without advancing the
						// queue.
						if (!((EdgeBase)blocking).isProcessed() || queue.getOrder(blocking, current) > 0)
						{
							conflictIgnorer.addConflict(exception.myConflict);
							continue;
						}

						// Otherwise the queue records an order between current and the blocker,
						// and the blocker is unprocessed and its route removed. The loop then
						// continues and takes whatever queue.current() now yields.
						queue.setOrder(current, blocking);
						queue.unprocess(blocking);
						Vertex blockingSource = blocking.vertex1;
						Vertex blockingTarget = blocking.vertex2;
						int blockingSourceLevel = blockingSource.level;
						int blockingTargetLevel = blockingTarget.level;
						// Removal uses the same level and vertex test as routing, so the router
						// that routed the blocker is the one that removes it.
						if (blockingSourceLevel != blockingTargetLevel)
						{
							verticalRouter.remove(blocking);
						}
						else if (blockingSource != blockingTarget)
						{
							horizontalRouter.remove(blocking);
						}
						else
						{
							selfConnectRouter.remove(blocking);
						}

						continue;
					}
					catch (ExpandHorizontalPipeException exception)
					{
						// The pipe grows by at least minExpandPipe, even when the router asks for
						// less.
						int amount = System.Math.Max(exception.howMuch, options.minExpandPipe);
						expandHorizontalPipe(upperLevel, amount);
						// Moving the lower level invalidates every route in the pipe, so all items
						// are unprocessed and the do loop restarts.
						queue.unprocessAll();
						restart = true;
						break;
					}

					queue.process();
				}
			}
			while (restart);
		}

		/// <summary>
		/// Builds the three queues of the current pipe, then computes the x span of each cross
		/// group. Each queue is sorted last, because the ordering rules read those spans.
		/// </summary>
		private void getQueuesWithEdges()
		{
			// In orthogonal mode tempFlag marks groups already added, so each group is queued once
			// per pass; it is reset here for every group.
			if (options.bOrthogonalMode)
			{
				for (int index = 0; index < allEdges.Length; index++)
				{
					Edge edge = allEdges[index];
					if (edge.myGroup != null)
					{
						edge.myGroup.tempFlag = false;
					}
				}
			}

			// The upper queue holds same-level edges of upperLevel, added in the way order 5, 6,
			// 2; none exist for the pipe above level 0.
			upperQueue = new LayoutingQueue();
			if (upperLevel != -1)
			{
				getEdgesForQueue(upperQueue, upperLevel, upperLevel, 5);
				getEdgesForQueue(upperQueue, upperLevel, upperLevel, 6);
				getEdgesForQueue(upperQueue, upperLevel, upperLevel, 2);
			}

			lowerQueue = new LayoutingQueue();
			if (upperLevel != absLevels.Length - 1)
			{
				// The lower queue holds same-level edges of lowerLevel in the way order 3, 4, 1;
				// none exist below the last level.
				getEdgesForQueue(lowerQueue, upperLevel + 1, upperLevel + 1, 3);
				getEdgesForQueue(lowerQueue, upperLevel + 1, upperLevel + 1, 4);
				getEdgesForQueue(lowerQueue, upperLevel + 1, upperLevel + 1, 1);
			}

			crossQueue = new LayoutingQueue();
			if (upperLevel != -1 && upperLevel != absLevels.Length - 1)
			{
				// Cross edges are taken from the upper level toward lowerLevel; the way argument
				// -1 is ignored when the two levels differ.
				getEdgesForQueue(crossQueue, upperLevel, upperLevel + 1, -1);
			}

			InputIterator iterator = crossQueue.begin();
			while (!iterator.atEnd())
			{
				object item = iterator.get();
				if (item is EdgesGroup)
				{
					EdgesGroup group = (EdgesGroup)item;
					Edge[] groupEdges = group.myEdges;
					// A group's span covers its shared target injection and every member's source
					// injection. For example, a target at left 100 + dstOffset 10 = 110 with
					// member sources at 80 and 130 gives mostLeft 80 and mostRight 130.
					int mostLeft = ((Rectangle)group.vertex2).getLeft() + group.dstOffset;
					int mostRight = mostLeft;
					for (int index = 0; index < groupEdges.Length; index++)
					{
						Edge member = groupEdges[index];
						int injectionX = member.getSrcInjectionX();
						mostLeft = System.Math.Min(mostLeft, injectionX);
						mostRight = System.Math.Max(mostRight, injectionX);
					}

					group.mostLeft = mostLeft;
					group.mostRight = mostRight;
				}

				iterator.advance();
			}

			sortQueue(upperQueue);
			sortQueue(lowerQueue);
			sortQueue(crossQueue);
		}

		/// <summary>
		/// Merges in the order upper, lower, cross. The separate queues are cleared, so anything
		/// reading them must run before this call.
		/// </summary>
		private void combineQueues()
		{
			upperQueue.add(lowerQueue);
			upperQueue.add(crossQueue);
			queue = upperQueue;
			upperQueue = null;
			lowerQueue = null;
			crossQueue = null;
		}

		/// <summary>
		/// Adds each edge between fromLevel and toLevel found through the links of fromLevel's
		/// vertices. A grouped edge is replaced by its group, added once while tempFlag is unset.
		/// </summary>
		private void getEdgesForQueue(LayoutingQueue target, int fromLevel, int toLevel, int way)
		{
			foreach (Vertex vertex in absLevels[fromLevel])
			{
				foreach (Link link in vertex.myLinks)
				{
					Vertex other = link.myVertex;
					Edge edge = link.myEdge;
					if (other.level == toLevel)
					{
						// For same-level queues, only links with non-negative iDirected and edges
						// of the given way qualify; for cross queues every link to toLevel
						// qualifies.
						if (fromLevel != toLevel || link.iDirected >= 0 && edge.way == way)
						{
							EdgesGroup group = edge.myGroup;
							if (group == null)
							{
								target.add(edge);
							}
							else if (!group.tempFlag)
							{
								target.add(group);
								group.tempFlag = true;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds precedence between queue items in up to three stages: optional strong orders from
		/// compareEdges, optional near-injection orders for cross queues in orthogonal mode, and
		/// required strict orders. Each stage runs between freeze and melt.
		/// </summary>
		private void sortQueue(LayoutingQueue target)
		{
			InputIterator outer;
			// In straight mode the cross queue gets no ordering at all; only orthogonal mode
			// orders cross items.
			if (options.addStrongOrders)
			{
				if (options.bOrthogonalMode || target != crossQueue)
				{
					target.freeze();
					outer = target.begin();
					// The two iterators keep a fixed distance, and outer sets that distance
					// starting at 1. Together the loops visit every pair (i, j) with i < j exactly
					// once.
					outer.advance();
					while (!outer.atEnd())
					{
						InputIterator first = target.begin();
						InputIterator second = (InputIterator)outer.clone();
						while (!second.atEnd())
						{
							Processible left = (Processible)first.get();
							Processible right = (Processible)second.get();
							int comparison = compareEdges(left, right);
							if (comparison > 0)
							{
								target.setOrder(left, right);
							}
							else if (comparison < 0)
							{
								target.setOrder(right, left);
							}

							first.advance();
							second.advance();
						}

						outer.advance();
					}

					target.melt();
				}
			}

			// Every pair of cross items is checked for injections closer than nLinesSpace. Groups
			// are broken into their member edges, but the orders are set on the grouped items.
			if (options.addNearInjectionsOrders && options.bOrthogonalMode && target == crossQueue)
			{
				target.freeze();
				InputIterator items = target.begin();
				while (!items.atEnd())
				{
					Processible item = (Processible)items.get();
					InputIterator others = (InputIterator)items.clone();
					others.advance();
					while (!others.atEnd())
					{
						Processible other = (Processible)others.get();
						if (item is Edge && other is Edge)
						{
							makeAddNearInjectionOrder((Edge)item, (Edge)other);
						}
						else if (item is Edge && other is EdgesGroup)
						{
							makeNearInjectionOrder((Edge)item, (EdgesGroup)other);
						}
						else if (item is EdgesGroup && other is Edge)
						{
							makeNearInjectionOrder((Edge)other, (EdgesGroup)item);
						}
						else if (item is EdgesGroup && other is EdgesGroup)
						{
							makeNearInjectionOrder((EdgesGroup)item, (EdgesGroup)other);
						}
						else
						{
							throw new System.Exception("LNRT002");
						}

						others.advance();
					}

					items.advance();
				}

				target.melt();
			}

			// Every pair that makeStrictOrder flags must be orderable with the earlier item first;
			// a refusal from setOrder stops layout with an exception.
			if (options.bOrthogonalMode || target != crossQueue)
			{
				target.freeze();
				outer = target.begin();
				outer.advance();
				while (!outer.atEnd())
				{
					InputIterator first = target.begin();
					InputIterator second = (InputIterator)outer.clone();
					while (!second.atEnd())
					{
						Processible left = (Processible)first.get();
						Processible right = (Processible)second.get();
						if (makeStrictOrder(left, right) && !target.setOrder(left, right))
						{
							throw new System.Exception("LNRT003");
						}

						first.advance();
						second.advance();
					}

					outer.advance();
				}

				target.melt();
			}
		}

		/// <summary>
		/// Dispatches on the runtime types. An edge compared with a group reuses the edge-first
		/// overload and negates it, so swapping the arguments flips the sign.
		/// </summary>
		private int compareEdges(object first, object second)
		{
			int result;
			if (first is Edge && second is Edge)
			{
				result = compareEdges((Edge)first, (Edge)second);
			}
			else if (first is Edge && second is EdgesGroup)
			{
				result = compareEdges((Edge)first, (EdgesGroup)second);
			}
			else if (first is EdgesGroup && second is Edge)
			{
				result = -compareEdges((Edge)second, (EdgesGroup)first);
			}
			else if (first is EdgesGroup && second is EdgesGroup)
			{
				result = compareEdges((EdgesGroup)first, (EdgesGroup)second);
			}
			else
			{
				throw new System.Exception("LNRT004");
			}

			return result;
		}

		/// <summary>
		/// Returns a sign for ordering two edges, or 0 if no preference follows. Self loops always
		/// give 0. Only the first edge's levels decide between the same-level rule and the
		/// cross-level orthogonal rule.
		/// </summary>
		private int compareEdges(Edge first, Edge second)
		{
			Vertex firstSource = first.vertex1;
			Vertex firstTarget = first.vertex2;
			Vertex secondSource = second.vertex1;
			Vertex secondTarget = second.vertex2;
			// A self loop on either side gives no ordering.
			if (firstSource == firstTarget || secondSource == secondTarget)
			{
				return 0;
			}

			int sourceLevel = firstSource.level;
			int targetLevel = firstTarget.level;
			// Same-level edges are ordered only where crossing is not permitted. Shared injection
			// x values are checked first, then nesting of the x spans.
			if (sourceLevel == targetLevel)
			{
				if (!EdgesCrossPermitter.permitCrossing(first, second))
				{
					int firstSrcX = first.getSrcInjectionX();
					int firstDstX = ((EdgeBase)first).getDstInjectionX();
					int secondSrcX = second.getSrcInjectionX();
					int secondDstX = ((EdgeBase)second).getDstInjectionX();
					// If two edges meet at the same x on a vertex, the injection y decides, with
					// the direction picked by the first edge's way.
					if (firstSrcX == secondSrcX)
					{
						return compareInjections(first.getSrcInjectionY(), second.getSrcInjectionY(), first.way);
					}

					if (firstSrcX == secondDstX)
					{
						return compareInjections(first.getSrcInjectionY(), ((EdgeBase)second).getDstInjectionY(), first.way);
					}

					if (firstDstX == secondSrcX)
					{
						return compareInjections(((EdgeBase)first).getDstInjectionY(), second.getSrcInjectionY(), first.way);
					}

					if (firstDstX == secondDstX)
					{
						return compareInjections(((EdgeBase)first).getDstInjectionY(), ((EdgeBase)second).getDstInjectionY(), first.way);
					}

					int firstLeft = System.Math.Min(firstSrcX, firstDstX);
					int firstRight = System.Math.Max(firstSrcX, firstDstX);
					int secondLeft = System.Math.Min(secondSrcX, secondDstX);
					int secondRight = System.Math.Max(secondSrcX, secondDstX);
					// If the first span strictly encloses the second, -1 is returned; if the
					// second encloses the first, 1. For example 10..90 against 30..60 gives -1.
					if (firstLeft < secondLeft && secondRight < firstRight)
					{
						return -1;
					}

					if (secondLeft < firstLeft && firstRight < secondRight)
					{
						return 1;
					}
				}
			}
			else if (options.bOrthogonalMode)
			{
				// An edge is upward when its source level index is greater than its target's. With
				// the flag meaning at-source, as tryMoveInjection uses it, start is the end on the
				// higher-indexed level for both directions.
				bool firstUpward = sourceLevel > targetLevel;
				int secondSourceLevel = secondSource.level;
				int secondTargetLevel = secondTarget.level;
				bool secondUpward = secondSourceLevel > secondTargetLevel;
				int firstStart = first.getInjectionX(firstUpward);
				int firstEnd = first.getInjectionX(!firstUpward);
				int secondStart = second.getInjectionX(secondUpward);
				int secondEnd = second.getInjectionX(!secondUpward);
				bool swapped = false;
				// Swapping makes "first" the edge whose start lies further left; swapped remembers
				// this so the sign can be returned for the original argument order.
				if (firstStart > secondStart)
				{
					int temp = firstStart;
					firstStart = secondStart;
					secondStart = temp;
					temp = firstEnd;
					firstEnd = secondEnd;
					secondEnd = temp;
					swapped = true;
				}

				// If the left-starting edge ends at or beyond the other's end, the two edges share
				// or cross an x, and no order is given.
				if (firstEnd >= secondEnd)
				{
					return 0;
				}

				// Both going right with the second starting less than nLinesSpace past the first's
				// end: with starts 0 and 40, ends 50 and 90, spacing 10, 40 - 50 = -10 < 10 gives
				// 1 before unswapping. Two edges going left are checked in mirror image.
				if (firstStart < firstEnd && secondStart < secondEnd)
				{
					if (secondStart - firstEnd < options.nLinesSpace)
					{
						return !swapped ? 1 : -1;
					}
				}
				else if (firstStart > firstEnd && secondStart > secondEnd && secondEnd - firstStart < options.nLinesSpace)
				{
					return !swapped ? -1 : 1;
				}
			}

			return 0;
		}

		/// <summary>
		/// Ties count as "first before": with way 1, 5 versus 5 gives -1, and with any other way 5
		/// versus 5 also gives -1.
		/// </summary>
		private int compareInjections(int first, int second, int way)
		{
			int result;
			if (way == 1)
			{
				result = first <= second ? -1 : 1;
			}
			else
			{
				result = first >= second ? -1 : 1;
			}

			return result;
		}

		/// <summary>
		/// Orders an edge against a group by counting the injection points of each that fall inside
		/// the other's x span. The side with more points is placed according to whether the group
		/// sits on the edge's upper level. Disjoint spans give 0.
		/// </summary>
		private int compareEdges(Edge edge, EdgesGroup group)
		{
			int source = edge.getSrcInjectionX();
			int target = ((EdgeBase)edge).getDstInjectionX();
			int edgeLeft = System.Math.Min(source, target);
			int edgeRight = System.Math.Max(source, target);
			int groupLeft = group.mostLeft;
			int groupRight = group.mostRight;
			int overlapLeft = System.Math.Max(edgeLeft, groupLeft);
			int overlapRight = System.Math.Min(edgeRight, groupRight);
			// Spans that touch at one x still count as overlapping, because only a negative width
			// is rejected.
			if (overlapRight - overlapLeft < 0)
			{
				return 0;
			}

			int sourceLevel = edge.vertex1.level;
			int targetLevel = edge.vertex2.level;
			int groupLevel = group.vertex2.level;
			// After this swap, target is the edge's end on the group's shared-vertex level and
			// source is its end on the members' level.
			if (groupLevel != targetLevel)
			{
				int temp = source;
				source = target;
				target = temp;
			}

			int groupTargetX = ((Rectangle)group.vertex2).getLeft() + group.dstOffset;
			// The edge's count gets one point for the group's shared injection inside the edge
			// span and one for the edge's far end inside the group span.
			int edgeCrossings = 0;
			if (edgeLeft <= groupTargetX && groupTargetX <= edgeRight)
			{
				edgeCrossings++;
			}

			if (groupLeft <= source && source <= groupRight)
			{
				edgeCrossings++;
			}

			int groupCrossings = 0;
			if (groupLeft <= target && target <= groupRight)
			{
				groupCrossings++;
			}

			// Members are counted only while the group total does not exceed the edge total; the
			// loop stops as soon as it does, because the exact excess does not change the result.
			if (groupCrossings <= edgeCrossings)
			{
				foreach (Edge member in group.myEdges)
				{
					int memberX = member.getSrcInjectionX();
					if (edgeLeft <= memberX && memberX <= edgeRight)
					{
						groupCrossings++;
						if (groupCrossings > edgeCrossings)
						{
							break;
						}
					}
				}
			}

			int result;
			// Here the counts differ, so >= acts as >. The group's level being the smaller index
			// of the edge's two levels flips the sign.
			if (edgeCrossings == groupCrossings)
			{
				result = 0;
			}
			else if (groupLevel == System.Math.Min(sourceLevel, targetLevel))
			{
				result = edgeCrossings >= groupCrossings ? -1 : 1;
			}
			else
			{
				result = edgeCrossings >= groupCrossings ? 1 : -1;
			}

			return result;
		}

		/// <summary>
		/// Orders two groups with overlapping spans by comparing two sums of injection counts. Each
		/// group is probed in both directions against the other's span, and the larger sum makes
		/// the first group -1.
		/// </summary>
		private int compareEdges(EdgesGroup first, EdgesGroup second)
		{
			int firstLeft = first.mostLeft;
			int firstRight = first.mostRight;
			int secondLeft = second.mostLeft;
			int secondRight = second.mostRight;
			int overlapLeft = System.Math.Max(firstLeft, secondLeft);
			int overlapRight = System.Math.Min(firstRight, secondRight);
			int result;
			if (overlapRight - overlapLeft < 0)
			{
				result = 0;
			}
			else
			{
				int forward = countInjectionsInRange(first, secondLeft, secondRight, false) + countInjectionsInRange(second, firstLeft, firstRight, true);
				int backward = countInjectionsInRange(first, secondLeft, secondRight, true) + countInjectionsInRange(second, firstLeft, firstRight, false);
				if (forward == backward)
				{
					result = 0;
				}
				else
				{
					result = forward >= backward ? -1 : 1;
				}
			}

			return result;
		}

		/// <summary>
		/// Expects a non-empty group, since direction is read from its first member. If the flag
		/// matches the group's direction, it counts the shared target injection (0 or 1); otherwise
		/// it counts member sources inside [left, right].
		/// </summary>
		private int countInjectionsInRange(EdgesGroup group, int left, int right, bool upward)
		{
			Edge edge = group.myEdges[0];
			bool groupUpward = edge.vertex1.level > edge.vertex2.level;
			int result;
			if (groupUpward && upward || !groupUpward && !upward)
			{
				int targetX = ((Rectangle)group.vertex2).getLeft() + group.dstOffset;
				result = left <= targetX && targetX <= right ? 1 : 0;
			}
			else
			{
				int count = 0;
				foreach (Edge member in group.myEdges)
				{
					int memberX = member.getSrcInjectionX();
					if (left <= memberX && memberX <= right)
					{
						count++;
					}
				}

				result = count;
			}

			return result;
		}

		/// <summary>
		/// True when two items must be ordered. Two edges defer to the edge rule. Any pair
		/// involving a group uses x spans that overlap or lie less than nLinesSpace apart.
		/// </summary>
		private bool makeStrictOrder(object first, object second)
		{
			if (first is Edge && second is Edge)
			{
				return makeStrictOrder((Edge)first, (Edge)second);
			}

			int firstLeft, firstRight;
			if (first is Edge)
			{
				Edge firstEdge = (Edge)first;
				int source = firstEdge.getSrcInjectionX();
				int target = ((EdgeBase)firstEdge).getDstInjectionX();
				firstLeft = System.Math.Min(source, target);
				firstRight = System.Math.Max(source, target);
			}
			else
			{
				EdgesGroup firstGroup = (EdgesGroup)first;
				firstLeft = firstGroup.mostLeft;
				firstRight = firstGroup.mostRight;
			}

			int secondLeft, secondRight;
			if (second is Edge)
			{
				Edge secondEdge = (Edge)second;
				int source = secondEdge.getSrcInjectionX();
				int target = ((EdgeBase)secondEdge).getDstInjectionX();
				secondLeft = System.Math.Min(source, target);
				secondRight = System.Math.Max(source, target);
			}
			else
			{
				EdgesGroup secondGroup = (EdgesGroup)second;
				secondLeft = secondGroup.mostLeft;
				secondRight = secondGroup.mostRight;
			}

			int overlapLeft = System.Math.Max(firstLeft, secondLeft);
			int overlapRight = System.Math.Min(firstRight, secondRight);
			// With spans 0..50 and 60..90 and nLinesSpace 20, the overlap width is 50 - 60 = -10,
			// which is greater than -20, so an order is required.
			return overlapRight - overlapLeft > -options.nLinesSpace;
		}

		/// <summary>
		/// Strict ordering for two edges. Self loops never qualify. Cross-level edges qualify only
		/// in orthogonal mode, using the same x-span spacing test, and same-level edges qualify
		/// when their position ranges on the level overlap.
		/// </summary>
		private bool makeStrictOrder(Edge first, Edge second)
		{
			Vertex firstSource = first.vertex1;
			Vertex firstTarget = first.vertex2;
			Vertex secondSource = second.vertex1;
			Vertex secondTarget = second.vertex2;
			if (firstSource == firstTarget || secondSource == secondTarget)
			{
				return false;
			}

			int sourceLevel = firstSource.level;
			int targetLevel = firstTarget.level;
			if (sourceLevel != targetLevel)
			{
				if (!options.bOrthogonalMode)
				{
					return false;
				}

				int firstSrcX = first.getSrcInjectionX();
				int firstDstX = ((EdgeBase)first).getDstInjectionX();
				int secondSrcX = second.getSrcInjectionX();
				int secondDstX = ((EdgeBase)second).getDstInjectionX();
				int firstLeft = System.Math.Min(firstSrcX, firstDstX);
				int firstRight = System.Math.Max(firstSrcX, firstDstX);
				int secondLeft = System.Math.Min(secondSrcX, secondDstX);
				int secondRight = System.Math.Max(secondSrcX, secondDstX);
				int overlapLeft = System.Math.Max(firstLeft, secondLeft);
				int overlapRight = System.Math.Min(firstRight, secondRight);
				return overlapRight - overlapLeft > -options.nLinesSpace;
			}

			// Uses absPos on the level. Ranges 2..5 and 4..7 overlap by 1, which qualifies in
			// orthogonal mode (needs more than 0) but not in straight mode (needs more than 1).
			int firstSourcePos = firstSource.absPos;
			int firstTargetPos = firstTarget.absPos;
			int secondSourcePos = secondSource.absPos;
			int secondTargetPos = secondTarget.absPos;
			int firstFrom = System.Math.Min(firstSourcePos, firstTargetPos);
			int secondFrom = System.Math.Min(secondSourcePos, secondTargetPos);
			int firstTo = System.Math.Max(firstSourcePos, firstTargetPos);
			int secondTo = System.Math.Max(secondSourcePos, secondTargetPos);
			int overlapFrom = System.Math.Max(firstFrom, secondFrom);
			int overlapTo = System.Math.Min(firstTo, secondTo);
			int overlap = overlapTo - overlapFrom;
			int minOverlap;
			if (options.bOrthogonalMode)
			{
				minOverlap = 0;
			}
			else
			{
				minOverlap = 1;
			}

			return overlap > minOverlap;
		}

		/// <summary>
		/// Applies the pairwise near-injection rule to every member of the first group against
		/// every member of the second.
		/// </summary>
		private void makeNearInjectionOrder(EdgesGroup first, EdgesGroup second)
		{
			Edge[] firstEdges = first.myEdges;
			Edge[] secondEdges = second.myEdges;
			for (int firstIndex = 0; firstIndex < firstEdges.Length; firstIndex++)
			{
				for (int secondIndex = 0; secondIndex < secondEdges.Length; secondIndex++)
				{
					makeAddNearInjectionOrder(firstEdges[firstIndex], secondEdges[secondIndex]);
				}
			}
		}

		private void makeNearInjectionOrder(Edge edge, EdgesGroup group)
		{
			Edge[] groupEdges = group.myEdges;
			for (int index = 0; index < groupEdges.Length; index++)
			{
				makeAddNearInjectionOrder(edge, groupEdges[index]);
			}
		}

		/// <summary>
		/// Orders two cross edges whose injections on the same level are nearer than nLinesSpace,
		/// by their injection y. Orders apply to the queued items, so a grouped edge is replaced by
		/// its group. When the queue refuses an order, the injections may be pushed apart instead.
		/// </summary>
		private void makeAddNearInjectionOrder(Edge first, Edge second)
		{
			Processible firstItem;
			if (first.myGroup == null)
			{
				firstItem = first;
			}
			else
			{
				firstItem = first.myGroup;
			}

			Processible secondItem;
			if (second.myGroup == null)
			{
				secondItem = second;
			}
			else
			{
				secondItem = second.myGroup;
			}

			// If the sources lie on different levels, the first edge's source shares a level with
			// the second's target, so the end flags for the second edge are inverted.
			bool otherSide = first.vertex1.level != second.vertex1.level;
			int sourceOrder = compareNearInjections(first, true, second, !otherSide);
			if (sourceOrder != 0)
			{
				bool ordered;
				if (sourceOrder > 0)
				{
					ordered = crossQueue.setOrder(firstItem, secondItem);
				}
				else
				{
					ordered = crossQueue.setOrder(secondItem, firstItem);
				}

				// setOrder returning false means this order cannot be added; with
				// separateNearInjections, the injections are moved apart horizontally instead.
				if (!ordered && options.separateNearInjections)
				{
					separateInjections(first, true, second, !otherSide);
				}
			}

			int targetOrder = compareNearInjections(first, false, second, otherSide);
			if (targetOrder != 0)
			{
				bool ordered;
				if (targetOrder > 0)
				{
					ordered = crossQueue.setOrder(firstItem, secondItem);
				}
				else
				{
					ordered = crossQueue.setOrder(secondItem, firstItem);
				}

				if (!ordered && options.separateNearInjections)
				{
					separateInjections(first, false, second, otherSide);
				}
			}
		}

		/// <summary>
		/// Returns 0 when the two injection x values are nLinesSpace or more apart. Otherwise it
		/// returns 1 if the first injection's y is not below the second's, else -1.
		/// </summary>
		private int compareNearInjections(Edge first, bool firstAtSource, Edge second, bool secondAtSource)
		{
			int result;
			if (System.Math.Abs(first.getInjectionX(firstAtSource) - second.getInjectionX(secondAtSource)) < options.nLinesSpace)
			{
				result = first.getInjectionY(firstAtSource) <= second.getInjectionY(secondAtSource) ? 1 : -1;
			}
			else
			{
				result = 0;
			}

			return result;
		}

		/// <summary>
		/// Moves the first edge's injection away from the second's x; only if that reports failure
		/// is the second edge moved away from the first's. A failed attempt may already have
		/// changed offsets.
		/// </summary>
		private void separateInjections(Edge first, bool firstAtSource, Edge second, bool secondAtSource)
		{
			if (!tryMoveInjection(first, firstAtSource, second.getInjectionX(secondAtSource)))
			{
				tryMoveInjection(second, secondAtSource, first.getInjectionX(firstAtSource));
			}
		}

		/// <summary>
		/// Shifts one end of an edge about nLinesSpace beside targetX and returns whether it fit
		/// with full spacing. Callers must pass a targetX within nLinesSpace of the current
		/// injection. Real vertices move the injection offset, and dummy vertices move the whole
		/// dummy.
		/// </summary>
		private bool tryMoveInjection(Edge edge, bool atSource, int targetX)
		{
			EdgesGroup group = edge.myGroup;
			Vertex source = edge.vertex1;
			Vertex target = edge.vertex2;
			Vertex vertex = !atSource ? target : source;
			int currentX = edge.getInjectionX(atSource);
			int otherX = edge.getInjectionX(!atSource);
			// A targetX that is not near the current injection breaks the caller's precondition
			// and is reported as an exception.
			if (System.Math.Abs(targetX - currentX) >= options.nLinesSpace)
			{
				throw new System.Exception("LNRT005");
			}

			if (!vertex.isDummy)
			{
				int targetOffset = targetX - ((Rectangle)vertex).getLeft();
				int side = !atSource ? edge.dstInject : edge.srcInject;
				Link[] links = vertex.myLinks;
				// The bounds start one spacing outside the vertex and shrink to the nearest other
				// injections on the same side, one below and one above targetOffset; offsets equal
				// to targetOffset are not bounds.
				int leftBound = -options.nLinesSpace;
				int rightBound = ((Rectangle)vertex).getWidth() + options.nLinesSpace;
				for (int index = 0; index < links.Length; index++)
				{
					Edge other = links[index].myEdge;
					if (other == edge)
					{
						continue;
					}

					// At a target end, members of the same group share the offset and move
					// together, so they are not treated as obstacles.
					if (!atSource && group != null && other.myGroup == group)
					{
						continue;
					}

					int offset;
					if (other.vertex1 == vertex && other.srcInject == side)
					{
						offset = other.srcOffset;
					}
					else if (other.vertex2 == vertex && other.dstInject == side)
					{
						offset = other.dstOffset;
					}
					else
					{
						continue;
					}

					if (leftBound < offset && offset < targetOffset)
					{
						leftBound = offset;
					}
					else if (targetOffset < offset && offset < rightBound)
					{
						rightBound = offset;
					}
				}

				int currentOffset = currentX - ((Rectangle)vertex).getLeft();
				// If another injection lies between the current position and the target, the
				// current offset falls outside the bounds and the end is not moved.
				if (currentOffset < leftBound || currentOffset > rightBound)
				{
					return false;
				}

				int newOffset;
				// The end moves to the side of targetX facing its other end. With spacing 10,
				// targetOffset 40 and leftBound 15, the room is 25 ≥ 20, so the offset becomes 30;
				// with leftBound 28, the room is 12 and the offset becomes 40 - 6 = 34.
				if (otherX < targetX)
				{
					int room = targetOffset - leftBound;
					if (room >= 2 * options.nLinesSpace)
					{
						newOffset = targetOffset - options.nLinesSpace;
					}
					else
					{
						newOffset = targetOffset - room / 2;
					}
				}
				else
				{
					int room = rightBound - targetOffset;
					if (room >= 2 * options.nLinesSpace)
					{
						newOffset = targetOffset + options.nLinesSpace;
					}
					else
					{
						newOffset = targetOffset + room / 2;
					}
				}

				// The result is kept inside the vertex, from 0 to its width.
				newOffset = System.Math.Max(0, newOffset);
				newOffset = System.Math.Min(((Rectangle)vertex).getWidth(), newOffset);
				if (atSource)
				{
					edge.srcOffset = newOffset;
				}
				else
				{
					edge.dstOffset = newOffset;
					// A group's members share one target injection, so the new target offset is
					// copied to the group and to every member.
					if (group != null)
					{
						group.dstOffset = newOffset;
						foreach (Edge member in group.myEdges)
						{
							member.dstOffset = newOffset;
						}
					}
				}

				if (group != null)
				{
					Edge[] groupEdges = group.myEdges;
					int mostLeft = ((Rectangle)group.vertex2).getLeft() + group.dstOffset;
					int mostRight = mostLeft;
					for (int index = 0; index < groupEdges.Length; index++)
					{
						Edge member = groupEdges[index];
						int injectionX = member.getSrcInjectionX();
						mostLeft = System.Math.Min(mostLeft, injectionX);
						mostRight = System.Math.Max(mostRight, injectionX);
					}

					group.mostLeft = mostLeft;
					group.mostRight = mostRight;
				}

				// The move stays applied even when false is returned here. False only reports that
				// the new offset lies within nLinesSpace of a neighbour; in the 34 example, 34 -
				// 28 = 6 < 10.
				if (newOffset - leftBound < options.nLinesSpace || rightBound - newOffset < options.nLinesSpace)
				{
					return false;
				}
			}
			else
			{
				// A dummy vertex is moved as a whole between its neighbours on the level, keeping
				// half of nSpaceH from each. An end of the level leaves that side unlimited.
				Vertex[] levelVertices = absLevels[vertex.level];
				int position = vertex.absPos;
				int minX = position <= 0 ? int.MinValue : ((Rectangle)levelVertices[position - 1]).getRight() + options.nSpaceH / 2;
				int maxX = position >= levelVertices.Length - 1 ? int.MaxValue : ((Rectangle)levelVertices[position + 1]).getLeft() - options.nSpaceH / 2;
				int newX;
				if (otherX < targetX)
				{
					newX = targetX - options.nLinesSpace;
					if (newX < minX)
					{
						newX = minX;
					}
				}
				else
				{
					newX = targetX + options.nLinesSpace;
					if (newX > maxX)
					{
						newX = maxX;
					}
				}

				((Rectangle)vertex).setX(newX);
				// Moving a dummy shifts the injections of every edge on it, so every group it
				// takes part in gets its span recomputed.
				foreach (Link link in vertex.myLinks)
				{
					if (link.myEdge.myGroup != null)
					{
						updateGroupSpan(link.myEdge.myGroup);
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Recomputes mostLeft and mostRight from the shared target injection and all member source
		/// injections.
		/// </summary>
		private static void updateGroupSpan(EdgesGroup group)
		{
			Edge[] groupEdges = group.myEdges;
			int mostLeft = ((Rectangle)group.vertex2).getLeft() + group.dstOffset;
			int mostRight = mostLeft;
			for (int index = 0; index < groupEdges.Length; index++)
			{
				int injectionX = groupEdges[index].getSrcInjectionX();
				mostLeft = System.Math.Min(mostLeft, injectionX);
				mostRight = System.Math.Max(mostRight, injectionX);
			}

			group.mostLeft = mostLeft;
			group.mostRight = mostRight;
		}

		private void prepareStraightRouting()
		{
		}

		/// <summary>
		/// Records the level's y extent including icon extensions above and below. An empty level
		/// would leave int.MaxValue as top and int.MinValue as bottom.
		/// </summary>
		private void assignYLevel(int level)
		{
			Vertex[] levelVertices = absLevels[level];
			int top = int.MaxValue;
			int bottom = int.MinValue;
			for (int index = 0; index < levelVertices.Length; index++)
			{
				Vertex vertex = levelVertices[index];
				top = System.Math.Min(top, ((Rectangle)vertex).getTop() - vertex.topExt);
				bottom = System.Math.Max(bottom, ((Rectangle)vertex).getBottom() + vertex.bottomExt);
			}

			levelsTop[level] = top;
			levelsBottom[level] = bottom;
		}

		/// <summary>
		/// Sets aboveSpace and underSpace for every item in the three queues; pipe height and y
		/// placement read these values.
		/// </summary>
		private void computeIconSpaces()
		{
			assignAboveUnder(upperQueue);
			assignAboveUnder(lowerQueue);
			assignAboveUnder(crossQueue);
		}

		/// <summary>
		/// The values 1 and -1 select the space above and the space below; a group copies its
		/// values to its members.
		/// </summary>
		private void assignAboveUnder(LayoutingQueue target)
		{
			InputIterator iterator = target.begin();
			while (!iterator.atEnd())
			{
				EdgeBase item = (EdgeBase)iterator.get();
				item.aboveSpace = IconSpacing.calculateMediumIconsHeight(item, 1);
				item.underSpace = IconSpacing.calculateMediumIconsHeight(item, -1);
				if (item is EdgesGroup)
				{
					EdgesGroup group = (EdgesGroup)item;
					foreach (Edge member in group.myEdges)
					{
						member.aboveSpace = item.aboveSpace;
						member.underSpace = item.underSpace;
					}
				}

				iterator.advance();
			}
		}

		/// <summary>
		/// Moves the lower level down by the height the pipe's queues need. The pipe above the
		/// first level counts only the lower queue; the cross queue counts only in orthogonal mode.
		/// </summary>
		private void computeStartY()
		{
			if (lowerLevel == absLevels.Length)
			{
				return;
			}

			int upperHeight = computeQueueHeight(upperQueue);
			int lowerHeight = computeQueueHeight(lowerQueue);
			int crossHeight = !options.bOrthogonalMode ? 0 : computeQueueHeight(crossQueue);
			int expansion = 0;
			if (upperLevel >= 0)
			{
				expansion += upperHeight;
				expansion += crossHeight;
			}

			expansion += lowerHeight;
			expandHorizontalPipe(upperLevel, expansion);
		}

		/// <summary>
		/// Longest chain of stacked items under the queue's order. Each item's tempInt becomes the
		/// height of its predecessors plus its own, and the maximum is returned. Predecessors must
		/// have been visited first, because their tempInt is read.
		/// </summary>
		private int computeQueueHeight(LayoutingQueue target)
		{
			int maxHeight = 0;
			InputIterator iterator = target.begin();
			while (!iterator.atEnd())
			{
				EdgeBase item = (EdgeBase)iterator.get();
				int way = !(item is Edge) ? -1 : ((Edge)item).way;
				int ownHeight = item.aboveSpace + item.underSpace;
				int height = ownHeight + options.nRectanglesSpace;
				// beforeObjects gives the items ordered before this one, or null when there are
				// none.
				InputIterator before = target.beforeObjects(item);
				if (before != null)
				{
					int ownSpace = way != 1 ? item.aboveSpace : item.underSpace;
					while (!before.atEnd())
					{
						EdgeBase previous = (EdgeBase)before.get();
						int previousSpace = way != 1 ? previous.underSpace : previous.aboveSpace;
						int distance;
						// With icons, nLinesSpace 10, nIconsSpace 4, own space 3 and previous
						// space 2 give max(4, 10 - 3 - 2) = 5; without icons the distance is
						// nLinesSpace.
						if (ownSpace > 0 || previousSpace > 0)
						{
							distance = System.Math.Max(options.nIconsSpace, options.nLinesSpace - ownSpace - previousSpace);
						}
						else
						{
							distance = options.nLinesSpace;
						}

						height = System.Math.Max(height, previous.tempInt + distance + ownHeight);
						before.advance();
					}
				}

				item.tempInt = height;
				maxHeight = System.Math.Max(maxHeight, height);
				iterator.advance();
			}

			return maxHeight;
		}

		/// <summary>
		/// The order matters. Upper and lower edges get y ranges and then y values, and only then
		/// do cross items get ranges, because those ranges are bounded by the y of upper and lower
		/// edges. Finally sortYList spreads the cross items within their ranges.
		/// </summary>
		private void computeYOrthogonal()
		{
			adjustMaxY(upperQueue);
			adjustMaxY(lowerQueue);
			computeY(upperQueue);
			computeY(lowerQueue);
			adjustMaxY(crossQueue);
			sortYList();
		}

		/// <summary>
		/// Fills minY and maxY for each item. A group's range is the intersection of its members'
		/// ranges, starting from unbounded.
		/// </summary>
		private void adjustMaxY(LayoutingQueue target)
		{
			InputIterator iterator = target.begin();
			while (!iterator.atEnd())
			{
				EdgeBase item = (EdgeBase)iterator.get();
				if (item is Edge)
				{
					adjustEdgeYRange((Edge)item);
				}
				else if (item is EdgesGroup)
				{
					EdgesGroup group = (EdgesGroup)item;
					Edge[] groupEdges = group.myEdges;
					group.minY = int.MinValue;
					group.maxY = int.MaxValue;
					for (int index = 0; index < groupEdges.Length; index++)
					{
						Edge member = groupEdges[index];
						adjustEdgeYRange(member);
						group.minY = System.Math.Max(group.minY, member.minY);
						group.maxY = System.Math.Min(group.maxY, member.maxY);
					}
				}
				else
				{
					throw new System.Exception("LNRT006");
				}

				iterator.advance();
			}
		}

		/// <summary>
		/// Computes the allowed y range of an edge. A same-level edge is limited on one side by its
		/// injections and by real vertices between its ends. A cross edge is limited by the two
		/// levels, by neighbours its horizontal run passes, and by same-level edges already placed
		/// whose spans overlap its own.
		/// </summary>
		private void adjustEdgeYRange(Edge edge)
		{
			Vertex upper = edge.vertex1;
			Vertex lower = edge.vertex2;
			if (upper.level == lower.level)
			{
				Vertex[] levelVertices = absLevels[upper.level];
				int way = edge.way;
				int from = System.Math.Min(upper.absPos, lower.absPos);
				int to = System.Math.Max(upper.absPos, lower.absPos);
				// A self loop widens the range by one on each side so the loop below checks the
				// vertex itself; absPos 3 gives from 2 and to 4, which visits index 3 only.
				if (from == to)
				{
					from--;
					to++;
				}

				// With way 1 the edge runs above the level and only maxY is limited; otherwise it
				// runs below and only minY is limited.
				if (way == 1)
				{
					int maxY = System.Math.Min(edge.getSrcInjectionY(), ((EdgeBase)edge).getDstInjectionY());
					for (int index = from + 1; index < to; index++)
					{
						Vertex between = levelVertices[index];
						if (!between.isDummy)
						{
							maxY = System.Math.Min(maxY, ((Rectangle)between).getTop() - between.topExt - options.nRectanglesSpace - edge.underSpace);
						}
					}

					edge.minY = int.MinValue;
					edge.maxY = maxY;
				}
				else
				{
					int minY = System.Math.Max(edge.getSrcInjectionY(), ((EdgeBase)edge).getDstInjectionY());
					for (int index = from + 1; index < to; index++)
					{
						Vertex between = levelVertices[index];
						if (!between.isDummy)
						{
							minY = System.Math.Max(minY, ((Rectangle)between).getBottom() + between.bottomExt + options.nRectanglesSpace + edge.aboveSpace);
						}
					}

					edge.minY = minY;
					edge.maxY = int.MaxValue;
				}
			}
			else
			{
				int upperX, lowerX;
				// Puts upper on the smaller level index and keeps each end's injection x with its
				// vertex.
				if (upper.level > lower.level)
				{
					Vertex temp = upper;
					upper = lower;
					lower = temp;
					upperX = ((EdgeBase)edge).getDstInjectionX();
					lowerX = edge.getSrcInjectionX();
				}
				else
				{
					upperX = edge.getSrcInjectionX();
					lowerX = ((EdgeBase)edge).getDstInjectionX();
				}

				int left = System.Math.Min(upperX, lowerX);
				int right = System.Math.Max(upperX, lowerX);
				int minY = ((Rectangle)upper).getBottom() + upper.bottomExt;
				int maxY = ((Rectangle)lower).getTop() - lower.topExt;
				// For an edge going right, upper-level vertices to the right of its start and
				// lower-level vertices to the left of its end are scanned. Each scan stops at the
				// first real vertex beyond the edge's span plus nRectanglesSpace. An edge going
				// left is scanned in mirror image, and a vertical edge is not scanned.
				if (upperX < lowerX)
				{
					Vertex[] upperVertices = absLevels[upperLevel];
					for (int index = upper.absPos + 1; index < upperVertices.Length; index++)
					{
						Vertex neighbour = upperVertices[index];
						if (!neighbour.isDummy)
						{
							if (((Rectangle)neighbour).getLeft() - options.nRectanglesSpace > right)
							{
								break;
							}

							minY = System.Math.Max(minY, ((Rectangle)neighbour).getBottom() + neighbour.bottomExt);
						}
					}

					Vertex[] lowerVertices = absLevels[lowerLevel];
					for (int index = lower.absPos - 1; index >= 0; index--)
					{
						Vertex neighbour = lowerVertices[index];
						if (!neighbour.isDummy)
						{
							if (((Rectangle)neighbour).getRight() + options.nRectanglesSpace < left)
							{
								break;
							}

							maxY = System.Math.Min(maxY, ((Rectangle)neighbour).getTop() - neighbour.topExt);
						}
					}
				}
				else if (upperX > lowerX)
				{
					Vertex[] upperVertices = absLevels[upperLevel];
					for (int index = upper.absPos - 1; index >= 0; index--)
					{
						Vertex neighbour = upperVertices[index];
						if (!neighbour.isDummy)
						{
							if (((Rectangle)neighbour).getRight() + options.nRectanglesSpace < left)
							{
								break;
							}

							minY = System.Math.Max(minY, ((Rectangle)neighbour).getBottom() + neighbour.bottomExt);
						}
					}

					Vertex[] lowerVertices = absLevels[lowerLevel];
					for (int index = lower.absPos + 1; index < lowerVertices.Length; index++)
					{
						Vertex neighbour = lowerVertices[index];
						if (!neighbour.isDummy)
						{
							if (((Rectangle)neighbour).getLeft() - options.nRectanglesSpace > right)
							{
								break;
							}

							maxY = System.Math.Min(maxY, ((Rectangle)neighbour).getTop() - neighbour.topExt);
						}
					}
				}

				// The span is widened by nLinesSpace, so same-level edges that come that close
				// also bound this edge's y.
				left -= options.nLinesSpace;
				right += options.nLinesSpace;
				InputIterator upperIterator = upperQueue.begin();
				while (!upperIterator.atEnd())
				{
					Edge other = (Edge)upperIterator.get();
					int otherSrcX = other.getSrcInjectionX();
					int otherDstX = ((EdgeBase)other).getDstInjectionX();
					// An upper-queue edge counts unless both of its ends lie on the same side
					// outside the widened span; for example, with the span 100..200, an edge from
					// 150 to 250 counts.
					if (!(otherSrcX <= left && otherDstX <= left || otherSrcX >= right && otherDstX >= right))
					{
						minY = System.Math.Max(minY, other.y);
					}

					upperIterator.advance();
				}

				InputIterator lowerIterator = lowerQueue.begin();
				while (!lowerIterator.atEnd())
				{
					Edge other = (Edge)lowerIterator.get();
					int otherSrcX = other.getSrcInjectionX();
					int otherDstX = ((EdgeBase)other).getDstInjectionX();
					if (!(otherSrcX <= left && otherDstX <= left || otherSrcX >= right && otherDstX >= right))
					{
						maxY = System.Math.Min(maxY, other.y);
					}

					lowerIterator.advance();
				}

				// Both bounds keep nRectanglesSpace plus the edge's own icon space clear of the
				// obstacles.
				edge.minY = minY + options.nRectanglesSpace + edge.aboveSpace;
				edge.maxY = maxY - options.nRectanglesSpace - edge.underSpace;
			}
		}

		/// <summary>
		/// Places each item as close to its allowed limit as its predecessors permit. Way 1 items
		/// start at maxY and move up; all others, groups included, start at minY and move down.
		/// </summary>
		private void computeY(LayoutingQueue target)
		{
			InputIterator iterator = target.begin();
			while (!iterator.atEnd())
			{
				EdgeBase item = (EdgeBase)iterator.get();
				int way = !(item is Edge) ? -1 : ((Edge)item).way;
				int y = way != 1 ? item.minY : item.maxY;
				InputIterator before = target.beforeObjects(item);
				if (before != null)
				{
					int ownSpace = way != 1 ? item.aboveSpace : item.underSpace;
					while (!before.atEnd())
					{
						EdgeBase previous = (EdgeBase)before.get();
						int previousSpace = way != 1 ? previous.underSpace : previous.aboveSpace;
						int distance = options.nLinesSpace;
						// Icon spaces widen the gap: nLinesSpace 10, spaces 3 and 2 and
						// nIconsSpace 4 give max(10, 9) = 10.
						if (ownSpace > 0 || previousSpace > 0)
						{
							distance = System.Math.Max(distance, ownSpace + previousSpace + options.nIconsSpace);
						}

						if (way == 1)
						{
							y = System.Math.Min(y, previous.y - distance);
						}
						else
						{
							y = System.Math.Max(y, previous.y + distance);
						}

						before.advance();
					}
				}

				item.y = y;
				iterator.advance();
			}
		}

		/// <summary>
		/// Spreads cross items between their y limits. Each round takes the unplaced item with the
		/// least room below, builds the tight stack of unplaced items above it up to a fixed
		/// anchor, and spaces that stack evenly over the available height. Placed items stay fixed
		/// and bound later stacks.
		/// </summary>
		private void sortYList()
		{
			// tempFlag marks placed items, tempInt holds an item's downward slack with -1 meaning
			// stale, and y starts at minY.
			InputIterator iterator = crossQueue.begin();
			while (!iterator.atEnd())
			{
				EdgeBase item = (EdgeBase)iterator.get();
				item.tempFlag = false;
				item.tempInt = -1;
				item.y = item.minY;
				iterator.advance();
			}

			int placed = 0;
			List<EdgeBase> chain = new List<EdgeBase>();
			int[] gaps = new int[crossQueue.size() + 1];
			// Each round places at least one item, so the loop ends after at most one round per
			// item.
			while (placed < crossQueue.size())
			{
				int minSlack = int.MaxValue;
				EdgeBase tightest = null;
				InputIterator items = crossQueue.begin();
				while (!items.atEnd())
				{
					EdgeBase item = (EdgeBase)items.get();
					// Stale items get their slack recomputed. Unplaced successors are pushed down
					// to keep their gap and are marked stale; placed successors cap the slack.
					if (item.tempInt < 0)
					{
						int slack = item.maxY - item.y;
						InputIterator after = crossQueue.afterObjects(item);
						if (after != null)
						{
							while (!after.atEnd())
							{
								EdgeBase next = (EdgeBase)after.get();
								int gap = System.Math.Max(item.underSpace + next.aboveSpace + options.nIconsSpace, options.nLinesSpace);
								if (next.tempFlag)
								{
									slack = System.Math.Min(slack, next.y - item.y - gap);
								}
								else
								{
									int lowest = item.y + gap;
									if (next.y < lowest)
									{
										next.y = lowest;
										next.tempInt = -1;
									}
								}

								after.advance();
							}
						}

						// Negative slack means the stacked minimum gaps cannot fit below maxY, and
						// layout stops.
						if (slack < 0)
						{
							throw new System.Exception("LNRT007");
						}

						item.tempInt = slack;
						// A freshly placed item caps the slack of the unplaced items before it,
						// and the tightest of them becomes a candidate.
						if (item.tempFlag)
						{
							InputIterator before = crossQueue.allBeforeObjects(item);
							if (before != null)
							{
								while (!before.atEnd())
								{
									EdgeBase previous = (EdgeBase)before.get();
									if (!previous.tempFlag)
									{
										int gap = System.Math.Max(item.aboveSpace + previous.underSpace + options.nIconsSpace, options.nLinesSpace);
										slack = item.y - previous.y - gap;
										if (slack < 0)
										{
											throw new System.Exception("LNRT008");
										}

										if (previous.tempInt > slack)
										{
											previous.tempInt = slack;
											if (minSlack > slack)
											{
												minSlack = slack;
												tightest = previous;
											}
										}
									}

									before.advance();
								}
							}
						}
					}

					// Among unplaced items the one with the least slack wins; its stack is placed
					// this round.
					if (!item.tempFlag && minSlack > item.tempInt)
					{
						minSlack = item.tempInt;
						tightest = item;
					}

					items.advance();
				}

				chain.Clear();
				int total = minSlack;
				int maxGap = 0;
				int start = 0;
				EdgeBase current = tightest;
				int gapSize = 0;
				// The gap under the tightest item comes either from its maxY bound or from the
				// placed successor that set its slack. If neither matches, the bookkeeping is
				// inconsistent and an exception is thrown.
				if (current.maxY == current.y + minSlack)
				{
					gapSize = current.underSpace + options.nRectanglesSpace;
				}
				else
				{
					InputIterator following = crossQueue.afterObjects(current);
					while (!following.atEnd())
					{
						EdgeBase fixedNext = (EdgeBase)following.get();
						if (fixedNext.tempFlag)
						{
							gapSize = System.Math.Max(current.underSpace + fixedNext.aboveSpace + options.nIconsSpace, options.nLinesSpace);
							if (fixedNext.y - current.y - gapSize == minSlack)
							{
								break;
							}
						}

						following.advance();
					}

					if (following.atEnd())
					{
						throw new System.Exception("LNRT009");
					}
				}

				// gaps[i] is the gap below chain[i], and gaps[count] is the gap above the topmost
				// item. total collects all gaps plus the slack, which is the height being shared
				// out.
				gaps[0] = gapSize;
				total += gapSize;
				maxGap = System.Math.Max(maxGap, gapSize);

				// The chain is extended upward through predecessors exactly one gap away, until an
				// item sits at its minY or the next item up is already placed; start is the
				// anchor's y.
				bool chainClosed = false;
				while (!chainClosed)
				{
					chain.Add(current);
					if (current.y == current.minY)
					{
						gapSize = current.aboveSpace + options.nRectanglesSpace;
						gaps[chain.Count] = gapSize;
						total += gapSize;
						maxGap = System.Math.Max(maxGap, gapSize);
						start = current.minY - gapSize;
						chainClosed = true;
					}
					else
					{
						InputIterator preceding = crossQueue.beforeObjects(current);
						bool linked = false;
						while (!preceding.atEnd())
						{
							EdgeBase previousItem = (EdgeBase)preceding.get();
							gapSize = System.Math.Max(current.aboveSpace + previousItem.underSpace + options.nIconsSpace, options.nLinesSpace);
							if (current.y - previousItem.y == gapSize)
							{
								gaps[chain.Count] = gapSize;
								total += gapSize;
								maxGap = System.Math.Max(maxGap, gapSize);
								if (previousItem.tempFlag)
								{
									start = previousItem.y;
									chainClosed = true;
								}
								else
								{
									current = previousItem;
								}

								linked = true;
								break;
							}

							preceding.advance();
						}

						if (!linked)
						{
							throw new System.Exception("LNRT010");
						}
					}
				}

				int count = chain.Count;
				// If even spacing would make some gap smaller than required, the largest required
				// gaps are fixed at their size and the rest are re-divided. For example, gaps 30,
				// 5, 5 with total 60 fix 30 and split 30 over two gaps.
				if (maxGap * (count + 1) > total)
				{
					int[] fixedGaps = new int[count + 1];
					for (int index = 0; index < fixedGaps.Length; index++)
					{
						fixedGaps[index] = -1;
					}

					// freeCount + 1 is the number of gaps still free, because there are count + 1
					// gaps in all.
					int freeCount = count;
					do
					{
						for (int index = 0; index < fixedGaps.Length; index++)
						{
							if (fixedGaps[index] < 0 && gaps[index] == maxGap)
							{
								fixedGaps[index] = maxGap;
								freeCount--;
								total -= maxGap;
							}
						}

						if (freeCount == 0)
						{
							break;
						}

						maxGap = int.MinValue;
						for (int index = 0; index < fixedGaps.Length; index++)
						{
							if (fixedGaps[index] < 0)
							{
								maxGap = System.Math.Max(maxGap, gaps[index]);
							}
						}
					}
					while (maxGap * (freeCount + 1) > total);

					// Items are placed from the top, since the chain was built bottom-up. Each
					// step adds the fixed gap above it or one share of the free height; in the
					// example the two items land at start + 15 and start + 30.
					int freeSteps = 0;
					int position = start;
					for (int index = 0; index < count; index++)
					{
						int fixedGap = fixedGaps[count - index];
						if (fixedGap >= 0)
						{
							position += fixedGap;
						}
						else
						{
							freeSteps++;
						}

						EdgeBase last = chain[chain.Count - 1];
						chain.RemoveAt(chain.Count - 1);
						last.y = position + freeSteps * total / (freeCount + 1);
						last.tempFlag = true;
						last.tempInt = -1;
					}
				}
				else
				{
					// Even spacing: start 100, total 60 and two items give y 120 and 140.
					for (int index = 1; index <= count; index++)
					{
						int newY = start + index * total / (count + 1);
						EdgeBase last = chain[chain.Count - 1];
						chain.RemoveAt(chain.Count - 1);
						last.y = newY;
						last.tempFlag = true;
						last.tempInt = -1;
					}
				}

				// Placed items keep tempInt -1, so the next round revisits them and lets them cap
				// their predecessors' slack.
				placed += count;
			}
		}

		/// <summary>
		/// Moves level + 1 down by amount from its current top and refreshes its extents; levels
		/// further down are placed again when their own pass runs.
		/// </summary>
		private void expandHorizontalPipe(int level, int amount)
		{
			// There is no level below the last one to move, so an expansion request while routing
			// the pipe below the last level ends in this exception.
			if (level >= absLevels.Length - 1)
			{
				throw new System.Exception("LNRT011");
			}

			if (amount == 0)
			{
				return;
			}

			yAssigner.assignYCoords(level + 1, levelsTop[level + 1] + amount);
			assignYLevel(level + 1);
		}
	}
}
