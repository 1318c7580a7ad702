/*
 * Collects, for each class, the set of classes it refers to, then checks each compilation unit's
 * import list against that set and against the unit's package. The visit methods cover casts,
 * accesses, attributes, instanceof tests, ancestors, variable types, return types and thrown
 * exceptions. Each of them sends the referenced class through addImport, which stores it in an
 * ImportCoupling attached to the referring class as audit data. analyzeCompilationUnit reads those
 * sets back through getImportCoupling, so the visits must run before it for the unused-import and
 * few-classes checks to see anything. setParameters must also run first, because it sets the
 * threshold and the java.lang package that checkEIJLC compares against.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.audit.plugin;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary> The rule checks improper interconnectivity in java imports.
	/// The following checks are performed:
	/// <ul>
	/// <li>1. Checks if "import java.lang" instruction is useless.
	/// <li>2. For each import the rule checks if either a full package name or the name of class artifact coincides with current package name.
	/// 
	/// <p>The next task is to find duplicate imports.
	/// <li>3. The rule reports an import that repeats an earlier one, or a class import
	/// whose package is imported as well.
	/// 
	/// <li>4. The rule generates warnings if imports are not used by class description artifacts.
	/// 
	/// 
	/// <li>6. The rule generates warnings if there are qualified imports. This means when there are at most N classes used from an imported package.
	/// This check is performed if called setParameters("Max number ...") with N &gt; 0.
	/// </ul>
	/// </summary>
	public class ILC : AuditRuleImpl
	{
		/// <summary>
		/// Compared with getLanguage() of a unit: Java units keep class-level couplings, while
		/// other languages keep package names as well.
		/// </summary>
		private const int JAVA_LANGUAGE = 1;

		public ILC() : base(6)
		{
		}
		public  override void  visitAccessExpression(AptAccessExpression acc)
		{
			addImport(acc, acc.getReferencedDeclaration());
		}
		public  override void  visitCastExpression(AptCastExpression acc)
		{
			AptDeclaration dcl = acc.getType().getReferencedDeclaration();
			if (dcl != null)
				addImport(acc, dcl);
		}
		public  override void  visitAttribute(AptAttribute att)
		{
			addImport(att, att.getAttributeClass());
		}
		public  override void  visitInstanceofExpression(AptInstanceofExpression inst)
		{
			addImport(inst, inst.getCheckedType().getReferencedDeclaration());
		}
		/// <summary>
		/// Returns an array copy of the classes recorded for cls, or the shared empty array when
		/// nothing was recorded, so callers can loop without a null check.
		/// </summary>
		public static AptDeclaration[] getImportCoupling(AptClass cls)
		{
			ImportCoupling importCoupling = (ImportCoupling) cls.getAuditData(java.lang.Class.FromType(typeof(ImportCoupling)));
			if (importCoupling != null)
				return (AptDeclaration[]) importCoupling.imports.toArray(new AptDeclaration[importCoupling.imports.size()]);
			return EMPTY_IMPORT_LIST;
		}
		/// <summary>  Adds the class coupling to the declaring class of the accessor</summary>
		public static void  addImport(AptObject accessor, AptDeclaration decl)
		{
			// A null declaration records nothing.
			if (decl != null)
			{
				AptClass ourClass = accessor.getDeclaringClass();
				// A declaration that is not a class is replaced by the class that declares it, so
				// using a member couples to its owner.
				AptClass importedClass = decl is AptClass ? (AptClass) decl : ((AptObject) decl).getDeclaringClass();
				addImport(ourClass, importedClass);
			}
		}
		/// <summary>  Adds the class coupling to the declaring class of the accessor</summary>
		public static void  addImport(AptClass declaringClass, AptClass accessedClass)
		{
			
			if (accessedClass != null)
			{
				if (declaringClass != null)
				{
					// A class referring to itself, or a reference with no declaring class, records
					// nothing, so self-references never count as imports.
					if (accessedClass != declaringClass)
					{
						// The coupling set is created on first use and stored on the class, so
						// later calls from any visit method add to the same HashSet, where
						// duplicates collapse.
						ImportCoupling importCoupling = (ImportCoupling) declaringClass.getAuditData(java.lang.Class.FromType(typeof(ImportCoupling)));
						if (importCoupling == null)
						{
							importCoupling = new ImportCoupling();
							declaringClass.setAuditData(importCoupling);
						}
						importCoupling.imports.add(accessedClass);
					}
				}
			}
		}
		public  override void  visitClass(AptClass cls)
		{
			// Every ancestor counts as used, so an import needed only for extends or implements is
			// not reported as unused.
			AptClass[] ancestors = cls.getAncestors();
			for (int i = 0; i < ancestors.Length; i++)
			{
				addImport(cls, ancestors[i]);
			}
		}
		public  override void  visitVariable(AptVariable var)
		{
			AptType type = var.getType();
			// For array types the element type is recorded, so a variable of type Foo[] couples to
			// Foo; a null element type falls back to the array type's own declaration.
			if (type.isArray() && type.getElementType() != null)
				addImport(var, type.getElementType().getReferencedDeclaration());
			else
				addImport(var, type.getReferencedDeclaration());
		}
		public  override void  visitMethod(AptMethod method)
		{
			addImport(method, method.getReturnType().getReferencedDeclaration());
			AptClass[] exceptions = method.getExceptions();
			AptClass ourClass = method.getDeclaringClass();
			for (int i = 0; i < exceptions.Length; i++)
			{
				addImport(ourClass, exceptions[i]);
			}
		}
		public  override void  setParameters(IParameterRegistry registry)
		{
			// A missing parameter gives 0, which turns checkRDI off in analyzeCompilationUnit.
			this.maxQualifiedImports = registry.getIntegerValue("Max number of qualified imports", 0);
			// checkEIJLC compares imports against this object by reference.
			this.javaLangPackage = getModel().findPackage("java.lang");
		}
		public  override void  analyzeCompilationUnit(AptCompilationUnit decl)
		{
			AptPackage thisPackage = decl.getPackage();
			AptImport[] imports = decl.getImports();
			// Each check reports on its own, so one import can draw several messages: importing
			// java.lang twice gets AuditILC.3 from checkDID on the second import and AuditILC.6
			// from checkEIJLC on both.
			checkISFP(thisPackage, imports);
			checkDID(imports);
			checkIINU(decl);
			if (maxQualifiedImports > 0)
				checkRDI(decl, imports);
			
			checkEIJLC(imports);
		}
		private void  uselessImport(System.String text, AptImport imp)
		{
			message(imp, text, null);
		}
		/// <summary> Detects imports from the same package (checks condition 2) </summary>
		private void  checkISFP(AptPackage thisPackage, AptImport[] imports)
		{
			// Packages are compared by reference, not by name: a package import matches when it is
			// this package, and a class import matches when its package is this package.
			for (int i = 0; i < imports.Length; i++)
			{
				AptImport imp = imports[i];
				if (imp.getImportedDeclaration() is AptPackage)
				{
					if (imp.getImportedDeclaration() == thisPackage)
						// import from the same package
						uselessImport("AuditILC.1", imp);
				}
				else if (imp.getImportedDeclaration() is AptClass)
				{
					if (imp.getImportedDeclaration().getPackage() == thisPackage)
						// import from the same package
						uselessImport("AuditILC.2", imp);
				}
			}
		}
		/// <summary> Detects duplicate imports (checks condition 3) </summary>
		private void  checkDID(AptImport[] imports)
		{
			// Compares every pair once, with i before j, and always reports the later import j.
			// Besides identical declarations, it pairs a class import with an import of that
			// class's package, such as java.util.List and java.util.*, in either order.
			for (int i = 0; i < imports.Length - 1; i++)
			{
				for (int j = i + 1; j < imports.Length; j++)
				{
					AptDeclaration d1 = imports[i].getImportedDeclaration();
					AptDeclaration d2 = imports[j].getImportedDeclaration();
					if ((d1 != null) && (d2 != null))
						if (d1 == d2)
						{
							uselessImport("AuditILC.3", imports[j]);
						}
						else
						{
							// The class import counts as redundant only when checkResolvedImport
							// finds no other imported package holding a class with the same simple
							// name; such a clash makes the explicit class import decide which
							// class is meant.
							if ((d1 is AptClass) && (d1.getPackage() == d2))
							{
								// check if we already imported this class from d2
								if (!checkResolvedImport(imports, (AptClass) d1))
									uselessImport("AuditILC.3", imports[j]);
							}
							if ((d2 is AptClass) && (d2.getPackage() == d1))
							{
								// check if we already imported this class from d1
								if (!checkResolvedImport(imports, (AptClass) d2))
									uselessImport("AuditILC.3", imports[j]);
							}
						}
				}
			}
		}
		
		private bool checkResolvedImport(AptImport[] imports, AptClass cls)
		{
			// Looks through package imports other than cls's own package for a class with cls's
			// simple name; one hit returns true. Example: with java.awt.*, java.util.* and
			// java.util.List, java.awt.* holds a List, so java.util.List is kept.
			int count = 0;
			AptPackage cp = cls.getPackage();
			System.String name = cls.getName();
			for (int i = 0; i < imports.Length; i++)
			{
				AptDeclaration imported = imports[i].getImportedDeclaration();
				if ((imported is AptPackage) && (imported != cp))
				{
					AptClass[] pkg_cls = ((AptPackage) imported).getClasses();
					for (int j = 0; j < pkg_cls.Length; j++)
						if (name.Equals(pkg_cls[j].getName()))
						{
							count++;
							break;
						}
				}
			}
			return (count > 0);
		}
		
		/// <summary>
		/// Java units collect the referenced class objects, and other languages collect both the
		/// class objects and package qualified names. The recursion into inner classes means a reference made only inside a
		/// nested class still counts for the unit's imports.
		/// </summary>
		private void  getCouplingSet(AptCompilationUnit decl, java.util.HashSet couplings, AptClass cls)
		{
			AptDeclaration[] imported = getImportCoupling(cls);
			for (int i = 0; i < imported.Length; i++)
			{
				if (decl.getLanguage() == JAVA_LANGUAGE)
				{
					couplings.add(imported[i]);
				}
				else
				{
					couplings.add(imported[i]);
					if (imported[i].getPackage() != null)
						couplings.add(imported[i].getPackage().getQualifiedName());
				}
			}
			AptClass[] inner = cls.getInnerClasses();
			for (int i = 0; i < inner.Length; i++)
			{
				getCouplingSet(decl, couplings, inner[i]);
			}
		}
		
		private void  checkIINU(AptCompilationUnit decl)
		{
			// Joins the couplings of every class in the unit. It then reports each class import
			// missing from the set and, outside Java, each package import whose qualified name is
			// missing; Java package imports are not checked here.
			java.util.HashSet who_uses_class = new java.util.HashSet();
			AptClass[] decl_classes = decl.getClasses();
			for (int i = 0; i < decl_classes.Length; i++)
			{
				getCouplingSet(decl, who_uses_class, decl_classes[i]);
			}
			AptImport[] imports = decl.getImports();
			for (int i = 0; i < imports.Length; i++)
			{
				AptDeclaration d = imports[i].getImportedDeclaration();
				if (d is AptClass)
				{
					if (!who_uses_class.contains(d))
					{
						uselessImport("AuditILC.4", imports[i]);
					}
				}
				else if ((d is AptPackage) && (decl.getLanguage() != JAVA_LANGUAGE))
				{
					if (!who_uses_class.contains(d.getQualifiedName()))
						uselessImport("AuditILC.4", imports[i]);
				}
			}
		}
		
		private void  checkRDI(AptCompilationUnit decl, AptImport[] imports)
		{
			// Only Java units are checked, and only the couplings of the unit's own classes are
			// gathered here, without inner classes.
			if (decl.getLanguage() != JAVA_LANGUAGE)
				return ;
			java.util.HashSet who_uses_class = new java.util.HashSet();
			AptClass[] decl_classes = decl.getClasses();
			for (int i = 0; i < decl_classes.Length; i++)
			{
				AptDeclaration[] imported = getImportCoupling(decl_classes[i]);
				for (int j = 0; j < imported.Length; j++)
					who_uses_class.add(imported[j]);
			}
			for (int i = 0; i < imports.Length; i++)
			{
				// Counts the distinct referenced classes from each package import. With a limit of
				// 2, java.io.* used only for File and Reader gives 2 and is reported, while a
				// package with no used class gives 0 and is never reported.
				long howMany = 0;
				if (imports[i].getImportedDeclaration() is AptPackage)
				{
					AptPackage pkg = (AptPackage) imports[i].getImportedDeclaration();
					java.util.Iterator it = who_uses_class.iterator();
					while (it.hasNext())
					{
						// Every entry is an AptClass, because addImport only ever stores classes.
						AptClass cls = (AptClass)it.next();
						if (cls.getPackage() == pkg)
							howMany++;
					}
				}
				if (howMany > 0 && howMany <= this.maxQualifiedImports)
					message(imports[i], "AuditILC.5", null);
			}
		}
		private void  checkEIJLC(AptImport[] imports)
		{
			// Java imports java.lang implicitly, so both a package import of it and a class import
			// from it are reported.
			for (int i = 0; i < imports.Length; i++)
			{
				AptImport imp = imports[i];
				if (imp.getImportedDeclaration() is AptPackage)
				{
					if (imp.getImportedDeclaration() == javaLangPackage)
						// import of java.lang
						uselessImport("AuditILC.6", imp);
				}
				else if (imp.getImportedDeclaration() is AptClass)
				{
					if (imp.getImportedDeclaration().getPackage() == javaLangPackage)
						// import of a class from java.lang
						uselessImport("AuditILC.7", imp);
				}
			}
		}
		/// <summary>
		/// Audit data attached to a class and looked up by its type; imports holds only the
		/// AptClass objects added by addImport.
		/// </summary>
		public class ImportCoupling : AptAuditData
		{
			public java.util.HashSet imports;
			
			public ImportCoupling()
			{
				imports = new java.util.HashSet();
			}
		}
		
		/// <summary>
		/// The limit N for checkRDI; 0 or less disables it.
		/// </summary>
		private long maxQualifiedImports;
		private AptPackage javaLangPackage;
		/// <summary>
		/// Shared zero-length array returned whenever a class has no recorded couplings.
		/// </summary>
		private static AptDeclaration[] EMPTY_IMPORT_LIST = new AptDeclaration[0];
	}
}
