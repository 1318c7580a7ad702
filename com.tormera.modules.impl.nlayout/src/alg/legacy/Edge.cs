/*
 * Defines an edge of the legacy layouter. It joins two vertices, keeps its route as an ordered
 * list of points together with its icons, and works out where it meets a vertex from a side code
 * and an offset. Points given through addPoint, insertPointAt and setPointAt are tagged with this
 * edge as their owner. The injection methods turn the source or destination side and offset into
 * coordinates on the vertex rectangle. addToLinesManager and removeFromLinesManager register or
 * withdraw the route's lines and inner bends, and the direction is held in two flags that read
 * back as the codes 0, 1 and 2.
 */
using System;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;
using com.tormera.modules.impl.nlayout.alg.legacy.service.layout;
#pragma warning disable 626
namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	/// <summary>
	///  Class Edge
	///
	///  An edge defines the relation between two vertices. It consists of a group of points
	///  and icons. Each adjacent two points define a line segment of this edge, vertex1's injection
	///  point is the first point and vertex2's injection point is the final point.
	///
	/// 	@see	Vertex
	/// 	@see	Icon
	/// 	@see	EdgeBase
	/// </summary>
	public partial class Edge : EdgeBase, com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutLink
	{
		private System.Object userObject;
		/// <summary>
		/// Every source injection method reads srcOffset together with srcInject, so changing
		/// either one moves the source point.
		/// </summary>
		public int srcOffset;
		/// <summary>
		/// A code other than 1 to 4 makes every source injection method throw.
		/// </summary>
		public int srcInject;
		/// <summary>
		/// Holds one of the Way codes that follow, with WayUnknown at -1.
		/// </summary>
		public int way;
		public const int WayUnknown = - 1;
		public const int WayUp = 1;
		public const int WayDown = 2;
		public const int WayLeftUpConner = 3;
		public const int WayRightUpConner = 4;
		public const int WayLeftDownConner = 5;
		public const int WayRightDownConner = 6;
		public EdgesGroup myGroup;
		public bool srcChange;
		public bool dstChange;
		public int srcWas;
		public int dstWas;
		
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public void  setFromNode(com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutNode from)
		{
			// The cast throws if the node is not a Vertex.
			vertex1 = (Vertex) from;
		}
		/// <summary>
		/// Mirrors setFromNode for vertex2, with the same cast.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public void  setToNode(com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutNode to)
		{
			vertex2 = (Vertex) to;
		}
		/// <summary>
		/// These are the values getDirected returns: Unknown when isVert is false, Vertical when
		/// only isVert is set, and Horizontal when both flags are set.
		/// </summary>
		public const int Unknown = 0;
		public const int Vertical = 1;
		public const int Horizontal = 2;
		/// <summary>
		/// setVertical writes only isVert, so setVertical(true) after setDirected(2) leaves
		/// getDirected at 2, and setVertical(false) makes it 0 whatever isHorz holds.
		/// </summary>
		private bool isVert = false;
		private bool isHorz = false;
		private int groupId = 0;
		private bool yLink = false;
		/// <summary>
		/// May hold null entries added through addPoint; getPoint and getPointAt return them as
		/// null.
		/// </summary>
		private java.util.Vector points = new java.util.Vector();
		private java.util.Vector icons = new java.util.Vector();
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public void  setVertical(bool isInh)
		{
			isVert = isInh;
		}
		/// <summary>
		/// A code outside 0, 1 and 2 matches no case and leaves both flags unchanged.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public void  setDirected(int directed)
		{
			// Code 0 clears only isVert and leaves isHorz, but getDirected still reports 0 because
			// it checks isVert first.
			switch (directed)
			{
				
				case 0:  {
					isVert = false;
					break;
				}
				
				case 1:  {
					isVert = true;
					isHorz = false;
					break;
				}
				
				case 2:  {
					isVert = true;
					isHorz = true;
					break;
				}
				}
		}
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public void  setYLink(bool isYLink)
		{
			yLink = isYLink;
		}
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public void  setGroupId(int groupId)
		{
			this.groupId = groupId;
		}
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public void  addPoint(com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutPoint p)
		{
			// Null points are stored as well; only non-null points are tagged with this edge as
			// owner, so conflicts can tell which edge a bend belongs to.
			points.addElement(p);
			if (p != null)
			{
				((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point) p).setObject(this);
			}
		}
		/// <summary>
		/// Unlike addPoint, there is no null check: the icon is stored first, then cast to Icon and
		/// given this edge as its parent.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public void  addIcon(com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutIcon i)
		{
			icons.addElement(i);
			((Icon) i).setParent(this);
		}
		/// <summary>
		/// getFromNode and getFrom return the same vertex1; this one is typed as LayoutNode.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutNode getFromNode()
		{
			{
				com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutNode tempLayoutNodeVariable16 = vertex1;
				return tempLayoutNodeVariable16;
			}
		}
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutNode getToNode()
		{
			{
				com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutNode tempLayoutNodeVariable17 = vertex2;
				return tempLayoutNodeVariable17;
			}
		}
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public bool isVertical()
		{
			{
				bool tempBooleanVariable18 = isVert;
				return tempBooleanVariable18;
			}
		}
		/// <summary>
		/// Example: setDirected(1) gives 1 and setDirected(2) gives 2; setDirected(2) followed by
		/// setDirected(0) gives 0 even though isHorz stays true.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public int getDirected()
		{
			if (isVert == false)
				return 0;
			else if (isHorz == false)
				return 1;
			else
				return 2;
		}
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public bool isYLink()
		{
			{
				bool tempBooleanVariable19 = yLink;
				return tempBooleanVariable19;
			}
		}
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public bool isGroupable()
		{
			int tempVar20;
			// Group id 0 means ungrouped; any other value, negative included, makes the edge
			// groupable.
			if (groupId == 0)
				tempVar20 = 0;
			else
				tempVar20 = 1;
			bool tempBooleanVariable21 = tempVar20 != 0;
			return tempBooleanVariable21;
		}
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public int getGroupId()
		{
			{
				int tempIntVariable22 = groupId;
				return tempIntVariable22;
			}
		}
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public int getPointCount()
		{
			{
				int tempIntVariable23 = points.size();
				return tempIntVariable23;
			}
		}
		/// <summary>
		/// Indices follow java.util.Vector, so an index outside 0 to getPointCount()-1 throws.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutPoint getPoint(int i)
		{
			{
				com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutPoint tempLayoutPointVariable24 = (com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutPoint) points.elementAt(i);
				return tempLayoutPointVariable24;
			}
		}
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public int getIconCount()
		{
			{
				int tempIntVariable25 = icons.size();
				return tempIntVariable25;
			}
		}
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutIcon getIcon(int i)
		{
			{
				com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutIcon tempLayoutIconVariable26 = (com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutIcon) icons.elementAt(i);
				return tempLayoutIconVariable26;
			}
		}
		private bool selected = false;
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public void  setSelected(bool f)
		{
			selected = f;
		}
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public bool isSelected()
		{
			{
				bool tempBooleanVariable27 = selected;
				return tempBooleanVariable27;
			}
		}
		/// <summary>
		/// Only one point is remembered. Passing null clears it, and any other LayoutPoint must be
		/// a geometry Point or the cast in setSelectedPoint throws.
		/// </summary>
		private com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point selectedPoint = null;
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public void  setSelectedPoint(com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutPoint p)
		{
			selectedPoint = (com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point) p;
		}
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutPoint getSelectedPoint()
		{
			{
				com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutPoint tempLayoutPointVariable28 = selectedPoint;
				return tempLayoutPointVariable28;
			}
		}
		/// <summary>
		/// Held for callers; nothing in this class reads it.
		/// </summary>
		public virtual void  setUserObject(System.Object obj)
		{
			userObject = obj;
		}
		public virtual System.Object getUserObject()
		{
			{
				System.Object tempObjectVariable29 = userObject;
				return tempObjectVariable29;
			}
		}
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public Vertex getFrom()
		{
			{
				Vertex tempVertexVariable30 = vertex1;
				return tempVertexVariable30;
			}
		}
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public Vertex getTo()
		{
			{
				Vertex tempVertexVariable31 = vertex2;
				return tempVertexVariable31;
			}
		}
		/// <summary>
		/// setFrom and setTo take a Vertex directly, so no cast is involved, unlike setFromNode.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public void  setFrom(Vertex from)
		{
			vertex1 = from;
		}
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public void  setTo(Vertex to)
		{
			vertex2 = to;
		}
		/// <summary>
		/// The cast throws for a stored LayoutPoint of another class; a null entry comes back as
		/// null.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point getPointAt(int i)
		{
			{
				com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point tempPointVariable32 = (com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point) points.elementAt(i);
				return tempPointVariable32;
			}
		}
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public Icon getIconAt(int i)
		{
			{
				Icon tempIconVariable33 = (Icon) icons.elementAt(i);
				return tempIconVariable33;
			}
		}
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public void  resetPoints()
		{
			// This clears the list only; removed points still name this edge as their owner.
			points.removeAllElements();
		}
		/// <summary>
		/// Later points move up one place, and an index equal to the point count appends the point.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public void  insertPointAt(int i, com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point p)
		{
			points.insertElementAt(p, i);
			if (p != null)
			{
				((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element) p).setObject(this);
			}
		}
		/// <summary>
		/// The removed point keeps this edge as its owner.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public void  deletePointAt(int i)
		{
			points.removeElementAt(i);
		}
		/// <summary>
		/// The replaced point keeps this edge as its owner, and the new one is tagged.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public void  setPointAt(int i, com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point p)
		{
			points.setElementAt(p, i);
			if (p != null)
			{
				((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element) p).setObject(this);
			}
		}
		/// <summary>
		/// Icons removed here keep this edge as their parent.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public void  resetIcons()
		{
			icons.removeAllElements();
		}
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public void  deleteIconAt(int i)
		{
			icons.removeElementAt(i);
		}
		/// <summary>
		/// The outer switch handles sides 3 and 4 and the nested one handles 1 and 2, so any other
		/// code reaches the throw. The returned point is new and owned by this edge, but it is not
		/// added to points.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point getSrcInjectionPoint()
		{
			int x, y;
			switch (srcInject)
			{
				
				// Inject codes follow EdgeBase: 1 left, 2 right, 3 up, 4 down. On the top or
				// bottom side the offset runs along X from the left edge; on the left or right
				// side it runs along Y from the top. Example: left 100, offset 15, up side gives x
				// 115 at the top.
				case 3:  {
					x = vertex1.getLeft() + srcOffset;
					y = ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle) vertex1).getTop();
					break;
				}
				
				case 4:  {
					x = vertex1.getLeft() + srcOffset;
					y = ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle) vertex1).getBottom();
					break;
				}
				
				default:  {
					switch (srcInject)
					{
						
						case 1:  {
							x = vertex1.getLeft();
							y = vertex1.getTop() + srcOffset;
							break;
						}
						
						case 2:  {
							x = vertex1.getRight();
							y = vertex1.getTop() + srcOffset;
							break;
						}
						
						default:  {
							// An unknown side, including InjectUnknown, throws rather than giving
							// a point.
							throw new java.lang.RuntimeException("EDG001");
						}}
					break;
				}}
			com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point tempPoint34 = new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point(x, y, this);
			return tempPoint34;
		}
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point getInjectionPoint(bool srcFlag)
		{
			// One flag picks the vertex, side and offset together, so the source triple and the
			// destination triple are never mixed.
			Vertex vertex = (srcFlag == true)?vertex1:vertex2;
			int offset = (srcFlag == true)?srcOffset:dstOffset;
			int x, y;
			// The destination works the same way on vertex2: with dstInject 2, right 300, top 40
			// and dstOffset 10, the point is 300,50.
			switch ((srcFlag == true)?srcInject:dstInject)
			{
				
				case 3:  {
					x = vertex.getLeft() + offset;
					y = ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle) vertex).getTop();
					break;
				}
				
				case 4:  {
					x = vertex.getLeft() + offset;
					y = ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle) vertex).getBottom();
					break;
				}
				
				default:  {
					switch ((srcFlag == true)?srcInject:dstInject)
					{
						
						case 1:  {
							x = vertex.getLeft();
							y = vertex.getTop() + offset;
							break;
						}
						
						case 2:  {
							x = vertex.getRight();
							y = vertex.getTop() + offset;
							break;
						}
						
						default:  {
							throw new java.lang.RuntimeException("EDG002");
						}}
					break;
				}}
			com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point tempPoint35 = new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point(x, y, this);
			return tempPoint35;
		}
		/// <summary>
		/// Gives the same X as getSrcInjectionPoint without building a point; an unknown code
		/// throws EDG003.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public int getSrcInjectionX()
		{
			switch (srcInject)
			{
				
				case 3:
				case 4:  {
					{
						int tempIntVariable36 = vertex1.getLeft() + srcOffset;
						return tempIntVariable36;
					}
				}
				
				case 1:  {
					{
						int tempIntVariable37 = vertex1.getLeft();
						return tempIntVariable37;
					}
				}
				
				case 2:  {
					{
						int tempIntVariable38 = vertex1.getRight();
						return tempIntVariable38;
					}
				}
				
				default:  {
					throw new java.lang.RuntimeException("EDG003");
				}}
		}
		/// <summary>
		/// On a left or right side the Y is the top plus the offset: top 40 with srcOffset 10 gives
		/// 50, while on the top or bottom side the offset plays no part.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public int getSrcInjectionY()
		{
			switch (srcInject)
			{
				
				case 3:  {
					int tempIntVariable39 = vertex1.getTop();
					return tempIntVariable39;
				}
				
				case 4:  {
					int tempIntVariable40 = vertex1.getBottom();
					return tempIntVariable40;
				}
				
				case 1:
				case 2:  {
					{
						int tempIntVariable41 = vertex1.getTop() + srcOffset;
						return tempIntVariable41;
					}
				}
				
				default:  {
					throw new java.lang.RuntimeException("EDG004");
				}}
		}
		/// <summary>
		/// Gives the same X as getInjectionPoint for the chosen end, with its own error code for an
		/// unknown side.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public int getInjectionX(bool srcFlag)
		{
			Vertex vertex = (srcFlag == true)?vertex1:vertex2;
			int inject = (srcFlag == true)?srcInject:dstInject;
			int offset = (srcFlag == true)?srcOffset:dstOffset;
			switch (inject)
			{
				
				case 3:
				case 4:  {
					{
						int tempIntVariable42 = vertex.getLeft() + offset;
						return tempIntVariable42;
					}
				}
				
				case 1:  {
					{
						int tempIntVariable43 = vertex.getLeft();
						return tempIntVariable43;
					}
				}
				
				case 2:  {
					{
						int tempIntVariable44 = vertex.getRight();
						return tempIntVariable44;
					}
				}
				
				default:  {
					throw new java.lang.RuntimeException("EDG005");
				}}
		}
		/// <summary>
		/// Only the left and right sides add an offset to Y; the offset is chosen by the same flag
		/// as the vertex.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public int getInjectionY(bool srcFlag)
		{
			Vertex vertex = (srcFlag == true)?vertex1:vertex2;
			int inject = (srcFlag == true)?srcInject:dstInject;
			switch (inject)
			{
				
				case 3:  {
					int tempIntVariable45 = vertex.getTop();
					return tempIntVariable45;
				}
				
				case 4:  {
					int tempIntVariable46 = vertex.getBottom();
					return tempIntVariable46;
				}
				
				case 1:
				case 2:  {
					{
						int tempIntVariable47 = vertex.getTop() + ((srcFlag == true)?srcOffset:dstOffset);
						return tempIntVariable47;
					}
				}
				
				default:  {
					throw new java.lang.RuntimeException("EDG006");
				}}
		}
		/// <summary>
		///  Adds all geometry elements of this edge to a lines manager.
		///
		///  @param	linesManager A lines manager
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public void  addToLinesManager(LinesManager linesManager)
		{
			// With n points there are n-1 segments; each inner bend point is added once, and the
			// two end points are never added, because they sit on the vertices.
			for (int i = getPointCount(), k = 0; k < i - 1; k++)
			{
				com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point p1 = getPointAt(k);
				com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point p2 = getPointAt(k + 1);
				// The k != 0 check skips the first point, and the k < i-1 bound means the last
				// point is never p1. For example, four points give three lines, with points 1 and
				// 2 added as bends, and fewer than two points add nothing.
				if (k != 0)
				{
					linesManager.add(p1);
				}
				// Each line is owned by this edge, as the points are.
				Line line = new Line(p1.x, p1.y, p2.x, p2.y, this);
				linesManager.add(line);
			}
		}
		/// <summary>
		///  Removes this edge's elements from a lines manager.
		///
		///  @param	linesManager A lines manager
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public void  removeFromLinesManager(LinesManager linesManager)
		{
			// Withdraws what addToLinesManager added for the current points, so the points must
			// not change between the two calls.
			for (int i = getPointCount(), k = 0; k < i - 1; k++)
			{
				com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point p1 = getPointAt(k);
				com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point p2 = getPointAt(k + 1);
				if (k != 0)
				{
					linesManager.remove(p1);
				}
				// A new Line is built for removal, so this only works if the lines manager matches
				// lines by value rather than by identity.
				Line line = new Line(p1.x, p1.y, p2.x, p2.y, this);
				linesManager.remove(line);
			}
		}
		
		/// <summary>
		/// Returns "edge " followed by myDebugName.
		/// </summary>
		public override System.String ToString()
		{
			{
				System.String tempString48 = new System.Text.StringBuilder().Append("edge ").Append(myDebugName).ToString();
				return tempString48;
			}
		}
		/// <summary>
		/// Public and set by callers; in this class only ToString reads it.
		/// </summary>
		public System.String myDebugName = "";
	}
}
