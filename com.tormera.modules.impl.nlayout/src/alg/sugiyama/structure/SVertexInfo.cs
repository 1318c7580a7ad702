using System;
using java.awt;
using System.Xml.Serialization;

using com.tormera.modules.impl.nlayout.alg.sugiyama.debug;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.nlayout.geometry;
using com.tormera.modules.nlayout.graph;

namespace com.tormera.modules.impl.nlayout.alg.sugiyama.structure
{
/*
	This class represents extra info for graph vertex.
	The structure of vertex contains next parameters of graph element:
		1) the layer number;
		2) the position in this layer;
		3) the absolute coordinates of the left upper point of the element's bounds;
			all elements have the same axes system; its' system's origin does not changed
			after the stages of normalization and horizontal compaction
		4) real x, y show the coordinates of the left upper point of the element's bounds,
			taking into account the origin's position; performs after correcting coordinates
			and reports to the view.
		
*/
public class SVertexInfo : Paintable
{
	/*
	Absolute position of a point - is a analog of the absolute position of the graph element
	(the coordinates of the upper left point of the graph element).
	Absolute position of a point:
	- does not changes its' coordinates after reading graph data from toolAPI as well as elements,
		does not change its' coordinates value without any circumstances;
	- for vertex it matches to the coordinates of the left upper point of the vertex;
	- for edge it matches to the coordinates of the left upper point of one of the edge's vertices,
		which is edge's specified point (start or end);
	- for edge can be used for introducing of a relative position along the base edge.
	Point consists of graph element and an optional position along the element for edges.
	As well for vertices, internal points have an optional point.
	I.e. absolute position of an external point is their own;
	At first initial absolute positions of a points are set. Each internal point copies the position 
	of it's graph element. Layering does not changes the coordinates of elements.
	Normalization uses absolute positions of points in order to build real points on base edges.
	With adding new real points it corrects their absolue positions, it is necessary to correct 
	broken continuity of base edges. 
	Vertex coordinates are fixed during all further processing. Only a common offsets are done, 
	that is why absolute positions remain as well before an output to the view.
	
	'x(internal), y(internal)'
		coordinates of the point according to origin
	
	'xDistance', 'yDistance'
		distance from the vertex to the nearby vertexes
	
	'LDistance', 'TDistance', 'RDistance', 'BDistance'
		distance from the vertex in the designated directions
	
	'realX', 'realY'
		real coordinates of the vertex on the view plane
	
	'layerNo'
		number of the vertex's layer, after layering
	
	'relativePosition'
		position of the point in its' layer; if It's not defined the value is equal to 
		'UNDEFINED_POSITION'
	
	'weight'
		graph element's weight, which has been calculated during cutting edges; used when 
		searching fictive path
	
	'forceValue'
		used during correcting coordinates while internal vertices placing; represents the weight of the
		edge between vertices (that mean about the force between vertices)
	
	'isDummy'
		true, if the element is dummy
	*/
	
	private int x;
	/// <summary>
	/// Kept in the internal axis system. CoordinateManager converts it to and from the absolute
	/// coordinates handed out by getX and getY.
	/// </summary>
	private int internalY;

	// user offsets
	private int leftOffset;
	/// <summary>
	/// The four offsets split the box around the anchor point at x, internalY; each pair adds up to
	/// the box width or height.
	/// </summary>
	private int upperOffset;
	private int rightOffset;
	private int lowerOffset;

	// true - dummy vertex
	private bool dummy;

	private int layerNo;

	private GraphElementId ccId;

	private int relativePosition;
	private float weight;
	private float forceValue;

	public const int BAD_LAYER_NO = -1;
	public const int UNDEFINED_POSITION = -1;
	public const float DEFAULT_WIGHT = 0;
	public const float DEFAULT_FORCE_VALUE = 0;
	/// <summary>
	/// Int32.MinValue is used as the marker for an unset coordinate.
	/// </summary>
	public const int BAD_COORDINATE = Int32.MinValue;
	public const int DEFAULT_DISTANCE = 0;
	
	public SVertexInfo(int boxWidth, int boxHeight) : this(false, boxWidth, boxHeight)
	{
	}

	public SVertexInfo(bool isDummy, int boxWidth, int boxHeight)
	{
		this.layerNo = BAD_LAYER_NO;
		
		this.ccId = null;
		this.dummy = isDummy;
		
		this.relativePosition = UNDEFINED_POSITION;
		
		this.weight           = DEFAULT_WIGHT;
		this.forceValue       = DEFAULT_FORCE_VALUE;

		// The alignment setting chooses where the anchor sits inside the box: fraction 0, fraction
		// 1, or the centre for any other value.
		if (SugiyamaAlgorithm.outVertexAlignment == 1)
		{
			setOffsets(boxWidth, boxHeight, 0f, 0f);
		}
		else if (SugiyamaAlgorithm.outVertexAlignment == 4)
		{
			setOffsets(boxWidth, boxHeight, 1.0f, 1.0f);
		}
		else
		{
			setOffsets(boxWidth, boxHeight, 0.5f, 0.5f);
		}

	}

	/// <summary>
	/// Integer truncation goes to the left and lower side. For example, width 7 at fraction 0.5
	/// gives left offset 3 and right offset 4. The anchor starts at the left and lower offsets, so
	/// the real position starts at 0,0.
	/// </summary>
	private void setOffsets(int boxWidth, int boxHeight, float xVertexAlignment, float yVertexAlignment)
	{
		this.leftOffset  = (int) (boxWidth * xVertexAlignment);
		this.rightOffset = boxWidth - this.leftOffset;
	
		this.lowerOffset = (int) (boxHeight * yVertexAlignment);
		this.upperOffset = boxHeight - this.lowerOffset;

		this.x = this.leftOffset;
		this.internalY = this.lowerOffset;
	}
	
	public virtual int getLayerNo()
	{
		return this.layerNo;
	}
	
	public virtual void setLayerNo(int layerNo)
	{
		this.layerNo = layerNo;
	}
	
	public virtual void setRelativePosition(int relativePosition)
	{
		this.relativePosition = relativePosition;
	}
	
	public virtual int getRelativePosition()
	{
		return this.relativePosition;
	}
	
	public virtual void setWeight(float weight)
	{
		this.weight = weight;
	}
	
	public virtual float getWeight()
	{
		return this.weight;
	}
	
	public virtual void setForceValue(float forceValue)
	{
		this.forceValue = forceValue;
	}
	
	public virtual float getForceValue()
	{
		return this.forceValue;
	}
	
	public virtual GraphElementId getCCId()
	{
		return this.ccId;
	}
	
	public virtual void setCCId(GraphElementId ccId)
	{
		this.ccId = ccId;
	}
	
	/// <summary>
	/// The current point is routed through CoordinateManager, so setting one absolute coordinate
	/// may change both internal fields, depending on the axis mapping.
	/// </summary>
	public virtual void setX(int x)
	{
		Point relativePoint = new Point(this.x, this.internalY);
		CoordinateManager.setX(relativePoint, x);
		this.x = relativePoint.x;
		this.internalY = relativePoint.y;
	}
	
	public virtual int getX()
	{
		int absoluteX = CoordinateManager.getX(this.x, this.internalY);
		return absoluteX;
	}

	public virtual void setY(int y)
	{
		Point relativePoint = new Point(this.x, this.internalY);
		CoordinateManager.setY(relativePoint, y);
		this.x = relativePoint.x;
		this.internalY = relativePoint.y;
	}
	
	public virtual int getY()
	{
		int absoluteY = CoordinateManager.getY(this.x, this.internalY);
		return absoluteY;
	}
	
	// real (paint) position of a vertex
	public virtual int getRealX()
	{
		// The real position is the anchor minus its left and lower offsets. For example, anchor
		// 50,40 with offsets 10,5 paints at 40,35.
		return this.x - this.leftOffset;
	}
	public virtual int getRealY()
	{
		return this.internalY - this.lowerOffset;
	}
	public virtual Point getRealPosition()
	{
		Point retValue = new Point(this.getRealX(), this.getRealY());
		return retValue;
	}
	public virtual Point getAbsolutePosition()
	{
		Point retValue = new Point(this.x, this.internalY);
		return retValue;
	}

	public virtual int getWidth()
	{
		return (this.leftOffset + this.rightOffset);
	}
	public virtual int getHeight()
	{
		return this.lowerOffset + this.upperOffset;
	}

	public virtual int getXDistance()
	{
		return Math.Max(this.leftOffset, this.rightOffset);
	}
	
	public virtual int getYDistance()
	{
		return Math.Max(this.lowerOffset, this.upperOffset);
	}

	/// <summary>
	/// The left, top, right and bottom sides swap between the horizontal and vertical offsets
	/// according to the hierarchy direction flag.
	/// </summary>
	public virtual int getLDistance()
	{
		return (SugiyamaAlgorithm.outHierarchyDirection) ? this.leftOffset : this.lowerOffset;
	}
	
	public virtual int getTDistance()
	{
		return (SugiyamaAlgorithm.outHierarchyDirection) ? this.lowerOffset : this.leftOffset;
	}
	
	public virtual int getRDistance()
	{
		return (SugiyamaAlgorithm.outHierarchyDirection) ? this.rightOffset : this.upperOffset;
	}

	public virtual int getBDistance()
	{
		return (SugiyamaAlgorithm.outHierarchyDirection) ? this.upperOffset : this.rightOffset;
	}

	/// <summary>
	/// The side codes are 18 for left, 14 for right, 12 for lower and 16 for upper; any other code
	/// returns -1.
	/// </summary>
	public virtual int getDistance(sbyte side)
	{
		switch (side)
		{
			
			case 18 : return leftOffset;
			case 14 : return rightOffset;
			case 12 : return lowerOffset;
			case 16 : return upperOffset;
		}

		return -1;
	}
	
	// conditional correction for side
	public virtual void correctDistance(sbyte side, int alternativeValue)
	{
		switch (side)
		{
			
			case 18 :
            {
				this.leftOffset = Math.Max(this.leftOffset, alternativeValue);
				break;
			}
			
			case 14 :
            {
				this.rightOffset = Math.Max(this.rightOffset, alternativeValue);
				break;
			}
			
			case 12 :
            {
				this.lowerOffset = Math.Max(this.lowerOffset, alternativeValue);
				break;
            
			}
			case 16 :
            {
                this.upperOffset = Math.Max(this.upperOffset, alternativeValue);
                break;
            }
		}
	}
	

	/* 
		increase distance for side:
		if value = 0 no didtance,
		near vertex is not prohibited
	*/
	public virtual void increaseDistance(sbyte side, int additional)
	{
        // A negative addition shrinks the offset, but never below zero. Changing an offset moves
        // the real position but leaves the anchor where it is.
        switch (side)
        {
			
            case 18 : 
            {
				this.leftOffset = Math.Max(0, this.leftOffset + additional);
                break;
			}
			
            case 14 : 
            {
                this.rightOffset = Math.Max(0, this.rightOffset + additional);
				break;
			}
			
            case 12 : 
            {
                this.lowerOffset = Math.Max(0, this.lowerOffset + additional);
				break;
			}
			
            case 16 : 
            {
                this.upperOffset = Math.Max(0, this.upperOffset + additional);
				break;
			}
        }
	}
	

	public virtual bool isDummy()
	{
		return this.dummy;
	}
	
	public virtual Rectangle getBounds()
	{
		Point p = getRealPosition();
		Rectangle retValue = new Rectangle(p.x, p.y, getWidth(), getHeight());
		return retValue;
	}
	
	public virtual void move(Point moveVector)
	{
		Point relativePoint = new Point( this.x, this.internalY );
		CoordinateManager.move(relativePoint, moveVector);
		this.x = relativePoint.x;
		this.internalY = relativePoint.y;
	}
	
	/// <summary>
	/// Widens the right and upper offsets just enough for the box to reach the far edges of the
	/// correction rectangle. It never narrows them, and the left and lower sides are left as they
	/// are.
	/// </summary>
	public virtual void mergeBounds(Point realVertexPosition, Rectangle correction)
	{
		Point lp = correction.getLocation();
		
		// For example, correction x 0 and width 100 against a vertex at real x 20 with width 50
		// gives 100 - 70 = 30 extra on the right.
		this.increaseDistance((sbyte) 14, Math.Max(0, CoordinateManager.getX(lp) + correction.width - (CoordinateManager.getX(realVertexPosition) + getWidth())));
		this.increaseDistance((sbyte) 16, Math.Max(0, CoordinateManager.getY(lp) + correction.height - (CoordinateManager.getY(realVertexPosition) + getHeight())));
	}
	
	public override System.String ToString()
	{
		System.String retValue = "";
		return retValue;
	}
	
	public
	virtual void  paint(java.awt.Graphics g)
	{
		Color oldColor = g.getColor();
		g.setColor(Const.PURPLE);
		int xp = this.getRealX();
		int yp = this.getRealY();
		int wp = this.getWidth();
		int hp = this.getHeight();
		g.drawRect(xp, yp, wp, hp);
		if (! this.dummy)
		{
			g.drawString(" " + this.leftOffset + "," + this.lowerOffset + "," + this.rightOffset + "," + this.upperOffset, xp + wp * 0, yp + hp * 3 / 4);
			g.setColor(Const.ORANGE);
			// The orange dot marks the anchor point, not the box corner.
			g.fillOval(this.x - 2, this.internalY - 2, 4, 4);
			g.drawString("@", this.x - 2, this.internalY - 2);
		}
		g.setColor(oldColor);
	}
	public virtual int getPaintableXBound()
	{
		return this.getRealX() + this.getWidth();
	}
	public virtual int getPaintableYBound()
	{
		return this.getRealY() + this.getHeight();
	}
	public new virtual System.Object MemberwiseClone()
	{
		System.Object retValue = base.MemberwiseClone();
		return retValue;
	}
	
}
}
