using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Shapes.Node {
    public partial class GridBagConstraints {
        /// <summary>
        /// A relative cell one column and one row wide, centred, not filled, with no weight,
        /// insets or padding.
        /// </summary>
        public GridBagConstraints()
            : this(RELATIVE, RELATIVE, 1, 1, 0, 0, CENTER, NONE, new Insets(0, 0, 0, 0), 0, 0) {
        }
    }
}
