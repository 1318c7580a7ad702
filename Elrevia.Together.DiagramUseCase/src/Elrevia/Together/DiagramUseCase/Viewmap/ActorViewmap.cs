/*
 * Maps an Actor diagram element to an ActorShape and copies the entity's name, stereotype and
 * explanation into it each time the custom properties are updated.
 */
using System.Text;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram.Common;
using Elrevia.Together.DiagramUseCase.Shapes;
using Elrevia.Together.DiagramBasics.Viewmap;
using Elrevia.Together.DiagramBasics.InplaceEditor;

namespace Elrevia.Together.DiagramUseCase.Viewmap{
	public class ActorViewmap : BaseViewmap{
		public ActorViewmap(){
		}

		protected override IElementShape createShape(IDiagramElement diagel) {
			return new ActorShape();
		}

		protected override void updateCustomProperties(IElementShape shape,IDiagramElement diagel){
			shape.setPropertyValue("$name",getNameExtended(diagel));
			// A null stereotype is not passed on, so the shape keeps whatever stereotype it
			// already has.
			string st=diagel.getEntityProperty("@stereotype");
			if (st!=null) {
				shape.setPropertyValue("@stereotype", st);
			}			
			// The explanation is passed even when null, which ActorShape treats as an instruction
			// to hide its explanation box.
			shape.setPropertyValue("$explanation",diagel.getEntityProperty("$explanation"));
		}

		/// <summary>
		/// Returns the $name value through a StringBuilder; a null name appends nothing, so the
		/// result is an empty string rather than null.
		/// </summary>
		private string getNameExtended(IDiagramElement diagel) {
			StringBuilder builder = new StringBuilder();
			string name=diagel.getEntityProperty("$name");
			builder.Append(name);
			return builder.ToString();
		}
	}
}
