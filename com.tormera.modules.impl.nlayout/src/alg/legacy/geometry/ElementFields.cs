/*
 * Holds the stored state of the geometry elements and three callback interfaces. Element carries
 * an attached object and an int mark, and each subclass keeps its coordinates in public fields
 * that its shift, transponate and edge getters read and write. Clone goes through Element's
 * virtual MemberwiseClone, a shallow copy that shares the attached object.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.geometry
{
    public abstract partial class Element
    {
        /// <summary>
        /// Each subclass's Equals compares this by reference.
        /// </summary>
        internal object myObject;
        public int mark;

        public abstract void shift(int dx, int dy);
        public abstract void transponate();
        public abstract int getLeft();
        public abstract int getRight();
        public abstract int getTop();
        public abstract int getBottom();

        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    public partial class ElementGroup
    {
        /// <summary>
        /// Holds only Elements added through addElement; getElement casts each entry back.
        /// </summary>
        private java.util.Vector myElements;
    }

    public partial class GRectangle
    {
        public int x;
        public int y;
        public int w;
        public int h;
        /// <summary>
        /// The corner and edge formulas multiply w and h by sin and cos, and transponate swaps the
        /// two.
        /// </summary>
        public float sin;
        public float cos;
    }

    public sealed partial class Line
    {
        public int x1;
        public int y1;
        public int x2;
        public int y2;
    }

    public sealed partial class Point
    {
        public int x;
        public int y;
    }

    public partial class Rectangle
    {
        public int myLeft;
        public int myTop;
        public int myWidth;
        /// <summary>
        /// getRight and getBottom add the size to the left and top values.
        /// </summary>
        public int myHeight;
    }

    public sealed partial class CheckAction
    {
        private Element element;
        private Element reason;
    }

    public sealed partial class AddAction
    {
        private Element element;
    }

    public sealed partial class RemoveAction
    {
        private Element element_;
    }

    public sealed partial class LinesManager
    {
        private Element reason_;
    }

    public sealed partial class Geometer
    {
        private Point mPoint;
        private Line mLine;
        private Rectangle mRectangle;
        private GRectangle mGRectangle;
    }

    public interface CellAction
    {
        void process(int row, int col);
        bool getContinueFlag();
        Lattice getLattice();
    }

    public interface ConflictIgnorer
    {
        bool ignoreConflict(Element e1, Element e2);
    }

    public interface CrossPermitter
    {
        bool permitCrossing(Line l1, Line l2);
    }
}
