/*
 * Reports uses of packages listed as deprecated by a rule parameter. setParameters must run first
 * to fill the package set. For each compilation unit, visitCompilationUnit then decides whether
 * the file is checked at all and inspects its imports. The later visits for variables, member
 * accesses, methods, object creations and inherited types reuse that decision through the use
 * flag. Each finding goes through the two check overloads, which resolve a type to its class and
 * test that class's package.
 */
using System;
using com.ms.vjsharp;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using java.util;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.util;


namespace com.elrevia.velbero.audit.plugin
{
	public class RIP : AuditRule
	{
		/// <summary>
		/// Holds packages resolved from the parameter list; any name the model cannot find is never
		/// added.
		/// </summary>
		private HashSet deprecated;

		private bool use;

		public RIP() : base(6)
		{
			deprecated = new HashSet();
		}

		public override void setParameters(IParameterRegistry registry)
		{
			IListParameter param = (IListParameter)registry.getParameter("deprecated packages", 5);
			if (param != null)
			{
				IParameter[] parameters = param.getParameters();
				for (int i = 0; i < parameters.Length; i++)
				{
					// Entries with the ids severity and enabled are skipped, and every other id is
					// looked up as a package.
					if (!((string)parameters[i].getId()).Equals("severity"))
					{
						if (!((string)parameters[i].getId()).Equals("enabled"))
						{
							AptPackage pack = getModel().findPackage((string)parameters[i].getId());
							if (pack != null)
							{
								deprecated.add(pack);
							}
						}
					}
				}
			}
		}

		public override void visitCompilationUnit(AptCompilationUnit file)
		{
			// A file that itself belongs to a deprecated package is exempt. use turns false and
			// stays false for every following visit until the next compilation unit resets it.
			this.use = !deprecated.contains(file.getPackage());
			if (!use)
			{
				return;
			}
			AptImport[] imports = file.getImports();
			for (int i = 0; i < imports.Length; i++)
			{
				AptDeclaration ad = imports[i].getImportedDeclaration();
				if (ad == null)
				{
					continue;
				}
				// Imported declarations of the kind tested here are matched against the set
				// directly, while class imports go to check, which tests the class's package.
				// Example: with p deprecated, a file in q importing p.A is reported.
				if (ad.getKind() == ((int)'^'))
				{
					if (deprecated.contains(ad))
					{
						message(imports[i], "AuditRIP.1", new object[]
						{
							imports[i]
						});
					}
				}
				else
				{
					if (ad is AptClass)
					{
						check(imports[i], (AptClass)ad);
					}
				}
			}
		}

		public override void visitVariable(AptVariable field)
		{
			if (use)
			{
				check(field, field.getType());
			}
		}

		public override void visitAccessExpression(AptAccessExpression expr)
		{
			if (use)
			{
				AptDeclaration ref__Renamed = expr.getReferencedDeclaration();
				if (ref__Renamed != null)
				{
					if ((ref__Renamed is AptVariable) || (ref__Renamed is AptMethod))
					{
						check(expr, ref__Renamed.getDeclaringClass());
					}
				}
			}
		}

		public override void visitMethod(AptMethod method)
		{
			if (use)
			{
				check(method, method.getReturnType());
			}
		}

		public override void visitObjectCreationExpression(AptObjectCreationExpression expr)
		{
			if (use)
			{
				check(expr, expr.getObjectClass());
			}
		}

		public override void visitClass(AptClass type)
		{
			if (use)
			{
				AptClass[] sup_ = type.getInherited();
				for (int i = 0; i < sup_.Length; i++)
				{
					check(type, sup_[i]);
				}
			}
		}

		private void check(AptObject obj, AptType @type)
		{
			if (type != null)
			{
				check(obj, type.getReferencedClass());
			}
		}

		private void check(AptObject obj, AptClass @type)
		{
			if (type != null)
			{
				if (deprecated.contains(type.getPackage()))
				{
					message(obj, "AuditRIP.1", null);
				}
			}
		}
	}
}
