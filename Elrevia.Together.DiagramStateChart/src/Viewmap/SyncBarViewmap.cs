namespace Elrevia.Together.DiagramStateChart.Viewmap
{
  using System;
  using OpenAPI3.Diagram.Element;
  using OpenAPI3.Diagram.Shape;
  using OpenAPI3.Model.Elements;
  using OpenAPI3.Model.Relationships;
  using DiagramBasics.Viewmap;
  using Shapes;

	/// <summary>
	/// <p><code>SyncBarViewmap</code> contains the mapping for
	/// sync bars to sync bar shapes.</p>
	/// </summary>
	public class SyncBarViewmap : BaseViewmap
	{
		public SyncBarViewmap() : base()
		{}

	  /// <summary>
	  /// <p><code>createShape</code> is a helper creation method that creates
    /// a sync bar shape for the given diagram element.</p>
	  /// </summary>
	  /// <param name="diagel">specifies the diagram element to create a sync bar shape for.</param>
	  /// <returns>returns a sync bar shape. </returns>
    protected override IElementShape createShape(IDiagramElement diagel)
    {
      // Orientation defaults to 0, so any value other than exactly "horizontal", including null or
      // a different case, gives the vertical form.
      int orientation = 0;

      string orien = diagel.getEntityProperty("$orientation");
      if(orien != null && orien.Equals("horizontal"))
      {
        // Only the exact, case-sensitive string "horizontal" selects orientation 1.
        orientation = 1;
      }
      SyncBarShape shape = new SyncBarShape(orientation);
      return shape;
    }
	}
}
