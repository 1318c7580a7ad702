/*
 * Base for link viewmaps. createShape reuses the link's existing shape, repointing its ends if
 * they have changed, or builds a new LinkShape between the source and destination shapes. After
 * the property updates it calls afterSetProperties on the link shape. The stereotype helpers turn
 * a stereotype code into display text through a converter that is looked up once and cached.
 */
using System;

using Elrevia.Together.DiagramBasics.Shapes.Link;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Inspector;
using Elrevia.Together.DiagramBasics.InplaceEditor;
using PropertyManagerAccess = Elrevia.Together.OpenAPI3.Inspector.PropertyManagerAccess;

namespace Elrevia.Together.DiagramBasics.Viewmap
{
	/// <summary>Basic viewmap class for all link shapes</summary>
	public abstract class LinkViewmap : BaseViewmap
	{
		/// <summary>
		/// Stays null until StereotypeConverter is first read.
		/// </summary>
		private IPropertyValueConverter stereotypeConverter;

		/// <summary>Creates shape object.</summary>
		/// <param name="diagel">- diagram element</param>
		/// <returns>link line - visual UML shape for link</returns>
		protected override IElementShape createShape(IDiagramElement diagel)
		{
			
			// Stays null when diagel is not an IDiagramLink, and BaseViewmap.doViewmap then skips
			// every style and property update.
			IElementLinkShape result = null;
			IDiagramLink diagramLink = diagel as IDiagramLink;
			if (diagramLink != null) 
			{
				result = diagramLink.LinkShape;
				if (result == null) 
				{
					result = new LinkShape(diagramLink.Source.Shape, diagramLink.Destination.Shape);
				} 
				else 
				{
					// Each end is reassigned only when the referenced shape differs from the
					// current one.
					if (result.SourceShape != diagramLink.Source.Shape) 
					{
						result.SourceShape = diagramLink.Source.Shape;
					}
					if (result.DestinationShape != diagramLink.Destination.Shape) 
					{
						result.DestinationShape = diagramLink.Destination.Shape;
					}
				}
			}

			return result;
		}

		/// <summary>Update after properties.</summary>
		/// <param name="shape">link line - visual UML shape</param>
		/// <param name="diagel">- diagram element</param>
		protected override void afterUpdateProperties(IElementShape shape, IDiagramElement diagel)
		{
			(shape as LinkShape).afterSetProperties();
		}

		private string ConvertStereotype(string stereotypeCode)
		{
			string stereotype = null;
			string stereotypeDisplayValue = null;
			// The converter is not consulted for a null code. An empty code, though, is still
			// converted.
			if (StereotypeConverter != null && stereotypeCode != null) 
			{
				stereotypeDisplayValue = StereotypeConverter.ConvertToDisplayValue(stereotypeCode);
			}
			// A display value of "use" becomes "<<use>>". A null or empty display value leaves the
			// result null, and that null is what the label receives.
			if (stereotypeDisplayValue != null && stereotypeDisplayValue.Length > 0) 
			{
				stereotype = "<<" + stereotypeDisplayValue + ">>";
			}
			return stereotype;
		}

		protected void AttachStereotypeLabel(string stereotypeCode, ILinkShape link, int postition) 
		{
			string stereotype = ConvertStereotype(stereotypeCode);
			// The inplace editor gets the same converter, so the label is edited with the same
			// code-to-display mapping.
			link.attachLabel("@stereotype", stereotype, postition, 
				new PropertyShapeInplace("@stereotype", StereotypeConverter));
		}

		protected IPropertyValueConverter StereotypeConverter
		{
			get 
			{
				// The lookup repeats on each read for as long as the editor's Converter returns
				// null.
				if (stereotypeConverter == null) 
				{
					IPropertyEditor stereotypeEditor = 
						PropertyManagerAccess.PropertyManager.GetEditor("$editor.link_stereotype");
					stereotypeConverter = stereotypeEditor.Converter;
				}
				return stereotypeConverter;
			}
		}

	}
}
