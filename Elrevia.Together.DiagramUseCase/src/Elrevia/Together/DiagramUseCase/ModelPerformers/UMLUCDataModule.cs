/*
 * Declares the Use Case diagram's metaclasses. Each node, link and diagram type is given by name.
 * Nodes and the diagram list the metaclasses they may contain (addChild) and the link metaclasses
 * they may start, each paired with the metaclass at the other end (addOutgoing). The names must
 * match the metaclass strings used by the performers, viewmaps and property lists.
 */
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Common;
using Elrevia.Together.DiagramUseCase.Shapes;
using Elrevia.Together.DiagramBasics.Viewmap;

namespace Elrevia.Together.DiagramUseCase.ModelPerformers{

	/// <summary>
	/// An Actor may start four kinds of link; a Use Case is the far end of only its Association and
	/// Communicates links.
	/// </summary>
	public class ActorData : NodeMetaData{
		public ActorData() : base("Actor"){
			addOutgoing("Association Link", "Use Case");
			addOutgoing("Communicates Link", "Use Case");
			addOutgoing("Generalization Link", "Actor");
			addOutgoing("Note Link", "Note");
		}
	}

	/// <summary>
	/// Extension Point is the only child a Use Case may hold; UseCaseShape shows these children in
	/// its compartment.
	/// </summary>
	public class UseCaseData : NodeMetaData{
		public UseCaseData() : base("Use Case"){
			addChild("Extension Point");
			addOutgoing("Association Link","Actor");
			addOutgoing("Communicates Link","Actor");
			addOutgoing("Generalization Link","Use Case");
			addOutgoing("Extends Link","Use Case");
			addOutgoing("Includes Link","Use Case");
			addOutgoing("Note Link", "Note");
		}
	}

    public class ExtensionPointData : NodeMetaData{
        public ExtensionPointData() : base("Extension Point"){
        }
    }

	/// <summary>
	/// A System Boundary may contain Use Cases and Notes but not Actors.
	/// </summary>
	public class SystemBoundaryData : NodeMetaData{
		public SystemBoundaryData() : base("System Boundary"){
			addOutgoing("Note Link", "Note");
			addChild("Use Case");
			addChild("Note");
		}
	}

	/// <summary>
	/// These four metaclasses are the elements that can be placed directly on the diagram.
	/// </summary>
	public class DiagramUseCaseData : DiagramMetaData{
		public DiagramUseCaseData() : base("Use Case Diagram"){
			addChild("Actor");
			addChild("Use Case");
			addChild("System Boundary");
			addChild("Note");
		}
	}

	/// <summary>
	/// The link metaclasses declared below add no rules of their own beyond their name.
	/// </summary>
	public class CommunicatesLinkData : LinkMetaData{
		public CommunicatesLinkData() : base("Communicates Link"){
		}
	}

	public class ExtendsLinkData : LinkMetaData{
		public ExtendsLinkData() : base("Extends Link"){
		}
	}

	public class IncludesLinkData : LinkMetaData{
		public IncludesLinkData() : base("Includes Link"){
		}
	}

	public class GeneralizationLinkData : LinkMetaData{
		public GeneralizationLinkData() : base("Generalization Link"){
		}
	}
}
