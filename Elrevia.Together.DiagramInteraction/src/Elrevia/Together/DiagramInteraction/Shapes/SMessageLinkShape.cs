using System;
using System.Drawing;
using System.Collections;

using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.DiagramBasics.Shapes.Link;

namespace Elrevia.Together.DiagramInteraction.Shapes
{
    // Класс описывает шейп линка типа "Message". Наследует
    // компоненте LinkShape, в которую включены шейпы-лэйблы, шейпы стрелок и т.д.
    // Шейпы-лэйблы обеспечивают функциональность сервиса динамического позиционирования линков
    public class SMessageLinkShape : LinkShape
    {
        // Флаг, определяющий наличие события create на диаграмме
        private bool isCreation = false;
        // Флаг, определяющий состояние коннекта
        // Сообщения до создания объекта координируются с его головой,
        // посде создания - с его хвостом, этот флаг регулирует данный момент.
        private bool isNonAtomicDlv = false;
        private INodeShape objectShape = null;
        private Point _branchedPoint = Point.Empty;
        private bool _below = false;
        private bool _prefLCA = false;
		
		/**
		 * The flag indicates, if the message's operation has error format.
		 */
		protected bool isRedOperation = false;

        public SMessageLinkShape(): base()
        {
        }

        public SMessageLinkShape(INodeShape srcShape, INodeShape destShape, INodeShape objShape) : base(srcShape, destShape)
        {
            objectShape = objShape;
        }


        public override bool setPropertyValue(string propertyName, string propertyValue)
        {
             if("Operation".Equals(propertyName))
            {
                // Throws on a null value. A leading quote marks an erroneous operation unless the
                // text is the localized default-constructor label.
                isRedOperation = propertyValue.StartsWith("'") && !isConstructor(propertyValue);
                return true;
            }
            return base.setPropertyValue(propertyName, propertyValue);
        }
        
        private bool isConstructor(string label)
        {
            String constructorKeyword = ResourcesAccess.ResManager.CoreResourceProvider().GetString("SDA.DefaultConstructor");
            return constructorKeyword.Equals(label);
        }
        
        public override void afterSetProperties()
		{
          TextShape label = findLabelByPropName("@label");
            if(label != null)
            {
                // Hyperlink colouring wins over error colouring; with neither set, the label falls
                // back to the default colour.
                if(isHyperlink)
                {
                    label.Style.ForegroundColor = System.Drawing.Color.Blue;
                    return;
                }
                if(isRedOperation)
                {
                    label.Style.ForegroundColor = Color.Red;
                    return;
                }
                label.Style.UseDefaultForeColor = true;
            }
		}		

        /**
         * Implementation for changes propagation between diagram participants. Being called every
         * time the link's connections are changing, or the shape connected to a participant
         * or participant link connected to participants state are changed.
         * 
         * @param shape which fires the event
         * @param category - change category. 
         */
        protected override void OnParticipantChanged(IShape shape, int category) 
        {
            willChange();
            // Adjacency changes (128) take precedence; a position change (64) is reported only
            // while the link is visible.
            if (checkCategory(category , 128)) 
            {
                // Notify the listeners of the adjacency change
                updateEventCategory(128);
            }
            else
            if (checkCategory(category , 64)) 
            {
                if (Visible) 
                {
                    // Notify the listeners of the position change - visible case only
                    updateEventCategory(64);
                }
            }		
            changed();
        }

        // Установка флага create (нужен для организатора)
        public bool Creation
        {
            get
            {
                return isCreation;
            }

            set
            {
                isCreation = value;
                changed(3);
            }
        }

        // Установка флага nonAtomicDlv (нужен для организатора)
        public bool NonAtomicDlv
        {
            get
            {
                return isNonAtomicDlv;
            }

            set
            {
                isNonAtomicDlv = value;
                changed(3);
            }
        }
        
        public Point BranchAnchorPoint
        {
            
            set
            {
                _branchedPoint = value;
            }
            
        }
        
        public bool AnchorBelowBranched
        {
            set
            {
                _below = value;
            }
        }
        
        public override IList getGraphicsArtifacts()
        {
            // Only branched messages draw the extra arrow artifact; otherwise no artifacts are
            // returned.
            if(!_prefLCA)
                return null;
        
            IList prefLCA = new ArrayList();
            // The artifact runs from the branch anchor point to this link's source point.
            prefLCA.Add(new MessageArrowArtifact(_branchedPoint, base.SourcePoint, FromLeft2Right(), _below));
            return prefLCA;
        }
        
        private bool FromLeft2Right()
        {
            return base.SourcePoint.X < base.DestinationPoint.X; 
        }
        
        public bool Branched
        {
            get
            {
                return _prefLCA;
            }
            set
            {
                _prefLCA = value;
            }
        }
        
        private class MessageArrowArtifact: IGraphicsArtifact 
        {
            private Point _dst;
            private Point _src;
            private bool _l2r;
            private bool _lca_below;
            
            public MessageArrowArtifact(Point src, Point dst, bool fromLeftToRight, bool below)
            {
                _src = src;
                _dst = dst;
                _l2r = fromLeftToRight;
                // The below argument selects whether the artifact draws the below shape.
                _lca_below = below;
            }            

            public void paint(IDiagramGraphics g) 
            {
                Pen p = new Pen(Color.FromArgb(100, 100, 100));
                
                Point bp = Point.Empty;
                Point p1 = Point.Empty;
                Point p2 = Point.Empty;
                if(_l2r)
                {
                     // The mark is a three-segment bend ending at the source point: 25 px back
                     // from it for left-to-right messages, 10 px back otherwise, offset 5 px
                     // vertically.
                     bp = new Point(_dst.X - 25, _src.Y);
                     p1 = new Point(_dst.X - 20, _lca_below? _src.Y - 5 : _src.Y + 5);
                     p2 = new Point(_dst.X - 20, _lca_below ? _dst.Y  + 5: _dst.Y - 5);
                }else
                {
                     bp = new Point(_dst.X - 10, _src.Y); 
                     p1 = new Point(_dst.X - 5, _lca_below ? _src.Y - 5 : _src.Y + 5);
                     p2 = new Point(_dst.X - 5 , _lca_below ? _dst.Y + 5 : _dst.Y - 5);	                     
                }
                g.DrawLine(p, bp.X, bp.Y, p1.X, p1.Y);
                g.DrawLine(p, p1.X, p1.Y, p2.X, p2.Y);
                g.DrawLine(p, p2.X, p2.Y,
                    (_lca_below && _l2r) ? _dst.X - 15: _dst.X, _dst.Y);
                p.Dispose();
            }
        }
      
    }
}
