/*
 * Computes a straight two-point skeleton for a new body of a simple edge, with its ends placed on
 * sides of the two vertex boxes so that it avoids edges already attached there.
 * calculateEdgeAttach drives each run: init_data classifies how the boxes overlap and picks the
 * attach sides, collect_data sorts each vertex's incident edges into left, center and right lists
 * ordered by attach point, one of three builders writes newBody, and reset clears everything. All
 * working state lives in static fields that each call overwrites, so the helpers depend on
 * init_data and collect_data having already run in the same call. A position on a side is one
 * coordinate taken along that side, and IncidentEdgeInfo records such positions for each incident
 * edge.
 */
namespace com.tormera.modules.impl.nlayout.graph.edge
{
  using Vertex = com.tormera.modules.nlayout.graph.Vertex;
  using SimpleEdge = com.tormera.modules.nlayout.graph.SimpleEdge;
  using SimpleEdgeBody = com.tormera.modules.nlayout.graph.edge.SimpleEdgeBody;
  using Edge = com.tormera.modules.nlayout.graph.Edge;
  using EdgeSegmentLine = com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine;
  using GraphElementId = com.tormera.modules.nlayout.identification.GraphElementId;
  using Graph = com.tormera.modules.nlayout.graph.Graph;
  using LineSegment = com.tormera.modules.nlayout.geometry.LineSegment;
  using LineSegmentFilter = com.tormera.modules.nlayout.geometry.LineSegmentFilter;
  using PlaneLine = com.tormera.modules.nlayout.geometry.PlaneLine;
  using PlaneSegment = com.tormera.modules.nlayout.geometry.PlaneSegment;
  using BoxInfo = com.tormera.modules.nlayout.geometry.BoxInfo;
  using CollectionUtil = com.tormera.modules.impl.nlayout.util.operation.CollectionUtil;
  using ListUtil = com.tormera.modules.nlayout.geometry.ListUtil;
  using SortCenter = com.tormera.modules.impl.nlayout.util.operation.SortCenter;
  using Utilities = com.ms.vjsharp.util.Utilities;
  using Math = java.lang.Math;
  using Rectangle = java.awt.Rectangle;
  using Point = java.awt.Point;
  using ArrayList = java.util.ArrayList;
  using Iterator = java.util.Iterator;

/**
 * CaseNames:
 * y_intersectig
 * x_intersectig
 * left angling
 * right angling
 *
 * ObstacleTypeNames :
 * left
 * right
 *
 * line/point coordinate = x | y
 *
 * case = 1 | 2 |  4 | 16
 * point = left | centr | right
 *
 */
/**
 * The class for angling new edges.
 */
public class EdgeAttacher
{
    /**
     * returns a new PlaneSegment for new EdgeBody,
     * If new body sceleton isn't defined, returns null
     *
     * @param edge source egde
     */
    public static PlaneSegment calculateEdgeAttach(SimpleEdge edge)
    {
      // init_data fails, and this method returns null without calling reset, when the edge, its
      // parent graph or either vertex's bounds is null.
      if (init_data(edge))
      {
        collect_data();
        // Boxes that overlap on both axes get a short body between their nearest aligned sides.
        // Overlap on one axis gets a straight or angled body across the facing sides. No overlap,
        // whether left or right angling, goes to make_right_angling_body.
        if (case_ == CASE_BOXES_INTERSECTING)
        {
          make_y_intersecting_body();
        }
        else if (case_ == CASE_X_INTERSECTIG || case_ == CASE_Y_INTERSECTIG)
        {
          make_left_angling_body();
        }
        else
        {
          make_right_angling_body();
        }
        PlaneSegment new_body = null;
        // The builders work on boxes that init_data may have swapped, so for a reversed edge the
        // end points are swapped back here. The result then runs from the edge's own start vertex
        // to its end vertex.
        if (newBody != null)
        {
          if (edgeIsReversed)
            new_body = new PlaneSegment(newBody.getEndPoint(),newBody.getStartPoint());
          else
            new_body = new PlaneSegment(newBody);
        }
        // reset runs before returning so that no box, list or slope from this edge carries into
        // the next call; the returned value is a PlaneSegment built here, not the newBody field.
        reset();
        return new_body;
      }
      return null;
    }

    /**
     * Distribute input edge datas.
     *
     * @param edge input edge
     */
    private static bool init_data(SimpleEdge edge)
    {
      // Returns true only when the edge, its graph and both vertex bounds exist. It then fills the
      // boxes, the case, the side codes and side segments, and for the angling cases the slope
      // threshold.
      Graph g;
      if (edge == null || (g = edge.getParentGraph()) == null)
        return false;
      else
      {
        mainEdge = edge;
        graph = g;
        Vertex vertex;
        startBox  = (vertex = mainEdge.getStartVertex()) != null ? vertex.getBounds() : null ;
        endBox    = (vertex = mainEdge.getEndVertex()) != null ? vertex.getBounds() : null;
        if (startBox == null || endBox == null)
          return false;

        // Both are cleared here because only reverseEdgeInitData sets the flag and only the
        // one-axis cases set intersection below.
        edgeIsReversed = false;
        intersection = null;

        LineSegment x,y;

        x = BoxInfo.getBoxesXIntersection(startBox,endBox);
        y = BoxInfo.getBoxesYIntersection(startBox,endBox);
        // The case follows from which of the two overlap segments exist. In every case but the
        // first, the boxes may be swapped so that startBox holds the larger y (the larger x in the
        // y-only case) before the side codes are fixed.
        if (x != null && y != null)
        {
          case_ = CASE_BOXES_INTERSECTING;
        }
        else if (x != null && y == null)
        {
          case_ = CASE_X_INTERSECTIG;
          // intersection keeps this overlap range; make_left_angling_body cuts it into spans
          // through which a straight body can run.
          intersection = x;
          if (startBox.y < endBox.y)
            reverseEdgeInitData();
          startAttachSide     = 12;
          endAttachSide       = 16;
        }
        else if(x == null && y != null)
        {
          case_ = CASE_Y_INTERSECTIG;
          intersection = y;
          if (startBox.x < endBox.x)
            reverseEdgeInitData();
          startAttachSide     = 18;
          endAttachSide       = 14;
        }
        else
        {
          // With no overlap the side codes are those of the x-only case, and the swap again
          // depends only on y. The left or right angling case is then picked from the x order of
          // the boxes as they stand after the swap.
          Point sbc;
          Point ebc;
          startAttachSide   = 12;
          endAttachSide     = 16;
          if (startBox.y < endBox.y)
            reverseEdgeInitData();
          if (startBox.x < endBox.x)
          {
            sbc = BoxInfo.getCorner(startBox,13);
            ebc = BoxInfo.getCorner(endBox,17);
            // The threshold is getTG of the line through the two corners; removeObstacles later
            // compares each incident edge's own getTG against it to split edges into two groups.
            TgOfExtentLinesIntersection  = getTG(sbc,ebc);
            case_ = CASE_RIGHT_ANGLING;
          }
          else
          {
            sbc = BoxInfo.getCorner(startBox,11);
            ebc = BoxInfo.getCorner(endBox,15);
            TgOfExtentLinesIntersection  = getTG(sbc,ebc);
            case_ = CASE_LEFT_ANGLING;
          }

        }
        // The side segments are taken after any swap, so they belong to startBox and endBox as
        // those fields now stand.
        startAttachSegment  = BoxInfo.getSideLine(startBox,startAttachSide);
        endAttachSegment    = BoxInfo.getSideLine(endBox,endAttachSide);
        return true;
      }
    }

    /**
     * swaps main and i/o edge data if edge is reversed
     */
    private static void reverseEdgeInitData()
    {
      // Only the boxes and the flag change; getStartVertex and getEndVertex read the flag, so
      // vertex ids keep following the boxes.
      Rectangle rect  = startBox;
      startBox       = endBox;
      endBox         = rect;
      edgeIsReversed = true;
    }

    public static double getTG(Point p1, Point p2)
    {
      // Taking the absolute value drops the sign of ctgPHY, so edges leaning either way are
      // compared by magnitude alone.
      double res = Math.abs((new PlaneLine(p1, p2)).ctgPHY());
      return res;
    }

    /**
     * Collects data for incident edges
     */
    private static void collect_data()
    {
      // Slot k of the array receives the edges whose guide case is k, so LEFT_EDGE, CENTER_EDGE
      // and RIGHT_EDGE must stay 0, 1 and 2; a slot that receives no edge stays null.
      ArrayList[] list = new ArrayList[3];
      // getStartVertex honours edgeIsReversed, so this vertex id matches startBox and the side
      // chosen for it.
      collectDataForEdges(getStartVertex().getId(),startBox,startAttachSide,startAttachSegment,graph,list);
      startIncidentEdgesForCaseLeft   = list[0];
      startIncidentEdgesForCaseCenter = list[1];
      startIncidentEdgesForCaseRight  = list[2];
      startIncidentEdgesForCaseLeft   = sortElementsInArray(startIncidentEdgesForCaseLeft);
      startIncidentEdgesForCaseCenter = sortElementsInArray(startIncidentEdgesForCaseCenter);
      startIncidentEdgesForCaseRight  = sortElementsInArray(startIncidentEdgesForCaseRight);
      // The slots must be nulled before the second call. collectDataForEdges only creates a list
      // for a null slot, so otherwise the end vertex's edges would be appended to the lists just
      // handed to the start fields.
      list[0] = null; list[1] = null; list[2] = null;
      collectDataForEdges(getEndVertex().getId(),endBox,endAttachSide,endAttachSegment,graph,list);
      endIncidentEdgesForCaseLeft         = list[0];
      endIncidentEdgesForCaseCenter       = list[1];
      endIncidentEdgesForCaseRight        = list[2];
      endIncidentEdgesForCaseLeft         = sortElementsInArray(endIncidentEdgesForCaseLeft);
      endIncidentEdgesForCaseCenter       = sortElementsInArray(endIncidentEdgesForCaseCenter);
      endIncidentEdgesForCaseRight        = sortElementsInArray(endIncidentEdgesForCaseRight);
      list[0] = null;
      list[1] = null;
      list[2] = null;
    }

    /**
     * sorts list of incident edges info by attach points
     */
    private static ArrayList sortElementsInArray(ArrayList guidePointsList)
    {
      // The keys are the attach points in list order. Later code reads index 0 as the lowest
      // attach point and the last index as the highest, so every bucket depends on this ordering.
      int[] keys = extractKeys(guidePointsList);
      ArrayList list = SortCenter.sort(guidePointsList,keys,true);
      return list;
    }

    /**
     * collect info about edges items
     * @param id
     * @param mainVertexShape
     * @param mainAttachSide
     * @param mainAttachSideSegment
     * @param graph
     * @param list
     */
    private static void collectDataForEdges(GraphElementId id, Rectangle mainVertexShape, sbyte mainAttachSide, LineSegment mainAttachSideSegment, Graph graph, ArrayList[] list)
    {
      // Both simple and semi edges touching the vertex are gathered; an edge is kept only if its
      // end segment at this vertex is valid and lies on the chosen side.
      ArrayList edgesList = new ArrayList();

      ListUtil.addAll(edgesList,graph.getIncidentSimpleEdges(id));
      ListUtil.addAll(edgesList,graph.getIncidentSemiEdges(id));
      for (int j = 0 ; j < edgesList.size() ; ++j)
      {
        Edge ed = (Edge)edgesList.get(j);
        IncidentEdgeInfo info = IncidentEdgeInfo.createInfoIfAttachIsValid(ed,id,mainVertexShape,mainAttachSide,mainAttachSideSegment);
        if (info == null)  continue;
        sbyte guideCase =  info.getGuideCase();
        // Buckets are created only on first use, which is why a guide case with no edges leaves a
        // null slot.
        if (list[guideCase] == null) list[guideCase] = new ArrayList();
        list[guideCase].add(info);
      }
    }

    private static void make_y_intersecting_body()
    {
      // The locals keep their names as given: yIntersection holds the getBoxesXIntersection
      // segment and xIntersection the getBoxesYIntersection segment. Both exist in this case.
      LineSegment yIntersection = BoxInfo.getBoxesXIntersection(startBox,endBox);
      LineSegment xIntersection = BoxInfo.getBoxesYIntersection(startBox,endBox);
      // gdistance starts as the gap between startBox.y and endBox.y. The y+height gap, the x gap
      // and the x+width gap each replace it only when strictly smaller, so ties keep the earlier
      // candidate.
      int gdistance = Math.abs(startBox.y - endBox.y);
      int startAttachPoint = Utilities.floatToInt(yIntersection.getCenter());
      int endAttachPoint = startAttachPoint;
      int startGuidePoint = startBox.y;
      int endGuidePoint = endBox.y;

      int temp;

      // define min gidance

      temp = Math.abs(startBox.y + startBox.height - endBox.y - endBox.height);

      // Example: start (0,0,100,50) and end (20,10,100,50). The y gap is 10. The y+height gap is
      // also 10 and does not replace it. Both x gaps are 20. The body therefore joins y 0 to y 10
      // at the center of yIntersection.
      if (temp < gdistance)
      {
        gdistance = temp;
        startGuidePoint = startBox.y + startBox.height;
        endGuidePoint = endBox.y + endBox.height;
      }

      // An x candidate switches the layout. Both points then take the center of xIntersection as
      // their y value, and the matching box x edges as their x values.
      temp = Math.abs(startBox.x - endBox.x);
      if (temp < gdistance)
      {
        gdistance = temp;
        endGuidePoint = Utilities.floatToInt(xIntersection.getCenter());
        startGuidePoint = endGuidePoint;
        startAttachPoint = startBox.x;
        endAttachPoint = endBox.x;
      }
      temp = Math.abs(startBox.x + startBox.width - endBox.x - endBox.width);
      if (temp < gdistance)
      {
        gdistance = temp;
        endGuidePoint = Utilities.floatToInt(xIntersection.getCenter());
        startGuidePoint = endGuidePoint;
        startAttachPoint = startBox.x + startBox.width;
        endAttachPoint = endBox.x + endBox.width;
      }

      // make new skeleton
      newBody = new PlaneSegment(new Point(startAttachPoint,startGuidePoint),new Point(endAttachPoint,endGuidePoint));
    }

    /**
     * cuts the free segments by the nearest left and right incident edges
     * @param segments
     * @param leftEdges
     * @param rightEdges
     */
    private static void cutSegmentsByEdges(ArrayList segments, ArrayList leftEdges, ArrayList rightEdges)
    {
      // The segments are ascending and touching. The left pass takes the highest left-edge attach
      // point apl, drops segments lying wholly below it and raises the start of the first segment
      // that crosses it. It then stops, because the later segments lie above apl.
      if (!CollectionUtil.arrayIsEmpty(leftEdges))
      {
        int apl = ((IncidentEdgeInfo)leftEdges.get(leftEdges.size() - 1)).getAttachPoint();
        for (int i = 0 ; i < segments.size() ; ++i)
        {
          LineSegment s = (LineSegment)segments.get(i);
          if (s.getMax() < apl)
          {
            // remove(i--) steps back so that the element sliding into slot i is checked next.
            segments.remove(i--);
          }
          else if (s.getMin() < apl)
          {
            s.setMin(apl);
            break;
          }

        }
      }

      // The right pass takes the lowest right-edge attach point apr, drops segments lying wholly
      // above it and lowers the end of any that cross it. Example: [0,30],[30,60],[60,100] with
      // apl 40 and apr 80 become [40,60],[60,80].
      if (!CollectionUtil.arrayIsEmpty(rightEdges))
      {
        int apr = ((IncidentEdgeInfo)rightEdges.get(0)).getAttachPoint();
        for (int i = 0 ; i < segments.size() ; ++i)
        {
          LineSegment s = (LineSegment)segments.get(i);
          if (s.getMin() > apr)
          {
            segments.remove(i--);
          }
          else if (s.getMax() > apr)
          {
            s.setMax(apr);
          }
        }
      }
    }


    private static void make_left_angling_body()
    {
      // The shared range is cut at every attach point of center edges, once for each side. This
      // gives spans through which a straight body can pass without landing on an existing attach
      // point.
      ArrayList startSegments = getListOfSegments(intersection, extractKeys(startIncidentEdgesForCaseCenter));
      ArrayList endSegments = getListOfSegments(intersection, extractKeys(endIncidentEdgesForCaseCenter));
      // Left and right bucket edges clip the spans only when the start side is horizontal;
      // otherwise the spans keep the full intersection range.
      if (BoxInfo.sideIsHorizontal(startAttachSide))
      {
        cutSegmentsByEdges(startSegments, startIncidentEdgesForCaseLeft, startIncidentEdgesForCaseRight);
        cutSegmentsByEdges(endSegments, endIncidentEdgesForCaseLeft, endIncidentEdgesForCaseRight);
      }

      // The common list holds only the stretches that are free on both sides at once.
      ArrayList commonSegmentList = intersectListsOfSegments(startSegments.iterator(), endSegments.iterator());
      Debug.logMe("\n@\ncommonStraightArea  = \n" + commonSegmentList, false);

      int rad = 10;

      // minAngl is a tenth of the shorter attach side, but never below 7. Sides of 200 and 120
      // give 12, and any side shorter than 70 gives 7.
      int minAngl = Math.max(7,Utilities.doubleToInt(Math.min(BoxInfo.getSideLength(startBox,startAttachSide)/(double)rad,
                                                              BoxInfo.getSideLength(endBox,endAttachSide)/(double)rad)));
      // The filter runs when there are several spans, or when the single span is at least
      // minAngl/3 long (integer division); a single shorter span is left untouched. With minAngl
      // 12, a lone span of length 3 stays unfiltered, while one of length 8 goes to the filter,
      // whose checkCondition accepts only lengths of 12 or more.
      if (commonSegmentList.size() > 1 || (commonSegmentList.size() == 1 && ((LineSegment)commonSegmentList.get(0)).getLength() >= (minAngl/3)))
      {
        LineSegmentFilter filter_ = new NarrowAreaFilter(minAngl);
        LineSegment.filterSegments(commonSegmentList, filter_);
      }

      // With no usable straight span, the start and end points are picked from free positions near
      // the ends of the intersection. The body then either crosses the range diagonally or sits at
      // one end of it.
      if (commonSegmentList.size() == 0)
      {
        bool makeWideAngle = true;
        bool makeWideOppositeAngle = true;
        // A wide angle at an end is possible only when the intersection does not already begin or
        // end at the start side's own limit.
        if (intersection.getMin() == startAttachSegment.getMin()) makeWideAngle = false;
        if (intersection.getMax() == startAttachSegment.getMax()) makeWideOppositeAngle = false;
        // canpr and ocanpr stretch the intersection for the start and end sides. The lowest
        // right-bucket attach point can lower the minimum, and the highest left-bucket attach
        // point can raise the maximum. Empty buckets yield int.MaxValue or int.MinValue and leave
        // that end unchanged.
        LineSegment canpr = new LineSegment(Math.min(intersection.getMin(),(float)getMinAttachPoint(startIncidentEdgesForCaseRight)),
                                            Math.max(intersection.getMax(),(float)getMaxAttachPoint(startIncidentEdgesForCaseLeft)));
        LineSegment ocanpr = new LineSegment(Math.min(intersection.getMin(),(float)getMinAttachPoint(endIncidentEdgesForCaseRight)),
                                             Math.max(intersection.getMax(),(float)getMaxAttachPoint(endIncidentEdgesForCaseLeft)));

        // Each flag is 1 when a bucket pushed its range past the intersection. distStart and
        // distEnd cover the start side's low and high ends; ostt and oedd cover the end side's low
        // and high ends.
        int distStart = intersection.getMin() != canpr.getMin() ? 1 : 0;
        int distEnd = intersection.getMax() != canpr.getMax() ? 1 : 0;
        int ostt = intersection.getMin() != ocanpr.getMin() ? 1 : 0;
        int oedd = intersection.getMax() != ocanpr.getMax() ? 1 : 0;

        // On the start side, each point is the nearest free position from getPointWithoutObstacle
        // when the matching wide-angle flag allows it, and the side's own limit otherwise; canpr
        // is then widened to take in both points.
        int firstPointAngleLeftAttach = makeWideAngle ? getPointWithoutObstacle(Utilities.floatToInt(intersection.getMin()), false, true) : Utilities.floatToInt(startAttachSegment.getMin());
        int firstPointAngleRightAttach = makeWideOppositeAngle ? getPointWithoutObstacle(Utilities.floatToInt(intersection.getMax()), true, true) : Utilities.floatToInt(startAttachSegment.getMax());
        canpr.setMax(Math.max((float)firstPointAngleLeftAttach,canpr.getMax()));
        canpr.setMin(Math.min((float)firstPointAngleRightAttach,canpr.getMin()));

        // The end side uses the inverted flags. Where the start side searches for a free point,
        // the end side takes its side limit, and the reverse.
        int firstPointOppositeAngleLeftAttach = !makeWideAngle ? getPointWithoutObstacle(Utilities.floatToInt(intersection.getMin()), false, false) : Utilities.floatToInt(endAttachSegment.getMin());
        int firstPointOppositeAngleRightAttach = !makeWideOppositeAngle ? getPointWithoutObstacle(Utilities.floatToInt(intersection.getMax()), true, false) : Utilities.floatToInt(endAttachSegment.getMax());
        ocanpr.setMax(Math.max((float)firstPointOppositeAngleLeftAttach,ocanpr.getMax()));
        ocanpr.setMin(Math.min((float)firstPointOppositeAngleRightAttach,ocanpr.getMin()));

        // canps totals how far the low points lie from the low ends of the two ranges, and ocanse
        // totals the same for the high points. When canps is larger the body goes to the low ends;
        // otherwise, ties included, it goes to the high ends.
        int canps = Utilities.floatToInt(Math.abs(ocanpr.getMin() - firstPointOppositeAngleLeftAttach)
                                       + Math.abs(canpr.getMin() - firstPointAngleLeftAttach));
        int ocanse = Utilities.floatToInt(Math.abs(firstPointOppositeAngleRightAttach - ocanpr.getMax())
                                        + Math.abs(firstPointAngleRightAttach - canpr.getMax()));
        // Start left-bucket edges pushed past the high end and end right-bucket edges pushed past
        // the low end, so the body crosses. It runs from 7 above canpr's top, capped at the
        // start's right free point, to 7 below ocanpr's bottom, floored at the end's left free
        // point.
        if (distEnd == 1 && ostt == 1)
        {
          newBody = new PlaneSegment(BoxInfo.getPointOnSide(startBox, startAttachSide, Utilities.floatToInt(Math.min(canpr.getMax() + 7,(float)firstPointAngleRightAttach))),
                                     BoxInfo.getPointOnSide(endBox, endAttachSide, Utilities.floatToInt(Math.max(ocanpr.getMin() - 7,(float)firstPointOppositeAngleLeftAttach)))
                                   );
        }
        else if (distStart == 1 && oedd == 1)
        {
          // This is the mirror crossing. Start right-bucket edges pushed the low end and end
          // left-bucket edges pushed the high end, so the start point sits 7 below canpr and the
          // end point 7 above ocanpr, each kept within its free point.
          newBody = new PlaneSegment(BoxInfo.getPointOnSide(startBox, startAttachSide, Utilities.floatToInt(Math.max(canpr.getMin() - 7,(float)firstPointAngleLeftAttach))),
                                     BoxInfo.getPointOnSide(endBox, endAttachSide,     Utilities.floatToInt(Math.min(ocanpr.getMax() + 7,(float)firstPointOppositeAngleRightAttach)))
                                   );

        }
        else
        {
          //
          // if common angle area more than inverted angle or inverse angle is nt exists make common angle else inverted
          //
          if ( (distStart == 1 && oedd == 0) || (distEnd == 0 && ostt == 1))
            canps = int.MaxValue;

          // Setting canps to int.MaxValue forces the low-end body below, and setting ocanse to it
          // forces the high-end body. When both are set they tie, and the high ends win.
          if ( (distEnd == 1 && ostt == 0 ) || (distStart == 0 && oedd == 1) ) ocanse = int.MaxValue;

          if (canps > ocanse)
          {
            // Both points go to the low ends, 7 below each range but not below that side's left
            // free point.
            newBody = new PlaneSegment(BoxInfo.getPointOnSide(startBox, startAttachSide, Utilities.floatToInt(Math.max(canpr.getMin() - 7,(float)firstPointAngleLeftAttach))),
                                       BoxInfo.getPointOnSide(endBox, endAttachSide,     Utilities.floatToInt(Math.max(ocanpr.getMin() - 7,(float)firstPointOppositeAngleLeftAttach)))
            );
          }
          else
          {
            // Both points go to the high ends, 7 above each range but not above that side's right
            // free point.
            newBody = new PlaneSegment(BoxInfo.getPointOnSide(startBox, startAttachSide, Utilities.floatToInt(Math.min(canpr.getMax() + 7,(float)firstPointAngleRightAttach))),
                                       BoxInfo.getPointOnSide(endBox, endAttachSide,     Utilities.floatToInt(Math.min(ocanpr.getMax() + 7,(float)firstPointOppositeAngleRightAttach)))
            );
          }
        }

      }
      else
      {
        // Both points share the center of the longest common span, so the body runs straight
        // across between the facing sides.
        int sapp = Utilities.floatToInt(LineSegment.getMaxLengthSegment(commonSegmentList).getCenter());
        newBody = new PlaneSegment(BoxInfo.getPointOnSide(startBox, startAttachSide, sapp),
                                   BoxInfo.getPointOnSide(endBox, endAttachSide, sapp)
        );
      }

    }

    /**
     * finds the attach point beside the guide point that is not covered by incident edges
     * @param guidePoint
     * @param toMax
     * @param caseIsStart
     */
    private static int getPointWithoutObstacle(int guidePoint, bool toMax, bool caseIsStart)
    {
      // Colleague edges, which join the same two vertices as the main edge, are left out, so
      // parallel edges never count as obstacles here. removeEdgeColleagues returns null for an
      // empty list, and removeObstacles then leaves both guide lists empty.
      ArrayList centerList = removeEdgeColleagues(!caseIsStart ? endIncidentEdgesForCaseCenter : startIncidentEdgesForCaseCenter);
      LineSegment attachSegment = !caseIsStart ? endAttachSegment : startAttachSegment;
      ArrayList guidesLeft = new ArrayList();
      ArrayList guidesRight = new ArrayList();
      // The center edges are split by whether their guide point lies strictly below guidePoint.
      // Both lists keep the ascending attach order.
      removeObstacles(centerList, guidesLeft, guidesRight, guidePoint);
      // Toward the minimum, the answer is the highest attach point among edges guided below;
      // toward the maximum, it is the lowest among those guided at or above. With no such edge,
      // the method falls back to the nearest left- or right-bucket edge, and then to the side's
      // own limit.
      if (!toMax && guidesLeft.size() != 0)
      {
        return ((IncidentEdgeInfo)guidesLeft.get(guidesLeft.size() - 1)).getAttachPoint();
      }
      else if (toMax && guidesRight.size() != 0)
      {
        return ((IncidentEdgeInfo)guidesRight.get(0)).getAttachPoint();
      }
      else if (!toMax)
      {
        ArrayList leftList = !caseIsStart ? endIncidentEdgesForCaseLeft : startIncidentEdgesForCaseLeft;
        return !CollectionUtil.arrayIsEmpty(leftList) ? ((IncidentEdgeInfo)leftList.get(leftList.size() - 1)).getAttachPoint() : Utilities.floatToInt(attachSegment.getMin());
      }
      else
      {
        ArrayList rightList = !caseIsStart ? endIncidentEdgesForCaseRight : startIncidentEdgesForCaseRight;
        // Like the left branch, this takes the nearest right edge, which is the first one in the
        // sorted list.
        return !CollectionUtil.arrayIsEmpty(rightList) ? ((IncidentEdgeInfo)rightList.get(0)).getAttachPoint() : Utilities.floatToInt(attachSegment.getMax());
      }
    }

    /**
     * finds the nearest attach point of the center edges behind the guide point
     * @param guidePoint
     * @param toMax
     * @param caseIsStart
     */
    private static int getNearestAttachPoint(int guidePoint, bool toMax, bool caseIsStart)
    {
      ArrayList list = removeEdgeColleagues(!caseIsStart ? endIncidentEdgesForCaseCenter : startIncidentEdgesForCaseCenter);
      removeBehindPoint(guidePoint, toMax, list);
      if (CollectionUtil.arrayIsEmpty(list))
      {
        if (!toMax)
          list = !caseIsStart ? endIncidentEdgesForCaseLeft : startIncidentEdgesForCaseLeft;
        else
          list = !caseIsStart ? endIncidentEdgesForCaseRight : startIncidentEdgesForCaseRight;
      }
      if (CollectionUtil.arrayIsEmpty(list))
      {
        if (!toMax)
          return Utilities.floatToInt(!caseIsStart ? endAttachSegment.getMin() : startAttachSegment.getMin());
        else
          return Utilities.floatToInt(!caseIsStart ? endAttachSegment.getMax() : startAttachSegment.getMax());
      }
      else if (!toMax)
        return getMaxAttachPoint(list);
      else
        return getMinAttachPoint(list);
    }

    /**
     * returns the bound of the intersection extended by the center edges parallel to the main edge
     * @param toMax
     * @param caseIsStart
     */
    private static int getColleaguesBound(bool toMax, bool caseIsStart)
    {
      ArrayList list = !caseIsStart ? getEdgeColleagues(endIncidentEdgesForCaseCenter) : getEdgeColleagues(startIncidentEdgesForCaseCenter);
      if (CollectionUtil.arrayIsEmpty(list))
        return Utilities.floatToInt(toMax ? intersection.getMax() : intersection.getMin());
      else if (!toMax)
        return Math.min(Utilities.floatToInt(intersection.getMin()), getMinAttachPoint(list));
      else
        return Math.max(Utilities.floatToInt(intersection.getMax()), getMaxAttachPoint(list));
    }

    /**
     * returns the incident edges that don't join the same vertexes as the main edge
     * @param list
     */
    private static ArrayList removeEdgeColleagues(ArrayList list)
    {
      // Input order is kept, so the result stays sorted by attach point. The main edge itself
      // counts as a colleague if it appears in the list, because it joins its own two vertices.
      ArrayList result = new ArrayList();
      if (CollectionUtil.arrayIsEmpty(list)) return null;
      for (int i = 0 ; i < list.size() ; i++)
      {
        IncidentEdgeInfo info = (IncidentEdgeInfo)list.get(i);
        if (!edgesAreColleagues(mainEdge, info.getEdge()))
          result.add(info);
      }
      return result;
    }

    /**
     * returns the incident edges that join the same vertexes as the main edge
     * @param list
     */
    private static ArrayList getEdgeColleagues(ArrayList list)
    {
      // Returns null for empty input and an empty list when no colleague is found; callers test
      // the result with arrayIsEmpty.
      ArrayList result = new ArrayList();
      if (CollectionUtil.arrayIsEmpty(list)) return null;
      for (int i = 0 ; i < list.size() ; i++)
      {
        IncidentEdgeInfo info = (IncidentEdgeInfo)list.get(i);
        if (edgesAreColleagues(mainEdge, info.getEdge()))
          result.add(info);
      }
      return result;
    }

    private static bool edgesAreColleagues(Edge edge, Edge other)
    {
      // Two edges are colleagues when they share both end vertices in either direction, compared
      // by id equality.
      GraphElementId start = edge.getStart().getId();
      GraphElementId end = edge.getEnd().getId();
      GraphElementId otherStart = other.getStart().getId();
      GraphElementId otherEnd = other.getEnd().getId();
      return (start.Equals(otherStart) && end.Equals(otherEnd)) || (start.Equals(otherEnd) && end.Equals(otherStart));
    }

    /**
     * removes from the list the edges attached behind the guide point
     * @param guidePoint
     * @param toMax
     * @param list
     */
    private static void removeBehindPoint(int guidePoint, bool toMax, ArrayList list)
    {
      if (CollectionUtil.arrayIsEmpty(list)) return;
      for (int i = 0 ; i < list.size() ; i++)
      {
        int attachPoint = ((IncidentEdgeInfo)list.get(i)).getAttachPoint();
        if (!toMax && attachPoint > guidePoint)
          list.remove(i--);
        else if (toMax && attachPoint < guidePoint)
          list.remove(i--);
      }
    }

    private static int getMinAttachPoint(ArrayList list)
    {
      // For an empty list the sentinel loses every min comparison, which canpr and ocanpr rely on;
      // otherwise the sorted order makes index 0 the lowest attach point.
      if (CollectionUtil.arrayIsEmpty(list)) return int.MaxValue;
      return ((IncidentEdgeInfo)list.get(0)).getAttachPoint();
    }

    private static int getMaxAttachPoint(ArrayList list)
    {
      // The last element is the highest attach point. An empty list gives int.MinValue, which
      // loses every max comparison.
      if (CollectionUtil.arrayIsEmpty(list)) return int.MinValue;
      return ((IncidentEdgeInfo)list.get(list.size() - 1)).getAttachPoint();
    }

    private static void make_right_angling_body()
    {
      // The start side's right bucket is searched for colleague edges when angling right, and its
      // left bucket when angling left. If any are found, the new body is stacked beside them.
      ArrayList sadvsl = getEdgeColleagues(case_ != CASE_LEFT_ANGLING ? startIncidentEdgesForCaseRight : startIncidentEdgesForCaseLeft);
      if (!CollectionUtil.arrayIsEmpty(sadvsl))
      {
        // The end side uses the other bucket in each case: the left bucket for right angling and
        // the right bucket for left angling.
        ArrayList eadvsl = getEdgeColleagues(case_ != CASE_RIGHT_ANGLING ? endIncidentEdgesForCaseRight : endIncidentEdgesForCaseLeft);
        int[] allp = extractKeys(sadvsl);
        int[] anlp = extractKeys(eadvsl);
        // smrp and sxrp are the lowest and highest colleague attach points on the start side. With
        // no end colleagues, extractKeys returns null and both end values fall back to the end
        // side's center.
        int smrp = allp[0];
        int sxrp = allp[allp.Length - 1];
        int emrp = anlp != null ? anlp[0] : Utilities.floatToInt(endAttachSegment.getCenter());
        int exrp = anlp != null ? anlp[anlp.Length - 1] : emrp;
        // Each bound is the nearest obstacle position toward min or max from
        // getObstacleForAnglingCase; whenever an obstacle is found, that bound is clamped to the
        // side center.
        int ltp = getObstacleForAnglingCase(smrp,false,true);
        int rtp = getObstacleForAnglingCase(sxrp,true,true);
        int ltep = getObstacleForAnglingCase(emrp,false,false);
        int rtep = getObstacleForAnglingCase(exrp,true,false);
        // For right angling, each point sits 7 below the lowest colleague but not below the low
        // bound; for left angling, 7 above the highest colleague but not above the high bound.
        // Example: colleagues at 40 and 55 with ltp 20 give sadr = max(20, 33) = 33.
        int sadr = case_ != CASE_LEFT_ANGLING ? Math.max(ltp,smrp - 7) : Math.min(rtp,sxrp + 7);
        int eadr = case_ != CASE_LEFT_ANGLING ? Math.max(ltep,emrp - 7) : Math.min(rtep,exrp + 7);

        newBody = new PlaneSegment(BoxInfo.getPointOnSide(startBox, startAttachSide,sadr), BoxInfo.getPointOnSide(endBox, endAttachSide,eadr));
      }
      else
      {
        // Without colleagues, each side gets a midpoint between obstacles from getAnglePoint,
        // which splits edges by the current slope threshold.
        int stap = getAnglePoint(true);
        int eep = getAnglePoint(false);
        Point cat = BoxInfo.getPointOnSide(startBox, startAttachSide,stap);
        Point cap = BoxInfo.getPointOnSide(endBox, endAttachSide,eep);
        // The threshold is replaced by the slope of this trial body, and both points are computed
        // again. The obstacle split then follows the line between the first two points rather than
        // the box corners.
        TgOfExtentLinesIntersection = getTG(cat,cap);
        stap = getAnglePoint(true);
        eep = getAnglePoint(false);
        newBody = new PlaneSegment(    BoxInfo.getPointOnSide(startBox, startAttachSide,stap),
                                       BoxInfo.getPointOnSide(endBox, endAttachSide,eep)
                                   );
      }
    }

    private static int getAnglePoint(bool left_right)
    {

      // true reads the start side's lists and segment; false reads the end side's.
      ArrayList iell = !left_right ? endIncidentEdgesForCaseRight : startIncidentEdgesForCaseRight;
      ArrayList ipater = !left_right ? endIncidentEdgesForCaseCenter : startIncidentEdgesForCaseCenter;
      ArrayList iell_ = !left_right ? endIncidentEdgesForCaseLeft : startIncidentEdgesForCaseLeft;
      LineSegment atps = !left_right ? endAttachSegment : startAttachSegment;
      // This branch keeps the point in the low half of the side. It lies midway between the higher
      // of the side minimum and the last left-bucket edge with getTG below the threshold, and the
      // lowest of the side center, the first center edge and the first left-bucket edge at or
      // above the threshold.
      if ((left_right && case_ == CASE_LEFT_ANGLING) || (!left_right && case_ == CASE_RIGHT_ANGLING))
      {
        ArrayList incidentSegmentList = iell_;
        ArrayList guidesLeft = new ArrayList();
        ArrayList guidesRight = new ArrayList();
        removeObstacles(incidentSegmentList,guidesLeft,guidesRight);
        float vm2 = atps.getMin();
        if (!CollectionUtil.arrayIsEmpty(guidesLeft))
          vm2 = Math.max(vm2,(float)((IncidentEdgeInfo)guidesLeft.get(guidesLeft.size() - 1)).getAttachPoint());
        float vx2 = atps.getCenter();
        if (!CollectionUtil.arrayIsEmpty(ipater))
          vx2 = Math.min(vx2,(float)((IncidentEdgeInfo)ipater.get(0)).getAttachPoint());
        if (!CollectionUtil.arrayIsEmpty(guidesRight))
          vx2 = Math.min(vx2,(float)((IncidentEdgeInfo)guidesRight.get(0)).getAttachPoint());
        // With no edges on a side spanning [0,100], this gives (0 + 50) / 2 = 25.
        return Utilities.floatToInt((vm2 + vx2)/2);
      }
      else
      {
        // The mirror branch uses the right bucket and stays in the high half. It lies midway
        // between the highest of the center, the last center edge and the last right-bucket edge
        // at or above the threshold, and the lower of the side maximum and the first right-bucket
        // edge below it. With no edges on [0,100] it gives 75.
        ArrayList incidentSegmentList = iell;
        ArrayList guidesLeft = new ArrayList();
        ArrayList guidesRight = new ArrayList();
        removeObstacles(incidentSegmentList, guidesLeft, guidesRight);
        float vm1 = atps.getCenter();
        if (!CollectionUtil.arrayIsEmpty(ipater))
          vm1 = Math.max(vm1,(float)((IncidentEdgeInfo)ipater.get(ipater.size() - 1)).getAttachPoint());
        if (!CollectionUtil.arrayIsEmpty(guidesRight))
          vm1 = Math.max(vm1,(float)((IncidentEdgeInfo)guidesRight.get(guidesRight.size() - 1)).getAttachPoint());
        float vx1 = atps.getMax();
        if (!CollectionUtil.arrayIsEmpty(guidesLeft))
          vx1 = Math.min(vx1,(float)((IncidentEdgeInfo)guidesLeft.get(0)).getAttachPoint());
        return Utilities.floatToInt((vm1 + vx1)/2);
      }

    }


    /**
     * splits guide list edges by the slope ratio
     * @param guideList
     * @param guidesLeft
     * @param guidesRight
     */
    private static void removeObstacles(ArrayList guideList, ArrayList guidesLeft, ArrayList guidesRight)
    {
      // Edges whose getTG is below TgOfExtentLinesIntersection go to guidesLeft; the rest, equal
      // values included, go to guidesRight, in input order. An empty input or a null output list
      // leaves both lists as they were.
      if (CollectionUtil.arrayIsEmpty(guideList) || guidesLeft == null || guidesRight == null) return ;
      for (int i = 0 ; i < guideList.size() ; ++i)
      {
        IncidentEdgeInfo info = (IncidentEdgeInfo)guideList.get(i);
        if (info.getTG() < TgOfExtentLinesIntersection)
        {
          guidesLeft.add(info);
        }
        else
        {
          guidesRight.add(info);
        }
      }
    }

    /**
     * splits guide list edges by the guide point
     * @param guideList
     * @param guidesLeft
     * @param guidesRight
     * @param guidePoint
     */
    private static void removeObstacles(ArrayList guideList, ArrayList guidesLeft, ArrayList guidesRight, int guidePoint)
    {
      // The same split, made by guide point instead of slope: guide points strictly below
      // guidePoint go left, and equal ones go right.
      if (CollectionUtil.arrayIsEmpty(guideList) || guidesLeft == null || guidesRight == null) return ;
      for (int i = 0 ; i < guideList.size() ; ++i)
      {
        IncidentEdgeInfo info = (IncidentEdgeInfo)guideList.get(i);
        if (info.getGuidePoint() < guidePoint)
        {
          guidesLeft.add(info);
        }
        else
        {
          guidesRight.add(info);
        }
      }
    }

    /**
     * @param point
     * @param coordinate
     * @return
     */
    public static int getPointCoordinate(Point point, bool coordinate)
    {
      //least significant of point coordinates
      bool x = true;
      // true selects x and false selects y. Callers pass getSideVariableCoordinate, so the value
      // is the position along the side.
      return coordinate == x ? point.x : point.y;
    }

    /**
     * @param incidentSegments
     * @param guidingSegments
     * @param guidingSegments2
     * @param guidePoint
     * @param direction
     * @return
     */
    private static IncidentEdgeInfo getObstacle(ArrayList incidentSegments, ArrayList guidingSegments, ArrayList guidingSegments2, int guidePoint, bool direction)
    {
      // The three lists are searched in the given order and the first hit wins, so an obstacle in
      // an earlier list is returned even when a later list holds a closer one.
      IncidentEdgeInfo obst = _getObstacle(incidentSegments,guidePoint,direction);
      if (obst != null) return obst;
      obst = _getObstacle(guidingSegments,guidePoint,direction);
      if (obst != null) return obst;
      obst = _getObstacle(guidingSegments2,guidePoint,direction);
      if (obst != null) return obst;
      return null;
    }

    /**
     * @param list
     * @param guidePoint
     * @param direction
     * @return
     */
    private static IncidentEdgeInfo _getObstacle(ArrayList list, int guidePoint, bool direction)
    {
      if (CollectionUtil.arrayIsEmpty(list)) return null;
      bool to_max = true;
      // Toward max, this returns the first edge whose attach point is strictly above guidePoint,
      // which is the lowest such edge in a sorted list. Toward min, it scans from the end for the
      // highest edge strictly below. An edge exactly at guidePoint is never returned.
      if (direction == to_max)
      {
        for (int i = 0 ; i < list.size() ; i++)
        {
          IncidentEdgeInfo ili = (IncidentEdgeInfo)list.get(i);
          if (ili.getAttachPoint() > guidePoint)
          {
            return ili;
          }
        }
        return null;
      }
      else
      {
        for(int i =  list.size() - 1; i > -1 ; i--)
        {
          IncidentEdgeInfo ili = (IncidentEdgeInfo)list.get(i);
          if (ili.getAttachPoint() < guidePoint)
          {
            return ili;
          }
        }
        return null;
      }

    }

    /**
     * in cas where no edges in relation weth guns spesified
     *
     * @param guidePoint
     * @param direction
     * @param caseIsStart
     * @return
     */
    public static int getObstacleForAnglingCase(int guidePoint, bool direction, bool caseIsStart)
    {
      bool to_max = true;
      // oil is the right bucket, oppositeList the center bucket and sameSideList the left bucket
      // of the chosen side. Toward max the left bucket is searched first; toward min the right
      // bucket is.
      ArrayList oil = !caseIsStart ? endIncidentEdgesForCaseRight : startIncidentEdgesForCaseRight;
      ArrayList oppositeList = !caseIsStart ? endIncidentEdgesForCaseCenter : startIncidentEdgesForCaseCenter;
      ArrayList sameSideList = !caseIsStart ? endIncidentEdgesForCaseLeft : startIncidentEdgesForCaseLeft;
      LineSegment sl = !caseIsStart ? endAttachSegment : startAttachSegment;
      //
      IncidentEdgeInfo obst = null;
      float tgc = sl.getCenter();
      // A found obstacle is clamped to the side center: by min toward max, by max toward min. On a
      // side spanning [0,100] toward max, no obstacle with guidePoint 60 gives 100, no obstacle
      // with 40 gives 50, and an obstacle at 80 gives 50.
      if (direction == to_max)
      {
        obst = getObstacle(sameSideList,oppositeList,oil,guidePoint,direction);
        if (obst == null)
          return Utilities.floatToInt(guidePoint > tgc ? sl.getMax() : sl.getCenter());
        else
          return Math.min(obst.getAttachPoint(),Utilities.floatToInt(sl.getCenter()));
      }
      else
      {
        obst = getObstacle(oil,oppositeList,sameSideList,guidePoint,direction);
        if (obst == null)
          return Utilities.floatToInt(guidePoint < tgc ? sl.getMin() : sl.getCenter());
        else
          return Math.max(obst.getAttachPoint(),Utilities.floatToInt(sl.getCenter()));
      }
    }


    /**
     * returns array of integers from AttachInfo list
     * @param list
     * @return
     */
    private static int[] extractKeys(ArrayList list)
    {
      // Returns null when arrayIsEmpty reports the list empty; otherwise returns the attach points
      // in list order.
      if (CollectionUtil.arrayIsEmpty(list)) return null;
      int[] result = new int[list.size()];
      for (int i = 0 ; i < list.size() ; i++)
      {
        IncidentEdgeInfo ill = (IncidentEdgeInfo)list.get(i);
        result[i] = ill.getAttachPoint();
      }
      return result;
    }

    /**
     * Smoothes the gaps in incident edges area
     * makes segment list that describe  not narrow space
     * @param intersection  source side cached segment
     * @param segmentAttachKeys attach points list
     * @return List of segments
     */
    private static ArrayList getListOfSegments(LineSegment intersection, int[] segmentAttachKeys)
    {

      ArrayList lh = new ArrayList();

      // With no keys, the whole intersection forms one span, built as a new segment from
      // intersection.
      if (CollectionUtil.arrayIsEmpty(segmentAttachKeys))
      {
        lh.add(new LineSegment(intersection));
        return lh;
      }
      else
      {
        float prevPoi = intersection.getMin();
        // Keys outside the intersection are skipped, and each key inside closes a span that starts
        // at the previous cut. For intersection [10,90] and keys 5, 30, 60, the spans are [10,30],
        // [30,60], [60,90].
        for (int i = 0 ; i < segmentAttachKeys.Length ; ++i)
        {
          int cp = segmentAttachKeys[i];

          if (intersection.pointBelongToSegment(cp))
          {
            lh.add(new LineSegment(prevPoi,cp));
            prevPoi = cp;
          }
        }
        // The tail span is added only when the last cut lies below the maximum.
        if (prevPoi < intersection.getMax())
          lh.add(new LineSegment(prevPoi,intersection.getMax()));
        return lh;
      }
    }

    /**
     * intersect list of area by
     * @param list1
     * @param list2
     * @return
     */
    private static ArrayList intersectListsOfSegments(Iterator list1, Iterator list2)
    {
      ArrayList lih = new ArrayList();
      // This walks two sorted segment lists that cover ranges without gaps and cuts at every end
      // point. The pieces it returns cover only the range from the larger of the two starts to
      // the smaller of the two ends.
      if (!list1.hasNext() || !list2.hasNext()) return lih;
      LineSegment curr1 = (LineSegment)list1.next(), curr2 = (LineSegment)list2.next() ;
      float prev = Math.max(curr1.getMin(), curr2.getMin());
      // Example: [0,40],[40,100] against [20,70],[70,100]. prev starts at 20; 40 ends first,
      // giving [20,40]; then 70, giving [40,70]; then both end at 100, giving [70,100].
      while (curr1 != null && curr2 != null)
      {
        float max1 = curr1.getMax(), max2 = curr2.getMax();
        // The list whose current span ends first advances; when the ends are equal, list2
        // advances.
        if (max1 < max2)
        {
          if (prev < max1)
          {
            lih.add(new LineSegment(prev,max1));
            prev = max1;
          }
          curr1 = list1.hasNext() ? (LineSegment)list1.next() : null;
        }
        else
        {
          if (prev < max2)
          {
            lih.add(new LineSegment(prev,max2));
            prev = max2;
          }
          curr2 = list2.hasNext() ? (LineSegment)list2.next() : null;
        }
      }
      return lih;
    }

    /**
     * Defines main edge start vertex [the point of view depends on edge reversed flag]
     * @return main vertex
     */
    private static Vertex getStartVertex()
    {
      // When reversed, the vertices are swapped so that they match the swapped startBox and
      // endBox.
      return edgeIsReversed  ? mainEdge.getEndVertex() :  mainEdge.getStartVertex();
    }

    /**
     * Defines main edge end vertex [the point of view depends on edge reversed flag]
     * @return main vertex
     */
    private static Vertex getEndVertex()
    {
      return edgeIsReversed  ? mainEdge.getStartVertex() :  mainEdge.getEndVertex();
    }

    private static void reset()
    {
      // Clears every field that init_data, collect_data and the builders set. Side codes go to 77
      // and the case goes to CASE_NONE.
      mainEdge = null;
      graph = null;
      newBody = null;
      startBox = null;
      endBox = null;
      startAttachSegment = null;
      endAttachSegment = null;
      startAttachSide = 77;
      endAttachSide = 77;
      edgeIsReversed = false;
      case_ = CASE_NONE;
      startIncidentEdgesForCaseLeft = null;
      startIncidentEdgesForCaseCenter = null;
      startIncidentEdgesForCaseRight = null;
      endIncidentEdgesForCaseLeft = null;
      endIncidentEdgesForCaseCenter = null;
      endIncidentEdgesForCaseRight = null;
      intersection = null;
      TgOfExtentLinesIntersection = java.lang.Double.MIN_VALUE;
    }

    /**
     * @return .
     */
    public static string stringState()
    {
      // Builds debug text from the current static state, which holds data only between init_data
      // and reset.
      java.lang.StringBuffer _buf_invar = new java.lang.StringBuffer("\n\n\t edge attacher state:\n");
      _buf_invar.append("\n.\t main edge = \n");
      _buf_invar.append(mainEdge);
      _buf_invar.append("\n.\t new body sceleton = ");
      _buf_invar.append(newBody);
      _buf_invar.append("\n.\t start box = ");
      _buf_invar.append(startBox);
      _buf_invar.append("\n.\t end box = ");
      _buf_invar.append(endBox);
      _buf_invar.append("\n.\t start attach segment = ");
      _buf_invar.append(startAttachSegment);
      _buf_invar.append("\n.\t end attach segment = ");
      _buf_invar.append(endAttachSegment);
      _buf_invar.append("\n.\t intersection = ");
      _buf_invar.append(intersection);
      _buf_invar.append("\n.\t start attach side = ");
      _buf_invar.append( BoxInfo.getSideName(startAttachSide));
      _buf_invar.append("\n.\t end attach side = ");
      _buf_invar.append( BoxInfo.getSideName(endAttachSide));
      _buf_invar.append("\n!\t edge is reversed = ");
      _buf_invar.append(edgeIsReversed);
      _buf_invar.append("\n!\t case = ");
      _buf_invar.append(getCaseName(case_));
      _buf_invar.append("\n.\t start inc edges (left) = \n");
      _buf_invar.append(startIncidentEdgesForCaseLeft);
      _buf_invar.append("\n.\t start inc edges (center) = \n");
      _buf_invar.append(startIncidentEdgesForCaseCenter);
      _buf_invar.append("\n.\t start inc edges (right) = \n");
      _buf_invar.append(startIncidentEdgesForCaseRight);
      _buf_invar.append("\n.\t end inc edges (left) = \n");
      _buf_invar.append(endIncidentEdgesForCaseLeft);
      _buf_invar.append("\n.\t end inc edges (center) = \n");
      _buf_invar.append(endIncidentEdgesForCaseCenter);
      _buf_invar.append("\n.\t end inc edges (right) = \n");
      _buf_invar.append(endIncidentEdgesForCaseRight);
      _buf_invar.append("\n.\t tg(slope ratio)  = ");
      _buf_invar.append(TgOfExtentLinesIntersection);
      _buf_invar.append("\n--------------------------------------------------------------------\n");
      return _buf_invar.ToString();
    }

    /**
     * @param aCase
     * @return
     */
    public static string getCaseName(sbyte aCase)
    {
      // CASE_BOXES_INTERSECTING (0) and CASE_NONE (7) have no label here and fall to the default.
      switch (aCase)
      {
        // 1 : case_yInters
        case 1 : return "y_intersectig";

        // 4 : cass_xinters
        case 4: return "x_intersectig";

        // 2 : caseLeftAngling
        case 2: return "left angling";

        // 16 : caseRightAngling
        case 16: return "right angling";

        default: return "unknown";
      }
    }

    /**
     * @param edgeCase
     * @return
     */
    public static string getEdgeCaseName(sbyte edgeCase)
    {
      // Labels the three guide cases that collect_data uses as bucket indexes.
      switch (edgeCase)
      {
        // 0 : LEFT_EDGE
        case LEFT_EDGE :return "left";
        // 1 : CENTER_EDGE
        case CENTER_EDGE :return "center";
        // 2 : RIGHT_EDGE
        case RIGHT_EDGE :return "right";
        default:return "unknown edge case";
      }
    }

    /**
     * @param direction
     * @return
     */
    public static string getDirectionName(bool direction)
    {
      bool x = true;
      if (direction == x) return "to max";
      else return "to min";
    }



    //-------- IncidentEdgeInfo.class ---------
    public class IncidentEdgeInfo
    {
      // This class can only be invoked when edge is starting/ending with vertex
      private Edge edge;
      // vertex id
      private GraphElementId mainVertexId;
      // guide point
      private int attachPoint, guidePoint;
      //
      private double tg;
      /// <summary>
      /// Holds one of LEFT_EDGE, CENTER_EDGE or RIGHT_EDGE, which collect_data uses as an array
      /// index.
      /// </summary>
      private sbyte guideCase;
      /// <summary>
      /// The constructor is private, so every instance comes from createInfoIfAttachIsValid with
      /// all fields filled.
      /// </summary>
      private IncidentEdgeInfo(Edge edge, GraphElementId mainVertexId)
      {
        this.edge = edge;
        this.mainVertexId = mainVertexId;
      }

      public static IncidentEdgeInfo createInfoIfAttachIsValid(Edge edge, GraphElementId mainVertexId, Rectangle mainVertexShape, sbyte mainAttachSide, LineSegment mainAttachSideSegment)
      {
        // Returns null, and the edge is skipped, when it has no body, no core segment, an invalid
        // end segment at this vertex, or an attach point off the chosen side.
        if (edge == null || edge.bodyIsEmpty())  return null;
        SimpleEdgeBody body = edge.getBody();
        // the less coreSegmentsAmount is 1
        if (body.getCoreSegmentsAmount() < 1) return null;
        //
        Point firstCore, post ;
        // An edge that starts at the vertex is read from its first core segment, any other from
        // its last. firstCore is the end that must lie on the vertex side, and post is the
        // segment's other end.
        if (edge.startsWith(mainVertexId))
        {
          EdgeSegmentLine seg = (EdgeSegmentLine)body.getFirstCoreSegment();
          if (!seg.isValid()) return null;
          firstCore = seg.getOutPoint();
          post = seg.getInPoint();
        }
        else
        {
          EdgeSegmentLine seg = (EdgeSegmentLine)body.getLastCoreSegment();
          if (!seg.isValid()) return null;
          firstCore = seg.getInPoint();
          post = seg.getOutPoint();
        }
        // attach not valid aint on cur side
        if (!BoxInfo.pointBelongToSide(mainVertexShape,mainAttachSide,firstCore)) return null;
        IncidentEdgeInfo info = new IncidentEdgeInfo(edge,mainVertexId);
        //
        bool inverse = BoxInfo.getSideVariableCoordinate(mainAttachSide);
        info.setAttachPoint(EdgeAttacher.getPointCoordinate(firstCore, inverse));
        info.setTG(EdgeAttacher.getTG(firstCore, post));
        info.setGuidePoint(EdgeAttacher.getPointCoordinate(post, inverse));
        // The sign of the guide point's distance from the side segment picks the bucket: zero
        // gives center, negative gives left and positive gives right.
        float dd = mainAttachSideSegment.getDistance(EdgeAttacher.getPointCoordinate(post, BoxInfo.getSideVariableCoordinate(mainAttachSide)));
        if (dd == 0)
          info.setGuideCase(CENTER_EDGE);
        else if (dd < 0)
          info.setGuideCase(LEFT_EDGE);
        else
          info.setGuideCase(RIGHT_EDGE);
        return info;
      }

      public virtual Edge getEdge()
      {
        return this.edge;
      }

      public virtual GraphElementId getMainVertexId()
      {
        return this.mainVertexId;
      }

      public virtual int getAttachPoint()
      {
        return this.attachPoint;
      }

      public virtual void setAttachPoint(int attachPoint)
      {
        this.attachPoint = attachPoint;
      }

      public virtual int getGuidePoint()
      {
        return guidePoint;
      }

      public virtual void setGuidePoint(int guidePoint)
      {
        this.guidePoint = guidePoint;
      }

      public virtual sbyte getGuideCase()
      {
        return guideCase;
      }

      public virtual void setGuideCase(sbyte guideCase)
      {
        this.guideCase = guideCase;
      }

      public virtual double getTG()
      {
        return tg;
      }

      public virtual void setTG(double tg)
      {
        this.tg = tg;
      }


      public override string ToString()
      {
        string s = "";
        return s;
      }
    }

    //---- NarrowAreaFilter.class ----
    public class NarrowAreaFilter : LineSegmentFilter
    {
      /// <summary>
      /// The minimum accepted span length, set to minAngl in make_left_angling_body.
      /// </summary>
      public readonly int minLength;
      public NarrowAreaFilter(int n)
      {
        minLength = n;
      }

      public virtual bool checkCondition(LineSegment segment)
      {
        // A segment of exactly minLength passes.
        bool res = segment.getLength() >= minLength ? true : false;
        return res;
      }

    }



    //--------------------private variables---------------------------
    private static SimpleEdge mainEdge;
    private static Graph graph;
    /// <summary>
    /// Written by one builder and read once by calculateEdgeAttach.
    /// </summary>
    private static PlaneSegment newBody;
    /// <summary>
    /// Holds the end vertex's bounds when edgeIsReversed is true; endBox then holds the start
    /// vertex's bounds.
    /// </summary>
    private static Rectangle startBox;
    private static Rectangle endBox;
    private static LineSegment startAttachSegment;
    private static LineSegment endAttachSegment;
    /// <summary>
    /// Side codes passed to BoxInfo; reset sets both to 77.
    /// </summary>
    private static sbyte startAttachSide;
    private static sbyte endAttachSide;
    private static bool edgeIsReversed;
    private static sbyte case_;

    /// <summary>
    /// Each bucket is sorted by attach point and is null when the vertex has no edge in it.
    /// </summary>
    private static ArrayList startIncidentEdgesForCaseLeft;
    private static ArrayList startIncidentEdgesForCaseCenter;
    private static ArrayList startIncidentEdgesForCaseRight;

    private static ArrayList endIncidentEdgesForCaseLeft;
    private static ArrayList endIncidentEdgesForCaseCenter;
    private static ArrayList endIncidentEdgesForCaseRight;

    /// <summary>
    /// The overlap range for the one-axis cases, null in the others.
    /// </summary>
    private static LineSegment intersection;
    /// <summary>
    /// The threshold read by removeObstacles, set from box corners in init_data for the angling
    /// cases and from a trial body in make_right_angling_body.
    /// </summary>
    private static double TgOfExtentLinesIntersection;

    /// <summary>
    /// Values of case_. CASE_NONE marks the cleared state, and getCaseName labels only 1, 2, 4 and
    /// 16.
    /// </summary>
    private const sbyte CASE_BOXES_INTERSECTING = 0;
    private const sbyte CASE_Y_INTERSECTIG = 1;
    private const sbyte CASE_LEFT_ANGLING = 2;
    private const sbyte CASE_X_INTERSECTIG = 4;
    private const sbyte CASE_RIGHT_ANGLING = 16;
    private const sbyte CASE_NONE = 7;

    /**
     * edge attach points
     */
    public const sbyte LEFT_EDGE = 0;
    /// <summary>
    /// These three values are also slot indexes into collect_data's three-element array.
    /// </summary>
    public const sbyte CENTER_EDGE = 1;
    public const sbyte RIGHT_EDGE = 2;
}
}
