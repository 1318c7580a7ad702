/*
 * Orders the child shapes inside one named container of a diagram node by the $name of their model
 * elements, when the Diagram.AlphabeticallySort option is on. Called with a null metaclass, it
 * instead walks the node's container names and calls the sorter that the diagram facilities
 * register for that node metaclass and each container. That second call, which carries a container
 * name, does the actual sort. The comparer resolves each shape's ID to a model entity and compares
 * the entities' names.
 */
using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.DiagramBasics.Shapes.Node;

namespace Elrevia.Together.DiagramBasics.Sorting
{
	/// <summary>
	/// Sorts elements in the diagram by model name.
	/// </summary>
	public class ElementSorterByName: IElementSorter
	{
		public ElementSorterByName()
		{
		}

		public bool sort(IDiagramElement element, string metaclass, IDiagramOptions options)
		{
			bool alphabeticallySort = false;

			try
			{
				// A missing option or a non-bool value throws here, and alphabetical sorting stays
				// off.
				alphabeticallySort = (bool)options.getOption("Diagram.AlphabeticallySort");
			}
			catch(Exception)
			{
			}

			if(metaclass == null)
			{
				recursiveInvoke(element, options);
			}
			else if(alphabeticallySort)
			{
				sortByNames(element, metaclass, alphabeticallySort);
			}
			// Reports true in every case, including when nothing was sorted.
			return true;
		}

		private void recursiveInvoke(IDiagramElement node, IDiagramOptions options)
		{
			TopShape parentShape = node.Shape as TopShape;
			ICollection containers = parentShape.getElementContainersNames();
			if(containers != null)
			{
				foreach(string name in containers)
				{
					IElementSorter sorter = DiagramManagerAccess.Manager.Facilities.getElementSorter(node.Metaclass, name);
					if(sorter != null)
					{
						sorter.sort(node,name, options);
					}
				}
			}
		}

		private void sortByNames(IDiagramElement node, string containerName, bool alphabeticallySort)
		{
			//sort by model name
			TopShape parentShape = node.Shape as TopShape;
			IContainerNodeShape container = parentShape.getElementShapeContainer(containerName);
			ArrayList shapeList = ((IShapeContainer)container.ContentShape).Shapes as ArrayList;
			sortByModelName(ref shapeList, alphabeticallySort);
		}

		private void sortByModelName(ref ArrayList elements, bool sortByAlphabet)
		{
			try
			{
				// Lists of zero or one shapes are left untouched, and any exception raised during
				// the sort is swallowed.
				if(elements.Count > 1)
				{
					elements.Sort(new AlphabeticalComparer(sortByAlphabet));
				}
			}
			catch(Exception)
			{
			}
		}

		private class AlphabeticalComparer: IComparer
		{
			private bool sortByAlphabet = false;

			public AlphabeticalComparer(bool sortAlphabet)
			{
				sortByAlphabet = sortAlphabet;
			}

			// Returns a signed number indicating the relative values of elem1 and elem2.
			// Returns a value less than 0 if elem1 is less than elem2.
			// Returns 0 if elem1 is equal to elem2.
			// Returns a value greater than 0 if elem1 is greater than elem2.
			public int Compare(Object elem1, Object elem2)
			{
				if(elem1 == elem2) return 0;

				// A null shape sorts before any non-null shape.
				if(elem1 == null) return -1;

				if(elem2 == null) return 1;

				IElementShape shape1 = elem1 as IElementShape;
				IElementShape shape2 = elem2 as IElementShape;

				ModelAccess model = ModelAccess.getInstance();
				Entity e1 = ModelSearchHelper.GetEntity( model.findElement(shape1.ID) );
				Entity e2 = ModelSearchHelper.GetEntity( model.findElement(shape2.ID) );

				// Shapes with no model entity sort before those that have one; two such shapes
				// compare as equal.
				if(e1 == null && e2 == null) return 0;

				if(e1 == null && e2 != null) return -1;

				if(e2 == null && e1 != null) return 1;

				//compare names
				string name1 = ((PropertyMap)e1).getPropertyValue("$name");
				string name2 = ((PropertyMap)e2).getPropertyValue("$name");
				// Uses a culture-aware comparison, so "Account" comes before "Order".
				return name1.CompareTo(name2);
			}
		}
	}

}
