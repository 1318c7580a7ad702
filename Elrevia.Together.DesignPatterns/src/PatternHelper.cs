using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

internal class PatternHelper
{
	/// <summary>
	/// The diagram the element is, or lies on; failing that, when bDefault is set, the first class
	/// or package diagram of the package that holds the element.
	/// </summary>
	public static Entity FindDiagramForElement(Element objElement, bool bDefault)
	{
		if (objElement is ReferenceCollection)
			return (Entity)objElement;
		Entity objDiagram = ModelSearchHelper.FindParentDiagram(objElement);
		if (objDiagram == null && bDefault)
		{
			Entity objEntity = objElement is Reference ? ((Reference)objElement).getEntity() : objElement as Entity;
			if (objEntity != null)
				objDiagram = ModelSearchHelper.FindDefaultClassDiagram(objEntity);
		}
		return objDiagram;
	}
}

/// <summary>
/// Holds the engine that loads, compiles and runs templets.
/// </summary>
internal class CompilerService
{
	private static IPatternEngine s_objEngine;

	public static void SetEngine(IPatternEngine objEngine)
	{
		s_objEngine = objEngine;
	}

	public static IPatternEngine GetInstance()
	{
		return s_objEngine;
	}
}
