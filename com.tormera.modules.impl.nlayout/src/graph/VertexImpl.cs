namespace com.tormera.modules.impl.nlayout.graph
{
	using GraphElementId=com.tormera.modules.nlayout.identification.GraphElementId;
	using GraphElement=com.tormera.modules.nlayout.graph.GraphElement;
	using Vertex=com.tormera.modules.nlayout.graph.Vertex;
	using VertexInfo=com.tormera.modules.nlayout.graph.info.VertexInfo;
	using java.awt;
    using com.tormera.modules.impl.nlayout.graph.info;


    /// <summary> Implementation of interface Vertex</summary>
	public partial class VertexImpl:GraphElementImpl, Vertex
	{
	    /// <summary> default position</summary>
		public static readonly Point DEFAULT_POSITION = new Point(0, 0);
		
		/// <summary> default size</summary>
		public static readonly Dimension DEFAULT_SIZE = new Dimension(0, 0);
		
		/// <summary>
		/// Position and size are stored as plain ints so that changing them does not touch any
		/// rectangle already handed out.
		/// </summary>
		private int x;
		private int y;
		private int width;
		private int height;
		private int childNo;
		
		/// <summary>
		/// Cached bounds, rebuilt lazily; every setter that touches position or size must set
		/// bounds_change or getBounds returns stale data.
		/// </summary>
		private Rectangle _automaticRect;
		private bool bounds_change;
		
		public VertexImpl(GraphElementId id):this(id, DEFAULT_POSITION, DEFAULT_SIZE)
		{
		}
		
		/// <summary> creates new Vertex</summary>
		public VertexImpl(GraphElementId id, Point position, Dimension size):base(id)
		{
			this.childNo = 0;
			this._automaticRect = new Rectangle();
			// Starts true so the first getBounds builds the rectangle.
			this.bounds_change = true;

			// Init position:			
			if (position == null)
			{
				// Reassigns only the local parameter; the shared default Point is read, never
				// changed.
				position = DEFAULT_POSITION;  		// If position == null - set default position
			}
			setPosition(position);
			
			// Init size:
			if (size == null)
			{
				size = DEFAULT_SIZE;  // If size == null - set default size
			}
			setSize(size);				
		}
		
		/// <summary> Sets new position of Vertex.
		/// If position == null - store default position.
		/// 
		/// </summary>
		/// <seealso cref="Vertex.setPosition(Point)">
		/// </seealso>
		public virtual void  setPosition(Point position)
		{
			if (position == null)
			{
				position = DEFAULT_POSITION;
			}
			x = position.x;
			y = position.y;
			
			bounds_change=true;
		}
		
		/// <summary> Sets new vertex's position
		/// 
		/// </summary>
		/// <seealso cref="Vertex.setPosition(int,int)">
		/// </seealso>
		public virtual void  setPosition(int x, int y)
		{
			this.x = x;
			this.y = y;
			
			bounds_change=true;
		}
		
		/// <summary> Writes the current vertex' positions to positionStorage, then returns positionStorage.
		/// WARNING! You can't use this vertex' position as positionStorage! If you want to reuse positionStorage,
		/// you have to read and store the values you need first.
		/// If positionStorage == null - creates and return new Position ( == BAD WAY!!!).
		/// 
		/// </summary>
		/// <seealso cref="Vertex.getPositionTo">
		/// </seealso>
		public virtual Point getPositionTo(Point positionStorage)
		{
			Point result;
			if (positionStorage == null)
			{
				// Getters fill a caller-owned object to avoid allocation; only a null argument
				// costs a new Point.
				result = new Point(x, y);
			}
			else
			{
				positionStorage.x = this.x;
				positionStorage.y = this.y;
				result = positionStorage;
			}
			return result;
		}
		
		/// <summary> Gets the X-coordinate of gravity'point of Vertex
		/// 
		/// </summary>
		/// <seealso cref="Vertex.getX()">
		/// </seealso>
		public virtual int getX()
		{
			int result = this.x;
			return result;
		}
		
		/// <summary> Sets X-coordinate of gravity'point of Vertex
		/// 
		/// </summary>
		/// <seealso cref="Vertex.setX(int)">
		/// </seealso>
		public virtual void  setX(int x)
		{
			this.x = x;
			bounds_change=true;
		}

		public virtual int getY()
		{
			int result = this.y;
			return result;
		}
		
		/// <summary> Sets Y-coordinate of gravity'point of Vertex
		/// 
		/// </summary>
		/// <seealso cref="Vertex.setY(int)">
		/// </seealso>
		public virtual void  setY(int y)
		{
			this.y = y;
			bounds_change=true;
		}
		
		/// <summary> Sets the size of Vertex
		/// If size == null - store default size
		/// 
		/// </summary>
		/// <seealso cref="Vertex.setSize(Dimension)">
		/// </seealso>
		public virtual void  setSize(Dimension size)
		{
			if (size == null)
			{
				size = DEFAULT_SIZE;
			}
			this.width = size.width;
			this.height = size.height;
			bounds_change=true;
		}
		
		/// <summary> Sets the size of Vertex</summary>
		/// <seealso cref="Vertex.setSize(int,int)">
		/// </seealso>
		public virtual void  setSize(int width, int height)
		{
			this.width = width;
			this.height = height;
			bounds_change=true;
		}
		
		/// <summary> Writes the current vertex' sizes to sizeStorage, then returns sizeStorage.
		/// WARNING! You can't use this vertex' size as sizeStorage! If you want to reuse sizeStorage,
		/// you have to read and store the values you need first.
		/// If sizeStorage == null - creates new size. ( == BAD WAY!!!).
		/// 
		/// </summary>
		/// <seealso cref="Vertex.getSizeTo">
		/// </seealso>
		public virtual Dimension getSizeTo(Dimension sizeStorage)
		{
			if (sizeStorage == null)
			{
				// The new Dimension is a copy, so the shared DEFAULT_SIZE is never overwritten
				// below.
				sizeStorage = new Dimension(DEFAULT_SIZE);
			}
			
			sizeStorage.width = width;
			sizeStorage.height = height;
			
			Dimension result = sizeStorage;
			return result;
		}
		
		/// <summary> Gets the width of Vertex's size
		/// 
		/// </summary>
		/// <seealso cref="Vertex.getWidth()">
		/// </seealso>
		public virtual int getWidth()
		{
			int result = this.width;
			return result;
		}
		
		/// <summary> Sets the width of Vertex's size.</summary>
		/// <seealso cref="Vertex.setWidth(int)">
		/// </seealso>
		public virtual void  setWidth(int width)
		{
			this.width = width;
			bounds_change=true;
		}
		
		/// <summary> Gets the height of Vertex's size</summary>
		/// <seealso cref="Vertex.getHeight()">
		/// </seealso>
		public virtual int getHeight()
		{
			int result = this.height;
			return result;
		}
		
		/// <summary> Sets the height of Vertex' size.</summary>
		/// <seealso cref="Vertex.setHeight(int)">
		/// </seealso>
		public virtual void  setHeight(int height)
		{
			this.height = height;
			bounds_change=true;
		}
		
		/// <summary> Returns the smallest rectangle that embraces this Vertex
		/// WARNING! the returned rectangle should NOT be changed!!!
		/// If you are going to change it - create the clone of this rectangle.
		/// 
		/// </summary>
		/// <seealso cref="Vertex.getBounds()">
		/// </seealso>
		public override Rectangle getBounds()
		{
		    if(bounds_change){
		        // A fresh rectangle is created on change rather than updating the old one, so
		        // rectangles returned earlier keep their old values.
		        _automaticRect=new Rectangle(this.x, this.y, this.width, this.height);
		        bounds_change=false;
		    }
			Rectangle result = _automaticRect;
			return result;
		}
		
		/// <seealso cref="Vertex.getInfo()">
		/// </seealso>
		public virtual VertexInfo getInfo()
		{
			// The parent id is null for a vertex with no parent.
			VertexInfo result = new VertexInfoImpl(myId);
			result.setPosition(this.x, this.y);
			result.setSize(this.width, this.height);
			result.setParentId(myParent!=null?myParent.getId():null);
			result.setChildNo(childNo);
			return result;
		}
		
		public virtual int getChildNo()
		{
			int value = this.childNo;
			return value;
		}
		
		public virtual void  setChildNo(int childNo)
		{
			// Does not set bounds_change because the child number is not part of the bounds.
			this.childNo = childNo;
		}
		
		public virtual void  scanInfo(VertexInfo info)
		{
			// A null info leaves the vertex unchanged.
			if (info == null)
			{

                             // Do nothing
			}
			else
			{
				this.setPosition(info.getX(), info.getY());
				this.setSize(info.getWidth(), info.getHeight());
				this.setChildNo(info.getChildNo());
			}
		}
		
		/// <seealso cref="Vertex.applyParallelTranslation(Point)">
		/// </seealso>
		public override void  applyParallelTranslation(Point moveVector)
		{
			// A null moveVector throws here.
			this.x = this.x + moveVector.x;
			this.y = this.y + moveVector.y;
			
			bounds_change=true;
		}
		
		/// <returns>true </returns>
		public override bool isValid()
		{
			bool result = true;
			return result;
		}
		
		/// <summary> Creates a copy of this vertex.
		/// To copy drawing info, call Vertex.getInfo, then call Vertex.scanInfo for the copy.
		/// 
		/// </summary>
		/// <returns> copy of this vertex
		/// </returns>
		/// <seealso cref="GraphElement.getCopy()">
		/// </seealso>
		public override GraphElement getCopy()
		{
			// The copy keeps the same id and shares the data object returned by getData.
			Vertex result = new VertexImpl(myId);
			result.setPosition(this.x, this.y);
			result.setSize(this.width, this.height);
			result.setData(this.getData());
			result.setChildNo(this.getChildNo());
			return result;
		}
		
		public override void  paint(java.awt.Graphics g)
		{
			if (g == null)
			{
				// Cannot draw VertexImpl: Its canvas == null
			}
			else
			{
				g.drawRect(this.x, this.y, this.width, this.height);
				
				// Labels are placed at fractions of the box size, so a zero-size vertex draws them
				// all at its corner.
				g.drawString("" + myId, this.x + this.width / 4, this.y + this.height / 4);
				
				java.awt.Color defaultColor = g.getColor();
				java.awt.Font defaultFont = g.getFont();
				
				g.setColor(new java.awt.Color(0x80, 0x00, 0x40));
				g.setFont(new java.awt.Font("Serif", java.awt.Font.PLAIN, 9));
				
				g.drawString("" + this.x + "," + this.y, this.x + this.width / 4, this.y + this.height / 2);
				g.drawString("" + this.width + ", " + this.height, this.x + this.width / 4, this.y + this.height / 2 + 12);
				
				// The caller's colour and font are restored so later drawing on the same Graphics
				// is not affected.
				g.setColor(defaultColor);
				g.setFont(defaultFont);
			}
		}
	}
}
