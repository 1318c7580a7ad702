/*
 * Gives the partial TextAreaControl class a parameterless constructor that runs
 * InitializeComponent.
 */
namespace Elrevia.Together.DiagramBasics.InplaceEditor {
	public partial class TextAreaControl {
		public TextAreaControl() {
			InitializeComponent();
		}
	}
}
