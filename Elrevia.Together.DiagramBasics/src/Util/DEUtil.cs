using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.DiagramBasics.Util
{
  /// <summary>
  /// UML diagram utility.
  /// </summary> 	
  public class DEUtil
  {
    private static float _dpiX;
    private static float _dpiY;

    static DEUtil()
    {
      // Reads the screen DPI once from a temporary control when the class is first used. The
      // Graphics and Control objects are disposed once the values are read.
      using (Control c = new Control())
      using (Graphics g = c.CreateGraphics())
      {
        _dpiX = g.DpiX;
        _dpiY = g.DpiY;
      }
    }

    public static float DpiX
    {
      get
      {
        return _dpiX;
      }
    }

    public static float DpiY
    {
      get
      {
        return _dpiY;
      }
    }

    /// <summary>
    /// Returns if the element is the top level on diagram.
    /// </summary> 
    public static bool isTopLevelElement(IDiagramElement diagElem)
    {
      // Top level means the container has no container of its own. This throws if the element
      // itself has no container.
      return (diagElem.ContainerHolder.ContainerHolder == null);
    }

    /// <summary>
    /// Returns if is on diagram.
    /// </summary> 
    public static bool IsElementOnDiagram(IDiagramElement diagElem)
    {
      return !diagElem.IsDeleted();
    }

    /// <summary>
    /// Returns if the element is a link.
    /// </summary> 
    public static bool isLink(Reference reference)
    {
      return LinkHelper.IsLink(reference.getEntity());
    }

    /// <summary>
    /// Returns elements tree level.
    /// </summary> 
    public static int getElementShapeLevel(IDiagramElement diagElem)
    {
      // Counts container hops up to the root, so an element with no container is at level 0.
      int res = 0;
      if (diagElem.ContainerHolder != null)
      {
        res++;
        res += getElementShapeLevel(diagElem.ContainerHolder);
      }
      return res;
    }

    public static bool CheckForElementPropertyChanged(ModelDelta delta, int changedElementId, string propName)
    {
      bool res = false;
      ElementDeltaDetailEnumeration details = delta.getChangedElementsDetail();
      while (details.hasMoreElements())
      {
        ElementDeltaDetail detail = details.next();
        // The cast assumes any PROPERTY_CHANGED detail carries a PropertyChangedDetail.
        if (detail.ElementId == changedElementId &&
            detail.DetailType == ElementDeltaDetailType.PROPERTY_CHANGED &&
            ((PropertyChangedDetail)detail.Detail).PropertyName == propName)
        {
          res = true;
          break;
        }
      }

      return res;
    }

    /// <summary>
    /// Returns entity for reference or entity
    /// </summary> 
    public static Entity GetEntity(Element element)
    {
      if (element == null)
      {
        return null;
      }
      if (element is Reference)
      {
        return ((Reference)element).getEntity();
      }
      return element as Entity;
    }

    /// <summary>
    /// Extracts all diagram elements from DiagramEventGroup with given EventCategory and puts them to HashTable
    /// </summary> 
    /// <param name="diagEventGroup">IDiagramEventGroup to extract from</param>
    /// <param name="category">EventCategory value</param>
    /// <param name="elements">resulting collection of IDiagramElement</param>
    public static void ExtractDiagramElements(IDiagramEventGroup diagEventGroup, int category, Hashtable elements)
    {
      IDiagramEventItem[] eventItems = diagEventGroup.getEventItems(category);
      if (eventItems == null)
      {
        return;
      }
      for (int i = 0; i < eventItems.Length; i++)
      {
        IDiagramEventItem item = eventItems[i];
        // Only the first item for each element id is kept, so duplicates do not cause
        // Hashtable.Add to throw.
        if (!elements.ContainsKey(item.ElementId))
        {
          elements.Add(item.ElementId, item.DiagramElement);
        }
      }
    }


  }
}
