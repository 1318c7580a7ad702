using System;
using java.util;
using java.awt;
using com.tormera.modules.nlayout;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.edge;
using com.tormera.modules.nlayout.graph.edge.affixment;
using com.tormera.modules.nlayout.geometry;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.impl.nlayout.util.operation;
using Label = com.tormera.modules.nlayout.graph.edge.Label;

namespace com.tormera.modules.impl.nlayout
{
	/// <summary>
	/// Places edge labels so that they do not overlap vertices, other labels or each other. All
	/// working state is static, so calls must not run at the same time.
	/// </summary>
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/LabelHelper;")]
	public class LabelHelperImpl : LabelHelper
	{
		// 1 - лейблы, позиционируемые относительно ребра, 2 - остальные
		private static ArrayList assignmentForMiddle1 = new ArrayList();// для середины
		private static ArrayList assignmentForIn1 = new ArrayList(); // для InPoint
		private static ArrayList assignmentForOut1 = new ArrayList(); // для OutPoint
		private static ArrayList assignmentForMiddle2 = new ArrayList();
		private static ArrayList assignmentForOut2 = new ArrayList();
		private static ArrayList assignmentForIn2 = new ArrayList();
		
		
		// структура для хранения занятых позиций
		private static ArrayList assignments = new ArrayList();
		// положение и размер проверяемого лейбла
		private static Rectangle curRect = new Rectangle(0, 0, 0, 0);

		// начальная и конечная точки для последнего линейного сегмента
		private static Point segInPoint = null;
		private static Point segOutPoint = null;

		//тангенс
		private static double tang;

		//характер наклона сегмента
		private static bool isSegVertical = false;
		
		public virtual void  positionLabels(Edge edge)
		{
			// Labels whose relative-positioning flag equals this value go to the "1" lists, all
			// others to the "2" lists.
			bool EDGE_RELATIVE = true;
			
			if (edge == null)
				return ;
			
			
			java.util.ArrayList labels = edge.getLabels();
			if (edge.bodyIsEmpty() || CollectionUtil.arrayIsEmpty(labels))
				return ;
			
			Graph graph = edge.getParentGraph();
			if (graph == null)
				return ;
			
			SimpleEdgeBody body = edge.getBody();
			java.util.List pl = CollectionUtil.getList(body.coreSegments());
			if (CollectionUtil.arrayIsEmpty(pl))
				return ;

			// распредление лейблов по назначению
			for (int i = 0; i < labels.size(); i++)
			{
				Label label = (Label) labels.get(i);
				if (label == null)
					continue;
				
				bool relPos = (label.getEdgeRelativePositioning() == EDGE_RELATIVE);
				
				if (label.getAffixmentGroup() == AffixmentGroup.FIRST)
				{
					addAssignment((!relPos)?assignmentForOut2:assignmentForOut1, label);
					
					continue;
				}
				else if (label.getAffixmentGroup() == AffixmentGroup.SECOND)
				{
					addAssignment((!relPos)?assignmentForIn2:assignmentForIn1, label);
					
					continue;
				}
				else
				{
					addAssignment((!relPos)?assignmentForMiddle2:assignmentForMiddle1, label);
				}
			}
			
			
			// обработка начала ребра (Out)
			EdgeSegmentLine segment = (EdgeSegmentLine) pl.get(0);					
			// For the start of the edge the segment is walked from its out point; with a single
			// segment only its first half is used so the start and end labels do not meet.
			segInPoint = segment.getOutPoint();
			segOutPoint = segment.getInPoint();
			if (pl.size() == 1) 
			{
				segOutPoint = GraphicalUtil.center(segInPoint, segOutPoint);
			}
			
			setLabelsProps(edge, assignmentForOut1.iterator(), assignmentForOut2.iterator());

			// обработка конца ребра (In)
			segment = (EdgeSegmentLine) pl.get(pl.size() - 1);
			segInPoint = segment.getInPoint();
			segOutPoint = segment.getOutPoint();
			if (pl.size() == 1)
			{
				segOutPoint = GraphicalUtil.center(segInPoint, segOutPoint);
			}
			
			// End labels are taken in reverse order, so the highest ordering number is placed
			// nearest the end.
			setLabelsProps(edge, CollectionUtil.getBackIterator(assignmentForIn1), CollectionUtil.getBackIterator(assignmentForIn2));
			
			// середина самого длинного сегмента
			segment = body.getLongestLineSegment();	
			// The middle labels start at the centre of the longest segment. From the centre, one
			// half goes toward the in point and the other toward the out point. On a single
			// segment each half reaches only 80% of the way.
			segInPoint = GraphicalUtil.center(segment.getOutPoint(), segment.getInPoint());
			segOutPoint = segment.getInPoint();
			if (pl.size() == 1)
			{
				segOutPoint = GraphicalUtil.inPoint(segInPoint, segOutPoint, 0.8);
			}
						
			// обработка середины
			int from1 = assignmentForMiddle1.size() / 2;
			int from2 = assignmentForMiddle2.size() / 2;
			setLabelsProps(edge, CollectionUtil.getPartialIterator(assignmentForMiddle1, from1, assignmentForMiddle1.size()-1), CollectionUtil.getPartialIterator(assignmentForMiddle2, from2, assignmentForMiddle2.size()-1));
			segOutPoint = segment.getOutPoint();
			if (pl.size() == 1)
			{
				segOutPoint = GraphicalUtil.inPoint(segInPoint, segOutPoint, 0.8);
			}
			
			// обработка середины
			setLabelsProps(edge, CollectionUtil.getPartialIterator(assignmentForMiddle1, from1-1, 0), CollectionUtil.getPartialIterator(assignmentForMiddle2, from2-1, 0));
			
			// Clears the static lists so labels from this edge do not block the next edge.
			destroy();
		}

		
		/// <summary> </summary>
		/// <param name="edge">
		/// </param>
		/// <param name="iter1">
		/// </param>
		/// <param name="iter2">
		/// </param>
		private static void  setLabelsProps(Edge edge, java.util.Iterator iter1, java.util.Iterator iter2)
		{
			// An area with no bounds, so every vertex and foreign label that intersects it is
			// gathered.
			Rectangle totalArea = new Rectangle(0, 0, System.Int32.MaxValue, System.Int32.MaxValue);
			
			// получение смежных областей
			ArrayList adjacentAreas = getAdjacent(edge.getParentGraph(), edge.getId(), totalArea);
			
			// расчёт тангенса и определение характера наклона отрезка
			tang = new PlaneLine(segInPoint, segOutPoint).ctgPHY();
			// A cotangent with absolute value of 1 or more means the slope is at most 45 degrees,
			// which is treated as horizontal.
			if (System.Math.Abs(tang) >= 1)
				isSegVertical = false;
			else
				isSegVertical = true;
			
			
			// Candidate start points are sampled along the segment; the 8 is handed to the
			// stepper.
			PlaneSegmentStepper stepper = new PlaneSegmentStepper(segInPoint, segOutPoint, 8);
			ArrayList pStartDown = new ArrayList();
			ArrayList pStartUp = new ArrayList();
			while (stepper.hasNext())
			{
				Point p = (Point)stepper.next();
				pStartDown.add(p);
				// The up list gets its own point copies, because the loops below move the start
				// points in place.
				pStartUp.add(new Point(p));
			}
			
			// смещение итераторов, инициализация
			int ith1 = 0, ith2 = 0;
			Label labelDown = null;
			if (iter1.hasNext())
				labelDown = (Label)iter1.next();
			Label labelUp = null;
			if (iter2.hasNext())
				labelUp = (Label)iter2.next();
			
			ArrayList adjacentLabels = new ArrayList();
			
			// пока есть лейблы на выбранной группе
			Point startPoint;
			int repeatCounter = 0;
			while (labelDown != null)
			{
				repeatCounter++;
				adjacentLabels.clear();
				
				startPoint = (Point) pStartDown.get(ith1);
				createAreaForLabel(startPoint, labelDown);
				
				findAdjacent(adjacentAreas, adjacentLabels);
				
				// After 150 tries per candidate point, the label is placed even if it overlaps, so
				// the loop always ends.
				if (repeatCounter > pStartDown.size() * 150)
				{
					adjacentLabels.clear();
				}
				
				// если нет смежных областей, то указываем позицию
				if (adjacentLabels.size() == 0)
				{
					assignments.add(labelDown);
					labelDown.setPosition(curRect.x, curRect.y);
					labelDown.calculateRotation(segInPoint, segOutPoint);
				}
				
				// в зовисимости от характера наклона отрезка, выбираем нужную составляющую позиции(ширина или высота)
				if (isSegVertical == true)
					startPoint.y -= (labelDown.getHeight() + 3);
				else
					startPoint.x += ((labelDown.getX() < startPoint.x)?(-1):(1)) * (labelDown.getWidth() + 3);
				
				// если позиция подошла, то берём следующий лейбл
				if (adjacentLabels.size() == 0)
				{
					labelDown = nextLabel(iter1);
					repeatCounter = 0;
				}
				
				// Start points are reused in a cycle, so each point is pushed outward again on
				// later passes.
				ith1 = (ith1 + 1) % pStartDown.size();
			}
			
			repeatCounter = 0;
			while (labelUp != null)
			{
				repeatCounter++;
				adjacentLabels.clear();
				
				startPoint = (Point) pStartUp.get(ith2);
				createAreaForLabel(startPoint, labelUp);
				
				findAdjacent(adjacentAreas, adjacentLabels);

				if (repeatCounter > pStartUp.size() * 150)
				{
					adjacentLabels.clear();
				}
				
				if (adjacentLabels.size() == 0)
				{
					assignments.add(labelUp);
					labelUp.setPosition(curRect.x, curRect.y);
					labelUp.calculateRotation(segInPoint, segOutPoint);
				}
				
				// в зовисимости от характера наклона отрезка, выбираем нужную составляющую позиции(ширина или высота)
				if (isSegVertical == true)
					startPoint.y += (labelUp.getHeight() + 3);
				else
					startPoint.x += ((labelUp.getX() < startPoint.x)?(-1):(1)) * (labelUp.getWidth() + 3);
				
				if (adjacentLabels.size() == 0)
				{
					labelUp = nextLabel(iter2);
					repeatCounter = 0;
				}

				ith2 = (ith2 + 1) % pStartUp.size();
			}
		}

		/// <summary> </summary>
		/// <param name="pivot">
		/// </param>
		/// <param name="label">
		/// </param>
		private static void  createAreaForLabel(Point pivot, Label label)
		{
			bool EDGE_RELATIVE = true;

			//x- и y-координаты точки, которая будет задавать начальную позицию области, для вертикального или
			//горизонтального отрезка соответсвенно
			int pivotCoordAsX = BoxInfo.getPointCoordinate(pivot, isSegVertical);
			// On a horizontal segment the two coordinates are swapped, so one formula serves both
			// slopes; the swap is undone when curRect is filled.
			int pivotCoordAsY = BoxInfo.getPointCoordinate(pivot, !isSegVertical);
			
			//разность координат конечной и начальной точек отрезка по x и y
			int x = segOutPoint.x - segInPoint.x;
			int y = segOutPoint.y - segInPoint.y;

			int labelX = 0;
			int labelY = 0;
			
			
			// Segments that go up, or lie flat, put relative labels above and before the pivot and
			// other labels just past it, with a gap of 3.
			if (GraphicalUtil.sign(x) * GraphicalUtil.sign(y) < 0 || y == 0)
			{
				//если отрезок выходит вверх или горизонтальноый, то сдвигаем позицию - действия для координат по x и y соответсвенно
				
				if (label.getEdgeRelativePositioning() == EDGE_RELATIVE)
				{
					labelX = pivotCoordAsX - BoxInfo.getPointCoordinate(label.getWidth(), label.getHeight(), isSegVertical);
					labelY = pivotCoordAsY - 3 - BoxInfo.getPointCoordinate(label.getWidth(), label.getHeight(), !isSegVertical);
				}
				else
				{
					labelX = pivotCoordAsX;
					labelY = pivotCoordAsY + 3;
				}
			}
			else
			{
				//иначе - действия для координат по x и y соответсвенно
			
				int p = (isSegVertical)?(0):(1);
				int q = (isSegVertical)?(-1):(1);
				
				if (label.getEdgeRelativePositioning() == EDGE_RELATIVE)
				{
					labelX = pivotCoordAsX - p * BoxInfo.getPointCoordinate(label.getWidth(), label.getHeight(), isSegVertical);
					labelY = pivotCoordAsY + 3 * q - (1-p) * BoxInfo.getPointCoordinate(label.getWidth(), label.getHeight(), !isSegVertical);				
				}
				else
				{
					labelX = pivotCoordAsX - (1-p) * BoxInfo.getPointCoordinate(label.getWidth(), label.getHeight(), isSegVertical);
					labelY = pivotCoordAsY - 3 * q - p * BoxInfo.getPointCoordinate(label.getWidth(), label.getHeight(), !isSegVertical);
				}
			}

			//запись координат и других параметров области, выделяемой для лейбла
			curRect.x = (isSegVertical == true)?(labelX):(labelY);
			curRect.y = (isSegVertical == true)?(labelY):(labelX);
			curRect.width = label.getWidth();
			curRect.height = label.getHeight();
		}

		/// <summary> </summary>
		/// <param name="adjacentAreas">
		/// </param>
		/// <param name="adjacentLabels">
		/// </param>
		private static void  findAdjacent(ArrayList adjacentAreas, ArrayList adjacentLabels)
		{
			// перебор смежных областей
			for (int i = 0; i < adjacentAreas.size(); i++)
			{
				Rectangle r = (Rectangle) adjacentAreas.get(i);
				if (BoxInfo.boxesIntersect(curRect, r) == true)
				{
					// Any hit makes the list non-empty, which counts as a failed position.
					adjacentLabels.add(r);
				}
			}
			// перебор уже размещённых лейблов
			for (int i = 0; i < assignments.size(); i++)
			{
				Rectangle r = ((Label) assignments.get(i)).getBounds();
				if (BoxInfo.boxesIntersect(curRect, r) == true)
				{
					adjacentLabels.add(r);
				}
			}
		}

		/// <summary> Возвращает следующий лейбл или null.</summary>
		/// <param name="iter">
		/// </param>
		/// <returns>
		/// </returns>
		private static Label nextLabel(java.util.Iterator iter)
		{
			if (iter.hasNext() == true)
				return (Label) iter.next();
			return null;
		}

		/// <summary> Выделяет области(области записываются в контейнер), которые являются смежными по отношению к проверяемой. </summary>
		/// <param name="graph">
		/// </param>
		/// <param name="edgeId">
		/// </param>
		/// <param name="box">
		/// </param>
		/// <returns> 
		/// Возвращает список прямоугольников.
		/// </returns>
		private static ArrayList /*<Rectangle>*/ getAdjacent(Graph graph, GraphElementId edgeId, Rectangle box)
		{
			ArrayList bounds_of_used = new java.util.ArrayList();
			
			// проверка вершин графа
			
			// берём все вершины
			ArrayList children = graph.getChildren(graph.getId());
			for (int i = 0; i < children.size(); i++)
			{
				Rectangle bounds = ((Vertex) children.get(i)).getBounds();
				if (BoxInfo.boxesIntersect(bounds, box))
				{
					bounds_of_used.add(bounds);
				}
			}
			
			// берём все рёбра
			java.util.Iterator edges = new Iterators(graph.simpleEdges(), graph.semiEdges());
			while (edges.hasNext())
			{
				Edge e = (Edge) edges.next();
				// The edge being labelled is skipped, since its own labels are checked through the
				// placed list instead.
				if (edgeId.Equals(e.getId()))
				{
					// проверяем ссылку на ребро
					continue;
				}
				
				java.util.ArrayList labels = e.getLabels();
				if (CollectionUtil.arrayIsEmpty(labels))
					continue;
				
				// берём все лейблы
				for (int i = 0; i < labels.size(); i++)
				{
					Rectangle bounds = ((Label) labels.get(i)).getBounds();
					if (BoxInfo.boxesIntersect(bounds, box))
					{
						bounds_of_used.add(bounds);
					}
				}
			}
			
			
			return bounds_of_used;
		}

		/// <summary>Добавляет лейбл в массив. При добавлении учитывается порядок лейбла в группе. </summary>
		/// <param name="where">
		/// </param>
		/// <param name="label">
		/// </param>
		private static void  addAssignment(java.util.ArrayList where, Label label)
		{
			int i;
			// Inserts before the first label with an equal or greater number, so the list stays
			// sorted by ordering number and equal numbers keep the reverse of their arrival order.
			int ord = label.getOrderingNoInGroup();
			for (i = 0; i < where.size(); i++)
			{
				Label curLabel = (Label) where.get(i);
				if (curLabel.getOrderingNoInGroup() >= ord)
				{
					break;
				}
			}
			if (i == where.size())
			{
				where.add(label);
			}
			else
			{
				where.add(i, label);
			}
		}

		/// <summary> </summary>
		private static void destroy()
		{
			assignmentForOut1.clear();
			assignmentForMiddle1.clear();
			assignmentForIn1.clear();
			assignmentForOut2.clear();
			assignmentForMiddle2.clear();
			assignmentForIn2.clear();
			
			assignments.clear();

			// начальная и конечная точки для последнего линейного сегмента
			segInPoint = null;
			segOutPoint = null;

			//тангенс
			tang = 0.0;

			//характер наклона сегмента
			isSegVertical = false;

			// положение и размер проверяемого лейбла
			curRect.setLocation(0, 0);
			curRect.setSize(0, 0);
		}

		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[com.ms.vjsharp.cor.JavaFlags(4227076)]
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this)
			;
		}
	}
}
