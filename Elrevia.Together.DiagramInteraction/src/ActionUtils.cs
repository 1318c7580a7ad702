using Elrevia.Together.OpenAPI3.Model.Elements;

/// <summary>
/// Rules the interaction actions share.
/// </summary>
internal sealed class ActionUtils
{
	private ActionUtils()
	{
	}

	/// <summary>
	/// An object may refer to a classifier that is alive and lies in the object's own project.
	/// </summary>
	public static bool CanBeReferenced(Element source, Element target)
	{
		return source != null && target != null && !target.isDeleted() && source.Project == target.Project;
	}
}
