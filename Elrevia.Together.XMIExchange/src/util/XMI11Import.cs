/*
 * Holds the shared state of an XMI 1.1 import in static fields and methods. While the document is
 * read, element handlers register parsed XMI objects, created model entities and pending
 * cross-references in id-keyed tables and FIFO queues, and later steps look them up by id. The
 * pass number set through setPass changes what some registrations record, so a second reading adds
 * what the first one skipped. After reading, afterImport turns the collected links, messages,
 * transitions, dependencies and flows into model elements in a fixed order. afterImport2 then
 * settles empty diagram references, second-pass tagged values, sequence numbers and note links.
 */
using com.ms.vjsharp.cor;
using System;
using java.util;
using Elrevia.Together.XMIExchange;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.handlers;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Enumeration = java.util.Enumeration;
using ModelEnumeration = Elrevia.Together.OpenAPI3.Model.Enums.Enumeration;

namespace Elrevia.Together.XMIExchange.util
{
	public partial class XMI11Import
	{
		/// <summary>
		/// Orders dotted sequence numbers by comparing their parts as integers from left to right.
		/// So "1.2" sorts before "1.10", unlike plain string order, and a number sorts before any
		/// longer number it is a prefix of. Both arguments must be strings; a part that
		/// Integer.parseInt cannot read throws NumberFormatException.
		/// </summary>
		public class SequenceNumberComparator : Comparator
		{
    		public virtual int compare(Object o1, Object o2)
    		{
    			String first = (String)o1;
    			String second = (String)o2;
    			StringTokenizer firstTokens = new StringTokenizer(first,".");
    			StringTokenizer secondTokens = new StringTokenizer(second,".");
    			int result = 0;
    			// Parts are compared in pairs until one side runs out or a pair differs. For
    			// example, "1.2" against "1.10": 1 equals 1, then 2 < 10 sets -1 and the loop
    			// stops.
    			while (firstTokens.hasMoreElements() && secondTokens.hasMoreElements() && result == 0)
    			{
    				String firstToken = firstTokens.nextToken();
    				String secondToken = secondTokens.nextToken();
    				int firstNumber = java.lang.Integer.parseInt(firstToken);
    				int secondNumber = java.lang.Integer.parseInt(secondToken);
    				if (firstNumber != secondNumber)
    				{
    					if (firstNumber > secondNumber)
    					{
    						result = 1;
    					}
    					else
    					{
    						result = - 1;
    					}
    				}
    			}
    			// When all shared parts are equal, the side with parts left over is greater:
    			// "1.2.1" against "1.2" gives 1, and equal lengths stay 0. StringTokenizer treats
    			// repeated dots as one delimiter, so "1..2" compares like "1.2".
    			if (result == 0)
    			{
    				if (firstTokens.hasMoreElements() && !secondTokens.hasMoreElements())
    				{
    					result = 1;
    				}					
    				if (!firstTokens.hasMoreElements() && secondTokens.hasMoreElements())
    				{
    					result = - 1;
    				}
    			}
    			return result;
    		}
		}


		
		/// <summary>
		/// Replacement modes. setReplacementType keeps only REPLACE and RENAME and stores every
		/// other value as NONE, so ADD_CONTENT and CANCEL_IMPORT are never kept in replacementType.
		/// </summary>
		public const int REPLACE = 1;
		public const int RENAME = 2;
		public const int NONE = 0;
		public const int ADD_CONTENT = 3;
		public const int CANCEL_IMPORT = 4;
		/// <summary>
		/// Current reading pass, read by addStereotype and addNoteLink to decide what to record. It
		/// starts at 1 and changes only through setPass.
		/// </summary>
		private static int currentPass = 1;
		/// <summary>
		/// Cleared as the last step of afterImport; if an earlier step throws, the assignment is
		/// not reached and the flag keeps its value.
		/// </summary>
		private static bool importRunning;
		/// <summary>
		/// Running total fed by addReferenceTime; nothing here resets it.
		/// </summary>
		private static long referenceTime;
		/// <summary>
		/// Diagram element to idref, filled by addEmptyReference and drained by setEmptyReferences
		/// in afterImport2.
		/// </summary>
		private static Hashtable emptyReferences;
		private static XMLParser parser;
		/// <summary>
		/// Starts as REPLACE (1) until setReplacementType changes it.
		/// </summary>
		private static int replacementType = 1;
		/// <summary>
		/// FIFO queue: getPackageInOrder hands entries back in the order addPackageInOrder received
		/// them. diagramsInOrder, diagramElementsInOrder and xmiElementsInOrder work the same way.
		/// </summary>
		private static ArrayList packagesInOrder;
		private static Hashtable parameters;
		private static Hashtable transitions;
		private static Hashtable partitions;
		private static Hashtable operationNames;
		private static Hashtable constructorNames;
		private static Vector elementsWithDiagramSet;
		private static int operationCounter;
		private static Hashtable generalizations;
		private static Hashtable notInProjectElements;
		private static Hashtable events;
		private static Hashtable dependencies;
		private static Hashtable datatypes;
		private static Hashtable xmiElements;
		private static Hashtable messages;
		/// <summary>
		/// Sequence number text to message entity. setSequenceNumbers walks it in the map's key
		/// order, and a number registered twice keeps only the entity registered last.
		/// </summary>
		private static TreeMap sequenceNumbers;
		private static Hashtable classifierRoleBases;
		private static Hashtable taggedValues;
		private static Hashtable references;
		private static Hashtable attributeTypes;
		/// <summary>
		/// Counter behind getTemporaryID; it only grows, so ids stay distinct for the life of the
		/// process.
		/// </summary>
		private static int temporaryIdCounter;
		private static Hashtable associations;
		private static Hashtable actions;
		private static Vector noteLinks;
		/// <summary>
		/// elementsById and idsByElement form a two-way map between XMI ids and model elements,
		/// kept in step by addElement and replaceElement.
		/// </summary>
		private static Hashtable elementsById;
		private static Hashtable idsByElement;
		private static Hashtable stereotypeRequests;
		private static Hashtable stereotypes;
		private static Hashtable stereotypesById;
		private static XMITransition currentTransition;
		/// <summary>
		/// stereotypeIdrefs and stereotypeValues are parallel vectors: entry i of one pairs with
		/// entry i of the other. They are filled only outside pass 1 and scanned by getStereotypes.
		/// </summary>
		private static Vector stereotypeIdrefs;
		private static Vector stereotypeValues;
		/// <summary>
		/// Referenced entity to a two-slot array {owner entity, property name}. There is one entry
		/// per referenced entity, so a second store for the same entity replaces the first.
		/// </summary>
		private static Hashtable uinReferences;
		private static bool javaNatureNeeded;
		private static bool skipJava;
		private static String exporterName;
		private static String exporterVersion;
		/// <summary>
		/// Every entity seen by isElementAlreadyCreated, which uses it to answer "seen before" on
		/// the second and later calls.
		/// </summary>
		private static ArrayList createdEntities;
		private static Hashtable additionalElements;
		private static ArrayList diagramsInOrder;
		private static ArrayList diagramElementsInOrder;
		private static ArrayList xmiElementsInOrder;
		/// <summary>
		/// idref to a list of reference collections. getReferenceById removes a key once its list
		/// empties, so a list found here is never empty.
		/// </summary>
		private static Hashtable referenceCollectionsById;
		private static Vector propertyIds;
		private static Vector eventIds;
		private static Hashtable flows;
		private static bool auxiliaryFlag;
		/// <summary>
		/// Nesting depth maintained by enterNode and leaveNode; isInsideNode reports whether it is
		/// positive.
		/// </summary>
		private static int nodeDepth;

		/// <summary>
		/// Called between readings of the document; addStereotype and addNoteLink behave
		/// differently in pass 1 and pass 2.
		/// </summary>
		public static void setPass(int pass)
		{
			currentPass = pass;
		}
		
		public static int getPass()
		{
			int result = currentPass;
			return result;
		}
		
		public static void addReferenceTime(long interval)
		{
			referenceTime = referenceTime + interval;
		}
		
		/// <summary>
		/// Chooses the entity that imported content should go into. A null container is returned
		/// unchanged. For a "vbnet" Project that cannot hold a Package directly, the first Package
		/// child is used instead. Any other "vbnet" container is kept, but its BIDIRECTIONAL
		/// property is removed first. Non-vbnet containers pass through untouched.
		/// </summary>
		private static Entity resolveVbNetContainer(Entity container)
		{
			Entity target = container;
			if (container != null)
			{
				String language = ((PropertyMap)container).getPropertyValue("$language");
				// All three conditions must hold to redirect. For example, a vbnet Project whose
				// canCreateChildEntity("Package") is false goes to findFirstPackage; a vbnet
				// Project that can create packages falls to the else branch.
				if (String.Equals("vbnet", language) && String.Equals("Project", ((Entity)container).getUniqueName().getMetaclass()) && !((Container)container).canCreateChildEntity("Package", (Entity)null))
				{
					target = findFirstPackage(container);
				}
				else
				{
					if (String.Equals("vbnet", language))
					{
						((PropertyMap)container).removePropertyValue("BIDIRECTIONAL");
					}
				}
			}
			Entity result = target;
			return result;
		}
		
		/// <summary>
		/// Returns the first direct child whose metaclass is "Package", in the order childEntities
		/// yields them. If there is none, it returns the container itself, so the caller always
		/// gets a usable entity.
		/// </summary>
		private static Entity findFirstPackage(Entity container)
		{
			EntityEnumeration children = ((Container)container).childEntities();
			while (((ModelEnumeration)children).hasMoreElements())
			{
				Entity child = children.next();
				if (String.Equals("Package", ((Entity)child).getUniqueName().getMetaclass()))
				{
					Entity package = child;
					return package;
				}
			}
			Entity result = container;
			return result;
		}
		
		/// <summary>
		/// Resolves everything collected during reading, in a fixed order. Parameters, attribute
		/// types, operation and constructor names are settled before links are built.
		/// Generalizations, associations, classifier role bases, messages and transitions are
		/// created before setStereotypes runs, so those created elements exist when stereotypes are
		/// applied. Dependencies and flows come after it; createDependencies applies its own
		/// stereotypes itself. Tagged values run last as step 1 of 2. Each step is declared to
		/// throw XMIException, which stops the remaining steps.
		/// </summary>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
			public static void afterImport()
		{
			setParameters();
			setAttributeTypes();
			setOperationNames();
			setConstructors();
			importTypeNamespaces();
			createGeneralizations();
			createAssociations();
			setClassifierRoleBases();
			createMessages();
			createTransitions();
			setStereotypes();
			setAdditionalElements();
			createDependencies();
			createFlows();
			// The argument selects the first of two tagged-value rounds; afterImport2 runs round 2
			// after empty references are set.
			setTaggedValues(1);
			importRunning = false;
		}
		
		/// <summary>
		/// Second resolution round, meant to follow afterImport. Empty diagram references are set
		/// first, then tagged values round 2, then sequence numbers, then note links.
		/// </summary>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")] 
			public static void afterImport2()
		{
			setEmptyReferences();
			setTaggedValues(2);
			setSequenceNumbers();
			createNoteLinks();
		}
		
		/// <summary>
		/// Creates the queue lazily on first use, then appends, so entries come back out in
		/// insertion order.
		/// </summary>
		public static void addPackageInOrder(Object pkg)
		{
			if (packagesInOrder == null)
			{
				packagesInOrder = new ArrayList();
			}
			packagesInOrder.add(pkg);
		}
		
		/// <summary>
		/// Removes and returns the head of the queue, or null if nothing was ever queued. Once the
		/// list exists, calling this on an empty queue throws from get(0), so calls must not
		/// outnumber the adds.
		/// </summary>
		public static Object getPackageInOrder()
		{
			Object package = null;
			if (packagesInOrder != null)
			{
				package = packagesInOrder.get(0);
				packagesInOrder.remove(0);
			}
			Object result = package;
			return result;
		}
		
		/// <summary>
		/// Same lazy FIFO as addPackageInOrder; isDiagramsAbsent reports whether this queue is
		/// missing or empty.
		/// </summary>
		public static void addDiagramInOrder(Object diagram)
		{
			if (diagramsInOrder == null)
			{
				diagramsInOrder = new ArrayList();
			}
			diagramsInOrder.add(diagram);
		}
		
		/// <summary>
		/// Removes and returns the head, or null if nothing was ever queued; an existing but
		/// emptied list throws from get(0).
		/// </summary>
		public static Object getDiagramInOrder()
		{
			Object diagram = null;
			if (diagramsInOrder != null)
			{
				diagram = diagramsInOrder.get(0);
				diagramsInOrder.remove(0);
			}
			Object result = diagram;
			return result;
		}
		
		public static void addDiagramElementInOrder(Object diagramElement)
		{
			if (diagramElementsInOrder == null)
			{
				diagramElementsInOrder = new ArrayList();
			}
			diagramElementsInOrder.add(diagramElement);
		}
		
		public static Object getDiagramElementInOrder()
		{
			Object diagramElement = null;
			if (diagramElementsInOrder != null)
			{
				diagramElement = diagramElementsInOrder.get(0);
				diagramElementsInOrder.remove(0);
			}
			Object result = diagramElement;
			return result;
		}
		
		public static void addXMIElementInOrder(Object xmiElement)
		{
			if (xmiElementsInOrder == null)
			{
				xmiElementsInOrder = new ArrayList();
			}
			xmiElementsInOrder.add(xmiElement);
		}
		
		public static Object getXMIElementInOrder()
		{
			Object xmiElement = null;
			if (xmiElementsInOrder != null)
			{
				xmiElement = xmiElementsInOrder.get(0);
				xmiElementsInOrder.remove(0);
			}
			Object result = xmiElement;
			return result;
		}
		
		/// <summary>
		/// Appends the collection to the list kept for idref, creating the table and the list on
		/// first use. Repeated idrefs and repeated collections are both kept.
		/// </summary>
		public static void storeReferenceById(ReferenceCollection diagram, String idref)
		{
			if (referenceCollectionsById == null)
			{
				referenceCollectionsById = new Hashtable();
			}
			if (!referenceCollectionsById.containsKey(idref))
			{
				ArrayList list = new ArrayList();
				referenceCollectionsById.put(idref, list);
			}
			((ArrayList)referenceCollectionsById.get(idref)).add(diagram);
		}
		
		/// <summary>
		/// Takes one collection stored under idref out of the table. With a metaclass, it returns
		/// the first collection that can create a child of that metaclass and removes it. With a
		/// null metaclass, it removes and returns the head unconditionally. It returns null when
		/// the table, the idref or a matching collection is missing.
		/// </summary>
		public static ReferenceCollection getReferenceById(String idref, String metaclass)
		{
			ReferenceCollection found = null;
			if (referenceCollectionsById != null)
			{
				ArrayList list = (ArrayList)referenceCollectionsById.get(idref);
				if (list != null)
				{
					if (metaclass != null)
					{
						Iterator iterator = ((AbstractList)list).iterator();
						while (iterator.hasNext() && found == null)
						{
							ReferenceCollection candidate = (ReferenceCollection)iterator.next();
							if (candidate != null && ((Container)candidate).canCreateChildEntity(metaclass, (Entity)null))
							{
								found = candidate;
							}
						}
						// Removes the returned entry so the same collection is not handed out
						// twice for the same idref.
						int index = list.indexOf(found);
						if (index >= 0)
						{
							list.remove(index);
						}
					}
					else
					{
						found = (ReferenceCollection)list.get(0);
						list.remove(0);
					}
					// Dropping emptied lists keeps the invariant that any stored list has an
					// element, which makes the get(0) in the no-metaclass branch reliable.
					if (list.isEmpty())
					{
						referenceCollectionsById.remove(idref);
					}
				}
			}
			ReferenceCollection result = found;
			return result;
		}
		
		private static Entity lookupEntity(String name, Entity container)
		{
			Entity found = null;
			Entity result = found;
			return result;
		}
		
		/// <summary>
		/// For each stored pair, writes the referenced entity's unique name, as a string, into the
		/// named property of the owner. This lets a property point at an element that did not exist
		/// when the property was read. Entries whose unique name is null are skipped.
		/// </summary>
		public static void setRealUINReferences()
		{
			if (uinReferences != null)
			{
				Enumeration keys = uinReferences.keys();
				while (keys.hasMoreElements())
				{
					Entity referenced = (Entity)keys.nextElement();
					Object[] target = (Object[])uinReferences.get(referenced);
					Entity owner = (Entity)target[0];
					String propertyName = (String)target[1];
					Entity realReferenced = realEntity(referenced);
					UniqueName uniqueName = ((Entity)realReferenced).getUniqueName();
					if (uniqueName != null)
					{
						((PropertyMap)realEntity(owner)).setPropertyValue(propertyName, uniqueName.ToString());
					}
				}
			}
		}
		
		/// <summary>
		/// template1 is the referenced entity, and template2 is {owner entity, property name} as
		/// read back by setRealUINReferences. A second call for the same entity replaces the first.
		/// </summary>
		public static void storeUINReferences(Entity template1, Object[] template2)
		{
			if (uinReferences == null)
			{
				uinReferences = new Hashtable();
			}
			uinReferences.put(template1, template2);
		}
		
		/// <summary>
		/// Rebinds both ends of the link: source first, then destination, each passed to
		/// setParticipants together with the result of realEntity for it.
		/// </summary>
		private static void updateLinkParticipants(String name, Entity link)
		{
			Entity participant = (Entity)((Link)link).Source;
			Entity realParticipant = realEntity(participant);
			((Link)link).setParticipants(participant, realParticipant);
			participant = (Entity)((Link)link).Destination;
			realParticipant = realEntity(participant);
			((Link)link).setParticipants(participant, realParticipant);
		}
		
		/// <summary>
		/// Copies each name/value pair from the enumeration onto the element. A pair is applied
		/// only where canSetPropertyValue accepts it; rejected pairs are skipped without error.
		/// debugPrint only adds diagnostic output.
		/// </summary>
		public static void updateProperties(Entity element, Enumeration oldProperties, bool debugPrint)
		{
			while (oldProperties.hasMoreElements())
			{
				Property property = (Property)oldProperties.nextElement();
				String name = property.getName();
				String value = property.getValue();
				if (debugPrint)
				{
					Diagnostic.print(">>> NAME " + name);
				}
				if (debugPrint)
				{
					Diagnostic.print(">>> NOT FOUND");
                }
                PropertyMap pm = (PropertyMap)element;
                // Checking first keeps a read-only or unknown property from failing the whole
                // copy.
                if (pm.canSetPropertyValue(name, value))
                {
                    if (debugPrint)
                    {
                        Diagnostic.print(">>> TRY TO SET " + name + " to " + value);
                    }
                    pm.setPropertyValue(name, value);
                    if (debugPrint)
                    {
                        Diagnostic.print(">>> SET " + name + " to " + value);
                    }
                }
                else if (debugPrint)
                {
                    Diagnostic.print(">>> CAN'T SET");
                }
                continue;
            }
        }

        /// <summary>
        /// Snapshots every property of the element into a new Vector. Its elements() fits the
        /// Enumeration parameter of updateProperties.
        /// </summary>
        public static Vector storeProperties(Entity element)
        {
            Vector stored = new Vector();
            PropertyEnumeration properties = ((PropertyMap)element).properties();
            while (((ModelEnumeration)properties).hasMoreElements())
            {
                Property property = properties.next();
                stored.addElement(property);
                continue;
            }
            Vector result = stored;
            return result;
        }

        /// <summary>
        /// Registers the id and the element in both directions. A null element is ignored.
        /// Re-adding an id points it at the new element, but the earlier element keeps its reverse
        /// entry.
        /// </summary>
        public static void addElement(String id, Entity element)
        {
            if (element == null)
            {
                return;
            }
            elementsById.put(id, element);
            idsByElement.put(element, id);
            return;
        }

        /// <summary>
        /// Returns the element it is given; getElement, setRealUINReferences and
        /// updateLinkParticipants route entities through it.
        /// </summary>
        public static Entity realEntity(Entity element)
        {
            Entity real = element;
            Entity result = real;
            return result;
        }

        /// <summary>
        /// Looks up the element registered for id; null when the table is missing, the id is null
        /// or the id is unknown.
        /// </summary>
        public static Entity getElement(String id)
        {
            Entity result;
            if (elementsById == null || id == null)
            {
                result = null;
            }
            else
            {
                result = realEntity((Entity)elementsById.get(id));
            }
            return result;
        }

        /// <summary>
        /// Reverse lookup of addElement; null for an unregistered or null element.
        /// </summary>
        public static String getElementID(Object element)
        {
            String result;
            if (idsByElement == null || element == null)
            {
                result = null;
            }
            else
            {
                result = (String)idsByElement.get(element);
            }
            return result;
        }

        /// <summary>
        /// Moves the id from the old element to the new one in both maps, so later lookups by id or
        /// by element see the replacement. Nothing changes when newElement is null or the old
        /// element has no id.
        /// </summary>
        public static void replaceElement(Object element, Object newElement)
        {
            if (newElement != null)
            {
                String id = getElementID(element);
                if (id != null)
                {
                    idsByElement.remove(element);
                    idsByElement.put(newElement, id);
                    elementsById.remove(id);
                    elementsById.put(id, newElement);
                }
            }
        }

        /// <summary>
        /// One request per element id; a later request for the same element replaces the earlier
        /// one.
        /// </summary>
        public static void addStereotypeSeeks(String elementId, String stereotypeId)
        {
            Diagnostic.print("Adding stereotype request " + elementId + " : " + stereotypeId);
            stereotypeRequests.put(elementId, stereotypeId);
            return;
        }

        /// <summary>
        /// Returns the prefix before the first colon: "UML:Class" gives "UML". A null name or a
        /// name without a colon gives "".
        /// </summary>
        public static String getNamespace(String qName)
        {
            int separator;
            String result;
            if (qName == null)
            {
                result = "";
            }
            else
            {
                separator = qName.IndexOf(":");
                if (separator == - 1)
                {
                    result = "";
                }
                else
                {
                    result = qName.Substring(0, separator);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the text after the first colon: "UML:Class" gives "Class". A null name or a name
        /// without a colon gives "", not the name itself.
        /// </summary>
        public static String getLocalName(String qName)
        {
            int separator;
            String result;
            if (qName == null)
            {
                result = "";
            }
            else
            {
                separator = qName.IndexOf(":");
                if (separator == - 1)
                {
                    result = "";
                }
                else
                {
                    result = qName.Substring(separator + 1);
                }
            }
            return result;
        }

        public static String getUMLNamespace()
        {
            String result = "UML";
            return result;
        }

        /// <summary>
        /// Two things are recorded here. The keyed table holds one stereotype per idref, and a
        /// later call replaces the earlier one. The parallel vectors keep every pair, which lets
        /// getStereotypes return all stereotypes for one idref. In pass 1 only the keyed table is
        /// filled, so that an element read in pass 2 before its stereotype finds it; the pairs are
        /// kept once, in pass 2.
        /// </summary>
        public static void addStereotype(String idref, XMIStereotype xmiStereotype)
        {
            Diagnostic.print("Adding stereotype " + idref + " : " + xmiStereotype.getName());
            stereotypes.put(idref, xmiStereotype);
            if (getPass() == 1)
                return;
            stereotypeIdrefs.addElement(idref);
            stereotypeValues.addElement(xmiStereotype);
            return;
        }

        /// <summary>
        /// Keyed by the stereotype's own id, separate from the idref-keyed tables filled by
        /// addStereotype.
        /// </summary>
        public static void addStereotypeById(String id, XMIStereotype xmiStereotype)
        {
            Diagnostic.print("Adding stereotype by ID " + id + " : " + xmiStereotype.getName());
            stereotypesById.put(id, xmiStereotype);
            return;
        }

        /// <summary>
        /// Records the comment and idref pair only in pass 2, so a comment read in both passes is
        /// linked once.
        /// </summary>
        public static void addNoteLink(XMIComment xmiComment, String idref)
        {
            if (getPass() == 2)
            {
                noteLinks.addElement(new Object[] { xmiComment, idref });
            }
            return;
        }

        public static void addAction(String id, XMIAction xmiAction)
        {
            actions.put(id, xmiAction);
            return;
        }

        public static void addAssociation(String id, XMIAssociation xmiAssociation)
        {
            Diagnostic.print("Adding association, id = " + id);
            associations.put(id, xmiAssociation);
            return;
        }

        /// <summary>
        /// Each call yields a new id: "temporaryID1", then "temporaryID2", and so on.
        /// </summary>
        public static String getTemporaryID()
        {
            temporaryIdCounter++;
            String result = "temporaryID" + temporaryIdCounter;
            return result;
        }

        public static XMIStereotype getStereotype(String idref)
        {
            XMIStereotype result;
            if (stereotypes == null || idref == null)
            {
                result = null;
            }
            else
            {
                result = (XMIStereotype)stereotypes.get(idref);
            }
            return result;
        }

        /// <summary>
        /// Scans the parallel vectors in insertion order and returns every stereotype paired with
        /// idref. No match gives an empty enumeration; a null idref or missing vectors give null.
        /// Since the pairs are stored only outside pass 1, a call during pass 1 finds nothing.
        /// </summary>
        public static Enumeration getStereotypes(String idref)
        {
            Vector matches;
            int index;
            Enumeration result;
            if (stereotypeIdrefs == null || stereotypeValues == null || idref == null)
            {
                result = null;
            }
            else
            {
                matches = new Vector();
                for (index = 0; index < stereotypeIdrefs.size(); index++)
                {
                    if (String.Equals(idref, (String)stereotypeIdrefs.elementAt(index)))
                    {
                        matches.addElement(stereotypeValues.elementAt(index));
                    }
                }
                result = matches.elements();
            }
            return result;
        }

        public static XMIStereotype getStereotypeById(String id)
        {
            XMIStereotype result;
            if (stereotypesById == null || id == null)
            {
                result = null;
            }
            else
            {
                result = (XMIStereotype)stereotypesById.get(id);
            }
            return result;
        }

        /// <summary>
        /// Removes only the keyed entry; pairs already in the parallel vectors stay, so
        /// getStereotypes can still return this stereotype.
        /// </summary>
        public static void removeStereotype(String idref)
        {
            if (stereotypes == null)
            {
                return;
            }
            stereotypes.remove(idref);
            return;
        }

        public static void addAttributeType(Entity rwiElement, String typeID)
        {
            attributeTypes.put(rwiElement, typeID);
            return;
        }

        public static void addDependency(String id, XMIDependency xmiDependency)
        {
            dependencies.put(id, xmiDependency);
            return;
        }

        public static XMIDependency getDependency(String id)
        {
            XMIDependency result;
            if (dependencies == null)
            {
                result = null;
            }
            else
            {
                result = (XMIDependency)dependencies.get(id);
            }
            return result;
        }

        public static void removeStereotypeById(String id)
        {
            if (stereotypesById == null)
            {
                return;
            }
            stereotypesById.remove(id);
            return;
        }

        /// <summary>
        /// Keyed by id; a second flow with the same id replaces the first before createFlows runs.
        /// </summary>
        public static void addFlow(String id, XMIFlow xmiFlow)
        {
            flows.put(id, xmiFlow);
            return;
        }

        /// <summary>
        /// Creates a model element for every collected flow. The enumeration order of a Hashtable
        /// is unspecified, so flows are not created in reading order.
        /// </summary>
        private static void createFlows()
        {
            Diagnostic.print("Creating flows");
            Enumeration elements = flows.elements();
            while (elements.hasMoreElements())
            {
                // The progress step is counted before the attempt, so a failing flow still
                // advances progress by one, matching the per-entry count in countFirstPassSteps.
                XMIProgressIndicator.getProgress().setProgress(null, XMIProgressIndicator.getProgress().getCurStepCount() + 1);
                try
                {
                    XMIFlow flow = (XMIFlow)elements.nextElement();
                    Diagnostic.print("Creating flow ");
                    flow.createRwiElement();
                }
                catch (XMIException exception)
                {
                    // The error is reported and the loop continues, so one bad flow does not stop
                    // the others from being created.
                    new XMIErrorHandler().error(exception);
                    Diagnostic.printError(exception);
                }
                continue;
            }
        }

        public static XMIAction getAction(String idref)
        {
            XMIAction result;
            if (actions == null || idref == null)
            {
                result = null;
            }
            else
            {
                result = (XMIAction)actions.get(idref);
            }
            return result;
        }

        public static Hashtable getActions()
        {
            Hashtable result = actions;
            return result;
        }

        /// <summary>
        /// Tests and records in one call: the first call for an entity records it and returns
        /// false, and later calls return true. A null reference returns false and records nothing.
        /// </summary>
        public static bool isElementAlreadyCreated(Reference reference)
        {
            bool created = false;
            if (reference != null)
            {
                Entity entity = reference.getEntity();
                if (createdEntities == null)
                {
                    createdEntities = new ArrayList();
                }
                if (!createdEntities.contains(entity))
                {
                    createdEntities.add(entity);
                }
                else
                {
                    created = true;
                }
            }
            bool result = created;
            return result;
        }

        /// <summary>
        /// Null ids or references are ignored; a repeated id keeps the latest reference.
        /// </summary>
        public static void addReference(String id, Reference reference)
        {
            if (reference == null || id == null)
            {
                return;
            }
            references.put(id, reference);
            return;
        }

        public static void addTaggedValue(String id, XMITaggedValue xmiTaggedValue)
        {
            taggedValues.put(id, xmiTaggedValue);
            return;
        }

        public static void addBase(XMIClassifierRole xmiObject, String idref)
        {
            classifierRoleBases.put(xmiObject, idref);
            return;
        }

        public static void addMessage(String id, XMIMessage xmiMessage)
        {
            messages.put(id, xmiMessage);
            return;
        }

        /// <summary>
        /// Only styles starting with "Message" that contain "SQN=" are used.
        /// </summary>
        public static void addMessageReference(Reference reference, String style)
        {
            if (reference == null || style == null || !style.StartsWith("Message"))
            {
                return;
            }
            Diagnostic.print("addMessageReference(" + reference.getEntity().getUniqueName().getName() + ", " + style + ")");
            // The text after the last "SQN=" is cut at its first comma and trimmed. For example,
            // "Message,SQN=1.2,x" gives "1.2". The map is keyed by that number, so two messages
            // with the same number keep only the later one.
            int position = style.LastIndexOf("SQN=");
            if (position > - 1)
            {
                String number = style.Substring(position + 4);
                position = number.IndexOf(",");
                // With no comma after the number, the rest of the style is used as it is, without
                // Trim. A comma right after "SQN=" leaves the remainder, comma included.
                if (position > 0)
                {
                    number = number.Substring(0, position).Trim();
                }
                Diagnostic.print("add SequenceNumber for " + ((PropertyMap)reference.getEntity()).getPropertyValue("$name") + " to " + number);
                sequenceNumbers.put(number, reference.getEntity());
            }
            return;
        }

        /// <summary>
        /// Same parsing and registration as the Reference overload, but the entity is given
        /// directly instead of being taken from a reference.
        /// </summary>
        public static void addMessageReference(Entity entity, String style)
        {
            if (entity == null || style == null || !style.StartsWith("Message"))
            {
                return;
            }
            Diagnostic.print("addMessageReference(" + entity.getUniqueName().getName() + ", " + style + ")");
            int position = style.LastIndexOf("SQN=");
            if (position > - 1)
            {
                String number = style.Substring(position + 4);
                position = number.IndexOf(",");
                if (position > 0)
                {
                    number = number.Substring(0, position).Trim();
                }
                Diagnostic.print("add SequenceNumber for " + ((PropertyMap)entity).getPropertyValue("$name") + " to " + number);
                sequenceNumbers.put(number, entity);
            }
            return;
        }

        /// <summary>
        /// Writes each collected number into its entity's SequenceNumber property in the map's key
        /// order. Entities whose current value already equals the number are left untouched.
        /// </summary>
        private static void setSequenceNumbers()
        {
            if (sequenceNumbers != null)
            {
                Iterator keys = sequenceNumbers.keySet().iterator();
                while (keys.hasNext())
                {
                    String number = (String)keys.next();
                    Entity entity = (Entity)sequenceNumbers.get(number);

					String current = ((PropertyMap)entity).getPropertyValue("SequenceNumber");

					Diagnostic.print("Set SequenceNumber for " + ((Element)entity).getUniqueName().getName() + "(" + current + ") to " + number);
                    // Skipping equal values avoids rewriting a property that already holds the
                    // target number.
                    if (String.Equals(number, current))
                    {
                        continue;
                    }

	                Property property = ((PropertyMap)entity).setPropertyValue("SequenceNumber", number);
                    continue;
                }
            }
            return;
        }

        

        public static void addXMIElement(String id, XMIElement xmiElement)
        {
            xmiElements.put(id, xmiElement);
            return;
        }

        /// <summary>
        /// Maps a datatype id to its name; getDatatype reads it back, and a repeated id keeps the
        /// latest name.
        /// </summary>
        public static void addDatatype(String id, String name)
        {
            Diagnostic.print("Adding datatype " + id + " " + name);
            datatypes.put(id, name);
            return;
        }

        public static String getDatatype(String id)
        {
            String result;
            if (datatypes == null || id == null)
            {
                result = null;
            }
            else
            {
                result = (String)datatypes.get(id);
            }
            return result;
        }

        public static void addEvent(String id, XMIEvent xmiEvent)
        {
            events.put(id, xmiEvent);
            return;
        }

        public static XMINotInProjectElement getNotInProjectElement(String id)
        {
            XMINotInProjectElement result;
            if (xmiElements == null || id == null)
            {
                result = null;
            }
            else
            {
                result = (XMINotInProjectElement)notInProjectElements.get(id);
            }
            return result;
        }

        public static void addGeneralization(String id, XMIGeneralization xmiGeneralization)
        {
            Diagnostic.print("Adding generalization, id = " + id + "; " + xmiGeneralization);
            generalizations.put(id, xmiGeneralization);
            return;
        }

        public static void addOperation(Entity rwiElement, String name)
        {
            operationNames.put(rwiElement, name);
            return;
        }

        public static void addConstructor(Entity rwiElement, String name)
        {
            constructorNames.put(rwiElement, name);
            return;
        }

        public static void addParameter(XMIParameter parameter, Entity element)
        {
            if (parameter == null || element == null)
            {
                return;
            }
            parameters.put(parameter, element);
            return;
        }

        public static XMIAssociation getAssociation(String id)
        {
            XMIAssociation result;
            if (associations == null || id == null)
            {
                result = null;
            }
            else
            {
                result = (XMIAssociation)associations.get(id);
            }
            return result;
        }

        public static XMIGeneralization getGeneralization(String id)
        {
            XMIGeneralization result;
            if (generalizations == null || id == null)
            {
                result = null;
            }
            else
            {
                result = (XMIGeneralization)generalizations.get(id);
            }
            return result;
        }

        public static XMITransition getTransition(String id)
        {
            XMITransition result;
            if (transitions == null || id == null)
            {
                result = null;
            }
            else
            {
                result = (XMITransition)transitions.get(id);
            }
            return result;
        }

        public static Enumeration getTransitions()
        {
            Enumeration result;
            if (transitions == null)
            {
                result = null;
            }
            else
            {
                result = transitions.elements();
            }
            return result;
        }

        /// <summary>
        /// Besides registering by id, remembers this as the current transition, so
        /// getCurrentTransition returns the transition added most recently.
        /// </summary>
        public static void addTransition(String id, XMITransition xmiTransition)
        {
            transitions.put(id, xmiTransition);
            currentTransition = xmiTransition;
            return;
        }

        public static XMITransition getCurrentTransition()
        {
            XMITransition result = currentTransition;
            return result;
        }

        /// <summary>
        /// Appends without checking for duplicates; isProperty scans the vector linearly.
        /// </summary>
        public static void addProperty(String idref)
        {
            propertyIds.addElement(idref);
            return;
        }

        public static bool isProperty(String id)
        {
            bool result = propertyIds.contains(id);
            return result;
        }

        /// <summary>
        /// Same pattern as addProperty, for event ids checked by isEvent.
        /// </summary>
        public static void addEvent(String idref)
        {
            eventIds.addElement(idref);
        }

        public static bool isEvent(String id)
        {
            return eventIds.contains(id);
        }

        public static void addPartition(String id, XMIPartition xmiPartition)
        {
            partitions.put(id, xmiPartition);
            return;
        }

        public static void addNotInProjectElement(String id, XMINotInProjectElement xmiElement)
        {
            notInProjectElements.put(id, xmiElement);
            return;
        }

        public static XMIElement getXMIElement(String id)
        {
            XMIElement result;
            if (xmiElements == null || id == null)
            {
                result = null;
            }
            else
            {
                result = (XMIElement)xmiElements.get(id);
            }
            return result;
        }

        public static String getNotInProjectElementName(String id)
        {
            String result;
            if (xmiElements == null || id == null)
            {
                result = null;
            }
            else
            {
                XMINotInProjectElement element = (XMINotInProjectElement)notInProjectElements.get(id);
                if (element != null)
                {
                    result = element.getElementName();
                }
                else
                {
                    result = null;
                }
            }
            return result;
        }

        public static Reference getReference(String id)
        {
            Reference result;
            if (references == null || id == null)
            {
                result = null;
            }
            else
            {
                result = (Reference)references.get(id);
            }
            return result;
        }

        public static XMIEvent getEvent(String idref)
        {
            XMIEvent result;
            if (events == null || idref == null)
            {
                result = null;
            }
            else
            {
                result = (XMIEvent)events.get(idref);
            }
            return result;
        }

        public static XMIMessage getMessage(String idref)
        {
            XMIMessage result;
            if (messages == null || idref == null)
            {
                result = null;
            }
            else
            {
                result = (XMIMessage)messages.get(idref);
            }
            return result;
        }

        /// <summary>
        /// Each call yields a fresh placeholder name: "operation1", then "operation2", and so on.
        /// </summary>
        public static String getTemporaryOperationName()
        {
            operationCounter++;
            String result = "operation" + operationCounter;
            return result;
        }

        /// <summary>
        /// True when the diagram queue was never created or has been drained by getDiagramInOrder.
        /// </summary>
        public static bool isDiagramsAbsent()
        {
            int absent;
            if (diagramsInOrder != null && diagramsInOrder.size() != 0)
            {
                absent = 0;
            }
            else
            {
                absent = 1;
            }
            bool result = absent != 0;
            return result;
        }

        /// <summary>
        /// Returns the first child reference collection whose metaclass is "Package Diagram", or
        /// null if the element has none.
        /// </summary>
        public static Entity getDefaultReferenceCollection(Entity element)
        {
            ReferenceCollectionEnumeration collections = ((Container)element).childReferenceCollections();
            while (((ModelEnumeration)collections).hasMoreElements())
            {
                ReferenceCollection collection = collections.next();
                String metaclass = ((Element)collection).getUniqueName().getMetaclass();
                if (String.Equals("Package Diagram", metaclass))
                {
                    Entity found = collection;
                    return found;
                }
            }
            Entity result = null;
            return result;
        }

        /// <summary>
        /// Creates a child reference collection of the given shape type only where the owner allows
        /// one; otherwise it returns null and creates nothing.
        /// </summary>
        public static Entity createRwiDiagram(Entity rwiOwner, String shapeType)
        {
            Diagnostic.print("New XMI11import.createRwiDiagram() " + shapeType);
            Entity diagram = null;
            if (((Container)rwiOwner).canCreateChildReferenceCollection(shapeType, (ReferenceCollection)null))
            {
                diagram = ((Container)rwiOwner).createChildReferenceCollection(shapeType, (ReferenceCollection)null);
            }
            Entity result = diagram;
            return result;
			}
        
        /// <summary>
        /// Creates every collected generalization with one progress step each; an XMIException is
        /// reported and the loop moves on to the next entry.
        /// </summary>
        private static void createGeneralizations()
        {
            Diagnostic.print("Creating generalization links");
            Enumeration elements = generalizations.elements();
            while (elements.hasMoreElements())
            {
                XMIProgressIndicator.getProgress().setProgress(null, XMIProgressIndicator.getProgress().getCurStepCount() + 1);
                try
                {
                    XMIGeneralization generalization = (XMIGeneralization)elements.nextElement();
                    Diagnostic.print("Creating generalization " + generalization.getId());
                    generalization.createRwiElement();
                }
                catch (XMIException exception)
                {
                    new XMIErrorHandler().error(exception);
                    Diagnostic.printError(exception);
                }
                continue;
            }
        }

        /// <summary>
        /// Same per-entry loop as createGeneralizations, applied to associations.
        /// </summary>
        private static void createAssociations()
        {
            Diagnostic.print("Creating association links");
            Enumeration elements = associations.elements();
            while (elements.hasMoreElements())
            {
                XMIProgressIndicator.getProgress().setProgress(null, XMIProgressIndicator.getProgress().getCurStepCount() + 1);
                try
                {
                    XMIAssociation association = (XMIAssociation)elements.nextElement();
                    Diagnostic.print("Creating associaiton " + association.ToString());
                    association.createRwiElement();
                }
                catch (XMIException exception)
                {
                    new XMIErrorHandler().error(exception);
                    Diagnostic.printError(exception);
                }
                continue;
            }
        }

        private static void createMessages()
        {
            Diagnostic.print("Creating messages");
            Enumeration elements = messages.elements();
            while (elements.hasMoreElements())
            {
                XMIProgressIndicator.getProgress().setProgress(null, XMIProgressIndicator.getProgress().getCurStepCount() + 1);
                try
                {
                    XMIMessage message = (XMIMessage)elements.nextElement();
                    Diagnostic.print("Creating message ");
                    message.createRwiElement();
                }
                catch (XMIException exception)
                {
                    new XMIErrorHandler().error(exception);
                    Diagnostic.printError(exception);
                }
                continue;
            }
        }

        private static void createTransitions()
        {
            Diagnostic.print("Creating transitions");
            Enumeration elements = transitions.elements();
            while (elements.hasMoreElements())
            {
                XMIProgressIndicator.getProgress().setProgress(null, XMIProgressIndicator.getProgress().getCurStepCount() + 1);
                try
                {
                    XMITransition transition = (XMITransition)elements.nextElement();
                    Diagnostic.print("Creating transition ");
                    transition.createRwiElement();
                }
                catch (XMIException exception)
                {
                    new XMIErrorHandler().error(exception);
                    Diagnostic.printError(exception);
                }
                continue;
            }
        }

        /// <summary>
        /// Creates each dependency, then applies every stereotype recorded for its id in pass 2.
        /// Each time a stereotype is applied, the dependency id is registered to the created
        /// element through addElement, so later id lookups find it.
        /// </summary>
        private static void createDependencies()
        {
            Diagnostic.print("Creating dependencies");
            Enumeration elements = dependencies.elements();
            while (elements.hasMoreElements())
            {
                XMIProgressIndicator.getProgress().setProgress(null, XMIProgressIndicator.getProgress().getCurStepCount() + 1);
                try
                {
                    XMIDependency dependency = (XMIDependency)elements.nextElement();
                    Diagnostic.print("Creating dependency " + dependency.getId());
                    dependency.createRwiElement();
                    // Stereotypes are applied here because setStereotypes runs in afterImport
                    // before dependencies exist.
                    Enumeration dependencyStereotypes = getStereotypes(dependency.getId());
                    while (dependencyStereotypes.hasMoreElements())
                    {
                        XMIStereotype stereotype = (XMIStereotype)dependencyStereotypes.nextElement();
                        Entity rwiElement = dependency.getRwiElement();
                        if (stereotype != null && rwiElement != null)
                        {
                            Diagnostic.print("Setting stereotype " + stereotype.getName() + " to " + ((PropertyMap)rwiElement).getPropertyValue("$name"));
                            stereotype.setStereotype(rwiElement);
                            addElement(dependency.getId(), rwiElement);
                        }
                    }
                }
                catch (XMIException exception)
                {
                    new XMIErrorHandler().error(exception);
                    Diagnostic.printError(exception);
                }
                continue;
            }
        }

        /// <summary>
        /// Ignored when the element is null or the tracking vector is missing; duplicates are
        /// appended again.
        /// </summary>
        public static void addDiagramSetFor(Entity element)
        {
            if (elementsWithDiagramSet == null || element == null)
            {
                return;
            }
            elementsWithDiagramSet.addElement(element);
            return;
        }

        public static bool isDiagramSet(Entity element)
        {
            bool result;
            if (elementsWithDiagramSet == null || element == null)
            {
                result = false;
            }
            else
            {
                if (elementsWithDiagramSet.contains(element))
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Only REPLACE (1) and RENAME (2) are kept. For example, 3 (ADD_CONTENT) or 4
        /// (CANCEL_IMPORT) are stored as 0 (NONE).
        /// </summary>
        public static void setReplacementType(int type)
        {
            if (1 == type || 2 == type)
            {
                replacementType = type;
            }
            else
            {
                replacementType = 0;
            }
        }

        public static int getReplacementType()
        {
            int result = replacementType;
            return result;
        }

        public static Entity changeMetaclass(Entity rwiElement, String newMetaclass)
        {
            Entity result = rwiElement;
            return result;
        }

        public static void needJavaNature()
        {
            javaNatureNeeded = true;
        }

        public static bool skipJavaElements()
        {
            bool result = skipJava;
            return result;
        }

        public static void setExporterName(String name)
        {
            exporterName = name;
        }

        public static void setExporterVersion(String version)
        {
            exporterVersion = version;
        }

        public static String getExporterName()
        {
            String result = exporterName;
            return result;
        }

        public static String getExporterVersion()
        {
            String result = exporterVersion;
            return result;
        }		

        /// <summary>
        /// True only when the exporter name recorded by setExporterName is one of two listed names
        /// and the version is one of two listed versions; any of the four combinations qualifies.
        /// An unset name or version gives false.
        /// </summary>
        public static bool isRoseCompatible()
        {
            bool compatible = false;
            if (String.Equals("Together Edition for Visual Studio .NET", getExporterName()) || String.Equals("Together", getExporterName()))
            {
                if (String.Equals("1.0.01", getExporterVersion()) || String.Equals("6.1.01", getExporterVersion()))
                {
                    compatible = true;
                }
            }
            return compatible;
        }

		/// <summary>
		/// A null diagram element, or a null or empty idref, is ignored; otherwise the later idref
		/// for the same element wins.
		/// </summary>
		public static void addEmptyReference(XMIDiagramElement @ref, String idref)
        {
            if (@ref == null || idref == null || idref.Length == 0)
            {
                return;
            }
            emptyReferences.put(@ref, idref);
            return;
        }

        /// <summary>
        /// For each stored pair, binds the diagram element to its idref through setDiagram with 2
        /// as the second argument, counting one progress step per entry.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
        public static void setEmptyReferences()
        {
            Enumeration keys = emptyReferences.keys();
            while (keys.hasMoreElements())
            {
                XMIProgressIndicator.getProgress().setProgress(null, XMIProgressIndicator.getProgress().getCurStepCount() + 1);
                XMIDiagramElement diagramElement = (XMIDiagramElement)keys.nextElement();
                String idref = (String)emptyReferences.get(diagramElement);
                diagramElement.setDiagram(idref, 2);
                continue;
            }
        }

        /// <summary>
        /// enterNode and leaveNode must be called in pairs; isInsideNode is true while at least one
        /// node is open.
        /// </summary>
        public static void enterNode()
        {
            nodeDepth++;
        }

        public static void leaveNode()
        {
            nodeDepth += - 1;
        }

        /// <summary>
        /// A depth of zero or below reports false, so extra leaveNode calls make later checks false
        /// until enough enterNode calls are made.
        /// </summary>
        public static bool isInsideNode()
        {
            bool inside = (nodeDepth > 0 ? 1 : 0) != 0;
            return inside;
        }

        /// <summary>
        /// Sums the sizes of the tables walked during afterImport, giving a progress total that
        /// matches the one-step-per-entry increments made by the creation loops.
        /// </summary>
        private static int countFirstPassSteps()
        {
            int count = parameters.size();
            count = count + attributeTypes.size();
            count = count + operationNames.size();
            count = count + constructorNames.size();
            count = count + generalizations.size();
            count = count + associations.size();
            count = count + classifierRoleBases.size();
            count = count + messages.size();
            count = count + transitions.size();
            count = count + stereotypes.size();
            count = count + dependencies.size();
            count = count + flows.size();
            count = count + taggedValues.size();
            int result = count;
            return result;
        }

        /// <summary>
        /// Progress total for afterImport2: one step per empty reference, tagged value and note
        /// link.
        /// </summary>
        private static int countSecondPassSteps()
        {
            int count = emptyReferences.size();
            count = count + taggedValues.size();
            count = count + noteLinks.size();
            int result = count;
            return result;
        }
	}
}
