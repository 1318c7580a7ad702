using System;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Actions;

namespace Elrevia.Together.DesignPatterns.UI.Templet
{
	/// <summary>
	/// Saves the selected pattern as a templet. Writing templets needs the templet editor and
	/// compiler, which are not part of this build.
	/// </summary>
	internal class CreateTempletWizard : Form
	{
		public CreateTempletWizard(IActionContext context)
		{
			throw new NotSupportedException("Saving as templet needs the templet editor, which is not part of this build.");
		}
	}
}
