// The platform's layout engine link filled with the layout engine's diagram bridge (com.tormera.modules.impl.nlayout's LayoutConverter).
using System.Collections;
using Elrevia.Together.InternalAPI.Diagram;
using Elrevia.Together.JDiagramLayout;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using com.tormera.modules.nlayout.uml;

namespace Elrevia.Stubs.Host
{
	/// <summary>
	/// Hands the nodes on the diagram and the links between them to a LayoutConverter of the
	/// diagram's type and runs its layout with the best algorithm, or routes links with it.
	/// </summary>
	public class EngineLayouter : IDiagramLayouter
	{
		public void layout(IDiagram diagram)
		{
			Converter(diagram, null).doLayout(null, null);
		}

		public void routeLinks(IDiagram diagram, ICollection links)
		{
			Converter(diagram, links).routeLinks(links == null ? null : links.GetEnumerator());
		}

		private static LayoutConverter Converter(IDiagram diagram, ICollection routed)
		{
			DiagramService service = (DiagramService)diagram;
			sbyte type = DiagramType.getTypeForName(service.DiagramMetaclass.Replace(" Diagram", "").Replace(" ", "").ToUpper());
			LayoutConverter converter = new LayoutConverter(DiagramType.getDiagramType(DiagramType.typeIsValid(type) ? type : DiagramType.DEFAULT_DIAGRAM_TYPE));
			ArrayList links = new ArrayList();
			foreach (IDiagramElement e in service.AllElements)
			{
				if (e.Shape == null || !e.Shape.Visible)
					continue;
				if (e is IDiagramLink)
					links.Add(e);
				else if (e.ContainerHolder == service.RootDiagramNode)
					converter.nodeAdded((IDiagramNode)e, false);
			}
			foreach (IDiagramLink link in links)
				if (link.Source != null && link.Destination != null)
					converter.linkCreated(link, routed == null || new ArrayList(routed).Contains(link));
			return converter;
		}
	}
}
