/*
 * Base for the XMI import handlers: each holds the import element for its tag in myXMIElement and
 * the model entity built from it in myRwiElement. startElement records the tag and asks
 * createHandler for a child handler, setValue passes trimmed text to the element, and errors go to
 * an optional XMIErrorHandler. findParent chooses where pass 2 creates an entity.
 */
using System;
using System.Windows.Forms;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.XMIExchange.handlers{	
	public partial class XMIHandler : XMLParserHandler
{
		/// <summary>
		/// !! !! If the java code is vbcedded in csharp this need to be set to public attribute.
		/// </summary>
		public Entity myRwiElement;
		public XMIElement myXMIElement;
		public XMIErrorHandler myErrorHandler;
		public System.String myNamespaceUml;
		public System.String myCurrentElement;

		public XMIHandler():base() {
			myRwiElement = null;
			myNamespaceUml = XMI11Import.getUMLNamespace();
		}

		public XMIHandler(Entity parent):base() {
			// Subclasses that create an entity in pass 2 overwrite this with the new entity.
			myRwiElement = parent;
			myNamespaceUml = XMI11Import.getUMLNamespace();
		}

		#region startElement

		public virtual XMLParserHandler startElement(System.String uri,System.String localName,System.String qName) {
			// Set first so that setAttribute overrides can test which tag is open.
			myCurrentElement = localName;
			enterRole(localName);
			XMLParserHandler obj = createHandler(localName);
			return obj;
		}

		#endregion

		#region endElement

		public virtual void endElement(System.String uri,System.String localName,System.String qName) {
			// A dependency's, message's, diagram owner's or subject's role lasts until its tag closes.
			if (localName.IndexOf('.') >= 0) referenceRole = 0;
		}

		#endregion

		#region setValue

		public virtual void setValue(System.String value) {
			if (value != null) {
				value = value.Trim();
			}
			// Handlers with no element, such as submachines and extensions, ignore text here.
			if (myXMIElement != null) {
				myXMIElement.setValue(value);
			}
		}

		#endregion

		#region setErrorHandler

		public virtual void setErrorHandler(XMIErrorHandler errorHandler) {
			myErrorHandler = errorHandler;
		}
		#endregion

		public virtual XMLParserErrorHandler getErrorHandler() {
			XMLParserErrorHandler errorHandler = this.myErrorHandler;
			return errorHandler;
		}

	#region Log messages

		public virtual void error(XMIException exc) {
			if (myErrorHandler != null) {
				myErrorHandler.error(exc);
			} else {
				// With no error handler set, the exception is only noted in the diagnostic output;
				// warning drops it silently.
				Diagnostic.print("Cannot show Error message: myErrorHandler null");
			}
		}
	
		public virtual void warning(XMIException exc) {
			if (myErrorHandler != null) {
				myErrorHandler.warning(exc);
			}
		}
	
		#endregion

		#region getXMIElement

		public virtual XMIElement getXMIElement() {
			XMIElement myXMIElement = this.myXMIElement;
			return myXMIElement;
		}

		#endregion

		#region storeElement

		/// <exception cref="XMIException" />
		/* protected internal */ public virtual bool storeElement(System.String localName,System.String value) {
			bool storedSuccessfully = false;
			// Pass 1 reports every attribute but xmi.id as stored, so callers that return on true
			// read only ids in pass 1; pass 2 always gives false.
			if (XMI11Import.getPass() == 1) {
				if (!"xmi.id".Equals(localName)) {
					return true;
				}
			}
			return storedSuccessfully;
		}

		#endregion

		#region findParent

		/* protected internal */ public virtual Entity findParent(Entity parent) {
			Entity version = parent;
			// Only project or package parents are redirected; any other parent is used as given. A
			// null parent throws here.
			if ("Project".Equals(parent.getUniqueName().getMetaclass()) || "Package".Equals(parent.getUniqueName().getMetaclass())) {
				version = findInExportedIds();
				if (version == null) {
					// No exported reference was found, so the parent's default class diagram is
					// used.
					return ModelSearchHelper.FindDefaultClassDiagram(parent);
				}
			}
			return version;
		}

		private ReferenceCollection findInExportedIds() {
			// Trying to find element,  wich can see. If cant see return sure that parent is diagram.
			System.String id = ((XMIAbstractElement) myXMIElement).getId();
			System.String metaclas = ((XMIAbstractElement) myXMIElement).getMetaclass();
			ReferenceCollection reference = XMI11Import.getReferenceById(id,metaclas);
			// A missing reference falls back to the project's default collection only in pass 2
			// and only when isDiagramsAbsent is true.
			if (XMI11Import.getPass() == 2 && XMI11Import.isDiagramsAbsent() && reference == null) {
				Entity defaultPackage = InterchangeUtils.getImportData().getProject();
				reference = (ReferenceCollection) XMI11Import.getDefaultReferenceCollection(defaultPackage);
			}
			return reference;
		}

		#endregion

	}
}
