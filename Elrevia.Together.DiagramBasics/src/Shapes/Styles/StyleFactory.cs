/*
 * Hands out a new style object on every call, with one create method for each style kind, and
 * returns each one as IShapeStyle. Instance lazily builds a single shared factory on first access
 * and returns the same one afterwards. The factory itself holds no state beyond that shared
 * instance, so separate calls never share a style object.
 */
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using System.Drawing.Drawing2D;

namespace Elrevia.Together.DiagramBasics.Shapes.Styles
{
	public class StyleFactory
	 {
		private static StyleFactory _instance=null;

		public IShapeStyle createNameStyle() {
			return new NameStyle();
		}
		public IShapeStyle createStereotypeStyle() {
			return new StereotypeStyle();
		}

		public IShapeStyle createCompartmentStyle() {
			return new CompartmentStyle();
		}
		public IShapeStyle createDiagramStyle() {
			return new DefaultDiagramStyle();
		}

		public IShapeStyle createTopElementStyle() {
			return new TopElementStyle();
		}

		public IShapeStyle createInnerElementStyle() {
			return new InnerElementStyle();
		}

		public IShapeStyle createInnerNodeStyle() {
			return new InnerNodeStyle();
		}

		public IShapeStyle createMultiTextStyle() {
			return new MultiTextStyle();
		}

		public IShapeStyle createExplanationStyle() {
			return new ExplanationStyle();
		}

		/// <summary>
		/// Created on first read; later reads return the same factory.
		/// </summary>
		public static StyleFactory Instance {
			get{
				if(_instance==null) {
					_instance = new StyleFactory();
				}
				return _instance;
			}
		}
	}
}
