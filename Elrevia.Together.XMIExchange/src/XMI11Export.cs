using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using com.ms.vjsharp.lang;
using java.lang;
using java.util;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils.Batch;

using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange
{
	/// <summary>
	/// Exports the model to XMI 1.1.
	/// </summary>
	/// 
	public partial class XMI11Export
	{

    #region Constants

    ///<summary>
    ///Exporter name XMI tag
    ///</summary>
    public const String EXPORTER_NAME = "Together Edition for Visual Studio .NET";

    ///<summary>
    ///Exporter version XMI tag
    ///</summary>
    public const String EXPORTER_VERSION = "1.0";

    ///<summary>
    ///Exporter version XMI tag for RUP
    ///</summary>
    public const String EXPORTER_VERSION_FOR_ROSE = "1.0.01";

    ///<summary>
    ///XMI version at all
    ///</summary>
    public const String XMI_VERSION = "1.2";

    ///<summary>
    ///Exporter name XMI tag
    ///</summary>
    public const String EXPORTER_NAME_TWSE = "Together";

    ///<summary>
    ///Exporter version XMI tag
    ///</summary>
    public const String EXPORTER_VERSION_TWSE = "6.1";

    ///<summary>
    ///Exporter version XMI tag for RUP
    ///</summary>
    public const String EXPORTER_VERSION_FOR_ROSE_TWSE = "6.1.01";

    #endregion

    #region Fields

    #region Options

    ///<summary>
    ///Current diagram to export
    ///</summary>
    private static ReferenceCollection currentDiagram;

    ///<summary>
    ///Unisys specific export.
    ///</summary>
    private static bool _unisysSpecificExport;

    ///<summary>
    ///Rose specific export.
    ///</summary>
    private static bool _roseSpecificExport;

    ///<summary>
    ///Subpackage processing.
    ///</summary>
    private static bool _subPackage;

    #endregion

		#region Service - ID manager and exporting collections

		///<summary>
		///Manager of ids for different types of xmi elements.
		///</summary>
		private static IDManager _idManager = null;

    /// <summary>
    /// Separate ID space for model elements; see getElementID.
    /// </summary>
    private static IDManager _idManagerModelElements = null;

    /// <summary>
    /// Separate ID space for diagram elements; see getDiagramElementID.
    /// </summary>
    private static IDManager _idManagerDiagramElements = null;

    private static XMIElementCollector _xmiElementCollector = null;

    ///<summary>
    ///XMIElement collector for dependencies
    ///</summary>
    private static XMIElementCollector _xmiDependencyCollector = null;

    ///<summary>
    ///XMIElement collector for stereotypes
    ///</summary>
    private static XMIElementCollector _xmiStereotypeCollector = null;

    /// <summary>
    /// Collected diagrams are written out only for Unisys export; see writeXMI11Diagrams.
    /// </summary>
    private static java.util.Vector _xmiDiagramsCollector = null;

    /// <summary>
    /// Maps each dummy class ID to its generated name; the size gives the next index.
    /// </summary>
    private static java.util.Hashtable _xmiDummyClasses = null;

    ///<summary>
    ///XMIElement collector for signals 
    ///</summary>
		private static XMIElementCollector _signalCollector = null;

    ///<summary>
    ///XMI out stream
    ///</summary>

    private static XMLWriter _xmlWriter = null;

    /// <summary>
    /// Entity whose interaction is currently being exported.
    /// </summary>
    private static Entity currentInteractionEntity = null;

    private static Entity currentEntity = null;

      /// <summary>
      /// Collector for datatypes.
      /// </summary>
    private static DataTypeCollector _dataTypeCollector = null;


		private static XMIElementCollector _eventCollector = null;

		private static XMIElementCollector _taggedValueCollector = null;

		private static XMIElementCollector _useCaseModelCollector = null;

    #endregion

		#region Export specific time variables and collections
    ///<summary>
    ///Collection of currently exported rwi elements to extract actual id addresses for links
    ///</summary>
		private static java.util.Hashtable _exportedElements = null;

    ///<summary>
    ///Collection of currently out of scope elements: dependents at exported from model element.
    ///</summary>
    private static java.util.Hashtable _outOfScopeElements = null;

    ///<summary>
    ///Main model ID.
    /// This is XMI "Model" element ID.
    ///</summary>
    private static String _modelID = null;

    ///<summary>
    ///Collection of the export compatible diagram types
    ///</summary>
    private static java.util.Vector _exportCompatibleTypes = null;

    private static java.util.Vector _exportedDiagrams = null;

    ///<summary>
    ///Export incompatible elements with their parents, for warning handling.
    ///</summary>
    private static java.util.Hashtable _incompatibleElements = null;

    /// <summary>
    /// State machines and collaborations can nest, so the add* methods always target the top of the
    /// stack, the innermost one.
    /// </summary>
    private static java.util.Stack _stateMachineStack = null;
    private static java.util.Stack _collaborationStack = null;

    /// <summary>
    /// Set once by setWarningGenerated and never cleared here.
    /// </summary>
    private static bool gWarningGenerated;

    /// <summary>
    /// Read and written through isExportExtendedXMI and setExportExtendedXMI.
    /// </summary>
    private static bool gIsSingleDiagramUniqueName;

    #endregion
		#endregion

    #region Main method for export.

    /// <summary>
    /// Main method for export.
    /// </summary>
    public static void export(String output, bool extensions, bool roseSpecific, bool tccSpecific, String logFile)
    {
      // The whole export runs as one batch process of the model's transaction helper.
      ModelAccess.getInstance().getTransactionHelper().ExecuteBatchProcess(new XMIExportProcessor(output, extensions, roseSpecific, tccSpecific, logFile), null);
    }

    #endregion

		/// <summary>
		/// Gets current exported Rational Rose diagram
		/// </summary>
		/// <returns>Current Rose diagram to export.</returns>
    public static ReferenceCollection getCurrentDiagram()
		{
			return currentDiagram;
		}

    ///<summary>
    ///Adds stereotype to the stereotype collector.
    ///</summary>
    public static void addStereotype(XMIStereotype xmiStereotype)
    {
      _xmiStereotypeCollector.addXMIElement(xmiStereotype);
    }

    ///<summary>
    ///Returns rwi element ID. Used for Model only.
    ///</summary>
    public static String getModelID(Object @object)
    {
      return _idManager.getID(@object);
    }

    /// <summary>
    /// Tests id id already exists for that element.
    /// </summary>
    public static bool hasModelID(Entity @object)
    {
      if (@object == null)
        return false;
      // Looks up the unique name, while getModelID is given the object itself.
      return _idManager.containsKey(@object.getUniqueName());
    }

    /// <summary>
    /// Tests id id already exists for that element.
    /// </summary>
    public static bool hasElementID(Entity @object)
    {
      if (@object == null)
        return false;
      return _idManagerModelElements.containsKey(@object.getUniqueName());
    }

    /// <summary>
    /// Tests id id already exists for that element.
    /// </summary>
    public static bool hasDiagramElementID(Entity @object)
    {
      if (@object == null)
        return false;
      return _idManagerDiagramElements.containsKey(@object.getUniqueName());
    }
		
    ///<summary>
    ///Returns rwi element ID
    ///</summary>
    public static String getElementID(Object @object)
		{
			return _idManagerModelElements.getID(@object);
		}

    public static String getDiagramElementID(Object @object)
    {
      return _idManagerDiagramElements.getID(@object);
    }

    ///<summary>
    ///Adds xmi element to signals collector
    ///</summary>
    public static void addSignal(XMISignal xmiSignal)
    {
      _signalCollector.addXMIElement(xmiSignal);
    }

    ///<summary>
    ///Checks if RoseElement is already exported
    ///</summary>
    public static bool isExported(String uniqueName)
    {
      if (uniqueName == null)
        return false;
      if (_exportedElements.containsKey(uniqueName))
        return (true);
      return (false);
    }

    ///<summary>
    ///Checks if RW Element is already exported
    ///</summary>
    public static bool isExported(Entity rwiElement)
    {
      if (rwiElement == null)
        return false;
      UniqueName uniqueName = rwiElement.getUniqueName();
      if (uniqueName == null)
        return false;
      // Keys are UniqueName objects, so a String lookup in the other overload only finds entries
      // where the key types compare equal.
      if (_exportedElements.containsKey(uniqueName))
        return (true);
      return (false);
    }

    ///<summary>
    ///Adds element to exported elements collection
    ///</summary>
    public static void addExportedElement(Entity rwiElement, String id)
    {
      if (rwiElement == null)
        return;
      UniqueName uniqueName = rwiElement.getUniqueName();
      if (uniqueName == null)
        return;
      // A second export of the same element overwrites the earlier ID.
      _exportedElements.put(uniqueName, id);
    }

    ///<summary>
    ///Checks if Rose diagram is already exported
    ///</summary>
    public static bool isExportedDiagram(Entity rwiDiagram)
    {
      if (rwiDiagram == null)
        return false;
      // Diagrams are tracked by the "$uniqueName" string property, not by UniqueName objects.
      String uniqueName = rwiDiagram.getPropertyValue("$uniqueName");
      if (uniqueName == null)
        return false;
      if (_exportedDiagrams.contains(uniqueName))
        return (true);
      return (false);
    }

    ///<summary>
    ///Adds Rose diagram to exported diagrams collection
    ///</summary>
    public static void addExportedDiagram(Entity rwiDiagram)
    {
      if (rwiDiagram == null)
        return;
      String uniqueName = rwiDiagram.getPropertyValue("$uniqueName");
      if (uniqueName == null)
        return;

      _exportedDiagrams.addElement(uniqueName);
    }

    ///<summary>
    ///Adds given datatype to XMI DataTypes collector and returns assigned id
    ///</summary>
    public static String addDataType(Entity dataType)
    {
      return _dataTypeCollector.addDataType(dataType);
    }

    ///<summary>
    ///Adds given datatype to XMI DataTypes collector and returns assigned id
    ///</summary>
    public static String addDataType(String dataTypeName)
    {
      return _dataTypeCollector.addDataType(dataTypeName);
    }

    ///<summary>
    ///Adds XMITaggedValue element to XMIElement collector
    ///</summary>
    public static void addTaggedValue(XMITaggedValue tagValue)
    {
      if (tagValue == null)
        return;
      _taggedValueCollector.addXMIElement(tagValue);
    }

    public static void addTaggedValue(Element element, XMLWriter writer, String idref, String property) 
    {
      addTaggedValue(element, writer, idref, property, false);
    }

    ///<summary>
    ///Adds tagged values for the values of the given property.
    ///</summary>
    public static void addTaggedValue(Element element, XMLWriter writer, String idref, 
      String property, bool needMapping) {
      PropertyEnumeration propList = element.properties(property);
      Property prop = null;

      // Falls back to a single getProperty when the property has no enumerable values.
      if (!propList.hasMoreElements()) {
        prop = element.getProperty(property);
        if (prop != null)
          doAddTaggedValue(prop, element, writer, idref, property, needMapping);
      } else {
        while (propList.hasMoreElements()) {
          prop = propList.next();
          doAddTaggedValue(prop, element, writer, idref, property, needMapping);
        }
      }
    }

    private static void doAddTaggedValue(Property prop, Element element, XMLWriter writer, String idref, 
                                        String property, bool needMapping) {
      String value = prop.getValue();
      // Empty and null values produce no tagged value; needMapping is not used here.
      if (value != null && value.Length != 0) {
        String valueProp = property;
        XMITaggedValue xmiTag = new XMITaggedValue(writer, idref,
          valueProp, value);
        _taggedValueCollector.addXMIElement(xmiTag);
      }
    }

    ///<summary>
    ///Tags the element in collection of exported elements as out of the scope of exporting (dependent)
    ///</summary>
    public static void addOutOfScopeElement(Entity rwiElement, String id)
    {
      // Keyed by ID, so the same entity can appear more than once under different IDs; it is also
      // registered as exported so its idref resolves.
      _outOfScopeElements.put(id, rwiElement);
      addExportedElement(rwiElement, id);

    }

    /// <summary>
    /// Adds dummy class.
    /// </summary>
    /// <returns>Assigned id</returns>
    public static String addDummyClass() {
      int sizeOfCollection = _xmiDummyClasses.size();
      // The index is the current count, giving "_DummyClass0_", "_DummyClass1_" and so on.
      String prefixName = "_DummyClass" + sizeOfCollection + "_";
      String dummyClassID = getElementID(prefixName);
      _xmiDummyClasses.put(dummyClassID, prefixName);
      return dummyClassID;
    }

    /// <summary>
    /// Adds Action state
    /// </summary>
    public static void addAction(XMIAction xmiAction) {
      // Assumes a collaboration is on the stack; peek on an empty java.util.Stack throws.
      XMICollaboration collaboration = (XMICollaboration) _collaborationStack.peek();
      if (collaboration != null)
        collaboration.addAction(xmiAction);
    }

    /// <summary>
    /// Adds flow to flow collector.
    /// </summary>
    public static void addFlow(XMIFlow xmiFlow) {
      // Same precondition: createStateMachine must have been called first.
      XMIStateMachine machine = (XMIStateMachine) _stateMachineStack.peek();
      if (machine != null)
        machine.addFlow(xmiFlow);
    }

    ///<summary>
    ///Adds event to event collector.
    ///</summary>
    public static void addEvent(XMIEvent xmiEvent)
    {
      _eventCollector.addXMIElement(xmiEvent);
    }

    ///<summary>
    ///Adds rigth xmi element to corresponding collector; to association collector in this case
    ///</summary>
    public static void addAssociation(XMIAssociation associationLink)
    {
      _xmiElementCollector.addXMIElement(associationLink);
    }

    ///<summary>
    ///Adds rigth xmi element to corresponding collector; to dependency collector in this case
    ///</summary>
    public static void addDependency(XMIDependency dependencyLink)
    {
      _xmiDependencyCollector.addXMIElement(dependencyLink);
    }

    ///<summary>
    ///Adds state to state collector.
    ///</summary>
    public static void addState(XMIState xmiState) {
      XMIStateMachine machine = (XMIStateMachine) _stateMachineStack.peek();
      if (machine != null)
        machine.addState(xmiState);
    }

    ///<summary>
    ///Adds transition to transition collector
    ///</summary>
    public static void addTransition(XMITransition xmiTransition) {
      XMIStateMachine machine = (XMIStateMachine) _stateMachineStack.peek();
      if (machine != null)
        machine.addTransition(xmiTransition);
    }

    ///<summary>
    ///Adds partition to partition collector and sets the right state machine to the partiotion
    ///</summary>
    public static void addPartition(XMIPartition xmiPartition) {
      XMIStateMachine machine = (XMIStateMachine) _stateMachineStack.peek();
      if (machine != null)
        machine.addPartition(xmiPartition);
    }

    ///<summary>
    ///Adds object to object state collector
    ///</summary>
    public static void addStateObject(XMIClassifierRole xmiObject) {
      XMIStateMachine machine = (XMIStateMachine) _stateMachineStack.peek();
      if (machine != null)
        machine.addObject(xmiObject);
    }

    ///<summary>
    ///Adds classifier role.
    ///</summary>
    public static void addClassifierRole(XMIClassifierRole xmiClassifierRole) {
      XMICollaboration collaboration = (XMICollaboration) _collaborationStack.peek();
      if (collaboration != null)
         collaboration.addClassifierRole(xmiClassifierRole);
    }

    ///<summary>
    ///Adds message.
    ///</summary>
    public static void addMessage(XMIMessage xmiMessage) {
      XMICollaboration collaboration = (XMICollaboration) _collaborationStack.peek();
      if (collaboration != null)
        collaboration.addMessage(xmiMessage);
    }

    /// <summary>
    /// Gets the current collaboration.
    /// </summary>
    /// <returns>Current message collector. Could be null if no current one.</returns>
    public static XMICollaboration getCurrentCollaboration() {
			if (_collaborationStack.empty())
				return null;
			XMICollaboration curMessageCollection = (XMICollaboration) _collaborationStack.peek();
			if (curMessageCollection != null)
				return curMessageCollection;
			else
				return null;
    }
    ///<summary>
    ///Adds diagram element to diagram collector.
    ///</summary>
    public static void addDiagram(XMIDiagram diagram)
    {
      _xmiDiagramsCollector.addElement(diagram);
    }

    /// <summary>
    /// Adds "Use Case Diagram" diagram element to UseCase element collector.
    /// </summary>
    public static void addUseCaseDiagram(XMIDiagram diagram) {
      // Only diagrams of type "Use Case Diagram" are collected; anything else is ignored.
      if ((diagram != null) && "Use Case Diagram".Equals(diagram.getDiagramType()))
        _useCaseModelCollector.addXMIElement(diagram);
    }

    /// <summary>
    /// Writes "Use Case Model" model root element.
    /// </summary>
    public static void writeUseCaseModel() {
      // The Use Case View model is written only for Rose-specific export and only when use case
      // diagrams exist.
      if (!isRoseSpecificExport())
        return;

      if (_useCaseModelCollector.isEmpty())
        return;

      _xmlWriter.writeStartTag("UML", "Model");
      
      _xmlWriter.writeAttribute("xmi.id", getUseCaseModelID());
      _xmlWriter.writeAttribute("name", "Use Case View");
      _xmlWriter.writeAttribute("visibility", "public");
      _xmlWriter.writeAttribute("isSpecification", "false");
      _xmlWriter.writeAttribute("isAbstract", "false");
      _xmlWriter.writeCloseBrasket();
      
      _xmlWriter.writeStartTag("UML", "Namespace.ownedElement", true);
      _useCaseModelCollector.write(_xmlWriter);
      _xmlWriter.writeEndTag("UML", "Namespace.ownedElement");
      _xmlWriter.writeEndTag("UML", "Model");

      //Add "useCaseModel" stereotype
      addStereotype(new XMIStereotype(_xmlWriter, "useCaseModel", "Model", getUseCaseModelID()));
    }

    /// <summary>
    /// Gets use case model ID.
    /// </summary>
    public static String getUseCaseModelID() {
      // A fixed key, so every call returns the same ID.
      return getElementID("UseCaseModel");
    }

    ///<summary>
    ///Defines corresponding id_ref for element given by its unique name.
    ///</summary>
    public static String getIdref(String uniqueName)
    {
      if (uniqueName == null)
        return null;
      java.util.Enumeration keys = _exportedElements.keys();
      while (keys.hasMoreElements()) {
        Object key = keys.nextElement();
        if (uniqueName.Equals(key.ToString()))
          return (String) _exportedElements.get(key);
      }
      return null;
    }

    ///<summary>
    ///Defines corresponding id_ref for element given.
    ///</summary>
    public static String getIdref(Entity rwiElement)
    {
      if (rwiElement == null)
        return null;
      UniqueName uniqueName = rwiElement.getUniqueName();
      if (uniqueName == null)
        return null;
      return (String) _exportedElements.get(uniqueName);
    }

    ///<summary>
    ///Checks Unisys specific explot.
    ///</summary>
    public static bool isUnisysExport()
    {
      return _unisysSpecificExport;
    }

    ///<summary>
    ///Returns main model id.
    ///</summary>
    public static String getMainModelID()
    {
      return _modelID;
    }

    /// <summary>
    /// Checks Rational Rose specific explot.
    /// </summary>
    public static bool isRoseSpecificExport()
    {
      return _roseSpecificExport;
    }

    /// <summary>
    /// TCC specific export.
    /// </summary>
    private static bool tccSpecificExport;

    public static bool isTCCSpecificExport() {
      return tccSpecificExport;
    }

    /// <summary>
    /// Adds export incompatible element to the collection
    /// for warning handling.
    /// </summary>
    public static void addIncompatibleElement(Entity rwiElement, Entity parent)
    {
      if (parent == null)
        parent = rwiElement;
      if (rwiElement != null)
        _incompatibleElements.put(rwiElement, parent);
    }

    ///<summary>
    ///Checks if the element comes from the current project or was referenced from the another project.
    ///</summary>
    public static bool isInProject(Entity rwiElement)
    {
      bool result = false;
      if ( rwiElement != null && ! rwiElement.hasPropertyValue("$referenced", "true") )
        result = true;
      return result;
    }

    ///<summary>
    ///Checks whether the diagram type is export compatible.
    ///</summary>
    public static bool isExportedType(Entity rwiDiagram)
    {
      if (rwiDiagram == null)
        return false;
      String metaclass = rwiDiagram.getUniqueName().getMetaclass();

      if (_exportCompatibleTypes != null)
      {
        // When no compatible type list is set, every diagram type counts as exportable.
        if (_exportCompatibleTypes.contains(metaclass) == false)
          return false;
        else
          return true;
      }
      return true;
    }

    ///<summary>
    ///Writes diagrams produced by XMI 1.1.
    ///</summary>
    private static void writeXMI11Diagrams()
    {
      // XMI 1.1 diagram output applies only to Unisys export.
      if ( isUnisysExport() == false )
        return;
      if (_xmiDiagramsCollector != null)
      {
        for (int i = 0; i < _xmiDiagramsCollector.size(); i++)
        {
          if (_xmiDiagramsCollector.elementAt(i) is XMIDiagram)
          {
            XMIDiagram diagram = (XMIDiagram) _xmiDiagramsCollector.elementAt(i);
            diagram.writeXMI11Diagram();
          }
        }
      }
    }

    /// <summary>
    /// Gets Subpackager exporting state.
    /// </summary>
    public static bool isSubpackageProcessing() {
      return _subPackage;
    }

    /// <summary>
    /// Writes Out-of-Scope elements.
    /// </summary>
    public static void writeOutOfScopeElements() {
      if ((_outOfScopeElements == null) || _outOfScopeElements.isEmpty())
        return;

      // Elements are written in hashtable order, which is not stable.
      java.util.Enumeration outOfScopeElements = _outOfScopeElements.elements();
      _xmlWriter.writeStartTag("UML", "Model");
      _xmlWriter.writeAttribute("xmi.id", getElementID("outOfProjectElements"));
      _xmlWriter.writeAttribute("name","__NotInProject__");
      _xmlWriter.writeCloseBrasket();

      _xmlWriter.writeStartTag("UML", "Namespace.ownedElement", true);

      while (outOfScopeElements.hasMoreElements())
      {
        Entity rwiElement = (Entity) outOfScopeElements.nextElement();
        XMINotInProjectElement xmiElementNotInProject = new XMINotInProjectElement(_xmlWriter, rwiElement);
        xmiElementNotInProject.writeXMI11Element();
      }

      _xmlWriter.writeEndTag("UML", "Namespace.ownedElement");
      _xmlWriter.writeEndTag("UML", "Model");
    }

    /// <summary>
    /// Creates new State Machine element for export.
    /// </summary>
    public static void createStateMachine(String ownerID) {
      XMIStateMachine stateMachine = new XMIStateMachine(_xmlWriter, ownerID);
      _stateMachineStack.push(stateMachine);
    }

    public static void writeCurrentStateMachine() {
      // The machine is written before it is popped; peek throws if nothing is on the stack.
      XMIStateMachine stateMachine = (XMIStateMachine) _stateMachineStack.peek();
      if (stateMachine != null)
        stateMachine.writeXMI11Element();
      _stateMachineStack.pop();
    }

    /// <summary>
    /// Gets StateMachine ID. This is ID of the StateMachines container element.
    /// </summary>
    public static String getStateMachineID() {
      XMIStateMachine machine = (XMIStateMachine) _stateMachineStack.peek();
      if (machine != null)
        return machine.getId();
      return null;
    }

    public static void createCollaboration() {
      Diagnostic.print("createCollaboration");
      XMICollaboration collaboration = new XMICollaboration(_xmlWriter);
      _collaborationStack.push(collaboration);
    }

    public static String createInteraction(XMLWriter writer, XMIDiagram diagram) {
      XMICollaboration collaboration = (XMICollaboration) _collaborationStack.peek();
      // Requires an open collaboration from createCollaboration.
      String id = collaboration.createInteraction(writer, diagram);
      return id;
    }
    public static String createInteraction(XMLWriter writer) {
      XMICollaboration collaboration = (XMICollaboration) _collaborationStack.peek();
      String id = collaboration.createInteraction(writer);
      return id;
    }

    public static void writeCurrentCollaboration() {
      Diagnostic.print("writeCurrentCollaboration");
      XMICollaboration collaboration = (XMICollaboration) _collaborationStack.peek();
      if (collaboration != null)
        collaboration.writeXMI11Element();
      // Every createCollaboration must be matched by one call here, or later adds go to the wrong
      // collaboration.
      _collaborationStack.pop();
    }

    public static void writeDummyClasses() {
      java.util.Enumeration e = _xmiDummyClasses.keys();
      while(e.hasMoreElements()) {
        String id = (String) e.nextElement();
        String name = (String) _xmiDummyClasses.get(id);

        _xmlWriter.writeStartTag("UML", "Class");
        _xmlWriter.writeAttribute("xmi.id", id);
        _xmlWriter.writeAttribute("name", name);
        _xmlWriter.writeAttribute("visibility", "public");

        // Each dummy class is written as a self-closing element.
        _xmlWriter.writeCloseBrasket(true);
      }
    }

    /// <summary>
    /// Shows list of incompatible elements to be exported to the error log.
    /// </summary>
    public static void showIncompatibleElementsList() {
      // Warnings are shown for Rose export, or for any export that is not TCC-specific.
      if (_roseSpecificExport || !tccSpecificExport) {
        if (!_incompatibleElements.isEmpty())
        {
          //Prepare error message collecting properties
          java.util.Enumeration e = _incompatibleElements.keys();
          Entity rwiElement = null;
          Entity parent = null;
          while (e.hasMoreElements())
          {
            rwiElement = (Entity) e.nextElement();
            if (rwiElement == null)
              continue;
            parent = (Entity) _incompatibleElements.get(rwiElement);

            String metaclass = rwiElement.getUniqueName().getMetaclass();
            String name = rwiElement.getPropertyValue("$name");

            //Logging warning
            if (parent != rwiElement)
            {
              //Warning for elements from diagram
              //error - transition between states in state diagram
              //error - control flow between states in state diagram
              //error - object flow state in activity diagram
              String parentName = parent.getPropertyValue("$name");
              String parentMetaclass = parent.getUniqueName().getMetaclass();

              Diagnostic.printError(XMIInterchangeMessages.getFormattedString(
                "xmi.export.warning.element.unsupported.in", metaclass, name, parentMetaclass, parentName),
                parent.getModel().getUniqueName(),
                rwiElement.getUniqueName());
            } else
              if (parent != null)
              {
              Diagnostic.printError(XMIInterchangeMessages.getFormattedString(
                "xmi.export.warning.element.unsupported", metaclass, name),
                parent.getModel().getUniqueName(),
                rwiElement.getUniqueName());
              }
            else
              //Warning for elements from model (e.g. attributes in classes
              Diagnostic.printError(XMIInterchangeMessages.getFormattedString(
                "xmi.export.warning.element.unsupported", metaclass, name),
                null, null);
          }
        }
      }
    }

    /// <summary>
    /// Checks Rose compatibility of the reference. That method declares name
    /// because it is used for References in diagram not for entities in project tree.
    /// </summary>
    /// <returns>true if all is ok</returns>
    public static bool isReferenceRoseCompatible(Reference reference) {
      if (reference == null)
        return false;
      Entity entity = reference.getEntity();
      ReferenceCollection diagram = InterchangeUtils.findParentDiagram(reference);
      // Reference outside a diagram gives an empty metaclass, so diagram-specific rules never
      // match.
      String parentDiagramMetaclass =
      (diagram != null) ? diagram.getUniqueName().getMetaclass() : "";

      if (entity == null)
        return false;

      String metaclass = entity.getUniqueName().getMetaclass();

      bool isCompatible = true;

      //check for architectural diagram association
      if ("Association Link".Equals(metaclass) &&
        "Interaction Diagram".Equals(parentDiagramMetaclass) &&
        "Collaboration".Equals(diagram.getPropertyValue("ViewType"))) {
          isCompatible = false ;
      }

      //check for an object outside an interaction diagram
      if ("Object".Equals(metaclass) &&
          !"Interaction Diagram".Equals(parentDiagramMetaclass)) {
        isCompatible = false;
      }

      //Fix for dependency of deployment diagram.
      if ("Dependency Link".Equals(metaclass) &&
        "Deployment Diagram".Equals(parentDiagramMetaclass)) {
        isCompatible = false;
      }

      //check for component in deployment diagram
      if ("Component".Equals(metaclass)&&
        !"Component Diagram".Equals(parentDiagramMetaclass)) {
        isCompatible = false;
      }

      //Fix for Rational Rose 5.0: System Boundary is proper fit for System boundary.
      if ("System Boundary".Equals(metaclass)) {
        isCompatible = false;
      }

      //Adds export incompatible element to the collection for warning handling.
      if (!isCompatible && !_incompatibleElements.containsKey(entity))
        addIncompatibleElement(entity, diagram);

      return isCompatible;
    }

    /// <summary>
    /// Checks Rose compatibility of the element. 
    /// </summary>
    /// <returns>true if all is ok</returns>
    public static bool isRoseCompatible(Entity rwiElement)
    {
      // Only a null element counts as incompatible; all element checks are reference based.
      if (rwiElement == null)
        return false;
	else
		return true;
    }

    public static bool isWarningGenerated() {
      return gWarningGenerated;
    }
    public static void setWarningGenerated() {
      gWarningGenerated = true;
    }

    public static bool isExportExtendedXMI() {
      return gIsSingleDiagramUniqueName;
    }
    public static void setExportExtendedXMI(bool b) {
      gIsSingleDiagramUniqueName = b;
    }
  }
}
