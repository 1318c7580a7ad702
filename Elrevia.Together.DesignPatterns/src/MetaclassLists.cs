/*
 * Lazily caches the diagram, container node and created metaclass collections from
 * MetaInfoConverter in static fields. Each is read on the first call, and later calls return the
 * same reference.
 */
using System.Collections;

using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.Model.Elements;

using Elrevia.Together.DesignPatterns;
using Elrevia.Together.DesignPatterns.MetaInfo;


class MetaclassLists
{
	private static string[] diagrams;
	private static string[] nodes;
	private static IDictionary createdmetaclasses;

	public static string[] GetDiagramMetaclasses()
	{
		// A null from the converter leaves the field null, so the next call reads it again.
		if (diagrams == null)
		{
			diagrams = MetaInfoConverter.DiagramMetaclasses;
		}
		
		return diagrams;
	}


	public static string[] GetContainerNodeMetaclasses()
	{
		if (nodes == null)
		{
			nodes = MetaInfoConverter.ContainerNodeMetaclasses;
		}

		return nodes;
	}		

	public static IDictionary GetCreatedMetaclasses()
	{
		if (createdmetaclasses == null)
		{
			createdmetaclasses = MetaInfoConverter.CreatedMetaclasses;
		}

		return createdmetaclasses;
	}

}
