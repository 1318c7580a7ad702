using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Extension.Performers;

namespace Elrevia.Together.IDECoreImpl
{
	/// <summary>
	/// Reloads a project element: its model is written out if changed, closed, and read again from
	/// the project folder.
	/// </summary>
	internal class ProjectReloadPerformer : ReloadPerformer
	{
		public override void Reload(Element element)
		{
			Entity project = element as Entity;
			if (project == null)
				return;
			ModelAccess model = ModelAccess.getInstance();
			if (model.IsChanged)
				model.SaveProject(project);
			model.CloseProject(project);
			model.OpenProject(project.getPropertyValue("$path"), project.Language).setPropertyValue("$name", project.getName());
		}
	}
}
