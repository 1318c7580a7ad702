/*
 * Stores and restores diagram layout as text properties on model references: node bounds under
 * "bounds" and "UserSize", link paths under "LinkPoints", and hidden state under "$hidden". Bounds
 * are written as "x,y,w,h" and points as a flat "x1,y1,x2,y2,..." list. Nested node positions are
 * saved relative to the container's content shape and turned back into absolute coordinates on
 * load, so SaveNode and LoadNode undo each other. Save and Load dispatch on node or link, and the
 * collection and recursive variants apply them to many elements.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramBasics.Util
{
  /// <summary>
  /// UML diagram DesignPropUtil. Utility for saving and restoring diagram design properties.
  /// </summary>
  public class DesignPropUtil
  {
    /// <summary>
    /// append reference saved visibility
    /// </summary>
    public static void SaveReferenceVisibility(Reference reference, bool visible)
    {
      // The flag is stored negated, so visible true writes "False".
      reference.setPropertyValue("$hidden", Convert.ToString(!visible));
    }
    /// <summary>
    /// append reference saved visibility
    /// </summary>
    public static bool GetReferenceVisibility(Reference reference)
    {
      // A missing property converts to false, so a reference with no saved flag reads as visible.
      return !Convert.ToBoolean(reference.getPropertyValue("$hidden"));
    }

    /// <summary>
    /// Creates bounds string (x, y, w, h) from bounds rectangle.
    /// </summary>
    /// <param name="bounds">bounds rectangle</param> 
    /// <returns>bounds string</returns>
    public static string createBoundsFromPositions(Rectangle bounds)
    {
      // Example: a rectangle at (10,20) sized 30x40 gives "10,20,30,40", the format
      // createPositionsFromBounds reads back.
      StringBuilder sb = new StringBuilder();
      sb.Append(bounds.X.ToString() + ",");
      sb.Append(bounds.Y.ToString() + ",");
      sb.Append(bounds.Width.ToString() + ",");
      sb.Append(bounds.Height.ToString());
      return sb.ToString();
    }

    /// <summary>
    /// Parsing bounds string (x, y, w, h).
    /// </summary>
    /// <param name="bounds">bounds string</param> 
    /// <returns>rectangle</returns>
    public static Rectangle createPositionsFromBounds(string bounds)
    {
      // A null string gives an empty rectangle, which LoadNode treats as no saved size with
      // location (0,0).
      if (bounds == null)
      {
        return Rectangle.Empty;
      }

      int[] pos = new int[4];
      string[] strs = bounds.Split(',');
      // A string without exactly four comma-separated parts leaves all four values 0; inside a
      // valid string each empty or unparsable part becomes -1, e.g. "10,abc,,40" yields
      // (10,-1,-1,40).
      if (strs.Length == 4)
      {
        for (int i = 0; i < 4; i++)
        {
          try
          {
            pos[i] = strs[i].Length == 0 ? -1 : Convert.ToInt32(strs[i]);
          }
          catch (Exception)
          {
            pos[i] = -1;
          }
        }
      }

      return new Rectangle(pos[0], pos[1], pos[2], pos[3]);
    }

    /// <summary>
    /// Saves node bounds.
    /// </summary>
    /// <param name="node">the node</param> 
    public static void SaveNode(IDiagramNode node)
    {
      // Nothing is saved for a missing node or shape, a node no longer on the diagram, or a shape
      // that can be neither resized nor moved.
      if (node == null || node.Shape == null || !DEUtil.IsElementOnDiagram(node) ||
          (!node.Shape.Resizable && !node.Shape.Movable))
      {
        return;
      }

      Rectangle rect = node.Shape.DisplayBox;

      // Nested nodes store coordinates relative to their container's content area. Example:
      // content area at (100,50) and node display box at (130,80) save the location as 30,30.
      if (!DEUtil.isTopLevelElement(node))
      {
        Point nodeOffset = GetNodeOffset(node.ContainerHolder);
        rect.X -= nodeOffset.X;
        rect.Y -= nodeOffset.Y;
      }

      SaveNodeBounds(node, rect);
    }

    /// <summary>
    /// Gets the node's offset.
    /// </summary>
    /// <param name="node">the node</param> 
    /// <returns>node's offset</returns>
    public static Point GetNodeOffset(IDiagramNode node)
    {
      Point offset = Point.Empty;

      // For a container shape the offset comes from its inner content shape rather than the outer
      // frame, matching LoadNode and SaveReferenceBounds.
      IShape shape = node.Shape;
      if (shape is Elrevia.Together.DiagramBasics.Shapes.Common.IContainerNodeShape)
      {
        shape = ((Elrevia.Together.DiagramBasics.Shapes.Common.IContainerNodeShape)shape).ContentShape;
      }
      offset = shape.DisplayBox.Location;

      return offset;
    }

    /// <summary>
    /// Saves node bounds.
    /// </summary>
    /// <param name="node">the node</param> 
    /// <param name="rect">the bounds</param>
    public static void SaveNodeBounds(IDiagramNode node, Rectangle rect)
    {
      node.setReferenceProperty("bounds", createBoundsFromPositions(rect));
      // UserSize is copied from the node shape at save time and written next to the bounds.
      node.setReferenceProperty("UserSize", Convert.ToString(node.NodeShape.UserSize));
    }

    /// <summary>
    /// Saves node location.
    /// </summary>
    /// <param name="node">the node</param>
    /// <param name="loc">the location</param> 
    public static void SaveNodeLocation(IDiagramNode node, Point loc)
    {
      // Keeps the stored width and height and replaces only the location; negative coordinates are
      // clamped to 0, e.g. (-5,12) is saved as (0,12).
      Rectangle rect = createPositionsFromBounds(node.getReferenceProperty("bounds"));
      rect.Location = loc;
      if (rect.X < 0)
      {
        rect.X = 0;
      }
      if (rect.Y < 0)
      {
        rect.Y = 0;
      }

      node.setReferenceProperty("bounds", createBoundsFromPositions(rect));
    }

    /// <summary>
    /// Save reference bounds.
    /// </summary>
    /// <param name="reference">the reference node</param>
    /// <param name="absRect">the absolute bound</param> 
    public static void SaveReferenceBounds(Reference reference, Rectangle absRect)
    {
      Rectangle r = absRect;
      Reference parent = reference.getParentReference();
      // Parent references that are collections get no offset, so the rectangle is stored as given.
      if (parent != null && !(parent is ReferenceCollection))
      {
        IDiagramElement parentElem = DiagramManagerAccess.Manager.findElementById(parent.getUniqueName().getID());
        IShape parentShape = parentElem.Shape;
        if (parentShape is Elrevia.Together.DiagramBasics.Shapes.Common.IContainerNodeShape)
        {
          parentShape = ((Elrevia.Together.DiagramBasics.Shapes.Common.IContainerNodeShape)parentShape).ContentShape;
        }
        Rectangle pr = parentShape.DisplayBox;
        r.Offset(-pr.X, -pr.Y);
      }

      reference.setPropertyValue("bounds", createBoundsFromPositions(r));
      // UserSize is set only when the rectangle has a positive width or height; otherwise an
      // earlier value is left as it is.
      if (r.Width > 0 || r.Height > 0)
      {
        reference.setPropertyValue("UserSize", true.ToString());
      }
    }

    /// <summary>
    /// Loads node bounds.
    /// </summary>
    /// <param name="node">the node</param> 
    /// <returns>whether the top level location is changed</returns>
    public static bool LoadNode(IDiagramNode node)
    {
      bool res = false;

      // Shapes that can be neither resized nor moved keep their layout, and false is returned.
      if (node == null || node.NodeShape == null || (!node.NodeShape.Resizable && !node.NodeShape.Movable))
      {
        return res;
      }
      INodeShape shape = node.NodeShape;

      string userSize = node.getReferenceProperty("UserSize");
      bool boolUserSize = userSize != null ? Convert.ToBoolean(userSize) : false;
      string b = node.getReferenceProperty("bounds");
      Rectangle rect = createPositionsFromBounds(b);

      // For nested nodes, negative stored coordinates, including the -1 from empty fields, are
      // clamped to 0 before the content area's location is added back, reversing SaveNode.
      if (!DEUtil.isTopLevelElement(node))
      {
        if (rect.X < 0)
        {
          rect.X = 0;
        }
        if (rect.Y < 0)
        {
          rect.Y = 0;
        }
        IShape s = node.ContainerHolder.Shape;
        if (s is Elrevia.Together.DiagramBasics.Shapes.Common.IContainerNodeShape)
        {
          s = ((Elrevia.Together.DiagramBasics.Shapes.Common.IContainerNodeShape)s).ContentShape;
        }
        Rectangle contentBounds = s.DisplayBox;
        rect.Offset(contentBounds.X, contentBounds.Y);
      }

      if (rect.Location != shape.Location)
      {
        shape.Location = rect.Location;
      }
      // An empty stored size keeps the shape's current size and UserSize flag, so only the
      // location is applied.
      if (rect.Size != Size.Empty)
      {
        if (rect.Size != shape.Size)
        {
          shape.Size = rect.Size;
        }
        shape.UserSize = boolUserSize;
      }
      // True only when a bounds property exists and the resulting absolute location is not (0,0);
      // e.g. stored 0,0 inside a content area at (100,50) becomes (100,50) and returns true.
      if (b != null)
      {
        if (!rect.Location.IsEmpty)
        {
          res = true;
        }
      }
      return res;
    }

    /// <summary>
    /// Gets node bounds.
    /// </summary>
    /// <param name="node">the node</param> 
    /// <returns>bounds</returns>
    public static Rectangle GetNodeBounds(IDiagramNode node)
    {
      string prop = node.getReferenceProperty("bounds");
      Rectangle retval = createPositionsFromBounds(prop);
      return retval;
    }

    /// <summary>
    /// Saves design properties for specified element.
    /// </summary>
    /// <param name="elem">element</param> 
    public static void Save(IDiagramElement elem)
    {
      // Elements whose model reference is deleted are skipped.
      if (elem.ElementReference.isDeleted())
      {
        return;
      }
      if (elem is IDiagramNode)
      {
        SaveNode(elem as IDiagramNode);
      }
      else if (elem is IDiagramLink)
      {
        SaveLink(elem as IDiagramLink);
      }
    }

    /// <summary>
    /// Loads design properties for specified element.
    /// </summary>
    /// <param name="elem">element</param> 
    public static bool Load(IDiagramElement elem)
    {
      bool res = false;
      if (elem is IDiagramNode)
      {
        res = LoadNode(elem as IDiagramNode);
      }
      else if (elem is IDiagramLink)
      {
        res = LoadLink(elem as IDiagramLink);
      }
      return res;
    }

    /// <summary>
    /// Elements already deleted from the diagram are skipped before the per-element reference
    /// check.
    /// </summary>
    public static void Save(ICollection elements)
    {
      foreach (IDiagramElement diagElem in elements)
      {
        if (diagElem.IsDeleted())
        {
          continue;
        }
        Save(diagElem);
      }
    }

    /// <summary>
    /// The results of the single-element loads are dropped.
    /// </summary>
    public static void Load(ICollection elements)
    {
      foreach (IDiagramElement diagElem in elements)
      {
        if (diagElem is IDiagramNode)
        {
          LoadNode(diagElem as IDiagramNode);
        }
        else if (diagElem is IDiagramLink)
        {
          LoadLink(diagElem as IDiagramLink);
        }
      }
    }

    /// <summary>
    /// Saves link shape points.
    /// </summary>
    /// <param name="link">the link</param>
    public static void SaveLink(IDiagramLink link)
    {
      if (link == null || link.Shape == null)
      {
        return;
      }
      ILinkShape shape = link.LinkShape;

      StringBuilder sb = new StringBuilder();

      // Example: points (10,20) and (50,60) give "10,20,50,60".
      for (int i = 0; i < shape.pointCount(); i++)
      {
        Point point = shape.getPointAt(i);
        if (sb.Length > 0)
        {
          sb.Append(",");
        }
        sb.Append(point.X.ToString()).Append(",").Append(point.Y.ToString());
      }

      // With no points nothing is written, so an earlier LinkPoints value stays.
      if (sb.Length > 0)
      {
        link.setReferenceProperty("LinkPoints", sb.ToString());
      }

      // A path with more than two points also marks the link as user-sized; fewer points never
      // clear the flag.
      if (shape.pointCount() > 2)
      {
        link.setReferenceProperty("UserSize", true.ToString());
      }
    }

    /// <summary>
    /// Saves reference link shape points.
    /// </summary>
    /// <param name="reference">the link reference</param>
    /// <param name="points">the link points</param>
    public static void SaveReferencePoints(Reference reference, IList points)
    {
      // Same string format and UserSize rule as SaveLink, but taken from a point list instead of a
      // live shape.
      if (points == null)
      {
        return;
      }

      string pts = convertToString(points);
      if (pts.Length > 0)
      {
        reference.setPropertyValue("LinkPoints", pts.ToString());
      }
      if (points.Count > 2)
      {
        reference.setPropertyValue("UserSize", true.ToString());
      }
    }

    /// <summary>
    /// Loads link shape points.
    /// </summary>
    /// <param name="link">the link</param>
    /// <returns> true if points information loaded </returns>
    public static bool LoadLink(IDiagramLink link)
    {
      bool res = false;
      if (link == null || link.Shape == null)
      {
        return res;
      }

      ILinkShape shape = link.LinkShape;

      // A stored UserSize overrides the shape flag only when present.
      string userSize = link.getReferenceProperty("UserSize");
      if (userSize != null)
      {
        shape.UserSize = Convert.ToBoolean(userSize);
      }

      try
      {
        string pts = link.getReferenceProperty("LinkPoints");
        if (pts != null)
        {
          string curPoints = convertToString(shape.PointList);
          // The shape's points are replaced only when the stored text differs from the current
          // points in the same format; the method still returns true when they match.
          if (!pts.Equals(curPoints))
          {
            string[] strs = pts.Split(',');
            shape.removePoints();
            // Values are read in pairs; a parse error or an odd count raises an exception that is
            // caught below, and the method then returns false.
            for (int i = 0; i < strs.Length; i += 2)
            {
              Point newPoint = new Point(Convert.ToInt32(strs[i]), Convert.ToInt32(strs[i + 1]));
              shape.addPoint(newPoint);
            }
          }
          res = true;
        }
      }
      catch (Exception)
      {
      }
      return res;
    }

    /// <summary>
    /// Each list item must be a Point; the output format matches SaveLink, so LoadLink can compare
    /// strings directly.
    /// </summary>
    private static string convertToString(IList points)
    {
      StringBuilder sb = new StringBuilder();
      for (int i = 0; i < points.Count; i++)
      {
        Point point = (Point)points[i];
        if (sb.Length > 0)
        {
          sb.Append(",");
        }
        sb.Append(point.X.ToString()).Append(",").Append(point.Y.ToString());
      }
      return sb.ToString();
    }

    /// <summary>
    /// Saves design properties for child elements recursively.
    /// </summary>
    /// <param name="node">the parent element</param> 
    /// <param name="diagram">the diagram</param>
    public static void SaveRecursively(IDiagramNode node, IDiagramService diagram)
    {

      // Saves each child and then descends into it, so all levels below the node are saved depth
      // first.
      foreach (IDiagramElement diagElem in node.Elements)
      {
        Save(diagElem);
        if (diagElem is IDiagramNode)
        {
          SaveRecursively(diagElem as IDiagramNode, diagram);
        }
      }
    }

    private static int convertToInt(string val)
    {
      int res = 0;
      try
      {
        if (val != null)
        {
          res = Convert.ToInt32(val);
        }
      }
      catch (SystemException)
      {
      }
      return res;
    }
    
  }
  /// <summary>
  /// End of UML diagram DesignPropUtil.
  /// </summary> 	
}
