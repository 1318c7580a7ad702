/*
 * Styles dependency links from their stereotype and attaches their text labels. The "supports"
 * stereotype gets a solid line with no end arrow, and any other value gets a dashed line with a
 * pointer arrow. Label attachment runs inside updateCustomProperties, so it repeats on every
 * create or update pass of BaseViewmap.
 */
using System;

using Elrevia.Together.DiagramBasics.InplaceEditor;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Viewmap
{
	/// <summary>Viewmap for Dependency links</summary>
	public class DependencyLinkViewmap : LinkViewmap
	{
		/// <summary>Sets visual attributes.</summary>
		/// <param name="shape">- element shape</param>
		/// <param name="diagel">- diagram element</param>
		protected override void updateCustomProperties(IElementShape shape, IDiagramElement diagel)
		{
			String stereotype = diagel.getEntityProperty("@stereotype");
			// A null or missing stereotype fails this equality test, so it gets the dashed style
			// with an arrow.
			if (!"supports".Equals(stereotype))
			{
				shape.setPropertyValue("linkprops_linestyle", "linestyle_dashed");
				shape.setPropertyValue("linkprops_end_arrow", "pointer_arrow");
			}
			else
			{
				shape.setPropertyValue("linkprops_linestyle", "linestyle_solid");
				shape.setPropertyValue("linkprops_end_arrow", "pointer_none");
			}

			createLabels(diagel, shape as ILinkShape);
		}

		/// <summary>Creates all labels and appends it to the shape</summary>
		/// <param name="diagel">- diagram element</param>
		/// <param name="link">- shape of linktype LinkShape</param>
		private void createLabels(IDiagramElement diagel, ILinkShape link)
		{
			String label = diagel.getEntityProperty("@label");
			// Each label is attached under its property name at its own integer position, with an
			// inplace editor bound to the same property.
			link.attachLabel("@label", label, 3, 
				new PropertyShapeInplace("@label"));
			String stereotype = diagel.getEntityProperty("@stereotype");
			if ("supports".Equals(stereotype)) 
			{
				// For "supports", an empty code is handed to the stereotype label instead of
				// "supports", so that stereotype's code never reaches the converter.
				stereotype = "";
			}
			AttachStereotypeLabel(stereotype, link, 2);
			String clientRole = diagel.getEntityProperty("@clientRole");
			link.attachLabel("@clientRole", clientRole, 1, 
				new PropertyShapeInplace("@clientRole"));
			String supplierRole = diagel.getEntityProperty("@supplierRole");
			link.attachLabel("@supplierRole", supplierRole, 5, 
				new PropertyShapeInplace("@supplierRole"));
		}
	}
}
