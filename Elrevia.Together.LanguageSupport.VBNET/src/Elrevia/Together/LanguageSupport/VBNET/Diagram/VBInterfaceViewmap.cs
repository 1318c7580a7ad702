/*
 * Interface viewmap for VB.NET that keeps InterfaceViewmap's behaviour but supplies InterfaceShape
 * as the top shape.
 */
namespace Elrevia.Together.LanguageSupport.VBNET.Diagram
{
    using Elrevia.Together.DiagramBasics.Shapes.Node;
    using Elrevia.Together.DiagramClass.Viewmap;
    using Elrevia.Together.OpenAPI3.Diagram.Element;
    using Elrevia.Together.OpenAPI3.Diagram.Shape;
    public class VBInterfaceViewmap : InterfaceViewmap
    {
        public VBInterfaceViewmap() : 
                base()
        {
        }
        /// <summary>
        /// Ignores diagel and builds a fresh shape on every call.
        /// </summary>
        protected override IElementShape createTopShape(IDiagramElement diagel)
        {
            return new InterfaceShape();
        }
    }
}
