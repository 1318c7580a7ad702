/*
 * Describes a project to analyze: its name, language, model, a full flag and a set of top-level
 * declarations. addDeclaration keeps that set free of nesting, so no stored declaration is an
 * ancestor of another. forgetModel drops both the model and the set. The log is created on first
 * use unless it was taken from another project.
 */
using System.Collections.Generic;
using System.Text;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.@internal.core;

namespace com.elrevia.velbero.core.misc
{
	public class Project : IProject
	{
		private string name;

		public java.util.Collection declarations = new java.util.HashSet();

		private ILog log;

		private bool full;

		private AptModel model;

		private readonly int language;

		public Project(string name, AptModel model, bool isFull, int language)
		{
			this.name = name;
			this.model = model;
			this.full = isFull;
			this.language = language;
		}

		public Project(IProject project)
			: this(project.getProjectName(), project.getModel(), project.isFull(), project.getProjectLanguage())
		{
			// The copy shares the original's log object but starts with an empty declaration set.
			this.log = project.getLog();
		}

		public virtual string getProjectName()
		{
			return name;
		}

		public virtual void setProjectName(string name)
		{
			this.name = name;
		}

		public virtual ILog getLog()
		{
			// Created on first use, so getLog never returns null.
			if (log == null)
			{
				log = new Log();
			}
			return log;
		}

		public override string ToString()
		{
			StringBuilder buf = new StringBuilder("Project [\n");
			AptDeclaration[] decls = getDeclarations();
			for (int i = 0; i < decls.Length; i++)
			{
				buf.Append("\t").Append(decls[i]).Append('\n');
			}
			buf.Append("]");
			return buf.ToString();
		}

		public virtual bool addDeclaration(AptDeclaration decl)
		{
			// Rejects null, duplicates, and any declaration whose ancestor is already in the set,
			// returning false.
			if (decl == null || declarations.contains(decl))
			{
				return false;
			}

			// check parents
			AptObject parent = decl.getParent();
			while (parent != null)
			{
				if (declarations.contains(parent))
				{
					return false;
				}
				parent = parent.getParent();
			}

			// check children
			java.util.Iterator e = declarations.iterator();
			// Removes stored declarations that lie inside the new one, so adding class C after its
			// method m replaces m with C; adding m afterwards then returns false.
			AptDeclaration d;

			while (e.hasNext())
			{
				d = (AptDeclaration)e.next();
				parent = d.getParent();
				while (parent != null)
				{
					if (parent == decl)
					{
                        // Removal goes through the iterator so the set can change while it is
                        // being walked; break moves on to the next stored declaration.
                        e.remove();
						break;
					}
					parent = parent.getParent();
				}
			}

			declarations.add(decl);
			return true;
		}

		public virtual AptDeclaration[] getDeclarations()
		{
			return (AptDeclaration[])declarations.toArray(new AptDeclaration[declarations.size()]);
		}

		public virtual bool isFull()
		{
			return full;
		}

		public virtual AptModel getModel()
		{
			return model;
		}

		public virtual void forgetModel()
		{
			model = null;
            // A new set replaces the old one instead of being cleared in place.
            declarations = new java.util.HashSet();
		}

		public virtual int getProjectLanguage()
		{
			return language;
		}


	}
}
