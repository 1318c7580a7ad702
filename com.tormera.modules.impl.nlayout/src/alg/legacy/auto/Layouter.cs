/*
 * Lays out a graph one component at a time. The components manager first splits the vertices and
 * edges into components. Each component is then chosen, given its links and laid out by
 * ComponentLayouter, and after that the shared right bound is recalculated before the next
 * component. When the orientation is neither 1 nor 2, the component is transposed before its
 * layout and again after it. Finally LonelyVerticesLayouter receives the full vertex list and the
 * same bound.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
    public sealed partial class Layouter : com.tormera.modules.impl.nlayout.alg.legacy.AbstractLayouter
    {
        private Optioner optioner;
        private ComponentsManager componentsManager;
        private ComponentLayouter componentLayouter;
        private LonelyVerticesLayouter lonelyVerticesLayouter;
        private java.util.Vector vertices;
        private java.util.Vector edges;
        private Edge[] graph;

        public Layouter(Optioner optioner)
        {
            vertices = null;
            edges = null;
            componentVertices = null;
            graph = null;
            this.optioner = optioner;
            componentsManager = new ComponentsManager(this.optioner);
            componentLayouter = new ComponentLayouter(this.optioner);
            lonelyVerticesLayouter = new LonelyVerticesLayouter(this.optioner);
        }

        public override void doLayout(java.util.Vector verticesArray, java.util.Vector edgesArray)
        {
            vertices = verticesArray;
            edges = edgesArray;
            componentsManager.start(vertices, edges);
            componentsManager.countAdjacentLinks();
            componentsManager.selectComponents();
            int orientation = optioner.orientation;
            bool transposed = !(orientation == 2 || orientation == 1);
            RightBound descRightBound = new RightBound(optioner, optioner.startX);
            // Read once from optioner.startY and passed unchanged to every component.
            int curX = optioner.startY;

            for (int i = 0; i < componentsManager.getComponentCount(); i++)
            {
                componentsManager.chooseComponent(i);
                componentsManager.buildLinksList();
                componentVertices = componentsManager.getVertices();
                graph = componentsManager.getEdges();

                if (transposed)
                {
                    componentsManager.transponateComponent();
                }

                if (transposed)
                {
                    // A transposed component gets a fresh bound starting at curX, and the shared
                    // bound is read through getMaxX over 0 to int.MaxValue. Otherwise the shared
                    // bound and curX are passed directly.
                    componentLayouter.doLayout(componentVertices, graph, new RightBound(optioner, curX), descRightBound.getMaxX(0, int.MaxValue));
                }
                else
                {
                    componentLayouter.doLayout(componentVertices, graph, descRightBound, curX);
                }

                if (transposed)
                {
                    componentsManager.transponateComponent();
                }

                if (optioner.adjustComponents)
                {
                    componentsManager.adjustComponent(descRightBound, 0);
                }
                // Runs after each component and its optional adjustment, so the next component
                // sees the bound as updated by this one.
                componentsManager.calculateNewRightBound(descRightBound);
            }
            lonelyVerticesLayouter.layoutLonelyVertices(vertices, descRightBound);
        }
    }
}
