using System;

using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary>
	/// JDC-17: 1) Check for duplicate or unnecessary imports. 2) Check for classes
	/// in java.lang that might have been imported.
	/// 
	/// JB uses rule to: In addition checks import coupling of each compilation unit, then checks: 1) no import is
	/// missed: if the import is used for a single member, then issue
	/// a message to qualify the member with the class, or use on-demand import if more
	/// than one member from the class is used.
	/// 2) import is used: issue message if import not needed at all.
	/// </summary>
	public class ILC : AuditRule
	{
		private long maxImports;
		private AptPackage javaLangPackage;
		private static AptDeclaration[] emptyDeclarations = new AptDeclaration[0];

		public ILC() : base(6/*ALL*/)
		{}

		public override void  visitAccessExpression(AptAccessExpression acc)
		{
			addImport(acc, acc.getReferencedDeclaration());
		}

		public static AptDeclaration[] getImportCoupling(AptClass cls)
		{
			// Coupling data is read from the class's audit slot; a class with none yields an empty
			// shared array, never null.
			ImportCoupling ic = (ImportCoupling) ((AptDeclaration) cls).getAuditData(java.lang.Class.FromType(typeof(ImportCoupling)));
			return ic == null?emptyDeclarations:(AptDeclaration[]) ic.imports.toArray(new AptDeclaration[ic.imports.size()]);
		}
		
		public static void  addImport(AptObject accessor, AptDeclaration decl)
		{
			if (decl != null)
			{
				AptClass declaringClass = accessor.getDeclaringClass();
				// Usages are recorded per class, so a reference to a member counts as a use of
				// that member's declaring class.
				AptClass accessedClass = decl is AptClass ? (AptClass) decl : ((AptObject) decl).getDeclaringClass();
				addImport(declaringClass, accessedClass);
			}
		}
		
		public static void  addImport(AptClass declaringClass, AptClass accessedClass)
		{
			// Self references are skipped so a class never counts as importing itself.
			if (accessedClass != declaringClass)
			{
				ImportCoupling ic = (ImportCoupling) ((AptDeclaration) declaringClass).getAuditData(java.lang.Class.FromType(typeof(ImportCoupling)));
				// A fresh ImportCoupling is stored on the class, so later calls add to the same set.
				if (ic == null)
				{
					ic = new ImportCoupling();
					((AptDeclaration) declaringClass).setAuditData(ic);
				}
				ic.imports.add(accessedClass);
			}
		}
		
		public override void visitVariable(AptVariable var)
		{
			AptType vartype = var.getType();
			addImport(var, vartype.getReferencedDeclaration());
		}
		
		public override void visitMethod(AptMethod method)
		{
			addImport(method, method.getReturnType().getReferencedDeclaration());

			AptClass[] exceptions = method.getExceptions();
			AptClass decl = method.getDeclaringClass();
			// Declared exceptions are attributed to the method's declaring class, like return
			// types.
			for (int i = 0; i < exceptions.Length; i++)
				addImport(decl, exceptions[i]);
		}

		public override void setParameters(IParameterRegistry registry)
		{
			// A value of 0 turns the on-demand check off entirely.
			maxImports = registry.getIntegerValue("Max number of qualified imports", 0);
			javaLangPackage = getModel().findPackage("java.lang");
		}

		public override void visitCompilationUnit(AptCompilationUnit decl)
		{
			AptPackage unitpackage = decl.getPackage();
			AptImport[] imports = decl.getImports();

			// Order of checks only sets message order; each check reads the import list
			// independently.
			checkImportInSamePackage(unitpackage, imports);
			checkDuplicateImports(imports);
			checkUnusedImports(decl);

			if (maxImports > 0)
				checkOndemandImports(decl, imports);

			checkImportsInJavaLang(imports);
		}

		private void  message(System.String msg, AptImport imp)
		{
			message(imp, msg, null);
		}

		private void checkImportInSamePackage(AptPackage unitpackage, AptImport[] imports)
		{
			for (int i = 0; i < imports.Length; i++)
			{
				AptImport imp = imports[i];
				if (imp.getImportedDeclaration() is AptPackage)
				{
					if (imp.getImportedDeclaration() == unitpackage)
						message("AuditILC.1", imp);
				}
				else if (imp.getImportedDeclaration() is AptClass)
				{
					if (((AptClass) imp.getImportedDeclaration()).getPackage() == unitpackage)
						message("AuditILC.2", imp);
				}
			}
		}

		private void checkDuplicateImports(AptImport[] imports)
		{
			// Pairs are compared once each, and the later import of a pair is the one reported.
			for (int i = 0; i < imports.Length - 1; i++)
			{
				for (int j = i + 1; j < imports.Length; j++)
				{
					AptDeclaration decl1 = imports[i].getImportedDeclaration();
					AptDeclaration decl2 = imports[j].getImportedDeclaration();
					if (decl1 != null && decl2 != null)
					{
						if (decl1 == decl2)
							message("AuditILC.3", imports[j]);
						else
						{
							// A single class import next to an on-demand import of its own package
							// is also a duplicate, in either order.
							if (decl1 is AptClass && ((AptClass) decl1).getPackage() == decl2)
								message("AuditILC.3", imports[j]);
							if (decl2 is AptClass && ((AptClass) decl2).getPackage() == decl1)
								message("AuditILC.3", imports[j]);
						}
					}
				}
			}
		}

		private void checkUnusedImports(AptCompilationUnit unit)
		{
			// report imported classes that are never used
			java.util.HashSet used = new java.util.HashSet();
			// The unit is treated as a package to reach its classes; usage is then the union over
			// every class's coupling set.
			AptClass[] classes = ((AptPackage) unit).getClasses();
			for (int i = 0; i < classes.Length; i++)
			{
				AptDeclaration[] imports = getImportCoupling(classes[i]);
				    
				// iterate through imports
				for (int j = 0; j < imports.Length; j++)
					// decl of an import
					used.add(imports[j]);
			}
			    
			AptImport[] imps = unit.getImports();
			for (int j = 0; j < imps.Length; j++)
			{
				AptDeclaration decl = imps[j].getImportedDeclaration();
				// Only class imports are judged unused; package imports are never reported here.
				if (decl is AptClass)
				{
					// if the imported class is never used, warn the user
					if (!used.contains(decl))
						message("AuditILC.4", imps[j]);
				}
			}
		}

		private void  checkOndemandImports(AptCompilationUnit unit, AptImport[] imports)
		{
			// collect the classes used by the classes of the unit
			java.util.HashSet used = new java.util.HashSet();
			AptClass[] classes = ((AptPackage) unit).getClasses();
			for (int i = 0; i < classes.Length; i++)
			{
				AptDeclaration[] imps = getImportCoupling(classes[i]);
				    
				// iterate through imports
				for (int j = 0; j < imps.Length; j++)
					// decl of an import
					used.add(imps[j]);
			}
			
			// iterate through imports
			for (int j = 0; j < imports.Length; j++)
			{
				// Stays 0 for class imports, so only on-demand package imports can be reported.
				int usedPackageCount = 0;
				// decl of an import
				if (imports[j].getImportedDeclaration() is AptPackage)
				{
					AptPackage thePackage = (AptPackage) imports[j].getImportedDeclaration();
					java.util.Iterator iter2 = used.iterator();
					while (iter2.hasNext())
					{
						AptClass cls = (AptClass) iter2.next();
						if (cls.getPackage() == thePackage)
							usedPackageCount++;
					}
				}
				// if use less number of imported classes from the package than maxImports, then
				// qualify each of them
				if (usedPackageCount > 0 && usedPackageCount <= maxImports)
					message(imports[j], "AuditILC.5", null);
			}
		}

		private void checkImportsInJavaLang(AptImport[] imports)
		{
			for (int i = 0; i < imports.Length; i++)
			{
				AptImport imp = imports[i];
				if (imp.getImportedDeclaration() is AptPackage)
				{
					if (imp.getImportedDeclaration() == javaLangPackage)
						message("AuditILC.6", imp);
				}
				else if (imp.getImportedDeclaration() is AptClass)
				{
					if (((AptClass) imp.getImportedDeclaration()).getPackage() == javaLangPackage)
						message("AuditILC.7", imp);
				}
			}
		}
		
		/// <summary>
		/// Per-class set of referenced declarations; the set removes duplicate uses.
		/// </summary>
		public class ImportCoupling : AptAuditData
		{
			public java.util.HashSet imports;
			
			public ImportCoupling() : base()
			{
				imports = new java.util.HashSet();
			}
		}
	}
}
