/*
 * Computes the relative link, a path plus an optional anchor, from a given page to the HTML page
 * that documents a model element. getElementDocPath picks a layout by the element's kind. The
 * project maps to overview-summary.html, members become an anchor inside their classifier's page,
 * packages map to package-summary.html in the package folder, and other nodes and diagrams map to
 * a file or an anchor inside a package folder. Folder names come from getPackageFolder and
 * StringUtility.processPackageName. Classifier and member names gain generic-parameter suffixes
 * from templateParams, and operation anchors gain a parameter-type signature. Every path is
 * finally made relative to the requesting file by StringUtility.getRelativePath.
 */
using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.InternalAPI.Diagnostics;
using Elrevia.Together.XMLExport;

namespace Elrevia.Together.GenDoc.Util
{
	/// <summary>
	/// Returns documentation path for any element
	/// If generation type is model-specific navigation.jar is used
	/// </summary>
	public class DocPathResolver
	{
	    /// <summary>
	    /// Extension appended to every generated page name, including the diagram file names from
	    /// getFilename.
	    /// </summary>
	    private const string ext = ".html";

		/// <summary>
		/// The model element referred from <code>myDiagram</code>
		/// </summary>
		private Element myElement;
		/// <summary>
		/// The owner diagram
		/// </summary>
		private Entity myDiagram;
		/// <summary>
		/// The documentation destination directory
		/// </summary>
		private String myDocumentationDirectory;
		/// <summary>
		/// Indicates the output as model-specific = single framelet. Value is <code>true</code>
		/// or as multi-frame view = value is <code>false</code>
		/// </summary>
		private bool modelcentric;

	    /// <summary>
	    /// Creates an instance of the receiver for the given element, output directory,
	    /// diagram and navigation view type.
	    /// </summary>
		public DocPathResolver(Element element, String outDir, Entity diagram, NavigationViewType modelType)
		{
			myElement = element;
			myDiagram = diagram;
			myDocumentationDirectory = outDir;
			// Only the single-frame navigation view sets this flag; it decides where the anchor of
			// a non-classifier node goes.
			modelcentric = NavigationViewType.NAVIGATION_TYPE_SINGLE.Equals(modelType);
		}

		/// <summary>
		/// Gets the file name of diagram refered in <code>refcol</code>
		/// </summary>
		public static String getFilename(ReferenceCollection refcol)
		{
			String fileName = refcol.getPropertyValue("$file");
				// Keeps only the part after the last back slash, or the whole value when there is
				// none, and turns spaces into underscores, e.g. "pkg\Main View.dgm" gives
				// "Main_View.dgm.html".
				return fileName.Substring(fileName.LastIndexOf("\\") + 1).Replace(' ', '_') + ext ; //$NON-NLS-2$

		}

	    /// <summary>
	    /// get the relevant path for the element
	    /// </summary>
	    public String getElementDocPath()
	    {
			// "navigation.jar" contains no slash, so getRelativePath adds no "../" and the result
			// is relative to the documentation root.
			return getElementDocPath("navigation.jar");
	    }
		public String getElementDocPath(String fromFileName)
		{
			String prefix = ""; //$NON-NLS-1$
			String mydoc = "";
			// mydoc holds the page or anchor name: a classifier gets its nested name plus generic
			// suffix, a member its $name plus generic suffix, and anything else its plain $name.
			String metaclass = myElement.getUniqueName().getMetaclass();
            if(MetaInfoResolver.isClassifier(myElement)){
			    mydoc = classifierName(myElement) + templateParams(myElement);
			}else if(MetaInfoResolver.isMember(myElement)){
			    mydoc = myElement.getPropertyValue("$name") + templateParams(myElement); //$NON-NLS-1$
            }else{
				mydoc = myElement.getPropertyValue("$name"); //$NON-NLS-1$
			}

	        // if Project - the top model element
	        // the startup topic is overview-summary.html
	        if("Project".Equals(metaclass)) //$NON-NLS-1$
	            return "overview-summary.html"; //$NON-NLS-1$

			// A member links to an anchor on its owning classifier's page, which sits in the
			// folder of the nearest Package or Project above that classifier.
			if(MetaInfoResolver.isMember(myElement)){
				Entity parent = myElement.getParent();
				// prefix_1 is the classifier's page name including its outer classes, e.g.
				// Outer.Inner for a class Inner nested in Outer.
				String prefix_1 = classifierName(parent) + templateParams(parent)
					;

				prefix = StringUtility.processPackageName(getPackageFolder(FindNotClassParent(parent)));
			    String mTp = MetaInfoResolver.metaInfo(myElement).TheMetaType;
			    String regClass = MetaInfoResolver.regClass(myElement);
                // Source-code operation-like members take their signature from the $Parameters
                // property, design operations take it from Parameter child entities, and all other
                // members use the bare name as the anchor.
                if (regClass == "eco:Operation" || "mt:Operator".Equals(mTp) || "mt:Operation".Equals(mTp) //$NON-NLS-1$ //$NON-NLS-2$
					|| "mt:Indexer".Equals(mTp) || "mt:Constructor".Equals(mTp) //$NON-NLS-1$ //$NON-NLS-2$
					|| "mt:Destructor".Equals(mTp)) { //$NON-NLS-1$
					prefix =  StringUtility.processBackSlashes(prefix + "/" + prefix_1 + ".html#" + mydoc + getParenthesesSc()); //$NON-NLS-1$ //$NON-NLS-2$
                }else if("mt:design:Operation".Equals(mTp)){ //$NON-NLS-1$
					prefix = StringUtility.processBackSlashes(prefix + "/" + prefix_1 + ".html#" + mydoc + getParenthesesDesign()); //$NON-NLS-1$ //$NON-NLS-2$
                }else{
					prefix = StringUtility.processBackSlashes(prefix + "/" + prefix_1 + ".html#" + mydoc); //$NON-NLS-1$ //$NON-NLS-2$
                }
				// The anchor passes through getRelativePath unchanged, apart from angle brackets,
				// which processExtraSymbols replaces anywhere in the string.
				return StringUtility.getRelativePath(prefix, fromFileName);
			}

			// if Node
			if(MetaInfoResolver.isNode(myElement)){

	            // if it is a Package
	            if ("Package".Equals(metaclass)) //$NON-NLS-1$
				{
					// A package page lives at <folder>/package-summary.html, e.g. package com.acme
					// maps to com/acme/package-summary.html.
					prefix =  StringUtility.processPackageName(getPackageFolder(myElement));
					prefix = StringUtility.processBackSlashes(prefix + "/package-summary.html"); //$NON-NLS-1$
					return StringUtility.getRelativePath(prefix, fromFileName);
	            }

				Entity ownerDiagram = ModelSearchHelper.FindDiagramForEntity((Entity)myElement);
				// Source-code elements and classifiers get a page named after mydoc in the folder
				// of their namespace; the path is completed by the shared code at the end of the
				// method.
				if (myElement.hasProperty("$isSourceCode")|| MetaInfoResolver.isClassifier(myElement)){
					Element owner = FindNotClassParent(myElement);
					prefix = StringUtility.processPackageName(getPackageFolder(owner)); //$NON-NLS-1$
				}else{
	                // In single-frame view, other nodes become an anchor "#RefID=<id>" on the
	                // summary page of their enclosing package.
	                if(modelcentric) {
						prefix =  StringUtility.processPackageName(getPackageFolder(ModelSearchHelper.FindParentByMetaclass((Entity)myElement, new String[] {"Package"})));
						prefix =StringUtility.processBackSlashes(prefix + "/package-summary.html")+"#Ref"+getID(myElement); //$NON-NLS-1$ //$NON-NLS-2$
					}else{
						// This branch reads the parent and the $file property of the diagram given
						// to the constructor, so that diagram must be a ReferenceCollection with a
						// parent; without one, the diagram found by the model search is used.
						Entity diagram = myDiagram != null ? myDiagram : ownerDiagram;
						prefix = StringUtility.processPackageName(getPackageFolder(diagram.getParent()));
						prefix =StringUtility.processBackSlashes(prefix + "/" //$NON-NLS-1$
						        + getFilename((ReferenceCollection)diagram ) + "#Ref" + getID(myElement)); //$NON-NLS-1$
	                }
					return StringUtility.getRelativePath(prefix, fromFileName);
				}
			}

			// if Diagram
			if(MetaInfoResolver.isDigram(myElement)){
				// A diagram lives in its parent package's folder; elements that are neither
				// members, nodes nor diagrams keep an empty prefix, so their page sits at the
				// documentation root.
				prefix = StringUtility.processPackageName(getPackageFolder(myElement.getParent()));
			}

			if(MetaInfoResolver.isDigram(myElement)){
				// Trace for a classifier Inner nested in Outer inside com.acme: "\com\acme" +
				// "/Outer.Inner.html" becomes "/com/acme/Outer.Inner.html", and then
				// "com/acme/Outer.Inner.html".
				prefix = StringUtility.processBackSlashes(prefix + "/" + getFilename((ReferenceCollection)myElement)); //$NON-NLS-1$
			}else{
				prefix = StringUtility.processBackSlashes(prefix + "/" + mydoc + ext); //$NON-NLS-1$
			}
			return StringUtility.getRelativePath(prefix, fromFileName);
		}

		public static string getID(Element element)
		{
	        // Produces the id part of an anchor; callers put "#Ref" in front of it.
	        return "ID=" + element.getUniqueName().getID(); //$NON-NLS-1$
		}

		/// <summary>
		/// Returns a dotted package name, preferring $Package, then $qualified_name, then $name,
		/// and skipping empty values; a null element or a Project gives null, which
		/// processPackageName turns into the root folder.
		/// </summary>
		public static string getPackageFolder(Element package) {
			string packageName = null;

			if(package == null || "Project".Equals(package.getUniqueName().getMetaclass()))
				return null;

			if(package.hasProperty("$Package")) //$NON-NLS-1$
				packageName = package.getPropertyValue("$Package"); //$NON-NLS-1$
			if(packageName == null || packageName.Length <= 0) {
				if(package.hasProperty("$qualified_name")) //$NON-NLS-1$
					packageName = package.getPropertyValue("$qualified_name"); //$NON-NLS-1$
			}
			if(packageName == null || packageName.Length <= 0)
					packageName = package.getPropertyValue("$name"); //$NON-NLS-1$
			return packageName;
		}

		/// <summary>
		/// Climbs parents recursively until a Package or Project is found, so a nested class
		/// resolves to the folder of its outermost namespace; returns null when the chain ends
		/// without one.
		/// </summary>
		public Entity FindNotClassParent (Element element) {
			Entity e = element.getParent();
			if(e != null && !MetaInfoResolver.isNamespace(e))
				e = FindNotClassParent(e);
			return e;
		}

		/// <summary>
		/// Builds the generic suffix from $generic_parameters, dropping duplicate names; for T and
		/// U it yields "(T@U)", and when the export language is delphi "&lt;T,U&gt;(T@U)". Returns
		/// "" when there are no parameters.
		/// </summary>
		private String templateParams(Element element) {
			string templateParams_result;

			if(element == null)
				return ""; //$NON-NLS-1$


			Elrevia.Together.OpenAPI3.Model.Enums.PropertyEnumeration iterator = element.properties("$generic_parameters"); //$NON-NLS-1$
			if(iterator == null || !iterator.hasMoreElements())
				return ""; //$NON-NLS-1$

			ArrayList names = new ArrayList(iterator.getCount());
			templateParams_result = ""; //$NON-NLS-1$
			if ("delphi".Equals(ModelExporter.getLanguage())) { //$NON-NLS-1$
				templateParams_result = "<"; //$NON-NLS-1$
				while(iterator.hasMoreElements()) {
                    Property prop = ((Property)(iterator.next()));


					PropertyMap gen = prop.getSubproperties();
					String genName = gen.getPropertyValue("$g$name"); //$NON-NLS-1$
					if(!names.Contains(genName)) {
						names.Add(genName);
						templateParams_result = templateParams_result + genName;
						templateParams_result = templateParams_result + ","; //$NON-NLS-1$
					}
				}
				templateParams_result = templateParams_result.Remove(templateParams_result.Length-1) + ">"; //$NON-NLS-1$
			}
			// The enumeration is requested again because the delphi pass has already consumed the
			// first one.
			Elrevia.Together.OpenAPI3.Model.Enums.PropertyEnumeration it = element.properties("$generic_parameters"); //$NON-NLS-1$
			if(it == null || !it.hasMoreElements())
				return ""; //$NON-NLS-1$

			ArrayList usedNames = new ArrayList(it.getCount());
			templateParams_result = templateParams_result +  "("; //$NON-NLS-1$
			while(it.hasMoreElements()){
			Property prop = ((Property)(it.next()));
			PropertyMap gen = prop.getSubproperties();
			String genName = gen.getPropertyValue("$g$name"); //$NON-NLS-1$
			if(!usedNames.Contains(genName)) {
				usedNames.Add(genName);
				templateParams_result = templateParams_result + (genName);
				templateParams_result = templateParams_result + "@"; //$NON-NLS-1$
				}
			}
			// Remove drops the trailing "@"; the list cannot be empty here because the enumeration
			// had elements.
			templateParams_result = templateParams_result.Remove(templateParams_result.Length-1) + ")"; //$NON-NLS-1$
			return templateParams_result;
		}

		/// <summary>
		/// Prefixes the name with each enclosing non-namespace parent and its generic suffix,
		/// joined by dots, and stops at a Package, Project or Model parent.
		/// </summary>
		private String classifierName(Element element) {
			string classifierName_result;
			String name = element.getPropertyValue("$name"); //$NON-NLS-1$
			Element parent = element.getParent();
			if(parent == null || "Model".Equals(parent.getUniqueName().getMetaclass())) //$NON-NLS-1$
				return name;
			if(!MetaInfoResolver.isNamespace(parent)) {
			classifierName_result = classifierName(parent) + templateParams(parent);
				return classifierName_result + "." + name ; //$NON-NLS-1$
			}
			return name;
		}

	    /// <summary>
	    /// Builds "(A/B)" from Parameter child entities, using the referenced type's $name when
	    /// $TypeRefElement resolves and $shortType otherwise; any exception is traced and gives
	    /// "()".
	    /// </summary>
	    private String getParenthesesDesign() {
			string getParenthesesDesign_result;
	        String parentheses;
			getParenthesesDesign_result = "("; //$NON-NLS-1$
	        try{
				parentheses = ""; //$NON-NLS-1$
				EntityEnumeration chEntF = ((Entity)myElement).childEntities();
				bool firstParam = true;
				while(chEntF.hasMoreElements()) {
	                Entity chEnt = chEntF.next();
					if ("Parameter".Equals(chEnt.getUniqueName().getMetaclass())) { //$NON-NLS-1$
						if (!firstParam) {
							parentheses += "/"; //$NON-NLS-1$
						}
						firstParam = false;
	    				String type = chEnt.getPropertyValue("$TypeRefElement"); //$NON-NLS-1$
						Entity ent = type == null ? null : findEntity(type);
						if (ent == null) {
							parentheses += chEnt.getPropertyValue("$shortType"); //$NON-NLS-1$
						} else {
							parentheses += ent.getPropertyValue("$name"); //$NON-NLS-1$
						}
					}
				}
	        }catch(Exception ex){
	            DebugMonitor.Trace (this, DebugMonitor.TraceCategory.Error, ex.Message, ex.StackTrace);
					return "()"; //$NON-NLS-1$
	        }
			return getParenthesesDesign_result + parentheses + ")"; //$NON-NLS-1$
	    }
	    /// <summary>
	    /// Same signature format from the $Parameters subproperties, e.g. an int parameter and a
	    /// resolved type named List give "(int/List)"; errors are traced and give "()".
	    /// </summary>
	    private String getParenthesesSc() {
			string getParenthesesSc_result;
	        String parentheses;
			getParenthesesSc_result = "("; //$NON-NLS-1$
	        try{
				parentheses = ""; //$NON-NLS-1$

				PropertyEnumeration pE = ((PropertyMap)myElement).properties("$Parameters"); //$NON-NLS-1$

				while(pE.hasMoreElements()) {
					Property prop = pE.next();
					PropertyMap param = prop.getSubproperties();
	    			String type = param.getPropertyValue("$TypeRefElement"); //$NON-NLS-1$
					Entity ent = type == null ? null : findEntity(type);
					if (ent == null) {
						parentheses += param.getPropertyValue("$shortType"); //$NON-NLS-1$
					} else {
						parentheses += ent.getPropertyValue("$name"); //$NON-NLS-1$
					}

					if (pE.hasMoreElements()) {
						parentheses += "/"; //$NON-NLS-1$
					}
	            }
	        }catch(Exception ex){
	            DebugMonitor.Trace (this, DebugMonitor.TraceCategory.Error, ex.Message, ex.StackTrace);
					return "()"; //$NON-NLS-1$
	        }
			return getParenthesesSc_result + parentheses + ")"; //$NON-NLS-1$
	    }
		/// <summary>
		/// Looks the id up as a string first and then as an integer; a non-numeric id makes
		/// int.Parse throw, which is traced and returns null.
		/// </summary>
		private Entity findEntity (string id) {
			Entity entity = null;
	        try{
	        	if(id != null){
					entity = (Entity)ModelAccess.getInstance().findElement(id);
					if(entity == null){
						entity = (Entity)ModelAccess.getInstance().findElement(int.Parse(id));
					}
					return entity;
				}
			}catch(Exception ex){
	            DebugMonitor.Trace (this, DebugMonitor.TraceCategory.Error, ex.Message, ex.StackTrace);
				return null;
	        }
			return null;
		}
	}

}
