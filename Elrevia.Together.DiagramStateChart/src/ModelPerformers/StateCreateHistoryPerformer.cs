using System;

using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramStateChart.ModelPerformers
{
  /**
    * This class provide create StateHistory element handling logic.
    */
  public class StateCreateHistoryPerformer : DMCreateNodePerformer
  {
    /**
     *  Check whether new StateHistory element can be created under parent element with given meta.
     *
     * @param parent parent element;
     * @param childMetaclass meta class of child;
     * @param template current selected element in tree;
     */
    protected override bool CanCreate(Elrevia.Together.OpenAPI3.Model.Elements.Entity parent,
                                      string childMetaclass, Entity template)
    {
      // The base rules run first; a false there is final and skips the scan below.
      bool checkPerformer = base.CanCreate(parent, childMetaclass, template);

      if (!checkPerformer)
      {
        return false;
      }

      // With no template or no DSElement on it, only one History per parent is allowed; a template
      // that carries DSElement skips this check.
      if ((template == null) || (template.getObjectPropertyValue("DSElement") == null))
      {
        // The cast assumes the parent is a Container; any other entity throws here.
        Elrevia.Together.OpenAPI3.Model.Enums.EntityEnumeration elements = ((Container)parent).childEntities();

        if (elements != null)
        {
          while (elements.hasMoreElements())
          {
            Entity temp = elements.next();
            // Stops at the first History child found, since one is enough to refuse.
            if ("History".Equals(temp.getUniqueName().getMetaclass()))
            {
              checkPerformer = false;
              break;
            }
          }
        }
      }
      return checkPerformer;
    }
  }
}
