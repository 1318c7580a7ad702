/*
 * Holds XMI 1.1 and UML element, attribute and association-end names as string constants, so
 * readers and writers of XMI can compare against and emit one spelling. The class has no state or
 * behaviour of its own; every member is a const reached through the type name.
 */
using System;
using com.ms.vjsharp.cor;

namespace Elrevia.Together.XMIExchange.elements
{
	/// <remarks>
	/// Summary description for XMINames.
	/// </remarks>
	public class XMINames
	{
		/// <summary>
		/// The value "UML" is the same prefix that XMIMultiplicity and XMINode pass as a literal to
		/// writeStartTag. C# const values are copied into each compiled caller, so a changed value
		/// reaches another assembly only after that assembly is rebuilt.
		/// </summary>
		public const string NAMESPACE_UML = "UML";
		/// <summary>
		/// Joining NAMESPACE_UML, this separator and "Node" would give the string "UML:Node".
		/// </summary>
		public const string NAMESPACE_SEPARATOR = ":";
		// XMI
		public const string XMI = "XMI";
		/// <summary>
		/// Values starting with "XMI." name XMI document-structure elements, while the lowercase
		/// "xmi." values are attribute names. String comparisons here are case-sensitive, so the
		/// two forms never match each other.
		/// </summary>
		public const string XMI_HEADER = "XMI.header";
		public const string XMI_DOCUMENTATION = "XMI.documentation";
		public const string XMI_EXPORTER = "XMI.exporter";
		public const string XMI_EXPORTERVERSION = "XMI.exporterVersion";
		public const string XMI_METAMODEL = "XMI.metamodel";
		public const string XMI_CONTENT = "XMI.content";
		public const string XMI_EXTENSIONS = "XMI.extensions";
		public const string XMI_EXTENSION = "XMI.extension";
		public const string XMI_EXTENDER_ATTRIBUTE_NAME = "xmi.extender";
		public const string XMI_EXTENDER_NAME = "Together Edition for Visual Studio .NET";
		// Common elements
		public const string NAMESPACE_OWNEDELEMENT = "Namespace.ownedElement";
		public const string MODEL = "Model";
		public const string ATTRIBUTE = "Attribute";
		public const string PARAMETER = "Parameter";
		public const string DOT_OPERATION = ".operation";
		public const string CLASSIFIER = "Classifier";
		public const string CLASSIFIER_FEATURE = "Classifier.feature";
		// Common Properties
		public const string MODELELEMENT = "ModelElement";
		/// <summary>
		/// Values of the form Metaclass.property follow the XMI 1.1 convention of writing a
		/// property as a child element named after its owning metaclass.
		/// </summary>
		public const string MODELELEMENT_NAME = "ModelElement.name";
		public const string MODELELEMENT_VISIBILITY = "ModelElement.visibility";
		public const string MODELELEMENT_ISSPECIFICATION = "ModelElement.isSpecification";
		public const string MODELELEMENT_NAMESPACE = "ModelElement.namespace";
		public const string MODELELEMENT_CLIENTDEPENDENCY = "ModelElement.clientDependency";
		/// <summary>
		/// XMINode writes this tag as a literal, one per dependency reference, in its
		/// isUnisysExport branch.
		/// </summary>
		public const string MODELELEMENT_SUPPLIERDEPENDENCY = "ModelElement.supplierDependency";
		public const string MODELELEMENT_CONSTRAINT = "ModelElement.constraint";
		public const string MODELELEMENT_TARGETFLOW = "ModelElement.targetFlow";
		public const string MODELELEMENT_SOURCEFLOW = "ModelElement.sourceFlow";
		public const string MODELELEMENT_COMMENT = "ModelElement.comment";
		public const string MODELELEMENT_TEMPLATEPARAMETER = "ModelElement.templateParameter";
		public const string MODELELEMENT_STEREOTYPE = "ModelElement.stereotype";
		public const string MODELELEMENT_TAGGEDVALUE = "ModelElement.taggedValue";
		// Before 1.1
		public const string NAMESPACE = "Namespace";
		// XMI Attributes
		public const string XMI_ID = "xmi.id";
		public const string XMI_IDREF = "xmi.idref";
		public const string XMI_VALUE = "xmi.value";
		// UML Attributes
		public const string NAME = "name";
		public const string TYPE = "type";
		/// <summary>
		/// Despite the identifier, the value is the plain attribute name "trigger" without the
		/// "xmi." prefix.
		/// </summary>
		public const string XMI_TRIGGER = "trigger";
		public const string ASSOCIATION_ATTRIBUTE = "associationattribute";
		public const string VISIBILITY = "visibility";
		public const string IS_SPECIFICATION = "isSpecification";
		/// <summary>
		/// NAMESPACE_ and A_NAMESPACE hold the same string, so a comparison by value cannot tell
		/// the attribute from the association end.
		/// </summary>
		public const string NAMESPACE_ = "namespace";
		public const string CLIENT_DEPENDENCY = "clientDependency";
		public const string CONSTRAINT = "constraint";
		public const string TARGET_FLOW = "targetFlow";
		public const string SOURCE_FLOW = "sourceFlow";
		public const string COMMENT = "comment";
		public const string STEREOTYPE = "stereotype";
		public const string IS_ROOT = "isRoot";
		public const string IS_LEAF = "isLeaf";
		public const string IS_ABSTRACT = "isAbstract";
		public const string GENERALIZATION = "generalization";
		public const string POWERTYPE_RANGE = "powertypeRange";
		public const string IS_ACTIVE = "isActive";
		public const string DISCRIMINATOR = "discriminator";
		public const string BASECLASS = "baseClass";
		public const string ICON = "icon";
		public const string AGGREGATION = "aggregation";
		public const string IS_NAVIGABLE = "isNavigable";
		public const string ORDERING = "ordering";
		public const string OWNERSCOPE = "ownerScope";
		public const string OWNER = "owner";
		public const string BASE = "base";
		public const string ACTION = "action";
		public const string TARGETSCOPE = "targetScope";
		public const string CHANGEABILITY = "changeability";
		public const string TAG = "tag";
		public const string VALUE = "value";
		// Associations Ends
		public const string A_MODELELEMENT = "modelElement";
		public const string A_NAMESPACE = "namespace";
		public const string SPECIFICATION = "specification";
		public const string PARENT = "parent";
		public const string CHILD = "child";
		public const string PARTICIPANT = "participant";
		public const string SUPPLIER = "supplier";
		public const string CLIENT = "client";
		public const string SENDER = "sender";
		public const string RECEIVER = "receiver";
		public const string SOURCE = "source";
		public const string TARGET = "target";
		public const string EXTENDEDELEMENT = "extendedElement";
		// Properties
		public const string GENERALIZABLEELEMENT_GENERALIZATION = "GeneralizableElement.generalization";
		public const string STRUCTURALFEATURE_MULTIPLICITY = "StructuralFeature.multiplicity";
		public const string STRUCTURALFEATURE_TYPE = "StructuralFeature.type";
		/// <summary>
		/// The dotted Foundation.Core and Behavioral_Elements values are UML 1.x package-qualified
		/// metaclass names. XMINode writes the Dependency one literally as a tag without the "UML"
		/// prefix.
		/// </summary>
		public const string FOUNDATION_CORE_NAMESPACE = "Foundation.Core.Namespace";
		public const string FOUNDATION_CORE_MODELELEMENT = "Foundation.Core.ModelElement";
		public const string FOUNDATION_CORE_GENERALIZATION = "Foundation.Core.Generalization";
		public const string FOUNDATION_CORE_GENERALIZABLEELEMENT = "Foundation.Core.GeneralizableElement";
		public const string FOUNDATION_CORE_CLASSIFIER = "Foundation.Core.Classifier";
		public const string FOUNDATION_CORE_DEPENDENCY = "Foundation.Core.Dependency";
		public const string FOUNDATION_CORE_OPERATION = "Foundation.Core.Operation";
		public const string BEHAVIORIALFEATURE_PARAMETER = "BehavioralFeature.parameter";
		public const string BEHAVIORIALELEMENTS_STATEMACHINES_TRANSITION = "Behavioral_Elements.State_Machines.Transition";
		public const string BEHAVIORIALELEMENTS_STATEMACHINES_STATEVERTEX = "Behavioral_Elements.State_Machines.StateVertex";
		public const string BEHAVIORIALELEMENTS_STATEMACHINES_EVENT = "Behavioral_Elements.State_Machines.Event";
		public const string BEHAVIORIALELEMENTS_COLLABORATIONS_CLASSIFIERROLE = "Behavioral_Elements.Collaborations.ClassifierRole";
		public const string BEHAVIORIALELEMENTS_COLLABORATIONS_ASSOCIATIONROLE = "Behavioral_Elements.Collaborations.AssociationRole";
		public const string BEHAVIORIALELEMENTS_COLLABORATIONS_MESSAGE = "Behavioral_Elements.Collaborations.Message";
		public const string BEHAVIORIALELEMENTS_COMMONBEHAVIOR_ACTION = "Behavioral_Elements.Common_Behavior.Action";
		public const string BEHAVIORIALELEMENTS_COMMONBEHAVIOR_SIGNAL = "Behavioral_Elements.Common_Behavior.Signal";
		// proprietary names
		public const string VB_VOID = "Void";
		/// <summary>
		/// An instance carries nothing, since all members are constants.
		/// </summary>
		public XMINames()
		{}
	}
}
