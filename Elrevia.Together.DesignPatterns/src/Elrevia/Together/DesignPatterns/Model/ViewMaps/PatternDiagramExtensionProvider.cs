/*
 * Supplies the diagram presentation for pattern elements and pattern links by registering one
 * viewmap for each of the metaclass names "Pattern" and "Pattern Link". The link viewmap draws
 * non-reroutable red dashed links, labelled with the link label and the supplier role stripped of
 * leading underscores. The pattern viewmap draws a PatternParticipantsShape. It fills the shape
 * with the name, description and stereotype, plus the participant lines that
 * ParticipantsUtil.getParticipants builds from the pattern's child links.
 */
using System.Drawing;
using Elrevia.Together.DesignPatterns.Model.Utils;
using Elrevia.Together.DiagramBasics.Viewmap;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.ConsistencyChecks;
using Elrevia.Together.OpenAPI3.Diagram.Elementstates;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Factories;
using Elrevia.Together.OpenAPI3.Diagram.Layout;
using Elrevia.Together.OpenAPI3.Diagram.Properties;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram.Shape.Internal;
using Elrevia.Together.OpenAPI3.InternalPersistence;
using Elrevia.Together.OpenAPI3.Model.Core;
using Elrevia.Together.OpenAPI3.Model.CurrentUser;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Exceptions;
using Elrevia.Together.OpenAPI3.Model.ModelPropertyChangedListeners;
using Elrevia.Together.OpenAPI3.Model.References;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Utils.Exceptions;
using Elrevia.Together.OpenAPI3.AdapterServices;
using Elrevia.Together.OpenAPI3.AnalysisLibrary.PackageConsistency;
using Elrevia.Together.DesignPatterns.Model.Utils;

namespace Elrevia.Together.DesignPatterns.Model.ViewMaps {
	/// <summary>
	/// Provide shape model for the Pattern.
	/// </summary>
	public class PatternDiagramExtensionProvider : DiagramExtensionProvider {
		public PatternDiagramExtensionProvider() {
			// Each registration pairs a metaclass name with the viewmap used for elements of that
			// metaclass.
			addViewmap(new object[] {
			                        	"Pattern",
			                        	new PatternViewmap()
			                        });
			addViewmap(new object[] {
			                        	"Pattern Link",
			                        	new PatternLinkViewmap()
			                        });
		}

	}
}

internal class PatternLinkViewmap: LinkViewmap {
	
	protected override Elrevia.Together.OpenAPI3.Diagram.Shape.IElementShape  createShape(Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramElement  diagel) {
		Elrevia.Together.OpenAPI3.Diagram.Shape.IElementLinkShape  link = 
			base.createShape(diagel) as Elrevia.Together.OpenAPI3.Diagram.Shape.IElementLinkShape;
		
		link.StartReroutable = false;
		link.EndReroutable = false;
		
		return link;
	}


	/// <summary>
	/// Sets a fixed red dashed style and then re-reads both labels from the link entity's
	/// properties.
	/// </summary>
	protected override void updateCustomProperties(Elrevia.Together.OpenAPI3.Diagram.Shape.IElementShape link, 
		Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramElement diagel) {

		link.setPropertyValue("linkprops_linecolor", Color.Red.Name);
		link.setPropertyValue("linkprops_linestyle", "linestyle_dashed");
		updateNamesAndRoles(diagel, link as ILinkShape);
	}

	private void updateNamesAndRoles(IDiagramElement diagramElement, ILinkShape shape) {
		string name = diagramElement.getEntityProperty("@label");
		shape.attachLabel("@label", name, 2);
		string role = diagramElement.getEntityProperty("@supplierRole");
		// The role label shows the role without leading underscores, so "_Subject" appears as
		// "Subject".
		shape.attachLabel("@supplierRole", StringUtils.removeLeadingUnderscore(role), 4);
	}

}

internal class PatternViewmap : BaseViewmap {

	/// <summary>
	/// Every pattern gets a PatternParticipantsShape, and updateCustomProperties relies on that
	/// type to fill in the participants and stereotype.
	/// </summary>
	protected override IElementShape createShape(IDiagramElement diagel) {
		return new PatternParticipantsShape();
	}

	protected override void updateCustomProperties(IElementShape shape,
		IDiagramElement diagel) {
		shape.setPropertyValue("$name",
			diagel.getEntityProperty("$name"));
		shape.setPropertyValue("Description", diagel.getEntityProperty("Description"));

		Entity pattern = diagel.ElementEntity;
		PatternParticipantsShape pes = shape as PatternParticipantsShape;

		// The participant and stereotype texts are set only when the shape is a
		// PatternParticipantsShape, which is the type createShape makes.
		if (pes != null) {
			pes.SetParticipantsText(ParticipantsUtil.getParticipants(pattern));
			pes.SetStereotypeText(pattern.getPropertyValue("@stereotype"));
		}
		
		// Compartment states are refreshed from the element reference once the texts are set.
		this.updateCompartmentStates(shape, diagel.ElementReference);
	}
}
