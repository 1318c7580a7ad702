namespace Elrevia.Together.GenDoc
{
	using Elrevia.Together.OpenAPI3.Model.Elements;

	/// <summary>
	/// It's main PlugIn class. Provides functionality for launching the
	/// documentation generation widget
	/// </summary>
	public class GenerateDocumentation
	{
		/// <summary>
		/// Creates a new instance of the PlugIn.
		/// </summary>
		public GenerateDocumentation(Entity selElement)
		{
			// The selected element becomes the root of the documentation dialog.
			this.rootEntity = selElement;
		}

		/// <summary>
		/// Displays the Documentation Configuration Widget
		/// </summary>
		public void run()
		{
			GenDoc.GenDocDialog wind = new GenDoc.GenDocDialog(rootEntity);
			// The dialog is modal, so run returns only after the user closes it.
			wind.ShowDialog();
		}

		#region private objects declaration 
		private Entity rootEntity;
		#endregion
	}
}
