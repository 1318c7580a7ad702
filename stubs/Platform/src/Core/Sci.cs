// Stands in for the platform's bridge between the source-code model (Elrevia.SCI, stubs/Sci) and the
// UML model (Elrevia.Together.OpenAPI3.SCI.SciHelperAccess).
using System.Collections;
using Elrevia.SCI;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.OpenAPI3.SCI
{
	public partial class SciHelper
	{
		/// <summary>The source project of that name in the open source model.</summary>
		public SciProject FindSciProject(string projectName)
		{
			SciModel model = SciModelAccess.Model;
			if (model == null || projectName == null)
				return null;
			foreach (SciProject p in model.Projects)
				if (p.Name == projectName)
					return p;
			return null;
		}

		/// <summary>The model element standing for a source element: same project, same dotted name below the project.</summary>
		public Element FindModelNode(SciObject sciObject)
		{
			SciElement element = sciObject as SciElement;
			if (element == null || element.Project == null)
				return null;
			foreach (Entity project in ModelAccess.getInstance().Projects)
			{
				if (project.getName() != element.Project.Name)
					continue;
				Element found = ModelAccess.getInstance().FindByName(project.getName() + "." + element.QualifiedName);
				if (found != null)
					return found;
			}
			return null;
		}
	}

	public partial class SciHelperAccess
	{
		public static SciHelper SciHelper = new SciHelper();
	}
}
