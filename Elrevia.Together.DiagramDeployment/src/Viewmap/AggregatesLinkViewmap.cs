/*
 * Styles aggregation and association links from properties of the model element. The "@link" value
 * sets the line colour and start arrow, "@directed" chooses the end arrow, and
 * updateLinkLabelsProperties attaches the editable name, role and cardinality labels. It runs as
 * the updateCustomProperties override of LinkViewmap, so every refresh of the link reapplies these
 * settings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Diagram;
using Elrevia.Together.OpenAPI3.Resources;

using Elrevia.Together.DiagramBasics;
using Elrevia.Together.DiagramBasics.Shapes;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.DiagramBasics.Shapes.Node.Figure;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Shapes.Link;
using Elrevia.Together.DiagramBasics.InplaceEditor;
using Elrevia.Together.DiagramBasics.Viewmap;


namespace Elrevia.Together.DiagramDeployment.Viewmap
{
	public class AggregatesLinkViewmap : LinkViewmap
	{
		public AggregatesLinkViewmap()
		{
		}
		protected override void updateCustomProperties(IElementShape shape, IDiagramElement diagel)
		{
			String linktype = diagel.getEntityProperty("@link");

			// A missing "@link" value is treated as an aggregation, drawn in navy with a hollow
			// rhomb.
			if (linktype == null) linktype = "aggregation";

			// Any value other than the three link types leaves colour and start arrow unchanged.
			switch(linktype) 
			{
				case "association" :
					shape.setPropertyValue("linkprops_linecolor", Color.Blue.Name);
					shape.setPropertyValue("linkprops_start_arrow", "pointer_none");
					break;

				case "aggregation" :
					shape.setPropertyValue("linkprops_linecolor", Color.Navy.Name);
					shape.setPropertyValue("linkprops_start_arrow", "pointer_rhomb");
					break;

				case "aggregationByValue" :
					shape.setPropertyValue("linkprops_linecolor", Color.Navy.Name);
					shape.setPropertyValue("linkprops_start_arrow", "pointer_filledrhomb");
					break;
			}

			string directed = diagel.getEntityProperty("@directed");
			// Any value other than null or "0" counts as directed: "1" gives an end arrow, while a
			// missing value or "0" gives none.
			if ((directed != null) && !directed.Equals("0"))
			{
				shape.setPropertyValue("linkprops_end_arrow", "pointer_arrow");
			}
			else
			{
				shape.setPropertyValue("linkprops_end_arrow", "pointer_none");
			}

			updateLinkLabelsProperties(diagel,shape as ILinkShape);
		}
		/// <summary>
		/// Attaches each label with its own index as the third argument and a PropertyShapeInplace,
		/// so editing a label writes back to the property it shows.
		/// </summary>
		private void updateLinkLabelsProperties(IDiagramElement diagel, ILinkShape shape)
		{
			string nameLabel = diagel.getEntityProperty("@label");
			shape.attachLabel("@label", nameLabel, 2,new DiagramBasics.InplaceEditor.PropertyShapeInplace("@label"));

			string clientMul = diagel.getEntityProperty("@clientCardinality");
			// Cardinality labels are attached only when the property exists; the name label and
			// both role labels are attached even when their value is null.
			if (clientMul!=null)
			    shape.attachLabel("@clientCardinality", clientMul, 4,new DiagramBasics.InplaceEditor.PropertyShapeInplace("@clientCardinality"));

			string supplierMul = diagel.getEntityProperty("@supplierCardinality");
			if (supplierMul!=null)
			    shape.attachLabel("@supplierCardinality", supplierMul, 0,new DiagramBasics.InplaceEditor.PropertyShapeInplace("@supplierCardinality"));

			string clientRole = diagel.getEntityProperty("@clientRole");
			shape.attachLabel("@clientRole", clientRole, 5,new DiagramBasics.InplaceEditor.PropertyShapeInplace("@clientRole"));

			string supplierRole = diagel.getEntityProperty("@supplierRole");
			shape.attachLabel("@supplierRole", supplierRole, 1,new DiagramBasics.InplaceEditor.PropertyShapeInplace("@supplierRole"));
		}
	}
}
