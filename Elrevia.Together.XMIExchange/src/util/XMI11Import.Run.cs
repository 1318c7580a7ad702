using System;
using java.util;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.handlers;
using Elrevia.Together.XMIExchange.Wizards;
using Enumeration = java.util.Enumeration;

namespace Elrevia.Together.XMIExchange.util
{
	public partial class XMI11Import
	{
		/// <summary>
		/// Imports an XMI file into the project of the import data: two parse passes over the file
		/// (pass 1 gathers the elements, pass 2 creates them in the model), then the links,
		/// types and stereotypes, then the diagram references. A cancel by the user ends the run.
		/// </summary>
		public static void importXMI(XMIImportData data)
		{
			InterchangeUtils.setImportData(data);
			initialize();
			importRunning = true;
			XMITaggedValue.initTables();
			parser = new XMLParser();
			try
			{
				for (int pass = 1; pass <= 2; pass++)
				{
					XMIHandler root = new XMIDocumentHandler(data.getProject());
					root.setErrorHandler(data.getErrorHandler());
					org.xml.sax.InputSource source = new org.xml.sax.InputSource(data.getFileName());
					source.setEncoding(data.getEncoding());
					ModelAccess.getInstance().getTransactionHelper().ExecuteBatchProcess(
						new XMIImportProcessor(pass, parser, source, root), null);
				}
				XMIProgressIndicator.CANCELABLE = true;
				XMIProgressIndicator.PATTERN = "{2} ...";
				XMIProgressIndicator progress = XMIProgressIndicator.getProgress(2, "Step {0} of {1}: {2}", data.getFileName());
				progress.setCounterTotal(countFirstPassSteps());
				progress.start();
				afterImport();
				progress.setCounterTotal(countSecondPassSteps());
				progress.start();
				afterImport2();
			}
			catch (CancelException)
			{
				removeCreatedElements();
			}
			finally
			{
				importRunning = false;
				XMIProgressIndicator.getProgress().stop();
			}
		}

		/// <summary>
		/// False the first time an element is placed on a diagram, true for every later placement.
		/// </summary>
		public static bool isElementAlreadyCreated(Entity entity)
		{
			if (createdEntities == null)
			{
				createdEntities = new ArrayList();
			}
			if (entity == null || createdEntities.contains(entity))
			{
				return entity != null;
			}
			createdEntities.add(entity);
			return false;
		}

		public static bool isImportRunning()
		{
			return importRunning;
		}

		private static void initialize()
		{
			currentPass = 1;
			referenceTime = 0;
			emptyReferences = new Hashtable();
			packagesInOrder = null;
			diagramsInOrder = null;
			diagramElementsInOrder = null;
			xmiElementsInOrder = null;
			referenceCollectionsById = null;
			parameters = new Hashtable();
			transitions = new Hashtable();
			partitions = new Hashtable();
			operationNames = new Hashtable();
			constructorNames = new Hashtable();
			elementsWithDiagramSet = new Vector();
			operationCounter = 0;
			generalizations = new Hashtable();
			notInProjectElements = new Hashtable();
			events = new Hashtable();
			dependencies = new Hashtable();
			datatypes = new Hashtable();
			xmiElements = new Hashtable();
			messages = new Hashtable();
			sequenceNumbers = new TreeMap(new SequenceNumberComparator());
			classifierRoleBases = new Hashtable();
			taggedValues = new Hashtable();
			references = new Hashtable();
			attributeTypes = new Hashtable();
			temporaryIdCounter = 0;
			associations = new Hashtable();
			actions = new Hashtable();
			noteLinks = new Vector();
			elementsById = new Hashtable();
			idsByElement = new Hashtable();
			stereotypeRequests = new Hashtable();
			stereotypes = new Hashtable();
			stereotypesById = new Hashtable();
			currentTransition = null;
			stereotypeIdrefs = new Vector();
			stereotypeValues = new Vector();
			uinReferences = null;
			javaNatureNeeded = false;
			skipJava = false;
			exporterName = null;
			exporterVersion = null;
			createdEntities = null;
			additionalElements = new Hashtable();
			propertyIds = new Vector();
			eventIds = new Vector();
			flows = new Hashtable();
			auxiliaryFlag = false;
			nodeDepth = 0;
		}

		/// <summary>
		/// True for an element that a broken import left behind under a parent: deleted, or
		/// (when the parent is checked) shown there while it belongs elsewhere. Such elements are
		/// not written out.
		/// </summary>
		public static bool botchedImport(Entity element, Entity parent, bool checkParent)
		{
			if (element == null || element.isDeleted())
			{
				return true;
			}
			return checkParent && parent != null && element.getParent() != parent;
		}

		/// <summary>
		/// After a cancel: the elements created so far are deleted, so no half import stays in the
		/// project.
		/// </summary>
		private static void removeCreatedElements()
		{
			Enumeration created = elementsById.elements();
			while (created.hasMoreElements())
			{
				Entity entity = (Entity)created.nextElement();
				if (entity != null && !entity.isDeleted() && entity != InterchangeUtils.getImportData().getProject())
				{
					entity.delete();
				}
			}
		}

		private static void stepProgress()
		{
			XMIProgressIndicator.getProgress().setProgress(null, XMIProgressIndicator.getProgress().getCurStepCount() + 1);
		}

		private static void report(XMIException exception)
		{
			new XMIErrorHandler().error(exception);
			Diagnostic.printError(exception);
		}

		/// <summary>
		/// Gives the parameters added to each operation the types their type idrefs name.
		/// </summary>
		private static void setParameters()
		{
			Enumeration keys = parameters.keys();
			while (keys.hasMoreElements())
			{
				stepProgress();
				XMIParameter parameter = (XMIParameter)keys.nextElement();
				try
				{
					if (getDatatype(parameter.getType()) != null)
					{
						parameter.setAllowType(true);
						parameter.setTypeID(parameter.getType());
					}
					parameter.setDataType();
				}
				catch (XMIException exception)
				{
					report(exception);
				}
			}
		}

		/// <summary>
		/// Gives each attribute the name of the type its type idref points at.
		/// </summary>
		private static void setAttributeTypes()
		{
			Enumeration keys = attributeTypes.keys();
			while (keys.hasMoreElements())
			{
				stepProgress();
				Entity attribute = (Entity)keys.nextElement();
				String typeID = (String)attributeTypes.get(attribute);
				String type = getDatatype(typeID);
				if (type == null)
				{
					type = getNotInProjectElementName(typeID);
				}
				if (type == null && getElement(typeID) != null)
				{
					type = ((PropertyMap)getElement(typeID)).getPropertyValue("$name");
				}
				if (type == null)
				{
					report(new XMIException("xmi.import.error.cannot.find.datatype", typeID));
				}
				else if (attribute != null && !attribute.isDeleted() && ((PropertyMap)attribute).canSetPropertyValue("TypeName", type))
				{
					((PropertyMap)attribute).setPropertyValue("TypeName", type);
				}
			}
		}

		/// <summary>
		/// The file of each element imported whose type or parameter's type, or a type argument of one, a namespace of the project's
		/// referenced assemblies, or another namespace of its sources, declares gets that namespace's using (VB.NET Imports), as a member
		/// pasted gets the usings of its original's file; before the generalization links are made, so that a VB.NET member's parameter types are bound when its class's Implements clauses are written.
		/// </summary>
		private static void importTypeNamespaces()
		{
			Enumeration created = elementsById.elements();
			while (created.hasMoreElements())
			{
				Entity element = (Entity)created.nextElement();
				Elrevia.SCI.SciElement source = element == null || element.isDeleted() ? null : Elrevia.Together.OpenAPI3.SCI.SciHelperAccess.SciHelper.FindSciElement(element);
				String usings = "", own = source == null ? null : ((com.tormera.openapi.sci.SciElement)source).getQualifiedName();
				for (int i = -1; source != null && (i < 0 || element.getPropertyValue("Parameters[" + i + "].TypeName") != null); i++)
					foreach (String name in (element.getPropertyValue(i < 0 ? "TypeName" : "Parameters[" + i + "].TypeName") ?? "").Split('<', '>', '[', ']', '(', ')', ',', '?', ' '))
					{
						String ns = declaringNamespace(source.Project, name, own);
						if (ns != null)
							usings += (element.Language == "vbnet" ? "Imports " + ns : "using " + ns + ";") + "\n";
					}
				if (usings.Length > 0)
					source.Import(usings);
			}
		}

		/// <summary>The namespace of the project's sources that declares a type of the name (before its type arguments or array brackets), when it is not qualified and neither the element (named in full) nor a class or namespace around it declares one; else the namespace nearest the root of a referenced assembly of the project that declares one, when the project's sources declare none of the name; else null.</summary>
		private static String declaringNamespace(Elrevia.SCI.SciProject project, String type, String own)
		{
			String name = type == null ? "" : type.Split('<', '[', '(')[0].Trim(), library = null;
			for (String scope = own; name.Length > 0 && name.IndexOf('.') < 0 && scope.Length > 0; scope = scope.Substring(0, Math.Max(0, scope.LastIndexOf('.'))))
				if (project.FindClass(scope + "." + name) is Elrevia.SCI.SciClass declared && declared.Positions != null)
					return null;
			System.Collections.Generic.Queue<com.tormera.openapi.sci.SciNamespace> namespaces = new System.Collections.Generic.Queue<com.tormera.openapi.sci.SciNamespace>();
			namespaces.Enqueue((com.tormera.openapi.sci.SciNamespace)project.RootNamespace);
			while (name.Length > 0 && name.IndexOf('.') < 0 && namespaces.Count > 0)
			{
				com.tormera.openapi.sci.SciNamespace ns = namespaces.Dequeue();
				Elrevia.SCI.SciClass found = ns.getQualifiedName().Length == 0 ? null : project.FindClass(ns.getQualifiedName() + "." + name);
				if (found != null && found.Positions != null)
					return ns.getQualifiedName();
				if (found != null && library == null)
					library = ns.getQualifiedName();
				for (com.tormera.openapi.sci.@enum.SciNamespaceEnumeration inner = ns.namespaces(); inner.hasMoreElements(); )
					namespaces.Enqueue(inner.nextSciNamespace());
			}
			return library;
		}

		private static void setOperationNames()
		{
			setNames(operationNames);
		}

		private static void setConstructors()
		{
			setNames(constructorNames);
		}

		private static void setNames(Hashtable names)
		{
			Enumeration keys = names.keys();
			while (keys.hasMoreElements())
			{
				stepProgress();
				Entity element = (Entity)keys.nextElement();
				try
				{
					Renamer.setName(element, (String)names.get(element));
				}
				catch (XMIException exception)
				{
					report(exception);
				}
			}
		}

		/// <summary>
		/// Each classifier role (object) takes the classifier its base idref names.
		/// </summary>
		private static void setClassifierRoleBases()
		{
			Enumeration keys = classifierRoleBases.keys();
			while (keys.hasMoreElements())
			{
				stepProgress();
				XMIClassifierRole role = (XMIClassifierRole)keys.nextElement();
				try
				{
					role.setBase((String)classifierRoleBases.get(role));
				}
				catch (XMIException exception)
				{
					report(exception);
				}
			}
		}

		/// <summary>
		/// Applies the stereotypes: those met before their element (by the element's id) and those
		/// the elements asked for by the stereotype's id.
		/// </summary>
		private static void setStereotypes()
		{
			for (int index = 0; index < stereotypeIdrefs.size(); index++)
			{
				stepProgress();
				applyStereotype((XMIStereotype)stereotypeValues.elementAt(index), getElement((String)stereotypeIdrefs.elementAt(index)));
			}
			Enumeration keys = stereotypeRequests.keys();
			while (keys.hasMoreElements())
			{
				String elementId = (String)keys.nextElement();
				applyStereotype(getStereotypeById((String)stereotypeRequests.get(elementId)), getElement(elementId));
			}
		}

		private static void applyStereotype(XMIStereotype stereotype, Entity element)
		{
			if (stereotype == null || element == null || element.isDeleted())
			{
				return;
			}
			try
			{
				stereotype.setStereotype(element);
			}
			catch (XMIException exception)
			{
				report(exception);
			}
		}

		/// <summary>
		/// Puts the element of each stereotype-less XMI element registered by id (state machines,
		/// signals) under its id once the links exist.
		/// </summary>
		private static void setAdditionalElements()
		{
			Enumeration keys = xmiElements.keys();
			while (keys.hasMoreElements())
			{
				String id = (String)keys.nextElement();
				XMIElement element = (XMIElement)xmiElements.get(id);
				if (getElement(id) == null && element.getRwiElement() != null)
				{
					addElement(id, element.getRwiElement());
				}
			}
		}

		/// <summary>
		/// Tagged values whose element is known by this pass are set on it and dropped from the
		/// table; pass 2 reports the ones still unresolved.
		/// </summary>
		private static void setTaggedValues(int pass)
		{
			Enumeration keys = taggedValues.keys();
			Vector done = new Vector();
			while (keys.hasMoreElements())
			{
				stepProgress();
				String id = (String)keys.nextElement();
				XMITaggedValue taggedValue = (XMITaggedValue)taggedValues.get(id);
				Entity element = getElement(taggedValue.getReference());
				if (element == null)
				{
					if (pass == 2)
					{
						Diagnostic.print("Tagged value " + taggedValue.getTag() + " has no element " + taggedValue.getReference());
					}
					continue;
				}
				try
				{
					taggedValue.setTaggedValue(element);
				}
				catch (XMIException exception)
				{
					report(exception);
				}
				done.addElement(id);
			}
			for (int index = 0; index < done.size(); index++)
			{
				taggedValues.remove(done.elementAt(index));
			}
		}

		/// <summary>
		/// Links each imported note to the elements it annotates.
		/// </summary>
		private static void createNoteLinks()
		{
			for (int index = 0; index < noteLinks.size(); index++)
			{
				stepProgress();
				Object[] noteLink = (Object[])noteLinks.elementAt(index);
				XMIComment comment = (XMIComment)noteLink[0];
				Entity note = comment.getRwiElement();
				Entity annotated = getElement((String)noteLink[1]);
				if (note == null || annotated == null)
				{
					continue;
				}
				Entity template = note.getModel().createEntityTemplate();
				template.setObjectPropertyValue("Source", note);
				template.setObjectPropertyValue("Destination", annotated);
				if (((Container)note).canCreateChildEntity("Note Link", template))
				{
					((Container)note).createChildEntity("Note Link", template);
				}
			}
		}

		/// <summary>
		/// Called for each diagram of pass 2 before its content: the partitions (swimlanes) read so
		/// far are created on the diagram of the activity graph they belong to.
		/// </summary>
		public static void processPartitions()
		{
			Enumeration keys = partitions.keys();
			Vector done = new Vector();
			while (keys.hasMoreElements())
			{
				String id = (String)keys.nextElement();
				XMIPartition partition = (XMIPartition)partitions.get(id);
				try
				{
					if (partition.createRwiElement() != null)
					{
						done.addElement(id);
					}
				}
				catch (XMIException exception)
				{
					report(exception);
				}
			}
			for (int index = 0; index < done.size(); index++)
			{
				partitions.remove(done.elementAt(index));
			}
		}
	}
}
