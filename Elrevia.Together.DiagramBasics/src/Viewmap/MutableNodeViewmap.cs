using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Util;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Viewmap
{
	/// <summary> Viewmaps for top-level and inner elements.
	/// </summary>
	/// <seealso cref="Elrevia.Together.DiagramBasics.Viewmap.BaseViewmap">
	/// </seealso>
	public abstract class MutableNodeViewmap : BaseViewmap
	{
		/// <summary> Creates shape for inner and top-level elements .
		/// 
		/// </summary>
		/// <param name="diagel">-  operation element.
		/// </param>
		/// <returns> New shape.
		/// </returns>
		protected override IElementShape createShape(IDiagramElement diagel)
		{
			// Top-level status decides both the shape kind and which property update path runs.
			if (DEUtil.isTopLevelElement(diagel))
			{
				// Create top-level shape
				return createTopShape(diagel);
			}
			else
			{
				// Create inner shape
				return createInnerShape(diagel);
			}
		}
		
		/// <summary> Updates visual attributes for parent and child values.
		/// </summary>
		/// <param name="shape">
		/// -  shape.
		/// </param>
		/// <param name="diagel">-  diagram element.
		/// </param>	
		protected override void  updateCommonProperties(IElementShape shape, IDiagramElement diagel)
		{
			base.updateCommonProperties(shape, diagel);
			
			// Compartment states are reloaded only for top-level shapes, since inner members have
			// none.
			if (DEUtil.isTopLevelElement(diagel))
			{
				updateTopProperties(shape, diagel);
				
				updateCompartmentStates(shape, diagel.ElementReference);
			}
			else
			{
				// A shape that is not a node shape arrives here as null.
				updateInnerProperties(shape as IElementNodeShape, diagel);
			}
		}
		#region *shape creation*
		/// <summary> Creates an inner element shape.
		/// 
		/// </summary>
		/// <param name="diagel">-  the model element.
		/// </param>
		/// <param name="addDefInplace">-  add default inplace
		/// </param>
		/// <returns> newly created shape
		/// </returns>
		protected IElementShape createInnerShape(IDiagramElement diagel, bool addDefInplace)
		{
			IElementShape shape = new InnerMemberShape(addDefInplace);
			// Inner members cannot be link endpoints.
			shape.Connectable = false;
			return shape;
		}
		
		/// <summary> Updates properties of inner shapes. Does nothing by default.
		/// 
		/// </summary>
		/// <param name="shape">-  the shape.
		/// </param>
		/// <param name="diagel">-  the diagram element.
		/// </param>
		protected virtual void  updateInnerProperties(IElementNodeShape shape, IDiagramElement diagel)
		{
		}
		
		/// <summary> Updates properties of top-level shapes. Does nothing by default.
		/// 
		/// </summary>
		/// <param name="shape">-  the shape.
		/// </param>
		/// <param name="diagel">-  the diagram element.
		/// </param>
		protected virtual void  updateTopProperties(IElementShape shape, IDiagramElement diagel)
		{
		}
		
		/// <summary> Creates top-level element shape; Does nothing by default.
		/// 
		/// </summary>
		/// <param name="diagel">-  the model element.
		/// </param>
		/// <returns> new shape
		/// </returns>
		protected virtual IElementShape createTopShape(IDiagramElement diagel)
		{
			// Subclasses must override this, or top-level elements get no shape.
			return null;
		}
		
		/// <summary> Creates an inner UML shape and adds deault inplace.
		/// 
		/// </summary>
		/// <param name="diagel">-  the model element.
		/// </param>
		/// <returns> newly created shape
		/// </returns>
		protected virtual IElementShape createInnerShape(IDiagramElement diagel)
		{
			return createInnerShape(diagel, true);
		}
		#endregion
	}
}
