/*
 * Writes one XMI 1.1 file from static state shared across the export classes. run takes its
 * settings from InterchangeUtils, opens the writer and calls initialize, which resets every ID
 * manager, collector and table before anything is written. Then it writes the header, a UML:Model
 * holding the project package and the collector contents, and after that model the use case model,
 * out-of-scope elements, tagged values, diagrams and footer. addStateMachineSuperState and
 * setCurrentDiagram update that state while a run is in progress.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.XMIExchange.Wizards;

namespace Elrevia.Together.XMIExchange
{
	public partial class XMI11Export
	{
		/// <summary>
		/// One export run: sets up the ID managers and collectors, writes the XMI header, the
		/// project as the main model, the collected elements and the footer.
		/// </summary>
		public static void run(XMIExportProcessor processor)
		{
			XMIExportData exportData = InterchangeUtils.getExportData();
			Entity project = exportData.getProject();
			java.io.File output = new java.io.File(processor.m_Output);
			java.io.File folder = output.getParentFile();
			// Missing parent folders of the output file are created; a path with no parent folder
			// is used as it is.
			if (folder != null && !folder.exists())
			{
				folder.mkdirs();
			}
			// The writer has to exist before initialize, because the DataTypeCollector is built
			// with it.
			_xmlWriter = new XMLWriter(processor.m_Output, exportData.getEncodingForJava());
			XMITaggedValue.initTables();
			initialize(processor);
			try
			{
				// The declaration uses the writer's own encoding, so the header matches the bytes
				// written.
				writeHeader(_xmlWriter.getEncoding());
				// The project itself supplies the id of the UML:Model.
				_modelID = getElementID(project);
				_xmlWriter.writeStartTag("UML", "Model");
				_xmlWriter.writeAttribute("xmi.id", _modelID);
				_xmlWriter.writeAttribute("name", exportData.getProjectName(), true);
				_xmlWriter.writeAttribute("visibility", "public");
				_xmlWriter.writeAttribute("isSpecification", "false");
				_xmlWriter.writeAttribute("isRoot", "false");
				_xmlWriter.writeAttribute("isLeaf", "false");
				_xmlWriter.writeAttribute("isAbstract", "false");
				_xmlWriter.writeCloseBrasket();
				_xmlWriter.writeStartTag("UML", "Namespace.ownedElement", true);

				new XMIPackage(_xmlWriter, project).writeXMI11Element();
				writeDummyClasses();
				_dataTypeCollector.write(_xmlWriter);
				// These collector outputs go inside the same Namespace.ownedElement as the project
				// package, after it.
				_xmiElementCollector.write(_xmlWriter);
				_xmiDependencyCollector.write(_xmlWriter);
				_signalCollector.write(_xmlWriter);
				_eventCollector.write(_xmlWriter);
				_xmiStereotypeCollector.write(_xmlWriter);

				_xmlWriter.writeEndTag("UML", "Namespace.ownedElement");
				// The model is closed here, so everything written after it sits directly in
				// XMI.content.
				_xmlWriter.writeEndTag("UML", "Model");

				writeUseCaseModel();
				writeOutOfScopeElements();
				_taggedValueCollector.write(_xmlWriter);
				writeXMI11Diagrams();
				writeFooter();
			}
			finally
			{
				// The writer is closed and progress stopped even when writing fails. The
				// incompatible-elements list is only shown after a successful run.
				_xmlWriter.close();
				ElementWriter.stopProgress();
			}
			showIncompatibleElementsList();
		}

		/// <summary>
		/// Super state of each state machine's top state, by state id.
		/// </summary>
		private static java.util.Hashtable _stateMachineSuperStates = null;

		public static void addStateMachineSuperState(string stateID, string superStateID)
		{
			// This table only exists once initialize has run, so calls belong inside an export
			// run.
			_stateMachineSuperStates.put(stateID, superStateID);
		}

		public static void setCurrentDiagram(ReferenceCollection diagram)
		{
			currentDiagram = diagram;
		}

		private static void initialize(XMIExportProcessor processor)
		{
			_roseSpecificExport = processor.m_RoseSpecific;
			tccSpecificExport = processor.m_TccSpecific;
			_unisysSpecificExport = processor.m_Extensions;
			_subPackage = false;
			gWarningGenerated = false;
			// The current diagram starts as the project's default class diagram. The "as" cast
			// leaves it null when that diagram is not a ReferenceCollection.
			currentDiagram = Elrevia.Together.OpenAPI3.Model.Utils.ModelSearchHelper.FindDefaultClassDiagram(InterchangeUtils.getExportData().getProject()) as ReferenceCollection;
			_idManager = new IDManager("S");
			_idManagerModelElements = new IDManager("E");
			_idManagerDiagramElements = new IDManager("D");
			_xmiElementCollector = new XMIElementCollector();
			_xmiDependencyCollector = new XMIElementCollector();
			_xmiStereotypeCollector = new XMIElementCollector();
			_signalCollector = new XMIElementCollector();
			_eventCollector = new XMIElementCollector();
			// Unlike the other collectors, the tagged value collector is built with false.
			_taggedValueCollector = new XMIElementCollector(false);
			_useCaseModelCollector = new XMIElementCollector();
			_dataTypeCollector = new DataTypeCollector(_xmlWriter);
			_xmiDiagramsCollector = new java.util.Vector();
			_xmiDummyClasses = new java.util.Hashtable();
			_exportedElements = new java.util.Hashtable();
			_outOfScopeElements = new java.util.Hashtable();
			_exportedDiagrams = new java.util.Vector();
			_incompatibleElements = new java.util.Hashtable();
			_stateMachineStack = new java.util.Stack();
			_collaborationStack = new java.util.Stack();
			_stateMachineSuperStates = new java.util.Hashtable();
			// Clearing this makes each run start with no compatible types from a previous export.
			_exportCompatibleTypes = null;
		}

		private static void writeHeader(string encoding)
		{
			bool together = isTCCSpecificExport();
			// The declaration is written as raw text, with the encoding name inserted between
			// single quotes.
			_xmlWriter.write("<?xml version = '1.0' encoding = '" + encoding + "' ?>\n");
			_xmlWriter.writeStartTag("XMI");
			_xmlWriter.writeAttribute("xmi.version", "1.1");
			_xmlWriter.writeAttribute("xmlns:UML", "href://org.omg/UML/1.3");
			_xmlWriter.writeAttribute("timestamp", new java.util.Date().ToString());
			_xmlWriter.writeCloseBrasket();
			_xmlWriter.writeStartTag(XMINames.XMI_HEADER, true);
			_xmlWriter.writeStartTag(XMINames.XMI_DOCUMENTATION, true);
			_xmlWriter.writeStartTag(XMINames.XMI_EXPORTER, true);
			// The TCC variant changes the exporter name. The version text depends on both the Rose
			// and the TCC flags, giving four possible strings.
			_xmlWriter.write(together ? EXPORTER_NAME_TWSE : EXPORTER_NAME);
			_xmlWriter.writeEndTag(XMINames.XMI_EXPORTER);
			_xmlWriter.writeStartTag(XMINames.XMI_EXPORTERVERSION, true);
			if (isRoseSpecificExport())
			{
				_xmlWriter.write(together ? EXPORTER_VERSION_FOR_ROSE_TWSE : EXPORTER_VERSION_FOR_ROSE);
			}
			else
			{
				_xmlWriter.write(together ? EXPORTER_VERSION_TWSE : EXPORTER_VERSION);
			}
			_xmlWriter.writeEndTag(XMINames.XMI_EXPORTERVERSION);
			_xmlWriter.writeEndTag(XMINames.XMI_DOCUMENTATION);
			_xmlWriter.writeStartTag(XMINames.XMI_METAMODEL);
			_xmlWriter.writeAttribute("xmi.name", "UML");
			_xmlWriter.writeAttribute("xmi.version", "1.3");
			_xmlWriter.writeCloseBrasket(true);
			_xmlWriter.writeEndTag(XMINames.XMI_HEADER);
			// XMI.content stays open here; writeFooter closes it.
			_xmlWriter.writeStartTag(XMINames.XMI_CONTENT, true);
		}

		private static void writeFooter()
		{
			// The two open tags close in reverse order, and a flush follows so all buffered output
			// is written.
			_xmlWriter.writeEndTag(XMINames.XMI_CONTENT);
			_xmlWriter.writeEndTag(XMINames.XMI);
			_xmlWriter.flush();
		}
	}
}
