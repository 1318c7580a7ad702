// Stands in for the platform's join between model elements and the source-code model
// (Elrevia.Together.OpenAPI3.SCI.SciHelper, SciHelperAccess), as the QA user interface (018_QAui)
// calls it. It needs both stubs/Platform and stubs/Sci, so it is compiled into the assembly that
// uses it. Elements are matched by their names: a model element "Project.A.B" is the source
// element "A.B" of the source project named "Project".
namespace Elrevia.Together.OpenAPI3.SCI
{
	using Elrevia.SCI;
	using Elrevia.Together.OpenAPI3.Model.Elements;

	public partial class SciHelper
	{
		/// <summary>The source project of the element's project (same name), or null.</summary>
		public SciProject FindSciProject(Entity entity)
		{
			Entity project = entity == null || "Project".Equals(entity.getUniqueName().getMetaclass()) ? entity : entity.Project;
			SciModel model = SciModelAccess.Model;
			if (project == null || model == null)
				return null;
			foreach (SciProject p in model.Projects)
				if (p.Name == project.getPropertyValue("$name"))
					return p;
			return null;
		}

		/// <summary>The source element an element below a project stands for; null for a project or when none matches.</summary>
		public SciElement FindSciElement(Entity entity)
		{
			SciProject project = FindSciProject(entity);
			if (project == null || "Project".Equals(entity.getUniqueName().getMetaclass()))
				return null;
			string name = ModelAccess.QualifiedName(entity);
			name = name.Substring(name.IndexOf('.') + 1);
			com.tormera.openapi.sci.SciProject p = (com.tormera.openapi.sci.SciProject)project;
			object found = p.findClass(name);
			if (found == null)
				found = p.findNamespace(name);
			if (found == null && name.LastIndexOf('.') > 0)
			{
				com.tormera.openapi.sci.SciClass owner = p.findClass(name.Substring(0, name.LastIndexOf('.')));
				string member = name.Substring(name.LastIndexOf('.') + 1);
				if (owner != null)
					for (com.tormera.openapi.sci.@enum.SciElementEnumeration e = owner.members(); e.hasMoreElements() && found == null; )
					{
						com.tormera.openapi.sci.SciElement m = (com.tormera.openapi.sci.SciElement)e.nextElement();
						if (m.getName() == member)
							found = m;
					}
			}
			return found as SciElement;
		}

		/// <summary>The model element of a source element (or of the class of a class part), or null.</summary>
		public Element FindModelNode(object sciObject)
		{
			if (sciObject is SciClassPart)
				sciObject = ((SciClassPart)sciObject).CorrespondingClass;
			SciElement element = sciObject as SciElement;
			if (element == null || element.Project == null)
				return null;
			return ModelAccess.getInstance().FindByName(element.Project.Name + "." + element.QualifiedName);
		}
	}

	public partial class SciHelperAccess
	{
		private static SciHelper s_helper = new SciHelper();

		public static SciHelper SciHelper
		{
			get { return s_helper; }
			set { s_helper = value; }
		}
	}
}
