namespace com.elrevia.velbero.core
{
	using System;
	
	using AptDeclaration = com.elrevia.velbero.apt.AptDeclaration;
	using AptObject = com.elrevia.velbero.apt.AptObject;
	using Log = com.elrevia.velbero.@internal.core.Log;
	using Messages = com.elrevia.velbero.@internal.core.Messages;
	
	using java.util;
	
	public class Project : IProject
	{
		private const int SEVERITY_ERROR = 3;
		
		private System.String projectName;
		/// <summary>
		/// Default of 4 is kept by the parameterless constructor; the named constructors store
		/// tabSize unchecked, unlike setTabSize.
		/// </summary>
		private int tabSize = 4;
		private bool assertEnable;
		private Collection declarations = new HashSet();
		private ILog log;
		private bool full;
		private JobControl job;
		
		public Project(System.String name, int tabSize)
		{
			projectName = name;
			this.tabSize = tabSize;
		}
		
		public Project(System.String name, int tabSize, bool isFull) : this(name, tabSize)
		{
			this.full = isFull;
		}
		
		public Project()
		{
		}
		
		/// <summary>
		/// A project can also be built from existing one. Only gets assert
		/// flag, log instance, projectName and tabSize.
		/// </summary>
		
		public Project(IProject project) : this(project.getProjectName(), project.getTabSize(), project.isFull())
		{
			this.assertEnable = project.isAssertEnabled();
			this.log = project.getLog();
		}
		
		/// <summary>
		/// Get the project's name.
		/// </summary>
		
		public virtual System.String getProjectName()
		{
			return projectName;
		}
		
		/// <summary>
		/// Set the project's name.
		/// </summary>
		
		public virtual void  setProjectName(System.String name)
		{
			projectName = name;
		}
		
		/// <summary>
		/// Get the project's log mechanism.
		/// </summary>
		
		public virtual ILog getLog()
		{
			// Created on first use so every caller receives the same log instance.
			if (log == null)
				log = new Log();
			return log;
		}
		
		/// <summary>
		/// Get the project's tab size.
		/// </summary>
		
		public virtual int getTabSize()
		{
			return tabSize;
		}
		
		/// <summary>
		/// Set this project's tab size.
		/// </summary>
		
		public virtual void  setTabSize(int tabSize)
		{
			// Values below 1 are logged as errors and replaced with 4, so the stored tab size is
			// never below 1 after this call.
			if (tabSize < 1)
			{
				ILog log = getLog();
				log.log(new Message(SEVERITY_ERROR, Messages.getString("Project.1"), new System.Object[]{new java.lang.Integer(tabSize)}));
				tabSize = 4;
			}
			this.tabSize = tabSize;
		}
		
		/// <summary>
		/// Enables/disables additional asserts for this project.
		/// </summary>
		
		public virtual void  enableAssert(bool enabled)
		{
			this.assertEnable = enabled;
		}
		
		/// <summary>
		/// Tests if this project is assert enabled.
		/// </summary>
		
		public virtual bool isAssertEnabled()
		{
			return assertEnable;
		}
		
		/// <summary>
		/// Converts to string.
		/// </summary>
		
		public override System.String ToString()
		{
			System.Text.StringBuilder buffer = new System.Text.StringBuilder("Project [\n");
			AptDeclaration[] decls = getDeclarations();
			for (int i = 0; i < decls.Length; i++)
				buffer.Append("\t").Append(decls[i]).Append('\n');
			buffer.Append("]");
			return buffer.ToString();
		}
		
		/// <summary>
		/// Add a new declaration to the project.
		/// </summary>
		
		public virtual bool addDeclaration(AptDeclaration decl)
		{
			// Rejects null, repeats, and any declaration whose ancestor is already held, so an
			// enclosing declaration covers its nested ones.
			if (decl == null || declarations.contains(decl))
				return false;
			for (AptObject parent = decl.getParent(); parent != null; parent = parent.getParent())
				if (declarations.contains(parent))
					return false;
			// A declaration added before its own parent is kept even when the parent is added
			// later.
			declarations.add(decl);
			
			return true;
		}
		
		/// <summary>
		/// Return all ready analyzed declarations.
		/// </summary>
		
		public virtual AptDeclaration[] getDeclarations()
		{
			// The order follows the underlying hash set, not the order of addition.
			return (AptDeclaration[]) declarations.toArray(new AptDeclaration[declarations.size()]);
		}
		
		public virtual bool isFull()
		{
			return full;
		}
	}
}
