/*
 * Orders the child shapes in a named container of a diagram node by visibility, by $name, or by
 * visibility and then name, depending on the Diagram.SortByVisibility and
 * Diagram.AlphabeticallySort options. With a null metaclass it looks up and calls the registered
 * sorter for each of the node's containers. With a container name it sorts that container's
 * ArrayList of shapes in place using NameAndVisibilityComparer.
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
	/// Sorts elements in the diagram by model name and/or visibility.
	/// </summary>
	public class ElementSorterByNameAndVis: IElementSorter
	{		
		public bool sort(IDiagramElement element, string metaclass, IDiagramOptions options)
		{
			bool alphabeticallySort = false;
			bool visibilitySort = false;

			try
			{
				// Both options are read in one try block. If the first read succeeds and the
				// second throws, name sorting keeps the value read and visibility sorting stays
				// off.
				alphabeticallySort = (bool)options.getOption("Diagram.AlphabeticallySort");
				visibilitySort = (bool)options.getOption("Diagram.SortByVisibility");
			}
			catch(Exception)
			{
			}

			if(metaclass == null)
			{
				recursiveInvoke(element, options);
			}
			else if(alphabeticallySort || visibilitySort)
			{
				// Nothing is sorted when both options are off.
				sortByNamesAndVisibility(element, metaclass, alphabeticallySort, visibilitySort);
			}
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

		private void sortByNamesAndVisibility(IDiagramElement node, string containerName, bool alphabeticallySort, bool visibilitySort)
		{
			//sort by model name
			TopShape parentShape = node.Shape as TopShape;
			IContainerNodeShape container = parentShape.getElementShapeContainer(containerName);
			ArrayList shapeList = ((IShapeContainer)container.ContentShape).Shapes as ArrayList;
			sortByModelNameOrVisibility(ref shapeList, alphabeticallySort, visibilitySort);
		}

		private void sortByModelNameOrVisibility(ref ArrayList elements, bool sortByAlphabet, bool sortByVisibility)
		{
			try
			{
				// Lists of zero or one shapes are left alone, and any exception raised by the
				// comparer during the sort is swallowed.
				if(elements.Count > 1)
				{
					elements.Sort(new NameAndVisibilityComparer(sortByAlphabet, sortByVisibility));
				}
			}
			catch(Exception)
			{
			}
		}

		private class NameAndVisibilityComparer: IComparer
		{
			private bool sortByAlphabet = false;
			private bool sortByVisibility = false;

			public NameAndVisibilityComparer(bool sortAlphabet, bool sortVisibility)
			{
				sortByAlphabet = sortAlphabet;
				sortByVisibility = sortVisibility;
			}

			// Returns a signed number indicating the relative values of elem1 and elem2.
			// Returns a value less than 0 if elem1 is less than elem2.
			// Returns 0 if elem1 is equal to elem2.
			// Returns a value greater than 0 if elem1 is greater than elem2.
			public int Compare(Object elem1, Object elem2)
			{
				if(elem1 == elem2) return 0;

				if(elem1 == null) return -1;

				if(elem2 == null) return 1;

				IElementShape shape1 = elem1 as IElementShape;
				IElementShape shape2 = elem2 as IElementShape;

				ModelAccess model = ModelAccess.getInstance();
				Entity e1 = ModelSearchHelper.GetEntity( model.findElement(shape1.ID) );
				Entity e2 = ModelSearchHelper.GetEntity( model.findElement(shape2.ID) );

				// Shapes with no model entity sort first, as in the name-only comparer.
				if(e1 == null && e2 == null) return 0;

				if(e1 == null && e2 != null) return -1;

				if(e2 == null && e1 != null) return 1;

				// Visibility is the primary key; names only break ties, and only when alphabetical
				// sorting is also on.
				if(sortByVisibility)
				{
				//compare visibility
				string visibility1 = ((PropertyMap)e1).getPropertyValue("Visibility");
				string visibility2 = ((PropertyMap)e2).getPropertyValue("Visibility");

				// For example, protected (2) against private (5) gives a negative result, so
				// protected comes first; two public members fall through to the name comparison.
				if (calculateVisibilityValue(visibility1).CompareTo(calculateVisibilityValue(visibility2)) == 0)
				{
						if (sortByAlphabet)
						{
							//compare names
							string name1 = ((PropertyMap)e1).getPropertyValue("$name");
							string name2 = ((PropertyMap)e2).getPropertyValue("$name");
							// string.Compare accepts null names and orders them before any text.
							return string.Compare(name1, name2);
						}
						else
						{
							return 0;
						}
				}
				return calculateVisibilityValue(visibility1).CompareTo(calculateVisibilityValue(visibility2));
				}
				else if (sortByAlphabet)
					{
							//compare names
							string name1 = ((PropertyMap)e1).getPropertyValue("$name");
							string name2 = ((PropertyMap)e2).getPropertyValue("$name");
							return string.Compare(name1, name2);
					}
					else
						{
							// With neither option set every pair compares equal, but sort() does
							// not build this comparer in that case.
							return 0;
						}
			}
		
			/// <summary>
			/// Ranks public as 1 through private as 5. Any other text, including null, ranks 0 and
			/// so sorts ahead of public.
			/// </summary>
			private int calculateVisibilityValue(string a)
			{
				switch(a)
				{
					case "public": return 1;
					case "protected": return 2;
					case "protected internal": return 3;
					case "internal": return 4;
					case "private": return 5;
				}
				return 0;				
			}
		}
	}

}
