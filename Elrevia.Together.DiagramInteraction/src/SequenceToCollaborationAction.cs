/*
 * Two actions switch a diagram between sequence and collaboration views by rewriting the
 * "ViewType" property on the diagram's reference entity. Each finds the diagram through the
 * diagram manager, using the ID of the subject element's unique name. IsApplicable offers a switch
 * only from the opposite view. CanApply rejects a missing or read-only subject. Apply writes the
 * new view type and then refreshes the toolbox. If the subject or its diagram is missing,
 * IsApplicable and Apply return false.
 */
using System;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.DiagramBasics;
using Elrevia.Together.DiagramBasics.Actions;

using Elrevia.Together.DiagramInteraction.SDA;

internal class SequenceToCollaborationAction : BaseDiagramAction {
	public SequenceToCollaborationAction(AbstractAction.ActionInitializer initializer)
		:base(initializer) {
	}
	
	public override bool IsApplicable(IActionContext context) {
		bool isApplicable=false;
		if(base.StandardIsApplicable(context)) {
			Element element=context.Subject;
			if(element!=null) {
				IDiagram diagram=DiagramManagerAccess.Manager.getDiagram(element.getUniqueName().getID() );
				if(diagram!=null) {
					Entity diagramReference=diagram.DiagramReference;
					String viewType=diagramReference.getPropertyValue("ViewType");
					// Only an exact "Sequence" qualifies here. A diagram with no ViewType is not
					// offered this switch.
					isApplicable="Sequence".Equals(viewType);
				}
			}
		} 
		return isApplicable;
	}
	
	public override bool CanApply(IActionContext context) {
		// The ReadOnly value must equal bool.TrueString ("True") exactly. A lowercase "true" does
		// not block the action.
		return (context.Subject!=null)&&!(bool.TrueString.Equals(context.Subject.getPropertyValue("ReadOnly"))) ;
	}

	public override bool Apply(IActionContext context) {
		bool bRetVal=false;
		Element element=context.Subject;
		IDiagram diagram=element==null ? null : DiagramManagerAccess.Manager.getDiagram(element.getUniqueName().getID() );
		if(diagram!=null) {
			diagram.DiagramReference.setPropertyValue("ViewType","Collaboration");
			// The refresh runs after the property is written, so anything it reads already sees
			// the new view type.
			ActionsAccess.ToolboxManager.Refresh();
			bRetVal=true;
		}
		return bRetVal;
	}
}

internal class CollaborationToSequenceAction : BaseDiagramAction {
	public CollaborationToSequenceAction(AbstractAction.ActionInitializer initializer)
		:base(initializer) {
	}
	
	public override bool IsApplicable(IActionContext context) {
		bool isApplicable=false;
		if(base.StandardIsApplicable(context)) {
			Element element=context.Subject;
			if(element!=null) {
				IDiagram diagram=DiagramManagerAccess.Manager.getDiagram(element.getUniqueName().getID() );
				if(diagram!=null) {
					Entity diagramReference=diagram.DiagramReference;
					String viewType=diagramReference.getPropertyValue("ViewType");
					// A null ViewType is treated as collaboration, so a diagram without the
					// property can still be switched to sequence.
					isApplicable=((viewType==null) || "Collaboration".Equals(viewType));
				}
			}
		} 
		return isApplicable;
	}
	
	public override bool CanApply(IActionContext context) {
		return (context.Subject!=null)&&!(bool.TrueString.Equals(context.Subject.getPropertyValue("ReadOnly"))) ;
	}

	public override bool Apply(IActionContext context) {
		bool bRetVal=false;
		Element element=context.Subject;
		if(element!=null) {
			IDiagram diagram=DiagramManagerAccess.Manager.getDiagram(element.getUniqueName().getID() );
			if(diagram!=null) {
				Entity diagramReference=diagram.DiagramReference;
				diagramReference.setPropertyValue("ViewType","Sequence");
				ActionsAccess.ToolboxManager.Refresh();
				bRetVal=true;
			}
		}
		return bRetVal;
	}
}
