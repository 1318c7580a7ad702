/*
 * Builds a sequence-diagram object as a container of three parts that SequenceLayout arranges: a
 * head container, a LifelineTailShape and a CrossShape. The head holds a hidden icon node, the
 * stereotype label and the name label. LifelineTailShape draws the dashed lifeline, and CrossShape
 * is visible only while the object is destructed. setPropertyValue switches the head figure,
 * border width and icon. The Constructed and Destructed flags change the tail inset and the cross
 * visibility. The layout reaches the parts through the Head, Tail and Cross properties, so the
 * constructor must create all three before they are added, and links attach only to the head area.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.DiagramBasics.Shapes.Uml;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Shapes.Node.Figure;
using Elrevia.Together.DiagramBasics.Shapes.Node.Figure.Uml;
using Elrevia.Together.DiagramBasics.Shapes.Handle;


namespace Elrevia.Together.DiagramInteraction.Shapes
{
    /// <summary>
    /// Шейп объекта на диаграмме последовательности: голова с именем и стереотипом,
    /// пунктирная линия жизни и крест уничтожения объекта.
    /// </summary>
    public class SequenceObjectShape : NamedStereoTopShape
    {
        /// <summary>
        /// Lifeline part of the object. Its children are treated as ActivationShape instances, and
        /// for each branched activation it draws an extra dashed path from the activation's bottom
        /// down and back to the lifeline's centre.
        /// </summary>
        private class LifelineTailShape : ContainerNodeShape
        {
            //Hash of activations. Such x coodinates are key
            Hashtable _activationAcrossLinesMap = null;

            #region Constructors
            /// <summary>
            /// Constructor. Создаёт ноду и связывает с фигурой и менеджером компоновки.
            /// </summary>
            public LifelineTailShape()
            {
                // DashedLineFigure paints the plain lifeline through the middle of the box;
                // paintSelf draws the branch paths on top of it.
                GeomFigure = new SequenceObjectShape.DashedLineFigure();
                LayoutManager = new ISLayout();
            }
            #endregion

            #region Override methods

            /// <summary>
            /// Only the horizontal part of a move is passed to the children, so they keep their
            /// vertical positions when the tail moves.
            /// </summary>
            protected override void childrenMoveBy(Point offset)
            {
                base.childrenMoveBy(new Point(offset.X, 0));
            }

            protected override void paintSelf(IDiagramGraphics g)
            {
                Rectangle displayBox = DisplayBox;
                Pen dashpen = new Pen(Style.ForegroundColor);
                dashpen.DashStyle = DashStyle.Custom;
                // dd is the same pen object, so giving it the pattern makes dashpen draw 15-unit
                // dashes with 5-unit gaps.
                Pen dd = dashpen;
                dd.DashPattern = new float[] {15f, 5f};
                
                // The base lifeline is painted first so that the branch paths are drawn over it.
                GeomFigure.paint(g, displayBox, Style, Selected);

                // The table is rebuilt on every paint from the current children, so moved or
                // removed activations leave no old paths behind.
                findAllActivationAboveLines(Shapes, true);

                // Each entry draws a vertical dashed line from the activation's bottom to 40 px
                // above the tail bottom, then a diagonal to the tail centre 20 px above the
                // bottom. For a tail at Left 0, width 100 and Bottom 400, an entry with x 107 and
                // y 150 gives the lines (107,150)-(107,360) and (107,360)-(50,380).
                foreach(int xPos in _activationAcrossLinesMap.Keys)
                {
                    int yPos = (int)_activationAcrossLinesMap[xPos];
					g.DrawLine(dashpen, xPos, yPos, xPos, displayBox.Bottom - 40);
					g.DrawLine(dashpen, xPos, displayBox.Bottom - 40, displayBox.Left + displayBox.Width/2, displayBox.Bottom - 20);
                }
                dashpen.Dispose();
            }

            //find all activation above the lifeline. Save in Hash
            private void findAllActivationAboveLines(IList shapes, bool clearHash)
            {
                // Only the top-level call clears the table. Recursive calls pass false, so
                // activations nested inside other activations add to the same table.
                if(clearHash)
                    _activationAcrossLinesMap = new Hashtable();

                // foreach casts each child to ActivationShape, so every child of the tail and of
                // its activations must be one.
                foreach(ActivationShape child in shapes)
                {
                    if(child.Branched)
                    {						
                        Rectangle shapeRect = child.DisplayBox;
                        // Activations whose left edges match share one key and are merged into one
                        // entry.
                        int xPosition = shapeRect.Left + 7;
                        int yPosition = shapeRect.Bottom;
                        bool hasKey = _activationAcrossLinesMap.Contains(xPosition);
                        // Keeps the smallest bottom per x, so the path starts under the highest
                        // branched activation in that column: bottoms of 200 and then 150 at one x
                        // leave 150.
                        if(!hasKey || (hasKey && (int)_activationAcrossLinesMap[xPosition] > yPosition))
                        {
                            _activationAcrossLinesMap[xPosition] = yPosition;
                        }                        
                    }
					// Recurses into every child, branched or not, so branched activations are
					// found at any depth.
					findAllActivationAboveLines(child.Shapes, false);
                }                
            }            
            #endregion //Override methods
        }

        /// <summary>
        /// Figure for the plain lifeline: one dashed vertical line through the horizontal centre of
        /// the bounds, in the style's foreground colour.
        /// </summary>
        private class DashedLineFigure: AbstractFigure
        {
            public override void paintBackground(IDiagramGraphics g, Rectangle bounds, IShapeStyle style,  bool selected)
            {
                Pen dashpen = new Pen(style.ForegroundColor);
                dashpen.DashStyle = DashStyle.Custom;
                Pen dd = dashpen;
                dd.DashPattern = new float[] {15f, 5f};

                // A float centre keeps the half pixel for odd widths: width 25 at X 0 gives 12.5.
                float middleX = bounds.X + bounds.Width/2.0f;
                g.DrawLine(dashpen, middleX, bounds.Top, middleX, bounds.Bottom);             
                dashpen.Dispose();
            }
        }

        /// <summary>
        /// Destruction mark. Its size is fixed at 20x20 whatever size is set, and SequenceLayout
        /// relies on that when it centres the mark with an offset of 10.
        /// </summary>
        class CrossShape : NodeShape
        {
            public CrossShape()
            {
                GeomFigure = new SequenceObjectShape.CrossFigure();
            }

            public override Size Size
            {
                get
                {
                    return new Size(20, 20);
                }
            }
            
        }
        
        
        /// <summary>
        /// Draws an X of two 4 px diagonals. The shadow is the same X in the shadow colour, moved
        /// right and down by the style's shadow distance.
        /// </summary>
        class CrossFigure : AbstractFigure
        {
            public override void paintShadow(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
            {
                int dst = style.ShadowDistance;
                Color shadow = style.ShadowColor;
                Pen pen = new Pen(shadow, 4);
                Rectangle newBounds = new Rectangle(bounds.X + dst, bounds.Y + dst, bounds.Width, bounds.Height);
                paintCross(g, pen, newBounds);
                pen.Dispose();
            }
            
            
            public override void paintBackground(IDiagramGraphics g, Rectangle bounds, IShapeStyle style,  bool selected)
            {
                Pen pen = new Pen(Color.Black, 4);
                paintCross(g, pen, bounds);
                pen.Dispose();
            }

            private void paintCross(IDiagramGraphics g,  Pen pen, Rectangle rect)
            {
                g.DrawLine(pen, rect.Left, rect.Top, rect.Right, rect.Bottom);
                g.DrawLine(pen, rect.Right, rect.Top, rect.Left, rect.Bottom);
            }
        }

        /// <summary>
        /// Layout of the whole object: the head goes on top, the tail below it and the cross at the
        /// bottom centre.
        /// </summary>
        private class SequenceLayout : StackLayout
        {
            public override Size getMinimumLayoutSize(IContainerNodeShape target, int width)
            {
                SequenceObjectShape shape = (SequenceObjectShape)target;

                // The minimum width follows the tail's minimum width but is at least 30, and the
                // minimum height is 0.
                Size minSize = shape.Tail.getMinimumSize(width);
                if(minSize.Width < 30)
                    minSize.Width = 30;

                return new Size(minSize.Width, 0);
            }

            public override Size getMaximumLayoutSize(IContainerNodeShape target, int width)
            {
                return new Size(9000, 9000);
            }

            public override Size getPreferredLayoutSize(IContainerNodeShape target, int width)
            {
                // The preferred width is the stack layout's width but at least headWidth, and the
                // preferred height is only headHeight: a preferred width of 80 becomes a 100x70
                // preference.
                Size prefSize = base.getPreferredLayoutSize(target, width);
                if(prefSize.Width < headWidth)
                    prefSize.Width = headWidth;
                return new Size(prefSize.Width, headHeight);
            }

            public override void layoutContainer(IContainerNodeShape target)
            {
                SequenceObjectShape shape = (SequenceObjectShape)target;
                // For a box at (0,0) of 100x300, the head gets 100x70 at the top. The tail starts
                // at y 70 with height 230, or 222 when destructed. The cross goes to (40,280), so
                // its 20x20 square is centred and ends at the bottom.
                Rectangle parentBox = shape.DisplayBox;

                //layout head part
                shape.Head.Size = new Size(parentBox.Width, headHeight);
                shape.Head.Location = parentBox.Location;

                //layout tail part
                shape.Tail.Location = new Point(parentBox.Left, parentBox.Top + headHeight);
                // A destructed tail stops 8 px short of the bottom, so the lifeline ends inside
                // the cross and does not run to the bottom edge.
                shape.Tail.Size = shape.Destructed
                    ? new Size(parentBox.Width, parentBox.Bottom - 8 - shape.Tail.Location.Y)
                    : new Size(parentBox.Width, parentBox.Bottom - shape.Tail.Location.Y);

                // layout cross part
                shape.Cross.Location = new Point(parentBox.Width / 2 - 10 + parentBox.Left, parentBox.Bottom - 20); 
            }
            
        }
       
        /// <summary>
        /// The head is at least 100 wide and exactly 70 tall. tailTopInset is the tail's top inset
        /// while the object is not constructed.
        /// </summary>
        public const int headWidth = 100;
        public const int headHeight = 70;
        public const int tailTopInset = 15;

        /// <summary>
        /// Order matters: the head is built from the base class's name and stereotype labels, and
        /// all three parts must exist before they are added and before SequenceLayout reads them.
        /// </summary>
        public SequenceObjectShape(): base(false)
        {
            // Находим его базовый шейп
            TextShape objectName = NameLabelShape;

            // и оборачиваем его
            baseShapeInplace = new ObjectShape.ObjectShapeInplace(objectName);

            // Добавляем этот элемент в список элементов, которые подлежат
            // перехвату и перенаправляются на движок редактирования
            addShapeInplace(baseShapeInplace);

			LayoutManager = new SequenceLayout();

            // Zero insets let the head and the tail use the full display box.
            Insets = new Insets(0, 0, 0, 0);
            setMaximumSize(new Size(9000, 90000));

            createHead();
            createTail();
            createCross();

            // The container is transparent and draws no border, so the visible outline comes only
            // from its parts.
            Transparent = true;
            Style.NeedDrawBorder = false;
            add(Head);
            add(Tail);
			add(myCross);
            // The tail, not the whole object, is registered as the element container, and its
            // paint code treats its children as activations.
            registerElementContainer(myTail);
        }

        public override IShapeInplace BaseShapeInplace
        {
            get 
            {
				return baseShapeInplace;
            }
        }

        /// <summary>
        /// The width comes from the base calculation, but the height stays at the current height,
        /// so preferred sizing never changes the length of the lifeline.
        /// </summary>
        public override Size getPreferredSize(int width) 
        {
            Size size = base.getPreferredSize(width);
			return new Size(size.Width, Size.Height);
    }
    
        /// <summary>
        /// Uses the layout manager's minimum when one is set. For SequenceLayout that is the tail's
        /// minimum width, at least 30, with height 0.
        /// </summary>
        public override Size getMinimumSize(int width)
		{
			if(LayoutManager != null)
				return LayoutManager.getMinimumLayoutSize(this, width);
            return base.getMinimumSize(width);
		}		
		

        /// <summary>
        /// The head is a grid-bag container with a rectangle border. The icon node, the stereotype
        /// label and the name label are added to it in that order.
        /// </summary>
        private void createHead()
        {
            myHeadCont = new ContainerNodeShape();
            myHeadCont.LayoutManager = new GridBagLayout();
            myHeadCont.Style.NeedDrawBorder = true;
            myHeadCont.Style.UseDefaultBackColor = true;
            myHeadCont.GeomFigure = new Elrevia.Together.DiagramBasics.Shapes.Node.Figure.RectangleFigure();

            // Icon node for people stereotypes. It stays hidden until @stereotype selects one,
            // with a preferred size of 60x60 and a minimum of 20x20.
            peoples = new NodeShape();
            peoples.setPreferredSize(new Size(60, 60));
            peoples.setMinimumSize(new Size(20, 20));
            peoples.Style.UseDefaultBackColor = true;
            peoples.Visible = false;

            myHeadCont.add(peoples, new GridBagConstraints(0, 0, 1, 1, 1, 1,
				18, 1,
                new Insets(0, 0, 0, 0), 0, 0));
            myHeadCont.add(StereotypeShape, new GridBagConstraints(0, 1, 1, 1, 1, 0,
                11, 2,
                new Insets(0, 0, 0, 0), 0, 0));
            myHeadCont.add(NameLabelShape, new GridBagConstraints(0, 2, 1, 1, 1, 0,
				18, 2,
                new Insets(0, 0, 0, 0), 0, 0));
        }

        private void createTail()
        {
            myTail = new LifelineTailShape();
        }

        private void createCross()
        {
            myCross = new CrossShape();
            myCross.Visible = false;
        }

		/// <summary>
		/// Links attach to the head only: a box as wide as the object and headHeight tall from its
		/// top, so the lifeline below the head lies outside it.
		/// </summary>
		public override Rectangle LinkAttachBox 
		{
            get 
            {
                return new Rectangle(Location.X, Location.Y, Size.Width, headHeight);
            }
        }        

        public override bool setPropertyValue(string propertyName, string propertyValue)
        {
            switch (propertyName)
            {
                case "$name":
                    NameLabelShape.Text = propertyValue;
                    return true;
                case "$multiple_instance":
                    // Convert.ToBoolean accepts "True" or "False" in any letter case and throws
                    // FormatException for other text. The figure is replaced only when the value
                    // changes, with TwoRectanglesFigure used for multiple instances.
                    bool newMultipleInstance = Convert.ToBoolean(propertyValue);
                    if(_multipleInstwnt != newMultipleInstance)
                    {
                        _multipleInstwnt = newMultipleInstance;
                        if(newMultipleInstance)
                            myHeadCont.GeomFigure = new TwoRectanglesFigure();
                        else
                            myHeadCont.GeomFigure = new RectangleFigure();
                    }

                    return true;
                case "$active":
                    bool boldBorder = Convert.ToBoolean(propertyValue);
                    if(boldBorder != _boldBorder)
                    {
                        _boldBorder = boldBorder;
                        // A transparent head means a people stereotype is shown, so the bold
                        // border goes on the icon and not on the head rectangle.
                        if(myHeadCont.Transparent)
                        {
                            peoples.Style.BorderWidth = boldBorder ? 2 : 1;
                        }else
                        {
                            myHeadCont.Style.BorderWidth = boldBorder ? 2 : 1;                            
                        }
                        changed(3);
                    }
                    return true;
                case "@stereotype":
                    // A null or blank value clears the stereotype label.
                    if(propertyValue != null && propertyValue.Trim().Length > 0)
                    {
                        StereotypeShape.Text = GetObjectStereotypeName(propertyValue);
                    }else
                    {
                        StereotypeShape.Text = "";
                    }
                    // People stereotypes hide the head rectangle and the stereotype label and show
                    // the icon. Any other value, null included, does the reverse.
                    myHeadCont.Transparent = PeopleStereotypes(propertyValue);
                    peoples.Visible = myHeadCont.Transparent;
                    StereotypeShape.Visible = !myHeadCont.Transparent; 
                        
                    // The figure is chosen by an exact, case-sensitive match, and other values
                    // leave the icon's figure unchanged while the icon stays hidden. These six
                    // values must match PeopleStereotypes.
                    if(propertyValue != null)
                    {
                        
                        if("actor".Equals(propertyValue))
                        {
                            peoples.GeomFigure = new Elrevia.Together.DiagramBasics.Shapes.Node.Figure.Uml.ActorFigure();
                        }else
                            if("boundary".Equals(propertyValue)) 
                            {
                                peoples.GeomFigure = new Elrevia.Together.DiagramBasics.Shapes.Node.Figure.Uml.BoundaryFigure();
                            }else
                                    if("control".Equals(propertyValue)) 
                                    {
                                        peoples.GeomFigure = new Elrevia.Together.DiagramBasics.Shapes.Node.Figure.Uml.ControlFigure();
                                    }else
                                        if("entity".Equals(propertyValue)) 
                                        {
                                            peoples.GeomFigure = new Elrevia.Together.DiagramBasics.Shapes.Node.Figure.Uml.EntityFigure();
                                        }else
                                            if("work".Equals(propertyValue)) 
                                            {
                                                peoples.GeomFigure = new Elrevia.Together.DiagramBasics.Shapes.Node.Figure.Uml.WorkerFigure();
                                            }else
                                                if("case_worker".Equals(propertyValue)) 
                                                {
                                                    peoples.GeomFigure = new Elrevia.Together.DiagramBasics.Shapes.Node.Figure.Uml.CaseWorkerFigure();
                                                }
                    }
                    return true;
                default:
                    return base.setPropertyValue(propertyName, propertyValue);
            }
        }

		
        public override IList getOuterHandles() 
        {
            return getResizeHandle();
        }        

        /// <summary>
        /// The west and east handles sit at y 35, half of headHeight, at the left and right edges
        /// of the head. The locators are updated on every call, while the handle list is built once
        /// around the same locator objects and then reused.
        /// </summary>
        private IList getResizeHandle()
        {
            Rectangle rect = myHeadCont.DisplayBox;
            _westResizePoint.setPoint(new PointF(0, 35));
            _eastResizePoint.setPoint(new PointF(rect.Width, 35));

            if(_resizePointList == null)
            {
                _resizePointList = new ArrayList();
                _resizePointList.Add(new WResizeHandle(this, _westResizePoint));
                _resizePointList.Add(new EResizeHandle(this, _eastResizePoint));
            }
            return _resizePointList;
        }

        #region ActivationInstaceShape Properties

        public bool Constructed
        {
            get 
            {
                return isConstructed;
            }
            set 
            {
                // Only a real change touches the tail: a constructed object's tail has no inset,
                // and any other gets a top inset of tailTopInset (15).
                if (isConstructed != value) 
                {
                    isConstructed = value;
                    myTail.Insets = isConstructed ? 
                        new Insets(0, 0, 0, 0): new Insets(tailTopInset, 0, 0, 0); 
                    myTail.changed(32);
                    changed(3);
                }
            }
        }

        public bool Destructed 
        {
            get 
            {
                return isDestructed;
            }
            set 
            {
                // The cross is shown only while destructed, and SequenceLayout also shortens the
                // tail by 8 px in that state.
                if (isDestructed != value) 
                {
                    isDestructed = value;
                    myCross.Visible = isDestructed;
                    changed(32);
                }
            }
        }

        public bool SingleActivation
        {
            get 
            {
                return isSingleActivation;
            }
        }
        #endregion //ActivationInstaceShape Properties

        #region Public properties

        /// <summary>
        /// Head, Tail and Cross give SequenceLayout access to the parts.
        /// </summary>
        public INodeShapeEx Head
        {
            get 
            {
                return myHeadCont;
            }
        }

        public INodeShapeEx Tail
        {
            get 
            {
                return myTail;
            }
        }

        public INodeShapeEx Cross
        {
            get
            {
                return myCross;
            }
        }

        #endregion // Public properties

        #region Private methods

        /// <summary>
        /// Uses the same six values as the figure choice in setPropertyValue, and null gives false.
        /// </summary>
        private bool PeopleStereotypes(string objStereoType)
        {
            if("actor".Equals(objStereoType) || "boundary".Equals(objStereoType) || 
                "control".Equals(objStereoType) || "entity".Equals(objStereoType) || 
                "work".Equals(objStereoType) ||  "case_worker".Equals(objStereoType))
                return true;
            return false;
        }

        #endregion // Private methods

        #region Private fields

        
        private ContainerNodeShape myHeadCont;
        private LifelineTailShape myTail;
		private CrossShape myCross;
        /// <summary>
        /// Built on the first getOuterHandles call.
        /// </summary>
        private IList _resizePointList = null;
        private AbsoluteLocator _westResizePoint = new AbsoluteLocator(PointF.Empty);
        private AbsoluteLocator _eastResizePoint = new AbsoluteLocator(PointF.Empty);

        private bool isConstructed = false;
        // Флаг, определяющий наличие события destruct на диаграмме
        private bool isDestructed = false;
        //  Флаг, определяющий активацию сразу при создании
        private bool isSingleActivation = false;

        /// <summary>
        /// Last applied values, used to skip work when a property is set again to the same value.
        /// </summary>
        private bool _multipleInstwnt = false;
        private bool _boldBorder = false;

        private NodeShape peoples;

        /**
		 * Each user's shape has a strong relationship with one IShapeInplace instance
		 * that contains reference to the base shape. 
		 */
        private IShapeInplace baseShapeInplace;

        #endregion //Private fields
    }
}
