/*
 * Translates between model entities and source-code elements through the IDE's SciHelper,
 * returning null whenever the helper is absent or finds nothing. It also walks up the model's
 * parents to find the enclosing package or project.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.SCI;
using Elrevia.Together.OpenAPI3.SDA;
using Elrevia.SCI;

internal
class ModelElementLocator
{
  internal static SciElement GetSciElement(Entity entity)
  {
    SciHelper helper = SciHelperAccess.SciHelper;
    if (helper != null)
    {
      SciElement sciElement = helper.FindSciElement(entity);
      if (sciElement != null)
      {
        return sciElement;
      }
      // When the helper finds nothing for a project entity, the entity's $name is compared with
      // each source project's name, and the root namespace of the first match is returned.
      if ("Project".Equals(entity.getUniqueName().getMetaclass()))
      {
        SciModel model = SciModelAccess.Model;
        if (model != null)
        {
          System.Collections.IEnumerator projects = model.Projects.GetEnumerator();
          while (projects.MoveNext())
          {
            SciProject project = (SciProject) projects.Current;
            if (entity.getPropertyValue("$name").Equals(project.Name))
            {
              return project.RootNamespace;
            }
          }
        }
      }
    }

    return null;
  }

  /// <summary>
  /// Checks the element itself first, then each parent in turn. Returns the first one whose
  /// metaclass is Package or Project, or null at the top of the chain.
  /// </summary>
  internal static Entity GetContainingPackage(Element element)
  {
    while (element != null)
    {
      string metaclass = element.getUniqueName().getMetaclass();
      if ("Package".Equals(metaclass) || "Project".Equals(metaclass))
      {
        return (Entity) element;
      }
      element = element.getParent();
    }

    return null;
  }

  internal static Element GetModelElement(SciObject sciObject)
  {
    SciHelper helper = SciHelperAccess.SciHelper;
    if (helper != null)
    {
      Element element = helper.FindModelNode(sciObject);
      if (element != null)
      {
        return element;
      }
    }

    return null;
  }
}
