using System;
using System.Collections;

using Elrevia.Together.DiagramBasics.Util;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Inspector;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;

using Elrevia.Together.DiagramBasics.Viewmap.Decorator;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.InplaceEditor;

namespace Elrevia.Together.DiagramBasics.Viewmap
{
	/// <summary> Viewmap of common entities.
	/// </summary>
	public abstract class BaseViewmap : IViewmap
	{
		/// <summary> Creates view on this model element according to settings.
		/// 
		/// </summary>
		/// <param name="diagel">-  operation element.
		/// </param>
		/// <returns> current view for this model element.
		/// </returns>
		public virtual IElementShape viewmap(IDiagramElement diagel)
		{
			IElementShape shape = doViewmap(diagel);
			return shape;
		}

		/// <summary> This method does the real job of viewmapping.
		/// 
		/// </summary>
		/// <param name="diagel">-  the model element.
		/// </param>
		/// <returns> corresponding view or null if no view is available.
		/// </returns>
		public virtual IElementShape doViewmap(IDiagramElement diagel)
		{
			// Subclasses return null from createShape when they have no view; no update step then
			// runs.
			IElementShape shape = createShape(diagel);
			if (shape != null)
			{
				// Style is set before properties so property values such as colors override the
				// inherited defaults.
				updateShapeStyle(diagel, shape);
				
				// Update common settings
				updateDecorabilites(diagel, shape);
				
				updateCustomProperties(shape, diagel);
				updateCommonProperties(shape, diagel);
				afterUpdateProperties(shape, diagel);
			}
			
			return shape;
		}
		
		/// <summary> This method updates positions of decorations on diagram element.
		/// 
		/// </summary>
		/// <param name="diagel">-  the model element.
		/// </param>
		/// <returns> element shape with updated decorations.
		/// </returns>
		public virtual IElementShape updateViewmap(IDiagramElement diagel)
		{
			IElementShape shape = diagel.Shape;
			if (shape != null)
			{
				// Re-evaluates only decorators already attached to the shape; new ones are picked
				// up only in doViewmap.
				updateDecorations(diagel);
				
				updateCustomProperties(shape, diagel);
				
				updateCommonProperties(shape, diagel);
				
				afterUpdateProperties(shape, diagel);
			}
			
			return shape;
		}
		
		/// <summary> Updates common view properties
		/// 
		/// </summary>
		/// <param name="shape">-  the shape.
		/// </param>
		/// <param name="diagel">-  the diagram element.
		/// </param>
		protected virtual void  updateCommonProperties(IElementShape shape, IDiagramElement diagel)
		{
			// Colors are copied only for movable shapes; fixed inner shapes keep their parent's
			// colors.
			if (shape.Movable)
			{
				System.String bgcolor = diagel.getReferenceProperty("background_color");
				shape.setPropertyValue("background_color", bgcolor);
				System.String fgcolor = diagel.getReferenceProperty("foreground_color");
				shape.setPropertyValue("foreground_color", fgcolor);
			}

			System.String properties = diagel.getEntityProperty("@url");
			shape.setPropertyValue("@url", properties);

			// Assumes the element reference is an Element; any other type throws an invalid cast.
			// Cut elements are drawn faded at 40% opacity.
			if (((Element)diagel.ElementReference).IsCut())
				shape.Style.Opacity = 0.4f;
			else
				shape.Style.Opacity = 1.0f;
		}
		
		/// <summary> Creates the shape
		/// 
		/// </summary>
		/// <param name="diagel">-  the diagram element.
		/// </param>
		/// <returns> newly created shape.
		/// </returns>
		protected virtual IElementShape createShape(IDiagramElement diagel)
		{
			return null;
		}
		
		/// <summary> Updates custom view properties. Does nothing by default.
		/// 
		/// </summary>
		/// <param name="shape">-  the shape.
		/// </param>
		/// <param name="diagel">-  the diagram element.
		/// </param>
		protected virtual void  updateCustomProperties(IElementShape shape, IDiagramElement diagel)
		{
		}
		
		/// <summary> Actions that should be taken after updating the view properties.
		/// Does nothing by default.
		/// 
		/// </summary>
		/// <param name="shape">-  the shape.
		/// </param>
		/// <param name="diagel">-  the diagram element.
		/// </param>
		protected virtual void  afterUpdateProperties(IElementShape shape, IDiagramElement diagel)
		{
		}
		
		/// <summary> Updates UML compartments from property values; these properties must
		/// exist for this shape or no-op will be performed.
		/// </summary>
		/// <param name="shape">the shape.</param>
		/// <param name="reference">the reference entity.
		/// </param>
		protected virtual void  updateCompartmentStates(IShape shape, Reference reference)
		{

			// Shapes without compartments are silently skipped.
			IElementShapeContainer cShape = shape as IElementShapeContainer;
			if (cShape == null) {
				return;
			}
			ICollection shapes = cShape.getElementShapeContainers();
			if (shapes != null) {
				foreach (IShape compartment in shapes) {
					if (compartment is CompartmentShape) {
						((CompartmentShape) compartment).ModelReference = reference;
						((CompartmentShape) compartment).ReloadState();
					}
				}
			}
		}

		private void updateDecorations(IDiagramElement diagel, IShape shape, 
			ICollection decorators) 
		{
			IEnumerator it = decorators.GetEnumerator();
			while (it.MoveNext()) 
			{
				// A non-decorator item becomes null and the next call throws.
				IShapeDecorator dec = it.Current as IShapeDecorator;
				DecoratorApplicability applicable = dec.isApplicable(diagel);
				// Inapplicable leaves the current enabled state unchanged on purpose.
				if (DecoratorApplicability.Applicable == applicable) 
				{
					shape.enableDecorator(dec, true);
				}
				else if (DecoratorApplicability.NotApplicable == applicable) 
				{
					shape.enableDecorator(dec, false);
				}
			}
		}
			
		/// <summary>Updates decorability of the diagram element.</summary>
		/// <param name="diagel">
		/// -  the model element.
		/// </param>
		/// <param name="shape">-  corresponding view
		/// </param>
		private void updateDecorabilites(IDiagramElement diagel, IShape shape)
		{
			// Get all decorators
			ICollection decorators = DiagramManagerAccess.Manager.Facilities.
				getDecorators(null, new Object[] {
					diagel.Metaclass, diagel.Diagram.DiagramMetaclass});
			updateDecorations(diagel, shape, decorators);
		}	
			
		/// <summary> Updates the view decorations. 
		/// </summary>
		/// <param name="diagel">-  the model element.
		/// </param>
		private void  updateDecorations(IDiagramElement diagel)
		{
			ICollection cols = diagel.Shape.getDecorators();
			if (cols != null)
				updateDecorations(diagel, diagel.Shape, new ArrayList(cols));
		}
		
		private void  updateShapeStyle(IDiagramElement diagel, IShape shape)
		{
			// Update styles
			IShape parentShape = diagel.ContainerHolder.Shape;
			IShapeStyle targetStyle = null;
			// Movable or parentless shapes take the diagram style; fixed inner shapes inherit from
			// their container.
			if (parentShape == null || shape.Movable)
			{
				// diagrams default style
				targetStyle = diagel.Diagram.Style;
			}
			else
			{
				targetStyle = parentShape.Style;
			}

			// make sure all inner shapes have the right style
			shape.traverse(new StyleOperator(targetStyle), true);

		}
		
		/// <summary>
		/// Applies the target style to the root shape and its parent's style to each nested shape
		/// as traversal descends.
		/// </summary>
		private class StyleOperator : IShapeOperator
		{
			private IShapeStyle newStyle;
			private IShape level = null;
			public StyleOperator(params System.Object[] data)
			{
				setData(data);
			}
			public void  setData(params System.Object[] data)
			{
				// Only the first argument is used; a non-style value leaves the style null.
				newStyle = data[0] as IShapeStyle;
			}
			/// <summary> 
			/// Sets the default style. This is a wrapper method which distiguishes between
			/// coloring a sub shape or the shape.
			/// </summary>
			public void  execute(IShape shape)
			{
				// coloring the shape, not a sub shape
				if (level == null)
				{
					shape.Style.setDefaultStyle(newStyle, false);
				}
				else
				{
					// we color a sub shape, so check the style of a parent shape
					shape.Style.setDefaultStyle(level.Style, true);
				}
			}
			public void  changeLevel(IShape shape)
			{
				level = shape;
			}
		}

		/// <summary> Gets conditions for properties.
		/// 
		/// </summary>
		/// <returns> Conditions for properties.
		/// </returns>
		public System.Collections.IDictionary PropertyConditions
		{
			get
			{
				return null;
			}
		}
	}
}
