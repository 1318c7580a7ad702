/*
 * Decides whether an element may be moved during a paste, adding a check after the base
 * performer's own test. Once the base allows the move, the element is resolved to an entity. The
 * move is refused when no entity is found, or when any child of the container is a generalization
 * or implementation link whose destination has the same ID as that entity.
 */
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.ModelPerformers.CopyPaste;

internal class ClassPastePerformer : Elrevia.Together.ModelPerformers.CopyPaste.SciPasteNodePerformer
{
  public ClassPastePerformer()
  {
  }

  protected override bool CanMove(Elrevia.Together.OpenAPI3.Model.Elements.Element element, Elrevia.Together.OpenAPI3.Model.Elements.Entity container, Elrevia.Together.OpenAPI3.Model.Elements.Entity template)
  {
    bool flag = false;
    if (base.CanMove(element, container, template))
    {
      // A null entity leaves nothing to compare the links against, so the move is refused at once.
      Elrevia.Together.OpenAPI3.Model.Elements.Entity target = Elrevia.Together.OpenAPI3.Model.Utils.ModelSearchHelper.GetEntity(element);
      if (target == null)
      {
        return false;
      }

      flag = true;
      Elrevia.Together.OpenAPI3.Model.Enums.EntityEnumeration elements = container.children();
      while (elements.hasMoreElements())
      {
        Elrevia.Together.OpenAPI3.Model.Elements.Entity sFNode = elements.next();
        string metaclass = sFNode.getUniqueName().getMetaclass();
        if (Elrevia.Together.OpenAPI3.Model.Utils.LinkHelper.IsLink(sFNode))
        {
          if (metaclass == "Generalization Link" || metaclass == "Implementation Link")
          {
            // Entities are matched by the ID of their unique names, not by reference, and the
            // first match ends the scan.
            if (((Elrevia.Together.OpenAPI3.Model.Elements.Link)sFNode).Destination.getUniqueName().getID() == target.getUniqueName().getID())
            {
              flag = false;
              break;
            }
          }
        }
      }
    }

    return flag;
  }

}
