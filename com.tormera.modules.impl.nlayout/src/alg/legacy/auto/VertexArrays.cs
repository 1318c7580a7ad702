/*
 * Holds the vertex-array fields of several partial layout classes across the auto, increment,
 * legacy, semiauto and collections namespaces, together with the two methods that sort vertices
 * into levels. In both methods, absLevels ends up as one row per level, indexed by level number.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
    public sealed partial class LayoutingQueue
    {
        private collections.DList pendingList;
        private collections.DList processedList;
    }

    public partial class LinksRouter
    {
        private Vertex[][] absLevels;
    }

    public sealed partial class AbsPosAssigner
    {
        private Vertex[] myVertices;
        private Vertex[][] absLevels;

        /// <summary>
        /// Groups the vertices by their levels and orders each level to reduce crossings; each
        /// vertex gets its position in its level.
        /// </summary>
        public void assignAbsPos(Vertex[] vertices, Edge[] edges, int levelCount)
        {
            // buildLevels and orderVertices take no arguments, so both fields are set first and
            // the helpers read their input from them.
            myVertices = vertices;
            // levelCount fixes the number of rows, so a vertex whose level is not below levelCount
            // has no row of its own.
            absLevels = new Vertex[levelCount][];
            buildLevels();
            orderVertices();
        }
    }

    public sealed partial class InjectionsAssigner
    {
        private Vertex[] myVertices;
        private Vertex[][] absLevels;
    }

    public sealed partial class ComponentLayouter
    {
        private Vertex[] myVertices;
        private Vertex[][] absLevels;
    }

    public sealed partial class Layouter
    {
        /// <summary>
        /// In doLayout this holds the vertices of the current component only, and is replaced on
        /// each pass of the component loop.
        /// </summary>
        private Vertex[] componentVertices;
    }

    public sealed partial class DummyVerticesManager
    {
        private Vertex[] currentVertices;
        private Vertex[] savedVertices;
    }

    public partial class LevelsAssigner
    {
        protected internal Vertex[] myVertices;
    }
}

namespace com.tormera.modules.impl.nlayout.alg.legacy.increment
{
    public sealed partial class Layouter
    {
        private Vertex[] _myVertices;
    }

    public sealed partial class ComponentLayouter
    {
        private Vertex[] myVertices;
        private Vertex[][] absLevels;
    }

    public sealed partial class AbsPosAssigner
    {
        private Vertex[] myVertices;
        private Vertex[][] absLevels;

        /// <summary>Groups the vertices by their levels, in the order they are given.</summary>
        private void createLevels()
        {
            // Sized from n_Levels, so a vertex whose level lies outside 0 to n_Levels - 1 is put
            // in no row.
            absLevels = new Vertex[n_Levels][];
            for (int level = 0; level < n_Levels; level++)
            {
                // The first pass counts the level's vertices so that each row can be allocated at
                // its exact size. A level with no vertices gets an empty array rather than null.
                int count = 0;
                for (int i = 0; i < myVertices.Length; i++)
                {
                    if (myVertices[i].level == level)
                    {
                        count++;
                    }
                }
                absLevels[level] = new Vertex[count];
                count = 0;
                // The second pass fills the row in the order of myVertices. For levels [0, 1, 0],
                // row 0 is [v0, v2] and row 1 is [v1]. Each level rescans every vertex, so the
                // work is levels times vertices.
                for (int i = 0; i < myVertices.Length; i++)
                {
                    if (myVertices[i].level == level)
                    {
                        absLevels[level][count++] = myVertices[i];
                    }
                }
            }
        }
    }
}

namespace com.tormera.modules.impl.nlayout.alg.legacy
{
    public sealed partial class ComponentsManager
    {
        private Vertex[] myComponentVerticesArray;
    }
}

namespace com.tormera.modules.impl.nlayout.alg.legacy.semiauto
{
    public sealed partial class VerticesLayouter
    {
        private Vertex[] myVerticesToLayout;
    }
}

namespace com.tormera.modules.impl.nlayout.alg.legacy.collections
{
    public partial class ObjectOutputStreamIterator
    {
        private java.io.ObjectOutputStream stream;
    }
}
