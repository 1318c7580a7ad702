/*
 * Draws a UML-style object node as a grid-bag column holding an optional classifier icon, the
 * stereotype label, the name label, a state line and a persistence line. Model properties arrive
 * through setPropertyValue, which formats them into those labels, swaps the outline figure, or
 * switches between the plain box and a stereotype icon; anything it does not handle goes to the
 * base class. Three in-place editors are registered: the nested ObjectShapeInplace for the name,
 * which splits "name:type" input into two properties, and property editors for the state and
 * persistence lines.
 */
using System;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Inspector;
using Elrevia.Together.DiagramBasics.InplaceEditor;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Shapes.Node.Figure;
using Elrevia.Together.DiagramBasics.Shapes.Node.Figure.Uml;
using PropertyManagerAccess = Elrevia.Together.OpenAPI3.Inspector.PropertyManagerAccess;

namespace Elrevia.Together.DiagramBasics.Shapes.Uml
{
    /// <summary>Lets you create objects that are similar to the UML Objects.</summary>
	public class ObjectShape:NamedStereoTopShape
	{
		//object state, persistence shapes
		NodeShape classifier;
		/// <summary>
		/// Row-3 label that shows the $state value in square brackets and is edited in place as
		/// that property.
		/// </summary>
		TextShape pane;
		/// <summary>
		/// Row-4 right-aligned label that shows the $persistence value in braces, after converter
		/// has turned it into display text.
		/// </summary>
		TextShape persistenceShape;
		/// <summary>
		/// Fetched once in the constructor from the "$editor.object.persistence" editor and used
		/// for every later $persistence update.
		/// </summary>
		private IPropertyValueConverter converter;
		/// <summary>
		/// Kept so that BaseShapeInplace can return the name editor.
		/// </summary>
		private IShapeInplace baseShapeInplace;

        public ObjectShape():base("$editor.object.stereotype", false)
		{
			//set inplace editing; store a reference to the base inplace editor shape
			baseShapeInplace = new ObjectShapeInplace(this.NameLabelShape);
			addShapeInplace(baseShapeInplace);

			LayoutManager = new GridBagLayout();

			// Stays hidden until @stereotype names one of the six icon stereotypes; it is the only
			// row given vertical weight 1.0, so spare height goes to it.
			classifier = new NodeShape();
			classifier.setPreferredSize(new Size(60, 60));
			classifier.setMinimumSize(new Size(20, 20));

			classifier.Style.UseDefaultBackColor = true;
			classifier.Visible = false;

			pane = new TextShape();
			pane.Style.FontSizeDiffPT = -2;
			pane.Alignment = TextShape.CENTER_ALIGNMENT;

			persistenceShape = new TextShape();
			persistenceShape.Style.FontSizeDiffPT = -2;
			persistenceShape.Alignment = TextShape.RIGHT_ALIGNMENT;

			add(classifier, new GridBagConstraints(0, 0, 1, 1,
		                                               1.0, 1.0,
		                                               GridBagConstraints.NORTHWEST, GridBagConstraints.BOTH,
		                                               new Insets(0, 0, 0, 0),
		                                               0, 0));

			add(this.StereotypeShape, new GridBagConstraints(0, 1, 1, 1,
														   1.0, 0.0,
														   GridBagConstraints.NORTH, GridBagConstraints.HORIZONTAL,
														   new Insets(0, 0, 0, 0),
														   0, 0));

			add(this.NameLabelShape, new GridBagConstraints(0, 2, 1, 1,
														   1.0, 0.0,
														   GridBagConstraints.NORTHWEST, GridBagConstraints.HORIZONTAL,
														   new Insets(0, 0, 0, 0),
														   0, 0));

			add(pane, new GridBagConstraints(0, 3, 1, 1,
														   1.0, 0.0,
														   GridBagConstraints.NORTHWEST, GridBagConstraints.HORIZONTAL,
														   new Insets(0, 0, 0, 0),
														   0, 0));

			add(persistenceShape, new GridBagConstraints(0, 4, 1, 1,
														   1.0, 0.0,
														   GridBagConstraints.NORTHWEST, GridBagConstraints.HORIZONTAL,
														   new Insets(0, 0, 0, 0),
														   0, 0));

			IShapeInplace persistenceInplace = new PropertyShapeInplace(this.persistenceShape, "TextField", "$persistence");
			addShapeInplace(persistenceInplace);

			IShapeInplace stateInplace = new PropertyShapeInplace(pane, "TextField", "$state");
			addShapeInplace(stateInplace);

			converter = PropertyManagerAccess.PropertyManager.GetEditor("$editor.object.persistence").Converter;
		}

	    public override IShapeInplace BaseShapeInplace
	    {
	        get { return baseShapeInplace; }
	    }

	    /// <summary>Sets the values of object properties to be showed in diagram.</summary>
		/// <param name="propertyName">name of the element's property</param>
		/// <param name="propertyValue">value of the element's property</param>
		/// <returns>true if the property was accepted.</returns>
		public override bool setPropertyValue(string propertyName, string propertyValue)
		{
			switch(propertyName)
			{
				case "$name":
					NameLabelShape.Text = propertyValue;
					return true;

				case "$state":
					// A value such as "idle" shows as "[idle]"; null or whitespace-only text
					// clears the line.
					if (propertyValue != null && propertyValue.Trim().Length != 0)
						pane.Text = "[" + propertyValue + "]";
					else
						pane.Text = "";
					return true;

				case "$persistence":
					// A non-blank value is converted for display and wrapped in braces; null or
					// whitespace-only text clears the line.
					if (propertyValue != null && propertyValue.Trim().Length != 0)
						persistenceShape.Text = "{" + converter.ConvertToDisplayValue(propertyValue) + "}";
					else
						persistenceShape.Text = "";
					return true;

				case "$multiple_instance":
					// Only the exact string "True" selects the stacked figure; "true" or anything
					// else gives a single rectangle.
					if (System.Boolean.TrueString.Equals(propertyValue))
						GeomFigure = new TwoRectanglesFigure();

					else
						GeomFigure = new RectangleFigure();

					changed(3);
					return true;

				case "$active":
					// The width goes on whichever outline Transparent selects at this moment: the
					// classifier icon while a custom stereotype is shown, otherwise the node
					// itself. A later @stereotype change does not move it. "True" gives width 2,
					// anything else 1.
					if (this.Transparent)
						classifier.Style.BorderWidth = (System.Boolean.TrueString.Equals(propertyValue) ? 2 : 1);
					else
						this.Style.BorderWidth = (System.Boolean.TrueString.Equals(propertyValue) ? 2 : 1);
					changed(3);
					return true;

				case "@stereotype":
					/* show the specific figure */
					if (propertyValue != null && propertyValue.Trim().Length != 0)
						this.StereotypeShape.Text = GetObjectStereotypeName(propertyValue);
					else
						StereotypeShape.Text = "";

					// A null value only clears the label. An empty or unrecognised name makes the
					// node opaque and hides the classifier, whose figure is replaced only for the
					// six recognised names, so a hidden classifier keeps its last figure.
					if (propertyValue != null)
					{
						Transparent = isCustomClassifierStereotype(propertyValue);
						classifier.Visible = Transparent;

						if ("actor".Equals(propertyValue))
							classifier.GeomFigure = new ActorFigure();
						else
							if ("boundary".Equals(propertyValue))
								classifier.GeomFigure = new BoundaryFigure();
							else
								if ("control".Equals(propertyValue))
									classifier.GeomFigure = new ControlFigure();
								else
									if ("entity".Equals(propertyValue))
										classifier.GeomFigure = new EntityFigure();
									else
										if ("work".Equals(propertyValue))
											classifier.GeomFigure = new WorkerFigure();
										else
											if ("case_worker".Equals(propertyValue))
												classifier.GeomFigure = new CaseWorkerFigure();
					}

					return true;

			}

			return base.setPropertyValue(propertyName, propertyValue);
		}

		/// <summary>
		/// Must list the same names as the figure chain above, so that each stereotype that makes
		/// the classifier visible also gives it a figure.
		/// </summary>
		private bool isCustomClassifierStereotype(String stereoName)
		{
			if ("actor".Equals(stereoName)
				|| "boundary".Equals(stereoName)
				|| "control".Equals(stereoName)
				|| "entity".Equals(stereoName)
				|| "work".Equals(stereoName)
				|| "case_worker".Equals(stereoName)
				)
			{
				return true;
			}
			return false;
		}

		public class ObjectShapeInplace: PropertyShapeInplace
		{
			/// <summary>
			/// No property name is passed because OnEditFinished writes $name and Instantiates
			/// itself.
			/// </summary>
			public ObjectShapeInplace(TextShape shape): base(shape,(string)null) {}

			public override void OnEditFinished(string newValue)
			{
				string beginningText = Text;
				// Properties are written when the label was empty or the edit changed it; an
				// unchanged, non-empty name writes nothing.
				if(beginningText == null || beginningText.Length == 0 || !beginningText.Equals(newValue))
				{
					// "order1:Order" sets $name to "order1" and Instantiates to "Order"; plain
					// "order1" sets Instantiates to empty; in "a:b:c" only "a" and "b" are used.
					string[] names = newValue.Split(new char[]{':'});
					InplaceUtils.setPropertyValue(Reference, "$name", names[0]);
					string instantiates = ((names.Length > 1) ? names[1] : "");
					InplaceUtils.setPropertyValue(Reference, "Instantiates", instantiates);
				}
			}

			public override string Text
			{
				// The label's current text, which OnEditFinished treats as the value before the
				// edit.
				get {return ((TextShape)Shape).Text;}
			}
		}
	}
}
