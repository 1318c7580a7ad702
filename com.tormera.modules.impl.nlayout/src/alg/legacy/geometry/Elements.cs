/*
 * Models layout geometry as elements that each report left, right, top and bottom edges, move by
 * an offset with shift, and mirror across the line y = x with transponate, while carrying an
 * attached object. ElementGroup composes elements and answers every edge query and move by walking
 * its members. GRectangle is a rectangle turned by a given sine and cosine and anchored at one
 * corner, and its corners and axis-aligned extents are derived from those values with rounding to
 * integers. Line, Point and Rectangle are axis-aligned primitives, and equality compares
 * coordinates exactly and the attached object by reference.
 */
using System;
namespace com.tormera.modules.impl.nlayout.alg.legacy.geometry
{
    public abstract partial class Element : ICloneable
    {
        #region "cor - Constructor Methods"

        /// <summary>
        /// The attached object is held by reference, and the subclasses' Equals methods compare it
        /// by identity.
        /// </summary>
        public Element(object obj)
        {
            myObject = obj;
        }

        #endregion

        /// <summary>
        /// Returns a shallow copy made by Object.MemberwiseClone, so the copy shares the attached
        /// object. A CloneNotSupportedException from the preceding clone call is rethrown as an
        /// unchecked RuntimeException carrying a fixed code string.
        /// </summary>
        public virtual object MemberwiseClone()
        {
            try
            {
                com.ms.vjsharp.lang.ObjectImpl.clone(this);
                return base.MemberwiseClone();
            }
            catch (java.lang.CloneNotSupportedException)
            {
                throw new java.lang.RuntimeException("ELEM001");
            }
        }

        public object getObject()
        {
            object obj = myObject;
            return obj;
        }

        /// <summary>
        /// Replaces the attachment, which later Equals calls compare by reference.
        /// </summary>
        public void setObject(object obj)
        {
            myObject = obj;
        }

        public override string ToString()
        {
            string s = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
            return s;
        }
    }

    public partial class ElementGroup : Element
    {
        /// <summary>
        /// A group carries no attached object of its own, and its list starts empty. getElement
        /// indexes members in insertion order.
        /// </summary>
        public ElementGroup() : base(null)
        {
            myElements = new java.util.Vector();
        }

        /// <summary>
        /// Empties the list without altering the removed elements.
        /// </summary>
        public void resetElements()
        {
            myElements.removeAllElements();
        }

        /// <summary>
        /// Duplicates are kept, so an element added twice is shifted or transposed twice by the
        /// group.
        /// </summary>
        public void addElement(Element elem)
        {
            myElements.addElement(elem);
        }

        public int getElementCount()
        {
            int i = myElements.size();
            return i;
        }

        /// <summary>
        /// Indexes from zero in insertion order; the cast holds because addElement accepts only
        /// Element.
        /// </summary>
        public Element getElement(int i)
        {
            Element element = (Element)((object)myElements.elementAt(i));
            return element;
        }

        /// <summary>
        /// Moves every member by the same offset; the group stores no position of its own, so its
        /// edges follow from the moved members.
        /// </summary>
        public sealed override void shift(int dx, int dy)
        {
            for (int i = 0; i < getElementCount(); i++)
            {
                getElement(i).shift(dx, dy);
            }
        }

        /// <summary>
        /// Mirrors each member in place, and later edge queries recompute from them.
        /// </summary>
        public sealed override void transponate()
        {
            for (int i = 0; i < getElementCount(); i++)
            {
                getElement(i).transponate();
            }
        }

        /// <summary>
        /// Takes the smallest member left edge. On an empty group the loop never runs and
        /// int.MaxValue comes back, while getRight gives int.MinValue, so left exceeds right.
        /// </summary>
        public sealed override int getLeft()
        {
            int i = 0x7fffffff;
            int j;
            for (j = 0; j < getElementCount(); j++)
            {
                i = java.lang.Math.min(i, getElement(j).getLeft());
            }
            int k = i;
            return k;
        }

        /// <summary>
        /// Largest member right edge; int.MinValue when the group is empty.
        /// </summary>
        public sealed override int getRight()
        {
            int i = -2147483648;
            int j;
            for (j = 0; j < getElementCount(); j++)
            {
                i = java.lang.Math.max(i, getElement(j).getRight());
            }
            int k = i;
            return k;
        }

        /// <summary>
        /// Smallest member top; int.MaxValue when the group is empty, as with getLeft.
        /// </summary>
        public sealed override int getTop()
        {
            int i = 0x7fffffff;
            int j;
            for (j = 0; j < getElementCount(); j++)
            {
                i = java.lang.Math.min(i, getElement(j).getTop());
            }
            int k = i;
            return k;
        }

        /// <summary>
        /// Largest member bottom; int.MinValue when the group is empty.
        /// </summary>
        public sealed override int getBottom()
        {
            int i = -2147483648;
            int j;
            for (j = 0; j < getElementCount(); j++)
            {
                i = java.lang.Math.max(i, getElement(j).getBottom());
            }
            int k = i;
            return k;
        }

        /// <summary>
        /// Returns the empty string, as the other element subclasses here do, so it gives no
        /// description of the members.
        /// </summary>
        public  override string ToString()
        {
            string s = "";
            return s;
        }
    }

    public partial class GRectangle : Element
    {
       // cor - Constructor Methods
        public GRectangle(int x, int y, int w, int h, float sin, float cos)
            : base(null)
        {
            // (x, y) is the first corner, the width runs along (cos, sin) and the height along
            // (-sin, cos), so sin 0 and cos 1 give an ordinary rectangle with its top-left at (x,
            // y). The values are stored as given, with no check that sin and cos form a unit
            // vector.
            this.x = x;
            this.y = y;
            this.w = w;
            this.h = h;
            this.sin = sin;
            this.cos = cos;
        }
        /// <summary>
        /// Same geometry as the first constructor, with obj attached.
        /// </summary>
        public GRectangle(int x, int y, int w, int h, float sin, float cos, object obj)
            : base(obj)
        {
            this.x = x;
            this.y = y;
            this.w = w;
            this.h = h;
            this.sin = sin;
            this.cos = cos;
        }

        /// <summary>
        /// Replaces all six geometry values at once and leaves the attached object as it is.
        /// </summary>
        public void @set(int x, int y, int w, int h, float sin, float cos)
        {
            this.x = x;
            this.y = y;
            this.w = w;
            this.h = h;
            this.sin = sin;
            this.cos = cos;
        }

        public void @set(int x, int y, int w, int h, float sin, float cos, object obj)
        {
            this.x = x;
            this.y = y;
            this.w = w;
            this.h = h;
            this.sin = sin;
            this.cos = cos;
            setObject(obj);
        }

        public void setX(int x)
        {
            this.x = x;
        }

        public void setY(int y)
        {
            this.y = y;
        }

        public void setWidth(int w)
        {
            this.w = w;
        }

        public void setHeight(int h)
        {
            this.h = h;
        }

        public void setSin(float sin)
        {
            this.sin = sin;
        }

        public void setCos(float cos)
        {
            this.cos = cos;
        }

        public int getX()
        {
            int x1 = x;
            return x1;
        }

        public int getY()
        {
            int y1 = y;
            return y1;
        }

        public int getWidth()
        {
            int w1 = w;
            return w1;
        }

        public int getHeight()
        {
            int h1 = h;
            return h1;
        }

        public float getSin()
        {
            float sin1 = sin;
            return sin1;
        }

        public float getCos()
        {
            float cos1 = cos;
            return cos1;
        }

        /// <summary>
        /// Moves only the anchor corner; w, h, sin and cos are kept, so the shape moves without
        /// turning.
        /// </summary>
        public override void shift(int dx, int dy)
        {
            x += dx;
            y += dy;
        }

        /// <summary>
        /// Mirrors across y = x. Swapping sin and cos mirrors the width direction, but the height
        /// direction comes out reversed, so the anchor moves to the mirror of the old fourth corner
        /// (x - h·sin, y + h·cos). Example: x 2, y 5, h 4, sin 0, cos 1 gives x 9, y 2, sin 1, cos
        /// 0, which is the old fourth corner (2, 9) swapped.
        /// </summary>
        public override void transponate()
        {
            // The old x is saved because x is overwritten before y is computed from it.
            int i = x;
            x = java.lang.Math.round((float)y + (float)h * cos);
            y = java.lang.Math.round((float)i - (float)h * sin);
            float f = sin;
            sin = cos;
            cos = f;
        }

        /// <summary>
        /// Equal only when all six values match exactly, floats included, and both hold the same
        /// attached object by reference; null or a non-GRectangle gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            GRectangle grectangle;
            bool flag;
            if (obj != null && (obj is GRectangle))
            {
                grectangle = (GRectangle)obj;
                int i;
                if (x != grectangle.x || y != grectangle.y || w != grectangle.w || h != grectangle.h || sin != grectangle.sin || cos != grectangle.cos || myObject != grectangle.myObject)
                {
                    i = 0;
                }
                else
                {
                    i = 1;
                }
                flag = i != 0;
            }
            else
            {
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Puts the anchor, corner 1, at (x, y).
        /// </summary>
        public void setLeftTopAt(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// Puts corner 4 at (x, y) by adding the height vector back. Edge names refer to the
        /// rectangle's own frame, so after a turn this corner need not be lowest or leftmost on
        /// screen.
        /// </summary>
        public void setLeftBottomAt(int x, int y)
        {
            this.x = x + java.lang.Math.round((float)h * sin);
            this.y = y - java.lang.Math.round((float)h * cos);
        }

        /// <summary>
        /// Puts the midpoint of corners 1 and 4 at (x, y); the half offset is rounded once, so it
        /// may differ by one from half the full offset.
        /// </summary>
        public void setLeftCenterAt(int x, int y)
        {
            this.x = x + java.lang.Math.round(((float)h * sin) / 2.0f);
            this.y = y - java.lang.Math.round(((float)h * cos) / 2.0f);
        }

        /// <summary>
        /// Puts corner 2, reached along the width vector, at (x, y).
        /// </summary>
        public void setRightTopAt(int x, int y)
        {
            this.x = x - java.lang.Math.round((float)w * cos);
            this.y = y - java.lang.Math.round((float)w * sin);
        }

        /// <summary>
        /// Puts the midpoint of corners 1 and 2 at (x, y).
        /// </summary>
        public void setCenterTopAt(int x, int y)
        {
            this.x = x - java.lang.Math.round(((float)w * cos) / 2.0f);
            this.y = y - java.lang.Math.round(((float)w * sin) / 2.0f);
        }

        /// <summary>
        /// Puts corner 3 at (x, y); the sum inside round matches the one in calculateX3 and
        /// calculateY3, up to rounding. Example: w 10, h 4, sin 0, cos 1 and target (20, 30) give
        /// anchor (10, 26), and calculateX3 then returns 10 + 10 = 20.
        /// </summary>
        public void setRightBottomAt(int x, int y)
        {
            this.x = x + java.lang.Math.round((float)h * sin - (float)w * cos);
            this.y = y - java.lang.Math.round((float)h * cos + (float)w * sin);
        }

        /// <summary>
        /// Puts the centre, the midpoint of corners 1 and 3, at (x, y).
        /// </summary>
        public void setCenterAt(int x, int y)
        {
            this.x = x + java.lang.Math.round(((float)h * sin - (float)w * cos) / 2.0f);
            this.y = y - java.lang.Math.round(((float)h * cos + (float)w * sin) / 2.0f);
        }

        /// <summary>
        /// Puts the midpoint of corners 2 and 3 at (x, y).
        /// </summary>
        public void setRightCenterAt(int x, int y)
        {
            this.x = x + java.lang.Math.round(((float)h * sin) / 2.0f - (float)w * cos);
            this.y = y - java.lang.Math.round(((float)h * cos) / 2.0f + (float)w * sin);
        }

        /// <summary>
        /// Puts the midpoint of corners 3 and 4 at (x, y).
        /// </summary>
        public void setCenterBottomAt(int x, int y)
        {
            this.x = x + java.lang.Math.round((float)h * sin - ((float)w * cos) / 2.0f);
            this.y = y - java.lang.Math.round((float)h * cos + ((float)w * sin) / 2.0f);
        }

        /// <summary>
        /// For each corner, takes its x minus the Geometer value at that corner's y, then subtracts
        /// the smallest of the four gaps from x. Only x changes, so the corner y values, and with
        /// them the Geometer values, stay fixed. Afterwards every gap is zero or more and the
        /// smallest is zero, so a rectangle already overlapping that value moves right.
        /// </summary>
        public void setLeftAt(int x1, int y1, int x2, int y2)
        {
            int i = calculateX1() - Geometer.calculateIntersectionWithHorizontal(x1, y1, x2, y2, calculateY1());
            int j = calculateX2() - Geometer.calculateIntersectionWithHorizontal(x1, y1, x2, y2, calculateY2());
            int k = calculateX3() - Geometer.calculateIntersectionWithHorizontal(x1, y1, x2, y2, calculateY3());
            int l = calculateX4() - Geometer.calculateIntersectionWithHorizontal(x1, y1, x2, y2, calculateY4());
            int i1 = java.lang.Math.min(i, java.lang.Math.min(j, java.lang.Math.min(k, l)));
            x -= i1;
        }

        /// <summary>
        /// Counterpart of setLeftAt with the gap taken the other way: x grows by the smallest gap,
        /// so every corner's x ends at or below the Geometer value for its y, with at least one
        /// equal.
        /// </summary>
        public void setRightAt(int x1, int y1, int x2, int y2)
        {
            int i = Geometer.calculateIntersectionWithHorizontal(x1, y1, x2, y2, calculateY1()) - calculateX1();
            int j = Geometer.calculateIntersectionWithHorizontal(x1, y1, x2, y2, calculateY2()) - calculateX2();
            int k = Geometer.calculateIntersectionWithHorizontal(x1, y1, x2, y2, calculateY3()) - calculateX3();
            int l = Geometer.calculateIntersectionWithHorizontal(x1, y1, x2, y2, calculateY4()) - calculateX4();
            int i1 = java.lang.Math.min(i, java.lang.Math.min(j, java.lang.Math.min(k, l)));
            x += i1;
        }

        /// <summary>
        /// Vertical counterpart of setLeftAt: it uses the Geometer value at each corner's x and
        /// moves only y, leaving every corner's y at or above that value with the smallest gap at
        /// zero.
        /// </summary>
        public void setTopAt(int x1, int y1, int x2, int y2)
        {
            int i = calculateY1() - Geometer.calculateIntersectionWithVertical(x1, y1, x2, y2, calculateX1());
            int j = calculateY2() - Geometer.calculateIntersectionWithVertical(x1, y1, x2, y2, calculateX2());
            int k = calculateY3() - Geometer.calculateIntersectionWithVertical(x1, y1, x2, y2, calculateX3());
            int l = calculateY4() - Geometer.calculateIntersectionWithVertical(x1, y1, x2, y2, calculateX4());
            int i1 = java.lang.Math.min(i, java.lang.Math.min(j, java.lang.Math.min(k, l)));
            y -= i1;
        }

        /// <summary>
        /// Vertical counterpart of setRightAt: y grows by the smallest gap, so each corner's y ends
        /// at or below the value at its x.
        /// </summary>
        public void setBottomAt(int x1, int y1, int x2, int y2)
        {
            int i = Geometer.calculateIntersectionWithVertical(x1, y1, x2, y2, calculateX1()) - calculateY1();
            int j = Geometer.calculateIntersectionWithVertical(x1, y1, x2, y2, calculateX2()) - calculateY2();
            int k = Geometer.calculateIntersectionWithVertical(x1, y1, x2, y2, calculateX3()) - calculateY3();
            int l = Geometer.calculateIntersectionWithVertical(x1, y1, x2, y2, calculateX4()) - calculateY4();
            int i1 = java.lang.Math.min(i, java.lang.Math.min(j, java.lang.Math.min(k, l)));
            y += i1;
        }

        /// <summary>
        /// Starts from the anchor x, subtracts h·sin when the height vector points left (sin &gt;
        /// 0), and adds w·cos when the width vector points left (cos &lt; 0). Example: w 10, h 4,
        /// sin 1, cos 0 puts the corners at x, x, x-4 and x-4, so left is x - 4.
        /// </summary>
        public sealed override int getLeft()
        {
            int i = x;
            if ((double)sin > 0.0)
            {
                i -= java.lang.Math.round((float)h * sin);
            }
            if ((double)cos < 0.0)
            {
                i += java.lang.Math.round((float)w * cos);
            }
            int j = i;
            return j;
        }

        /// <summary>
        /// Uses the opposite sign tests; with the same example, right is x.
        /// </summary>
        public sealed override int getRight()
        {
            int i = x;
            if ((double)sin < 0.0)
            {
                i -= java.lang.Math.round((float)h * sin);
            }
            if ((double)cos > 0.0)
            {
                i += java.lang.Math.round((float)w * cos);
            }
            int j = i;
            return j;
        }

        /// <summary>
        /// Adds only the negative vertical components of the width (w·sin) and height (h·cos)
        /// vectors; zero components add nothing.
        /// </summary>
        public sealed override int getTop()
        {
            int i = y;
            if ((double)sin < 0.0)
            {
                i += java.lang.Math.round((float)w * sin);
            }
            if ((double)cos < 0.0)
            {
                i += java.lang.Math.round((float)h * cos);
            }
            int j = i;
            return j;
        }

        /// <summary>
        /// Adds only the positive vertical components; with w 10, h 4, sin 1, cos 0, bottom is y +
        /// 10.
        /// </summary>
        public sealed override int getBottom()
        {
            int i = y;
            if ((double)sin > 0.0)
            {
                i += java.lang.Math.round((float)w * sin);
            }
            if ((double)cos > 0.0)
            {
                i += java.lang.Math.round((float)h * cos);
            }
            int j = i;
            return j;
        }

        /// <summary>
        /// Width of the axis-aligned box around the turned rectangle, from the absolute horizontal
        /// spans of the height and width vectors, each rounded separately. Example: w 10, h 4, sin
        /// 0.6, cos 0.8 gives round(2.4) + round(8.0) = 2 + 8 = 10.
        /// </summary>
        public int calculateMaxWidth()
        {
            int i = java.lang.Math.abs(java.lang.Math.round((float)h * sin)) + java.lang.Math.abs(java.lang.Math.round((float)w * cos));
            return i;
        }

        /// <summary>
        /// With the same example, this gives round(6.0) + round(3.2) = 6 + 3 = 9.
        /// </summary>
        public int calculateMaxHeight()
        {
            int i = java.lang.Math.abs(java.lang.Math.round((float)w * sin)) + java.lang.Math.abs(java.lang.Math.round((float)h * cos));
            return i;
        }

        /// <summary>
        /// Combines getLeft, getTop and the two spans into an axis-aligned Rectangle with no
        /// attached object.
        /// </summary>
        public Rectangle calculateBoundingRectangle()
        {
            Rectangle rectangle = new Rectangle(getLeft(), getTop(), calculateMaxWidth(), calculateMaxHeight());
            return rectangle;
        }

        /// <summary>
        /// Corner 1 is the anchor itself. The corners run from 1 to 2 along the width, from 2 to 3
        /// along the height, and from 1 to 4 along the height.
        /// </summary>
        public int calculateX1()
        {
            int i = x;
            return i;
        }

        public int calculateY1()
        {
            int i = y;
            return i;
        }

        /// <summary>
        /// Corner 2 is the anchor plus w·(cos, sin).
        /// </summary>
        public int calculateX2()
        {
            int i = x + java.lang.Math.round((float)w * cos);
            return i;
        }

        public int calculateY2()
        {
            int i = y + java.lang.Math.round((float)w * sin);
            return i;
        }

        /// <summary>
        /// Corner 3 is corner 2 plus h·(-sin, cos), rounded as one sum rather than per term, so it
        /// can differ by one from adding the rounded parts.
        /// </summary>
        public int calculateX3()
        {
            int i = x + java.lang.Math.round(((float)w * cos) - (float)h * sin);
            return i;
        }

        public int calculateY3()
        {
            int i = y + java.lang.Math.round((float)w * sin + (float)h * cos);
            return i;
        }

        /// <summary>
        /// Corner 4 is the anchor plus h·(-sin, cos).
        /// </summary>
        public int calculateX4()
        {
            int i = x - java.lang.Math.round((float)h * sin);
            return i;
        }

        public int calculateY4()
        {
            int i = y + java.lang.Math.round((float)h * cos);
            return i;
        }

        public override string ToString()
        {
            string s = "";
            return s;
        }
    }

    public sealed partial class Line : Element
    {
        #region "cor - Constructor Methods"

        public Line(int x1, int y1, int x2, int y2)
            : base(null)
        {
            this.x1 = x1;
            this.y1 = y1;
            this.x2 = x2;
            this.y2 = y2;
        }

        public Line(int x1, int y1, int x2, int y2, object obj)
            : base(obj)
        {
            this.x1 = x1;
            this.y1 = y1;
            this.x2 = x2;
            this.y2 = y2;
        }

        #endregion

        public void set(int x1, int y1, int x2, int y2)
        {
            this.x1 = x1;
            this.y1 = y1;
            this.x2 = x2;
            this.y2 = y2;
        }

        public void set(int x1, int y1, int x2, int y2, object obj)
        {
            this.x1 = x1;
            this.y1 = y1;
            this.x2 = x2;
            this.y2 = y2;
            setObject(obj);
        }

        /// <summary>
        /// Direction does not matter: two lines with the same endpoints in either order are equal
        /// if they hold the same attached object by reference. The || on the object test applies
        /// after the &amp;&amp; of the two orderings, so a differing object always gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            Line line;
            bool flag;
            if (obj != null && (obj is Line))
            {
                line = (Line)obj;
                int i;
                if ((x1 != line.x1 || x2 != line.x2 || y1 != line.y1 || y2 != line.y2) && (x1 != line.x2 || x2 != line.x1 || y1 != line.y2 || y2 != line.y1) || myObject != line.myObject)
                {
                    i = 0;
                }
                else
                {
                    i = 1;
                }
                flag = i != 0;
            }
            else
            {
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Moves both endpoints by the same offset, so the length and slope are kept.
        /// </summary>
        public override void shift(int dx, int dy)
        {
            x1 += dx;
            x2 += dx;
            y1 += dy;
            y2 += dy;
        }

        /// <summary>
        /// Swaps x and y of each endpoint, which mirrors the line across y = x and keeps endpoint
        /// order.
        /// </summary>
        public override void transponate()
        {
            int i = x1;
            x1 = y1;
            y1 = i;
            int j = x2;
            x2 = y2;
            y2 = j;
        }

        public int getX1()
        {
            int i = x1;
            return i;
        }

        public int getY1()
        {
            int i = y1;
            return i;
        }

        public int getX2()
        {
            int i = x2;
            return i;
        }

        public int getY2()
        {
            int i = y2;
            return i;
        }

        /// <summary>
        /// Edges come from the endpoints alone, so a horizontal or vertical line has a box of zero
        /// height or width.
        /// </summary>
        public override int getLeft()
        {
            int i = java.lang.Math.min(x1, x2);
            return i;
        }

        public override int getRight()
        {
            int i = java.lang.Math.max(x1, x2);
            return i;
        }

        public override int getTop()
        {
            int i = java.lang.Math.min(y1, y2);
            return i;
        }

        public override int getBottom()
        {
            int i = java.lang.Math.max(y1, y2);
            return i;
        }

        /// <summary>
        /// Linear interpolation for y at the given x on the unbounded line through both endpoints.
        /// Integer division truncates toward zero, so (0,0)-(10,5) at x 3 gives -15 / -10 = 1. When
        /// x1 equals x2, the division throws DivideByZeroException, and a large product can
        /// overflow int before the division.
        /// </summary>
        public int calculateIntersectionWithVertical(int x)
        {
            int i = y1 + (x - x1) * (y1 - y2) / (x1 - x2);
            return i;
        }

        /// <summary>
        /// Same interpolation for x at the given y; when y1 equals y2, it throws
        /// DivideByZeroException.
        /// </summary>
        public int calculateIntersectionWithHorizontal(int y)
        {
            int i = x1 + (y - y1) * (x1 - x2) / (y1 - y2);
            return i;
        }

        public override string ToString()
        {
            string s = "";
            return s;
        }
    }

    public sealed partial class Point : Element,com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutPoint
    {
        #region "cor - Constructor Methods"

        public Point()
            : base(null)
        {
        }

        public Point(int x, int y)
            : base(null)
        {
            this.x = x;
            this.y = y;
        }

        public Point(int x, int y, object obj)
            : base(obj)
        {
            this.x = x;
            this.y = y;
        }

        #endregion
        public void set(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public void set(int x, int y, object obj)
        {
            this.x = x;
            this.y = y;
            setObject(obj);
        }

        /// <summary>
        /// Equal when both coordinates match and the attached object is the same reference; null or
        /// a non-Point gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            Point point;
            bool flag;
            if (obj != null && (obj is Point))
            {
                point = (Point)obj;
                int i;
                if (x != point.x || y != point.y || myObject != point.myObject)
                {
                    i = 0;
                }
                else
                {
                    i = 1;
                }
                flag = i != 0;
            }
            else
            {
                flag = false;
            }
            return flag;
        }

        public override void shift(int dx, int dy)
        {
            x += dx;
            y += dy;
        }

        /// <summary>
        /// Mirrors across y = x.
        /// </summary>
        public override void transponate()
        {
            int i = x;
            x = y;
            y = i;
        }

        /// <summary>
        /// A point's four edges are its own coordinates, so its box has zero size.
        /// </summary>
        public override int getLeft()
        {
            int i = x;
            return i;
        }

        public override int getRight()
        {
            int i = x;
            return i;
        }

        public override int getTop()
        {
            int i = y;
            return i;
        }

        public override int getBottom()
        {
            int i = y;
            return i;
        }

        public override string ToString()
        {
            string s = "";
            return s;
        }

        public int getX()
        {
            int i = x;
            return i;
        }

        public int getY()
        {
            int i = y;
            return i;
        }

        public void setX(int x)
        {
            this.x = x;
        }

        public void setY(int y)
        {
            this.y = y;
        }
    }

    public partial class Rectangle : Element
    {
        #region "cor - Constructor Methods"

        /// <summary>
        /// An axis-aligned box given by its top-left corner and size. Right and bottom are derived
        /// as left + width and top + height, and negative sizes are stored unchanged.
        /// </summary>
        public Rectangle(int left, int top, int w, int h)
            : base(null)
        {
            myLeft = left;
            myTop = top;
            myWidth = w;
            myHeight = h;
        }

        public Rectangle(int left, int top, int w, int h, object obj)
            : base(obj)
        {
            myLeft = left;
            myTop = top;
            myWidth = w;
            myHeight = h;
        }

        #endregion

        /// <summary>
        /// Compares the four stored values exactly and the attached object by reference.
        /// </summary>
        public override bool Equals(object obj)
        {
            Rectangle rectangle;
            bool flag;
            if (obj != null && (obj is Rectangle))
            {
                rectangle = (Rectangle)obj;
                int i;
                if (myLeft != rectangle.myLeft || myWidth != rectangle.myWidth || myTop != rectangle.myTop || myHeight != rectangle.myHeight || myObject != rectangle.myObject)
                {
                    i = 0;
                }
                else
                {
                    i = 1;
                }
                flag = i != 0;
            }
            else
            {
                flag = false;
            }
            return flag;
        }

        public void set(int left, int top, int w, int h)
        {
            myLeft = left;
            myTop = top;
            myWidth = w;
            myHeight = h;
        }

        public void set(int left, int top, int w, int h, object obj)
        {
            myLeft = left;
            myTop = top;
            myWidth = w;
            myHeight = h;
            setObject(obj);
        }

        /// <summary>
        /// setX and setY move the box without resizing it, because right and bottom are derived
        /// from the size.
        /// </summary>
        public void setX(int x)
        {
            myLeft = x;
        }

        public void setY(int y)
        {
            myTop = y;
        }

        public void setWidth(int w)
        {
            myWidth = w;
        }

        public void setHeight(int h)
        {
            myHeight = h;
        }

        public sealed override int getLeft()
        {
            int i = myLeft;
            return i;
        }

        public sealed override int getRight()
        {
            int i = myLeft + myWidth;
            return i;
        }

        public sealed override int getTop()
        {
            int i = myTop;
            return i;
        }

        public sealed override int getBottom()
        {
            int i = myTop + myHeight;
            return i;
        }

        public int getX()
        {
            int i = myLeft;
            return i;
        }

        public int getY()
        {
            int i = myTop;
            return i;
        }

        public int getWidth()
        {
            int i = myWidth;
            return i;
        }

        public int getHeight()
        {
            int i = myHeight;
            return i;
        }

        /// <summary>
        /// Only the corner moves; the size is kept.
        /// </summary>
        public sealed override void shift(int dx, int dy)
        {
            myLeft += dx;
            myTop += dy;
        }

        /// <summary>
        /// Mirrors across y = x by swapping the corner coordinates and the two sizes, so (2, 5, 10,
        /// 4) becomes (5, 2, 4, 10).
        /// </summary>
        public override void transponate()
        {
            int i = myLeft;
            myLeft = myTop;
            myTop = i;
            int j = myWidth;
            myWidth = myHeight;
            myHeight = j;
        }

        public override string ToString()
        {
            string s = "";
            return s;
        }
    }
}
