using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
namespace com.tormera.modules.impl.nlayout.graph
{
	using GraphElementId = com.tormera.modules.nlayout.identification.GraphElementId;

	using Edge = com.tormera.modules.nlayout.graph.Edge;
	using GraphElement = com.tormera.modules.nlayout.graph.GraphElement;
	using Vertex = com.tormera.modules.nlayout.graph.Vertex;
	using BoxAttachPermission = com.tormera.modules.nlayout.graph.edge.BoxAttachPermission;
	using EdgeSegmentLine = com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine;
	using Label = com.tormera.modules.nlayout.graph.edge.Label;
	using SimpleEdgeBody = com.tormera.modules.nlayout.graph.edge.SimpleEdgeBody;
	using PlaneSegment = com.tormera.modules.nlayout.geometry.PlaneSegment;
	using EdgeInfo = com.tormera.modules.nlayout.graph.info.EdgeInfo;
	using LabelInfo = com.tormera.modules.nlayout.graph.info.LabelInfo;
	using SimpleEdgeBodyImpl = com.tormera.modules.impl.nlayout.graph.edge.SimpleEdgeBodyImpl;
	using LabelImpl = com.tormera.modules.impl.nlayout.graph.edge.LabelImpl;
	using EdgeRepresentation = com.tormera.modules.impl.nlayout.graph.edge.EdgeRepresentation;
	using EdgeRepresentationManager = com.tormera.modules.impl.nlayout.graph.edge.EdgeRepresentationManager;
	using EdgeInfoImpl = com.tormera.modules.impl.nlayout.graph.info.EdgeInfoImpl;

	using Rectangle = java.awt.Rectangle;
	using Point = java.awt.Point;
	using Graphics = java.awt.Graphics;
	using ArrayList = java.util.ArrayList;
	using Iterator = java.util.Iterator;

	/// <summary>! Модель дуги
	/// <P> Конечные точки: исходная (start) и конечная (end) вершины графа.
	/// <P> Тело: множество точек излома.
	/// <P> В общем случае (т.е. основной реализации) дуга приграна для
	/// размещения как внутри графа, так и поддержки связей с другими таблицами.
	/// <P> Таким образом дуга может быть открытой (т.е. при отображении на экране
	/// по умолчанию выглядит как линия со стрелочками) либо ориентированной для 
	/// использования с другими диаграммами (отображение зависит от того куда смотрит).
	/// <P> Для специальных нужд могут применяться частные случаи, которые получаются ламинированием
	/// общего случая для получения подходящего представления. </summary>
	/// <seealso cref="Edge">
	/// </seealso>
	/// <seealso cref="GraphElementImpl">
	/// </seealso>
	/// <seealso cref="EdgeRepresentation">
	/// @since 4.0
	///  </seealso>
	/// <since> 1.0 </since>

	public abstract partial class EdgeImpl : GraphElementImpl, Edge
	{
		/// <summary>! Стартовая вершина дуги </summary>
		public GraphElement myStart;

		/// <summary>! Конечная вершина дуги </summary>
		public GraphElement myEnd;

		/// <summary>! Тело дуги - для любой дуги, соединяющей прямоугольные объекты - множество точек излома </summary>
		public SimpleEdgeBody myBody;

		/// <summary>! ограничение точки примыкания старта дуги для блоков </summary>
		public BoxAttachPermission myStartAttachPermission;

		/// <summary>! ограничение точки примыкания конца дуги для блоков </summary>
		public BoxAttachPermission myEndAttachPermission;

		/// <link> Представление дуги linear</link>
		/// <value>(graphical representation) </value>
		public sbyte myRepresentation = 1;

		/// <summary>! Направление дуги. {@link #DIRECT} - от выхода стартовой вершины к входу конечной вершины. {@link #INVERSE} - обратное направление </summary>
		public bool myDirection = true;

		/// <summary>! Признак направленности дуги </summary>
		public bool myDirected = true;

		/// <summary>! Список меток дуги </summary>
		public ArrayList myLabels;

		/// <summary>! Дополнительный конструктор </summary>
		/// <param name="id">! id модели дуги. </param>
		/// <param name="start">! исходный блок. </param>
		/// <param name="end">! конечный блок. </param>
		public EdgeImpl(GraphElementId id, GraphElement start, GraphElement end):this(id, start, end, null)
		{
		}

		/// <summary>! Дополнительный конструктор </summary>
		/// <param name="id">! id модели дуги. </param>
		/// <param name="start">! исходный блок. </param>
		/// <param name="end">! конечный блок. </param>
		/// <param name="body">! тело дуги (аргумент копируется). </param>
		public EdgeImpl(GraphElementId id, GraphElement start, GraphElement end, ArrayList body):base(id)
		{
			// Both ends start out null and are set only when GraphUtil.mayBeIncidentToEdge accepts
			// the element, so an edge built from a rejected start or end keeps null there, and
			// isValid then depends on the other end alone.
			myStart = null;
			myEnd = null;
			myBody = null;
			if (GraphUtil.mayBeIncidentToEdge(start))
				myStart = start;
			if (GraphUtil.mayBeIncidentToEdge(end))
				myEnd = end;
			// A null body leaves myBody null rather than empty, so callers of getBody, getBounds,
			// getTemplate and getBodyCopy must expect null for an edge built through the
			// three-argument constructor.
			if (body != null)
				myBody = new SimpleEdgeBodyImpl(body);
		}

		/// <summary>!
		/// Создает копию дуги. Для этого также копируются все ее данные. Копия будет новой
		/// сущностью, а не ссылкой на текущий объект. </summary>
		/// <returns> копия дуги </returns>
		public abstract override GraphElement getCopy();

		/// <summary> Простейший рассчет тела дуги по дефолту в связи с перемещением одного или обоих вершин </summary>
		public abstract void calculateDefaultBody();

		/// <summary> Применение к телу патча, возвращаемого операциями лазера </summary>
		/// <param name="newBody"> либо нулевой патч, либо патч, порождаемый движением одного Seed </param>
		public abstract void updateBody(ArrayList newBody);

		/// <summary> Рассчет тела дуги, для каждого примыкания к блоку - точек элементарных сегментов
		/// при перемещении обоих концов
		/// <P> Но точки будут рассчитаны и без перемещения концов, если затем программно не запретить этот рассчет </summary>
		public abstract void updateEnds();

		/// <summary> Рассчет тела дуги, для первого примыкания к блоку - точек элементарных сегментов
		/// при перемещении старта </summary>
		public abstract void updateStart();

		/// <summary> Рассчет тела дуги, для второго примыкания к блоку - точек элементарных сегментов
		/// при перемещении конца </summary>
		public abstract void updateEnd();

		

		/// <summary>! Возвращает вершину, бывшую началом дуги.
		/// <p> Может вернуть null.
		/// <P>
		/// Операция предназначена для чтения. Для вызывающих и вызываемых операций - SYSLOCK неактивна.
		/// <P> Для того, чтобы использовать результаты данной операции для последующей работы с графом
		/// и избежать ошибок рассогласования данных необходимо, чтобы либо граф находился в состоянии
		/// READ (т.е. активна SYSLOCK, и ни одна операция с графом не активна), либо на результат данной
		/// операции вы накладывали SYSLOCK и держали ее пока используете результат. </summary>
		/// <returns> начало дуги. Вернет null, если для данной дуги оно не задано. </returns>
		public virtual GraphElement getStart()
		{
			GraphElement ret;
			ret = myStart;
			return ret;
		}

		/// <summary>! Возвращает вершину, бывшую концом дуги.
		/// <p> Может вернуть null.
		/// <P>
		/// Операция предназначена для чтения. Для вызывающих и вызываемых операций - SYSLOCK неактивна.
		/// <P> Для того, чтобы использовать результаты данной операции для последующей работы с графом
		/// и избежать ошибок рассогласования данных необходимо, чтобы либо граф находился в состоянии
		/// READ (т.е. активна SYSLOCK, и ни одна операция с графом не активна), либо на результат данной
		/// операции вы накладывали SYSLOCK и держали ее пока используете результат. </summary>
		/// <returns> конец дуги. Вернет null, если для данной дуги оно не задано. </returns>
		public virtual GraphElement getEnd()
		{
			GraphElement ret;
			ret = myEnd;
			return ret;
		}

		/// <summary> Выдает id вершины старта </summary>
		/// <returns> id вершины старта, null - если старта нету </returns>
		public virtual GraphElementId getStartId()
		{
			GraphElementId ret;
			ret = GraphUtil.getElementId(myStart);
			return ret;
		}

		/// <summary> Выдает id вершины конца </summary>
		/// <returns> id вершины конца, null - если конца нету </returns>
		public virtual GraphElementId getEndId()
		{
			GraphElementId ret;
			ret = GraphUtil.getElementId(myEnd);
			return ret;
		}

		/// <summary>! Возвращает вершину, противоложную той которая была указана </summary>
		/// <param name="antiGuideVertexId"> контрольная (против нее производится поиск) вершина дуги </param>
		/// <returns> вершину, которую возращает дуга, конечную по отношению к контрольной вершине </returns>
		public virtual GraphElement getAnotherEndPoint(GraphElementId antiGuideVertexId)
		{
			// Returns null for a null id and for an id that is neither end; when both ends carry
			// the same id the start test wins and the end element is returned.
			GraphElement ret;
			if (antiGuideVertexId == null)
				ret = null;
			else
				if (startsWith(antiGuideVertexId))
					ret = myEnd;
				else
					if (endsWith(antiGuideVertexId))
						ret = myStart;
					else
						ret = null;
			return ret;
		}

		/// <summary>! Определение начала дуги по id </summary>
		/// <param name="id"> id искомого начала </param>
		/// <returns> true - если id - начало </returns>
		public virtual bool startsWith(GraphElementId id)
		{
			bool ret;
			ret = GraphUtil.elementHasId(myStart, id);
			return ret;
		}

		/// <summary>! Определение конца дуги по id </summary>
		/// <param name="id"> id искомого конца </param>
		/// <returns> true - если id - конец </returns>
		public virtual bool endsWith(GraphElementId id)
		{
			bool ret;
			ret = GraphUtil.elementHasId(myEnd, id);
			return ret;
		}

		/// <summary>! Предикат примыкания дуги к вершине </summary>
		/// <param name="vertexId"> id вершины, которую проверяем </param>
		/// <returns> true - если id вершины принажлежит либо вершине либо концевому примыкающему объекту </returns>
		public virtual bool vertexIncidentToStart(GraphElementId vertexId)
		{
			bool ret;
			ret = incidenceDefinition(vertexId, myStart);
			return ret;
		}

		/// <summary>! Предикат примыкания дуги к вершине </summary>
		/// <param name="vertexId"> id вершины, которую проверяем </param>
		/// <returns> true - если id вершины принажлежит либо вершине либо концевому примыкающему объекту </returns>
		public virtual bool vertexIncidentToEnd(GraphElementId vertexId)
		{
			bool ret;
			ret = incidenceDefinition(vertexId, myEnd);
			return ret;
		}

		private bool incidenceDefinition(GraphElementId att_id, GraphElement att_startOrEnd)
		{
			bool ret;
			// An end that is not a vertex is treated as an edge, so a vertex id counts as incident
			// when it matches either end of that edge; this lets an end that points at another
			// edge resolve to that edge's own vertices.
			if (att_id == null || att_startOrEnd == null)
				ret = false;
			else
				if (GraphUtil.isVertex(att_startOrEnd))
					ret = GraphUtil.elementHasId(att_startOrEnd, att_id);
				else
				{
					// The cast assumes every non-vertex end implements Edge; any other
					// GraphElement kind stored as an end would throw here.
					Edge edge = (Edge) att_startOrEnd;
					ret = GraphUtil.elementHasId(edge.getStart(), att_id) || GraphUtil.elementHasId(edge.getEnd(), att_id);
				}
			return ret;
		}

		/// <summary> Проверка дуги на логическую корректность </summary>
		/// <returns> true - если корректна, иначе - false </returns>
		public override bool isValid()
		{
			bool ret;
			// An edge counts as valid with just one end present; only the case with both ends
			// missing is rejected.
			if (myStart == null && myEnd == null)
				ret = false;
			else
				ret = true;
			return ret;
		}

		/// <summary> Предикат начала и конца, указывающих на одно и то же место </summary>
		/// <returns> true - если точка старта в точности совпадает с точкой конца </returns>
		// [public method]
		public virtual bool isLoop()
		{
			// An edge without a start, which isValid allows as long as myEnd is set, is no loop.
			bool ret = myStart != null && myStart.Equals(myEnd);
			return ret;
		}

		/// <summary>! Предикат выбора между указателем на а) границу блока и указателем на б) линию (что является признаком полудуги </summary>
		/// <returns> true - как само название </returns>
		// [public method]
		public virtual bool isSemi()
		{
			bool ret = false;
			return ret;
		}

		/// <summary>! Установка ограничения точки примыкания старта дуги на блок </summary>
		/// <param name="boxAttachPermission"> ограничение точки примыкания старта дуги для блоков </param>
		/// <seealso cref="#getStartAttachPermission() getStartAttachPermission">! получения ограничения точки примыкания старта дуги на блоке
		/// </seealso>
		/// <seealso cref="#setEndAttachPermission(BoxAttachPermission) setEndAttachPermission">! установки ограничения точки примыкания конца дуги на блоке
		/// </seealso>
		public virtual void setStartAttachPermission(BoxAttachPermission boxAttachPermission)
		{
			// A null argument is ignored, so these setters cannot clear a permission once it has
			// been set.
			if (boxAttachPermission != null)
				myStartAttachPermission = boxAttachPermission;
		}

		/// <summary>! Установка ограничения точки примыкания конца дуги на блок </summary>
		/// <param name="boxAttachPermission"> ограничение точки примыкания конца дуги для блоков </param>
		/// <seealso cref="#getEndAttachPermission() getEndAttachPermission">! получения ограничения точки примыкания конца дуги на блоке
		/// </seealso>
		/// <seealso cref="#setStartAttachPermission(BoxAttachPermission) setStartAttachPermission">! установки ограничения точки примыкания старта дуги на блоке
		/// </seealso>
		public virtual void setEndAttachPermission(BoxAttachPermission boxAttachPermission)
		{
			if (boxAttachPermission != null)
				myEndAttachPermission = boxAttachPermission;
		}

		/// <summary>! Выдача ограничения точки примыкания старта дуги для блоков </summary>
		/// <returns> объект BoxAttachPermission, содержащий ограничение точки примыкания старта дуги для блоков
		/// <p> или null - если вершина, к которой примыкает старт не является блоком </returns>
		/// <seealso cref="#setStartAttachPermission(BoxAttachPermission) setStartAttachPermission">! установки ограничения точки примыкания старта дуги на блоке </seealso>
		public virtual BoxAttachPermission getStartAttachPermission()
		{
			BoxAttachPermission ret;
			// The stored permission is still kept when the start is not a vertex; it is only
			// hidden from callers until the start is a vertex again.
			if (GraphUtil.isVertex(myStart))
				ret = myStartAttachPermission;
			else
				ret = null;
			return ret;
		}

		/// <summary>! Выдача ограничения точки примыкания конца дуги для блоков </summary>
		/// <returns> объект BoxAttachPermission, содержащий ограничение точки примыкания конца дуги для блоков
		/// <p> или null - если вершина, к которой примыкает конец не является блоком </returns>
		/// <seealso cref="#setEndAttachPermission(BoxAttachPermission) setEndAttachPermission">! установки ограничения точки примыкания конца дуги на блоке </seealso>
		public virtual BoxAttachPermission getEndAttachPermission()
		{
			BoxAttachPermission ret;
			if (GraphUtil.isVertex(myEnd))
				ret = myEndAttachPermission;
			else
				ret = null;
			return ret;
		}
		

		/// <summary>! возвращает тело из ребер и точек сплайнов, составляющих полилинию дуги
		/// (несмотря на то что она прямо впрямую соответствует телу дуги)
		/// <P> </summary>
		/// <returns> тело </returns>
		public virtual SimpleEdgeBody getBody()
		{
			SimpleEdgeBody ret;
			ret = myBody;
			return ret;
		}

		/// <summary>! Установки скелета (тела-контура) дуги
		/// <P> </summary>
		/// <param name="body"> множество точек, задающих контур (во многих случаях не учитывается) </param>
		public virtual void setBody(ArrayList body)
		{
			// A null body is ignored and the old body stays, unlike the constructor which leaves
			// myBody null in that case.
			if (body != null)
				myBody = new SimpleEdgeBodyImpl(body);
		}

		/// <summary> Приведение тела дуги к начальному (прямолинейному) состоянию </summary>
		public virtual void devastateBody()
		{
			// Reuses the existing body object when there is one, so anyone holding a reference
			// from getBody sees it emptied; a body is created only when none existed.
			if (myBody != null)
				myBody.clear();
			else
				myBody = new SimpleEdgeBodyImpl(new ArrayList());
		}

		/// <summary> Проверка тела дуги на присутствие хотя бы одной внутренней точки </summary>
		/// <returns> true - если нет точек </returns>
		public virtual bool bodyIsEmpty()
		{
			bool ret;
			// A missing body and a body with no points both count as empty.
			if (myBody != null && !myBody.isEmpty())
				ret = false;
			else
				ret = true;
			return ret;
		}

		/// <summary> Проверка тела дуги на логическую корректность </summary>
		/// <returns> true - если корректна, иначе - false </returns>
		public virtual bool bodyIsValid()
		{
			bool ret;
			ret = myBody != null && myBody.isValid();
			return ret;
		}

		/// <summary> Извлечение габарита тела нашей дуги
		/// <P> Безразлично, находится ли это тело внутри графа или не внутри, является ли граф целым
		/// или отдельной частью дерева </summary>
		/// <returns> габарит тела </returns>
		public override Rectangle getBounds()
		{
			Rectangle tmp = myBody == null?null:myBody.getBounds();
			return tmp;
		}

		/// <summary>! Передвижка тела дуги на вектор, осуществюляемая в особо важных случаях </summary>
		/// <param name="moveVector"> вектор передвижки тела дуги (во многих случаях не учитывается) </param>
		public override void applyParallelTranslation(Point moveVector)
		{
			if (myBody != null)
				myBody.applyParallelTranslation(moveVector);

			// Labels are moved by the same vector as the body so their placement relative to the
			// line is kept after a translation.
			if (myLabels != null)
				for (int i = 0; i < myLabels.size(); i++)
					((Label) myLabels.get(i)).applyParallelTranslation(moveVector);
		}

		/// <summary>! Выдача образца тела
		/// <p> Образец - массив, состоящий из {@link PlaneSegment} инвариантного класса, то есть {@link EdgeSegment}, а также
		/// массив, содержащий знак DIRECT/INVERSE, показывающий - совпадает ли пара вершин {начало/конец} с парой вершин {первый сегмент/последний сегмент}.
		/// Первый масив - это сортированное множество всех {@link PlaneSegment} дуги, имеющих свойство {@link EdgeSegmentLine},
		/// чтобы можно было бы спокойно произвести передвижку {@link EdgeSegmentSpline} или {@link EdgeSegmentBox} дуги на параметры {@link EdgeSegmentLine},
		/// не портя {@link EdgeSegmentLine} и не тратя попусту телодвижения дуги
		/// <P>
		/// Чтобы была возможность сравнить образцы - НЕ кэшируется ( без этого стар и энд будут рассогласованы) </summary>
		/// <returns> объект представляющий template как он есть по определению </returns>
		public virtual ArrayList getTemplate()
		{
			ArrayList ret = myBody == null?null:myBody.getTemplate();
			return ret;
		}

		/// <summary> Конструирует {@link EdgeSegmentLine} дуги, расставляя {@link PlaneSegment} по местам в тех {@link PlaneSegment#store} местах,
		/// которые затем образуют крайние точки Связок - {@link EdgeSegmentLine}.
		/// Та позиция template, которая есть {@link EdgeSegmentLine} не используется,
		/// так как в результате предыдущего расположения {@link EdgeSegmentLine} они вычисляются
		/// <P>
		/// Вызывающему следует учесть, что данный метод - это фактически переходник для {@link SimpleEdgeBody#completeBody(ArrayList) SimpleEdgeBody.completeBody}
		/// как для текущего тела дуги. Если у дуги нет тела, то подобного рода расстановок не производится
		/// <P>
		/// Отличия: {@link #completeBody(ArrayList)} - и далее по цепочке, а также {@link #getTemplate()} 
		/// выполняются для каждого перемещенного при действии модальной операции элемента, так
		/// как для работы каждого из них требуется операция, выполняемая данным методом.
		/// Произведение же данной операции для каждого PlaneSegment - занимает очень много времени,
		/// поэтому крайне полезно вернуть обратно неизменившуюся информацию, а также, если не образовался,
		/// то и не создавать новые {@link SimpleEdgeBodyImpl совершенно бессмысленный объект}, засоряющий память.
		/// <P>
		/// Размещаются PlaneSegments, имеющие свойство EdgeSegmentLine - на свои места,
		/// так как они (их имена) находятся в первом массиве template.
		/// Остальные PlaneSegmentы копируются без изменения в результат, то есть - не трогаются
		/// <P>
		/// Фактически данный метод не индуцирует никаких изменений в вызывающем его объекте.
		/// Но так как дуга связана с остальными дугами графа и устройством рисующего графа
		/// - то в данном случае применено свойство изменения только если модификация
		/// произошла на самом нижнем уровне по раскручиванию. Иными словами - очень
		/// удобно. </summary>
		/// <param name="template"> ссылка на собственный образец, полученный {@link #getTemplate()} ранее.
		/// Из массива выбираются ДВА РАЗЛИЧНЫХ {@link PlaneSegment}
		/// , то есть тех, которые имеют свойство {@link EdgeSegmentLine}.
		/// (так как только они - результат операций перемещения) </param>
		public virtual void completeBody(ArrayList template)
		{
			if (myBody != null)
				myBody.completeBody(template);
		}

		/// <summary> Поиск участков тела дуги, которые не принадлежат сегментам (Box, Spline), и позиционирование их
		/// согласно описанному ниже алгоритму
		/// <P> Согласно понятиям из комментариев к классу SimpleEdgeBodyImpl, все сегменты дуги распадаются на
		/// две группы - шаблонные и остальные. 
		/// 
		/// <p>Отделяются шаблонные (Box и Spline).
		/// 
		/// 
		/// <p>3) итоговая дуга состоит из: 
		/// <ul><li><p>а) блока (или блоков), с прилегающей к нему стрелкой, нарисованные с учетом возможного
		/// угла наклона блока от горизонтали, (стрелка всегда прямая) - для Box;
		///<li><p>б) кривой для Spline.</ul> </summary>
		// [public method]
		public virtual void positionAdornments()
		{
			if (myBody != null)
			{
				// The template has to be taken before separateSceleton changes the body, since
				// completeBody rebuilds the line segments from that earlier snapshot.
				ArrayList tmp = getTemplate();

				myBody.separateSceleton();
				myBody.completeBody(tmp);
			}
		}

		/// <summary>! Создает копию объекта дуги {@link SimpleEdgeBodyImpl} </summary>
		/// <returns> копия {@link SimpleEdgeBodyImpl} </returns>
		public virtual SimpleEdgeBody getBodyCopy()
		{
			SimpleEdgeBody ret = myBody == null?null:myBody.getCopy();
			return ret;
		}

		/// <summary>! приведение любой дуги в вид полидуги </summary>
		/// <returns> (к сожалению) <b>void</b> </returns>
		/// <seealso cref="EdgeRepresentation#reduceBody EdgeRepresentation.reduceBody"> </seealso>
		// [public method]
		public virtual void reduceBody()
		{
			// An unknown representation code yields no helper, and the call then does nothing.
			EdgeRepresentation edgeRepresentationUtil = getEdgeRepresentationUtil();
			if (edgeRepresentationUtil != null)
				edgeRepresentationUtil.reduceBody(this);
		}

		/// <summary> Расчет дуги на логическую корректность
		/// <p> Правильность графической ориентации не проверяется, проверяется согласованность тела дуги,
		/// привязываемость начального и конечного сегментов дуги и т.д.
		/// <P> 
		/// <p>! для {@link #reduceBody() полудуг} и {@link #isLoop() петель} - true
		/// <P> Под petli понимается только специальная хаотичная составляющая дуги при отображении</summary>
		/// <returns> расчет ошибок тела </returns>
		public virtual bool bodyIsValidLogically()
		{
			bool ret = givenEdgeBodyIsValidLogically(myBody);
			return ret;
		}

		/// <summary> Расчет обекта {@code SimpleEdgeBody} на логическую правильность, то есть - отсутствие не привязанных сегментов.
		/// <p> Не проверяется правильность графической ориентации, корректность структуры содержимого, координаты
		/// логических точек, и т.д.
		/// <p> Фактически то же, что и bodyIsValidLogically(), но для любых объектов SimpleEdgeBody 
		/// </summary>
		/// <param name="someBody"> объект {@code SimpleEdgeBody} </param>
		/// <returns> результат расчета: тру - если корректен - как его мать нарожала, то есть - включая петлю, singleDot и т.д. </returns>
		public virtual bool givenEdgeBodyIsValidLogically(SimpleEdgeBody someBody)
		{
			bool ret;
			// The result is true only when both the start segment and the end segment are
			// attached; either failing check makes the whole body invalid.
			if (!startBodySegmentIsAttached(someBody) || !endBodySegmentIsAttached(someBody))
				ret = false;
			else
				ret = true;
			return ret;
		}

		/// <summary>! является ли первый сегмент присоединенным к стартовой вершине
		/// <p>! для полудуг и петель - true </summary>
		/// <returns> результат расчета дуги {@code this} по стартовой части </returns>
		public virtual bool startBodySegmentIsAttached(SimpleEdgeBody someBody)
		{
			bool result = startOrEndBodySegmentIsAttached(someBody, myStart, true);
			Debug.logMe("##!##startBodySegmentIsAttached returns " + (result ? "true" : "false"), false);
			return result;
		}

		/// <summary>! является ли последний сегмент присоединенным к конечной вершине
		/// <p> для полудуг и петель - true </summary>
		/// <returns> результат расчета дуги {@code this} по конечной части </returns>
		public virtual bool endBodySegmentIsAttached(SimpleEdgeBody someBody)
		{
			bool result = startOrEndBodySegmentIsAttached(someBody, myEnd, false);
			Debug.logMe("##!##endBodySegmentIsAttached returns " + (result ? "true" : "false"), false);
			return result;
		}


		private bool startOrEndBodySegmentIsAttached(SimpleEdgeBody body, GraphElement startOrEnd, bool startFlag)
		{
			bool result = false;

			if (startOrEnd == null || body == null || body.isEmpty())
			{
				return result;
			}
			// For a vertex end, attachment means one of the body's attach segments crosses the
			// vertex bounds; for an edge end, it means the other edge's body contains the point
			// where this body leaves or enters.
			if (startOrEnd is Vertex)
			{
				return rectBoundsIntersectsEdgeSegments(startFlag?body.getStartAttachSegment():body.getEndAttachSegment(), startOrEnd.getBounds());
			}
			else
			{
				SimpleEdgeBody bod = ((Edge) startOrEnd).getBody();
				if (bod == null || bod.isEmpty())
				{
					return false;
				}
				// The start case reads the out point of the first core segment and the end case
				// the in point of the last one; both casts require those segments to be
				// EdgeSegmentLine.
				Point p = startFlag?((EdgeSegmentLine) body.getFirstCoreSegment()).getOutPoint():((EdgeSegmentLine) body.getLastCoreSegment()).getInPoint();
				return bod.dealsWithPoint(p);
			}
		}

		private bool rectBoundsIntersectsEdgeSegments(PlaneSegment[] points, Rectangle bounds)
		{
			bool result = false;
			if (points == null || bounds == null)
			{
				result = false;
			}
			else
			{
				for (int i = 0; i < points.Length; i++)
				{
					PlaneSegment pas = points[i];
					if (pas != null)
					{
						// Once an intersection is found, result stays true and later segments are
						// not tested; null entries in the array are skipped.
						if (result || pas.intersectsWithRectBound(bounds))
						{
							result = true;
						}
					}
				}
			}
			return result;
		}

		/// <summary>! Добавление/уменьшение количества PlaneSegment дуги согласно заданному шаблону </summary>
		/// <param name="bendPoint"> координата точки, в которой требуется совершить упомянутую операцию </param>
		/// <param name="segmentNo"> внутренний сегментный адрес точки, которая вызвала данную операцию </param>
		/// <returns> результат выполнения операции </returns>
		// [public method]
		public virtual bool bend(Point bendPoint, int segmentNo)
		{
			bool ret = false;
			// Without a body nothing is bent and labels are not repositioned.
			if (myBody == null)
				return ret;
			EdgeRepresentation representUtil = getEdgeRepresentationUtil();
			if (representUtil != null)
				ret = representUtil.bend(this, bendPoint, segmentNo);
			// Labels are repositioned even when the helper is missing or the bend reports failure.
			positionLabels();
			return ret;
		}

		/// <summary>! Передвижение точки сгиба дуги, точки, полученной на бывшем экране (не на данном) и относящейся к EdgeSegmentLine </summary>
		/// <param name="actionPoint"> координата x,y экрана, точки которую требуется передвинуть - в логических координатах </param>
		/// <param name="movedElementNo"> сегментный адрес точки, которая будет передвинута </param>
		/// <returns> результат выполнения операции </returns>
		// [public method]
		public virtual bool movePoint(Point actionPoint, int movedElementNo)
		{
			bool ret = false;
			if (myBody == null)
				return ret;
			// The template is taken before separateSceleton and reapplied after the move, so the
			// box and spline segments are restored around the moved line points.
			ArrayList template = myBody.getTemplate();
			myBody.separateSceleton();

			EdgeRepresentation representUtil = getEdgeRepresentationUtil();
			if (representUtil != null)
				ret = representUtil.movePoint(this, actionPoint, movedElementNo);

			myBody.completeBody(template);

			positionLabels();
			return ret;
		}

		/// <summary>! Выдача списка меток дуги </summary>
		/// <returns> список работающих меток </returns>
		public virtual ArrayList getLabels()
		{
			return myLabels;
		}

		/// <summary>! Установка списка меток дуги </summary>
		/// <param name="labels"> список меток </param>
		public virtual void setLabels(ArrayList labels)
		{
			// The list is stored by reference, so later changes the caller makes to it show up in
			// the edge.
			myLabels = labels;
		}

		/// <summary> ! Выдача информации на будущее - по ее меткам.
		/// {@code null} выдается в том случае, если дуга не содержит меток.
		/// <p> </summary>
		/// <returns> список описателей меток ({@code} null - если их нет) </returns>
		public virtual ArrayList getLabelsInfos()
		{
			ArrayList ret;
			if (myLabels == null)
				ret = null;
			else
			{
				ret = new ArrayList();
				Iterator it = myLabels.iterator();
				while (it.hasNext())
					ret.add(((Label) it.next()).getInfo());
			}
			return ret;
		}

		/// <summary> ! Сканирование описателя меток, примененного к дуге
		/// <p> перезаписывает данными, полученными из сканирования </summary>
		/// <param name="labelInfos"> подготовленные описатели для меток </param>
		public virtual void scanLabels(ArrayList labelInfos)
		{
			// An empty or null info list drops the labels completely and sets the list to null,
			// not to an empty list.
			if (labelInfos == null || labelInfos.size() == 0)
				myLabels = null;
			else
			{
				// The existing list is cleared in place, so holders of the old list from getLabels
				// see it emptied and then refilled.
				clearLabels();
				for (int i = 0; i < labelInfos.size(); i++)
				{
					LabelInfo lif = (LabelInfo) labelInfos.get(i);
					// Null entries are skipped, so the label count can be smaller than the number
					// of infos.
					if (lif == null)
						continue;
					Label eld = new LabelImpl();
					eld.scanInfo(lif);
					myLabels.add(eld);
				}
			}
		}

		/// <summary>! Выдача итератора над списком меток дуги </summary>
		/// <returns> итератор (null - если их нет) </returns>
		public virtual Iterator getLabelsIterator()
		{
			return myLabels != null?myLabels.iterator():null;
		}

		private void clearLabels()
		{
			if (myLabels != null)
				myLabels.clear();
			else
				myLabels = new ArrayList();
		}

		/// <summary>! Пересчет краевых параметров для меток
		/// <ul><li><p>1) правильное обнуление и выделение места в памяти для хранения позиции, свойств и т.д.
		/// и слежение за функцией, вождением и защитой своего процесса
		/// <li><p>2) техзадание на метку - предварительная генерация параметров
		/// <li><p>3) считывание расположения блока, чтобы понять где нее разрешено размещать
		/// <li><p>4) последовательный выбор вершин и осуществление бросков по криворазмещаемых позициях
		/// (то есть расчет текущей дуги в вершине) и ощупывание последовательности "хорошего", возвращающего
		/// слепок
		/// <li><p>5) определения расположения границ меток на экране и их сравнения с границей собственной вершины
		/// <li><p>6) обрезание параметров, сделанных неправильно
		/// </ul> </summary>
		public virtual void positionLabels()
		{
			HelperService.getLabelHelper().positionLabels(this);
		}

		/// <summary>! Выдача направления дуги. </summary>
		/// <returns> direction {@link com.tormera.modules.nlayout.graph.edge.EdgeSegment#DIRECT INVERSE / DIRECT} </returns>
		public virtual bool getDirection()
		{
			bool tmp = myDirection;
			return tmp;
		}

		/// <summary>! Установка направления дуги. </summary>
		/// <param name="direction"> {@link com.tormera.modules.nlayout.graph.edge.EdgeSegment#DIRECT INVERSE / DIRECT} </param>
		public virtual void setDirection(bool direction)
		{
			myDirection = direction;
		}

		/// <summary>! Предикат наличия стрелочки на конце дуги </summary>
		/// <returns> true если имеется, false иначе </returns>
		public virtual bool isDirected()
		{
			return myDirected;
		}

		/// <summary>! Установка наличия стрелочки на конце дуги </summary>
		/// <param name="directed"> true если имеется, false иначе </param>
		public virtual void setDirected(bool directed)
		{
			myDirected = directed;
		}

		/// <summary>! Установка представления дуги. </summary>
		/// <param name="newRepresentation"> Representation {@link EdgeRepresentationManager#RECTINILINEAR ORthog ) / LINEAR </param>
		public virtual void setRepresentation(sbyte newRepresentation)
		{
			myRepresentation = newRepresentation;
		}

		/// <summary>! Выдача представления дуги. </summary>
		/// <returns> самое разное {@link EdgeRepresentationManager#RECTINILINEAR ORthog ) / LINEAR </returns>
		public virtual sbyte getRepresentation()
		{
			sbyte tmp = myRepresentation;
			return tmp;
		}

		/// <summary>! Инструмент представления дуги
		/// <p> Скрыт </summary>
		/// <returns> type {@link EdgeRepresentationManager#RECTINILINEAR Orthog Representation} / {@link EdgeRepresentationManager#LINEAR LINEAR }
		/// , или {@code null} - если представление для вершины - некорректно
		/// </returns>
		public virtual EdgeRepresentation getEdgeRepresentationUtil()
		{
			// Code 1 selects the linear helper and code 2 the orthogonal helper; any other value,
			// including one set through setRepresentation, gives null and turns bend, movePoint
			// and reduceBody into no-ops.
			sbyte type = myRepresentation;
			switch (type)
			{
				case 1:
					return EdgeRepresentationManager.getLinearEdgeRepresentationUtil();

				case 2:
					return EdgeRepresentationManager.getOrthogonalEdgeRepresentationUtil();

				default:
					return null;

			}
		}

		/// <summary> Способ получить описатель, информацию о типе дуги
		/// <P> Поиск id вершин, описателей по-отдельности происходит as usual </summary>
		/// <returns> ! копия объекта описателя, проинициализированного всем, что можно </returns>
		public virtual EdgeInfo getInfo()
		{
			// The info holds a structure copy of the body, not the body itself, so later edits to
			// the edge do not reach it.
			EdgeInfo info = new EdgeInfoImpl(getId(), getStartId(), getEndId(), myBody == null?null:myBody.getStructureCopy());
			info.setLabelsInfos(getLabelsInfos());
			// Attach permissions are cleared in the info, so an info produced here never carries
			// them, and scanInfo on it leaves the edge's permissions unchanged.
			info.setEndAttachPermission(null);
			info.setStartAttachPermission(null);
			info.setEdgeRepresentation(myRepresentation);
			return info;
		}

		/// <summary>! Способ воссоздания типа дуги по описателю
		/// <P> Установка id вершин не происходит - так как идентификаторы не имеют возможности
		///  манимулировать по отношению к объекту. Установка описателей implicit
		/// </summary>
		/// <param name="info"> копия объекта
		/// @see #getInfo </param>
		public virtual void scanInfo(EdgeInfo info)
		{
			if (info == null)
				return;
			// Ends and ids are not read back; a null body in the info keeps the current body.
			setBody(info.getBody());
			BoxAttachPermission tmp = info.getStartAttachPermission();
			if (tmp != null)
				setStartAttachPermission(tmp);
			tmp = info.getEndAttachPermission();
			if (tmp != null)
				setEndAttachPermission(tmp);
			// The representation is taken from the info unconditionally, so an info with an
			// unknown code leaves the edge without a representation helper.
			setRepresentation(info.getEdgeRepresentation());
			scanLabels(info.getLabelsInfos());
		}

		/// <summary> Рисование тела дуги на экране.
		/// <P> Графикой пользуется осторожно! Так как должно быть произведено отображение и 
		/// восстановление графического контекста (сделанное достаточно на задней сцене под видом
		/// ofs-графики). </summary>
		/// <param name="g"> конекст рисования </param>
		public override void paint(Graphics g)
		{
			if (g != null && myBody != null)
				myBody.paint(g);
		}
	}
}
