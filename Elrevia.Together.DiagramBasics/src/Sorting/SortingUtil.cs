using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes.Node;

namespace Elrevia.Together.DiagramBasics.Sorting
{
	/// <summary>
	/// Sorting utilities;
	/// </summary>
	public class SortingUtil
	{
		public SortingUtil()
		{
		}
		
		/// <summary>Sort all elements in the container and its sub-containers.</summary>
		/// <summary>If sortSelf is true, sort the container as well.</summary>
		public static void sortElementsInsideContainers(IDiagramService diagram, IDiagramNode container, bool sortSelf)
		{
			if(sortSelf)
			{
    			//sort the container elements
				sortElementsInsideContainer(diagram, container, null);
			}
			//sort the sub-containers' elements
			foreach(IDiagramNode node in container.Nodes)
			{
				if(node.canBeContainer())
				{
					sortElementsInsideContainers(diagram, node, true);
				}
			}
		}
		
		/// <summary>Sort all elements of the specified childMetaclass in the given container.</summary>
		/// <summary>The default sorter is used if the given childMetaclass is null.</summary>
		public static void sortElementsInsideContainer(IDiagramService diagram, IDiagramNode container, string childMetaclass)
		{
			// Null arguments or a node that cannot contain others are ignored.
			if(diagram == null || container == null || !container.canBeContainer())
			{
				return;
			}
			IElementSorter sorter = DiagramManagerAccess.Manager.Facilities.getElementSorter(((IDiagramElement)container).Metaclass, childMetaclass);
			// Only a sort that reports success marks the container changed so it is redrawn.
			if(sorter != null
				&& sorter.sort(container, childMetaclass, diagram.Options))
			{
				(container.NodeShape as ContainerNodeShape).changed(32);
			}
		}
	}
}
