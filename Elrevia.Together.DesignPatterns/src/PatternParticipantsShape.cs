/*
 * Draws a pattern as an ellipse with a custom-dashed outline, a stereotype label, a name label and
 * a "Participants" compartment whose multi-line text is filled from outside through
 * SetParticipantsText. The compartment uses small Arial fonts, never auto-expands, starts visible
 * and is registered as the "Participants" element container.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using Elrevia.Together.OpenAPI3.Diagram.Shape;

using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

using Elrevia.Together.DiagramBasics.Shapes.Node.Figure;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Shapes.Figure;
using Elrevia.Together.DiagramBasics.Shapes.Style;
using Elrevia.Together.DiagramBasics.Shapes.Common;

using Elrevia.Together.OpenAPI3.Resources;

	internal class PatternParticipantsShape : NamedStereoTopShape
	{
		private MultiTextShape mParticipantsText;
		private ExpandableShape mCompartmentShape;
		public PatternParticipantsShape() : base()
		{
			GeomFigure = new EllipseFigure();
			Style.LineStyle = DashStyle.Custom;
			add( StereotypeShape );
			add( NameLabelShape );

			mCompartmentShape = new CompartmentShape( "Participants", false );
			mCompartmentShape.AutoExpand = false;
			mCompartmentShape.Visible = true;
			mCompartmentShape.LabelShape.Style.setFontPT( "Arial", 7.0f, FontStyle.Regular );
			mCompartmentShape.LabelShape.Alignment = TextShape.LEFT_ALIGNMENT;
			mCompartmentShape.LabelShape.Text = PatternResources.GetString("$pattern_object_participants");
			add( mCompartmentShape );
			
 			mParticipantsText = new MultiTextShape();
 			mParticipantsText.Style.setFontPT( "Arial", 8.0f, FontStyle.Regular );
			mCompartmentShape.addToContent( mParticipantsText );	
			registerElementContainer( mCompartmentShape, "Participants" );
		}
		
		/// <summary>
		/// Setting the text also makes the compartment visible again.
		/// </summary>
		public void SetParticipantsText( string value )
		{
			mParticipantsText.Text = value;
			mCompartmentShape.Visible = true;
		}

		/// <summary>
		/// Blank or whitespace-only values clear the stereotype; any other value is wrapped in
		/// &lt;&lt; &gt;&gt;, e.g. "singleton" shows as &lt;&lt;singleton&gt;&gt;.
		/// </summary>
		public void SetStereotypeText( string value )
		{
			if( value == null || value.Trim().Length == 0 )
			{
				StereotypeShape.Text = null;
				return;
			}
			StereotypeShape.Text = "<<" + value + ">>";
		}

	}
