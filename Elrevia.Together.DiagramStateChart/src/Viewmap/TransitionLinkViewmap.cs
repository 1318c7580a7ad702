/*
 * Maps statechart transition links to link shapes that have a pointer arrow and labels built from
 * the element's properties, and turns edits of the main label back into those properties.
 * updateCustomProperties sets the arrow and then calls updateLabels, which reads the send and
 * receive times, the constraint and the five transition parts and attaches each as a label. The
 * main label uses TransitionLabelInplace, whose OnEditFinished passes the edited text to
 * TransitionLabelParser. The parser splits the text on the same delimiters used to format the
 * label and writes each part back to the entity.
 */
namespace Elrevia.Together.DiagramStateChart.Viewmap
{
  using System;
  using System.Text;
  using OpenAPI3.Diagram.Element;
  using OpenAPI3.Diagram.Shape;
  using OpenAPI3.Model.Elements;
  using OpenAPI3.Model.Relationships;
  using DiagramBasics.Viewmap;
  using DiagramBasics.InplaceEditor;
  using DiagramBasics.Shapes.Node;

	/// <summary>
	/// <p><code>TransitionLinkViewmap</code> contains the mapping for
	/// transition links to link shapes.</p>
	/// </summary>
	public class TransitionLinkViewmap : LinkViewmap
	{
	  /// <summary>
	  /// <p><code>TransitionLinkViewmap</code> creates a instance of the
	  /// class.</p>
	  /// </summary>
		public TransitionLinkViewmap() : base()
		{
		}

	  /// <summary>
	  /// <p><code>updateCustomProperties</code> is a helper method for
	  /// property update.</p>
	  /// </summary>
	  /// <param name="shape">specifies the shape to update.</param>
	  /// <param name="diagel">specifies the diagram element entity
	  /// to get the data to update from.</param>
    protected override void updateCustomProperties(IElementShape shape,
      IDiagramElement diagel)
	  {
		//// -- set link properties ---------------------
		shape.setPropertyValue("linkprops_end_arrow", "pointer_arrow");

      this.updateLabels(diagel, shape as ILinkShape);
	  }

    /// <summary>
    /// The labels use three positions: 1 for the send time, 5 for the receive time, and 3 for both
    /// the constraint and the combined transition label.
    /// </summary>
    private void updateLabels(IDiagramElement diagel, ILinkShape shape)
    {
      string st = diagel.getEntityProperty("$send_time");
      shape.attachLabel("$send_time", st, 1,
        new PropertyShapeInplace("$send_time"));
      string rt = diagel.getEntityProperty("$receive_time");
      shape.attachLabel("$receive_time", rt, 5,
        new PropertyShapeInplace("$receive_time"));
      string constraint = diagel.getEntityProperty("$constraint");
      // A constraint that is not blank is wrapped in braces; a null, empty or blank constraint
      // passes through unchanged.
      if (constraint != null
        && constraint.Trim().Length != 0)
      {
        constraint = "{" + constraint + "}";
      }
      shape.attachLabel("$constraint", constraint, 3,
        new PropertyShapeInplace("$constraint"));
      string ename = diagel.getEntityProperty("$event_name");
      string eargs = diagel.getEntityProperty("$event_arguments");
      string gc = diagel.getEntityProperty("$guard_condition");
      string ae = diagel.getEntityProperty("$action_expression");
      string sc = diagel.getEntityProperty("$send_clause");
      // Each part that is not blank gets its delimiter, and null parts add nothing to the builder
      // below, so "ev", "x", null, "go", null yields "ev(x)/go".
      if(eargs != null
        && eargs.Trim().Length != 0)
      {
        eargs = "(" + eargs + ")";
      }
      if(gc != null
        && gc.Trim().Length != 0)
      {
        gc = "[" + gc + "]";
      }
      if (ae != null
        && ae.Trim().Length != 0)
      {
        ae = "/" + ae;
      }
      if (sc != null
        && sc.Trim().Length != 0)
      {
        sc = "^" + sc;
      }
      StringBuilder sb = new StringBuilder();
      sb.Append(ename);
      sb.Append(eargs);
      sb.Append(gc);
      sb.Append(ae);
      sb.Append(sc);
      shape.attachLabel("OTHER", sb.ToString(), 3,
        new TransitionLabelInplace());
    }

    internal class TransitionLabelInplace: PropertyShapeInplace
    {
      public TransitionLabelInplace(): base((string)null)
      {}

      public override string Text
      {
        get
        {
          return ((TextShape)this.Shape).Text;
        }
      }

      /// <summary>
      /// The parser runs only when the text before the edit was empty or differs from the new
      /// value, so confirming an unchanged label leaves the properties untouched.
      /// </summary>
      public override void OnEditFinished(string newValue)
      {
        string old = this.Text;
        if (old == null 
          || old.Length == 0
          || !old.Equals(newValue))
        {
          TransitionLabelParser.SetTransitionProperties(newValue, this.Reference.getEntity());
        }
      }
    }

    internal class TransitionLabelParser
    {
      public static void SetTransitionProperties(string s, Entity e)
      {
        string ename = getPart(s, '\0');
        string eargs = getPart(s, '(');
        string gc = getPart(s, '[');
        string ae = getPart(s, '/');
        string sc = getPart(s, '^');
        e.setPropertyValue("$event_name", ename);
        e.setPropertyValue("$event_arguments", eargs);
        e.setPropertyValue("$guard_condition", gc);
        e.setPropertyValue("$action_expression", ae);
        e.setPropertyValue("$send_clause", sc);
      }

      /// <summary>
      /// With the null character, returns the text before the first delimiter; otherwise returns
      /// the text after the first c up to the next delimiter, or null when c is absent. For
      /// "ev(a)[g]/act^s", '(' gives "a", '[' gives "g", '/' gives "act" and '^' gives "s".
      /// </summary>
      private static string getPart(string s, char c)
      {
        string part = null;
        int n = 0;
        if (c != 0)
        {
          n = s.IndexOf(c);
          if (n == -1)
          {
            return null;
          }
          part = s.Substring(n + 1, s.Length - n - 1);
          return part.Split('(', ')', '[', ']', '/', '^')[0];
        }
        else
        {
          return s.Split('(', ')', '[', ']', '/', '^')[0];
        }
      }
    }
	}
}
