using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.elements;

namespace Elrevia.Together.XMIExchange.util
{
	/// <summary>
	/// Builds the XMI view of a diagram met in the export walk; it becomes the current diagram, and
	/// an interaction diagram also opens an interaction in the current collaboration. The elements
	/// the diagram holds are written with it, and its views are collected once they have their ids.
	/// </summary>
	public class DiagramFactory
	{
		public static XMIElement createDiagram(XMLWriter writer, Entity element)
		{
			XMI11Export.setCurrentDiagram((ReferenceCollection)element);
			XMIDiagram diagram = new XMIDiagram(writer, element, "");
			XMI11Export.addUseCaseDiagram(diagram);
			if ("Interaction Diagram".Equals(element.getUniqueName().getMetaclass()))
			{
				XMI11Export.createInteraction(writer, diagram);
			}
			EntityEnumeration children = ((Container)element).childEntities();
			while (children.hasMoreElements())
			{
				ElementWriter.writeElement(writer, children.next(), diagram);
			}
			diagram.myElementViewCollector = new XMIElementCollector(true);
			diagram.collectElements(((Reference)element).references());
			return diagram;
		}
	}
}
