/*
 * Pastes clipboard content as a shortcut into the context's real subject. CanApply and Apply both
 * build a throwaway entity template that carries the target location. Each passes that template
 * and the real subject to the model clipboard, which decides whether the paste can happen and
 * performs it.
 */
using System.Drawing;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Extension.ModelClipboard;

namespace Elrevia.Together.DiagramBasics.Actions
{
	internal class PasteShortcutAction : BaseDiagramAction
	{
		public PasteShortcutAction(Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer) : base(initializer)
		{
		}

		public override bool CanApply(IActionContext context)
		{
			bool result = false;
			Entity realSubject = this.GetRealSubject(context);
			if (realSubject != null)
			{
				IModelClipboard modelClipboard = ModelAccess.getInstance().getModelClipboard();
				// An empty clipboard disables the action before any template entity is created.
				if (!modelClipboard.IsEmpty)
				{
					Entity virtualShortcutSubject = this.GetVirtualShortcutSubject(context);
					result = modelClipboard.CanPasteShortcut(realSubject, virtualShortcutSubject);
				}
			}
			return result;
		}

		public override bool Apply(IActionContext context)
		{
			bool result = false;
			Entity realSubject = this.GetRealSubject(context);
			if (realSubject != null)
			{
				Entity virtualShortcutSubject = this.GetVirtualShortcutSubject(context);
				// Apply does not check IsEmpty itself, and its result is whatever PasteShortcut
				// returns.
				result = ModelAccess.getInstance().getModelClipboard().PasteShortcut(realSubject, virtualShortcutSubject);
			}
			return result;
		}

		private Entity GetVirtualShortcutSubject(IActionContext a)
		{
			Entity entity = null;
			object parameter = a.GetParameter("$bounds");
			// A missing or non-Rectangle "$bounds" parameter falls back to Rectangle.Empty, which
			// gives the template a location of (0, 0).
			Rectangle rectangle = (parameter is Rectangle) ? ((Rectangle)parameter) : Rectangle.Empty;
			entity = Elrevia.Together.OpenAPI3.Model.Elements.ModelAccess.getInstance().createEntityTemplate();
			entity.setObjectPropertyValue("Location", rectangle.Location);
			return entity;
		}
	}
}
