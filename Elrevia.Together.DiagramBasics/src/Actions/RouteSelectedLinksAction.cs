/*
 * Re-routes only the links that touch the chosen subjects on the active diagram. IsApplicable
 * accepts a subject that has a diagram element on the active diagram, is not itself a link, and
 * has a movable shape. Apply gathers link IDs from every subject: a link subject contributes its
 * own ID, and a node contributes each link reference that has it as a participant. It then routes
 * that ID list while a wait cursor is shown.
 */
using System;
using System.Collections;
using Elrevia.Together.DiagramBasics.Util;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.DiagramBasics.Actions
{
	internal class RouteSelectedLinksAction : BaseDiagramAction
	{
		public RouteSelectedLinksAction(Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer) : base(initializer)
		{
		}

		public override bool IsApplicable(IActionContext context)
		{
			if (!base.IsApplicable(context)) return false;
			IDiagram diagram = DiagramManagerAccess.Manager.ActiveDiagram;
			// The active diagram is cast to IDiagramService to look up the subject's diagram
			// element by unique-name ID. If no element is found, the action is not applicable.
			IDiagramElement de = ((IDiagramService) diagram).getDiagramElement(context.Subject.getUniqueName().getID());
			if (de != null)
			{
				Reference er = context.Subject as Reference;
				bool isLink = DEUtil.isLink(er);
				if (isLink) return false;
				IShape shape = de.Shape;
				if (shape == null) return false;
				IShape i = shape;
				bool movable = i.Movable;
				if (!movable) return false;
				return true;
			}
			return false;
		}

		public override bool Apply(IActionContext context)
		{
			bool result = false;
			try
			{
				IDiagram diagram = DiagramManagerAccess.Manager.ActiveDiagram;
				if(diagram != null)
				{
					System.Windows.Forms.Application.DoEvents();
					IDiagramView view = DiagramManagerAccess.Manager.ActiveDiagramView;
					if(view != null)
					{
						view.Cursor = System.Windows.Forms.Cursors.WaitCursor;
					}
					IElementEnumerator subjects = context.GetSubjects();
					// Links found through nodes are checked with Contains, so a link between two
					// chosen nodes is added once.
					ArrayList ids = new ArrayList();
					while (subjects.MoveNext())
					{
						Element subject = subjects.CurrentElement;
						bool isLink = LinkHelper.IsLink(subject);
						if (isLink)
						{
							ids.Add(subject.getUniqueName().getID());
							continue;
						}
						// Participant links are read from the context's diagram, while routing
						// runs on the active diagram.
						var links = context.Diagram.getLinkReferencesByParticipant(subject.getUniqueName().getID());
						while (links.MoveNext())
						{
							if (!ids.Contains(links.CurrentId))
							{
								ids.Add(links.CurrentId);
							}
						}
					}
					diagram.routeLinks(ids);
					if(view != null)
					{
						view.Cursor = System.Windows.Forms.Cursors.Default;
					}
				}
			}
			catch (Exception e)
			{
				// The cursor is reset on whichever view is active at this point, and the error is
				// traced.
				IDiagramView activeView = DiagramManagerAccess.Manager.ActiveDiagramView;
				if(activeView != null)
				{
					activeView.Cursor = System.Windows.Forms.Cursors.Default;
				}
				System.Diagnostics.Trace.TraceError(e.ToString());
			}
			return result;
		}
	}
}
