/*
 * Records, for each global variable or class, which other global variables are read while it is
 * being initialized, then reports a variable whose recorded set holds anything besides itself.
 * visitVariableAccessExpression runs during traversal and attaches a Dependencies record as audit
 * data to the declaration being initialized: the enclosing class for code in initializers,
 * constructors and destructors, otherwise the nearest enclosing variable. analyzeVariable later
 * reads those records back through checkDependecies, so it finds dependencies only for accesses
 * that were already visited.
 */
using System;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary>
	/// GlobalVariableInitializationDependency
	/// A global variable depends on any other global variables used in its initialization.
	/// Only variables in the same compilation unit are considered; this is because
	/// variables are initialized in the order that they are encountered in each unit,
	/// or in the order in which they are defined in java.
	/// </summary>
	
	public class GVID : com.elrevia.velbero.audit.impl.AuditRuleImpl
	{
		public class Dependencies : com.elrevia.velbero.apt.AptAuditData
		{
			/// <summary>
			/// Maps each referenced AptVariable to the AptPosition of its first recorded access, so
			/// each dependency is reported once.
			/// </summary>
			public java.util.HashMap refs;
			public Dependencies()
			{
				this.refs = new java.util.HashMap();
			}
			public new virtual System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			public override System.String ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
		}

		public GVID() : base(6)
		{
		}

		/// <summary>
		/// Creates the Dependencies record lazily, so a declaration that never reads a global has
		/// no audit data and checkDependecies returns false for it.
		/// </summary>
		private void  addDependency(com.elrevia.velbero.apt.AptDeclaration decl, com.elrevia.velbero.apt.AptVariableAccessExpression reference)
		{
			// Get dependencies info of the given declaration
			Dependencies deps = (Dependencies) decl.getAuditData(java.lang.Class.FromType(typeof(Dependencies)));
			if (deps == null)
			{
                deps = new Dependencies();
				decl.setAuditData(deps);
			}
			com.elrevia.velbero.apt.AptVariable refVar = reference.getReferencedVariable();
			// Later reads of an already recorded variable leave its first position unchanged.
			if (!deps.refs.containsKey(refVar))
				deps.refs.put(reference.getReferencedVariable(), reference.getPosition());
		}
		
		/// <summary>
		/// Instance fields are excluded: a global must be non-constant, neither a parameter nor a
		/// local, and either declared outside any class or static.
		/// </summary>
		private bool isGlobalVariable(com.elrevia.velbero.apt.AptVariable var)
		{
			return var != null && !var.isConst() && !var.isFormalParameter() && !var.isLocalVariable() && (var.getDeclaringClass() == null || var.isStatic());
		}
		
		public override void  visitVariableAccessExpression(com.elrevia.velbero.apt.AptVariableAccessExpression expr)
		{
			com.elrevia.velbero.apt.AptVariable refVar = expr.getReferencedVariable();
			if (isGlobalVariable(refVar))
			{
				com.elrevia.velbero.apt.AptMethod meth = expr.getDeclaringMethod();
				// Reads inside initializers, constructors or destructors are charged to the
				// enclosing class; analyzeVariable reaches them only through the class of a
				// variable's type.
				if (meth != null && (meth.isInitializer() || meth.isConstructor() || meth.isDestructor()))
				{
					com.elrevia.velbero.apt.AptClass cls = expr.getDeclaringClass();
					if (cls != null)
						addDependency(cls, expr);
					return ;
				}
				// Otherwise the nearest enclosing variable is the owner; the walk stops there even
				// when that variable is not global, and a variable reading itself is not recorded.
				com.elrevia.velbero.apt.AptObject parent = expr;
				while ((parent = parent.getParent()) != null)
				{
					if (parent is com.elrevia.velbero.apt.AptVariable)
					{
						com.elrevia.velbero.apt.AptVariable var = (com.elrevia.velbero.apt.AptVariable) parent;
						if ((var != refVar) && isGlobalVariable(var))
							addDependency(var, expr);
						return ;
					}
				}
			}
		}
		
		/// <summary>
		/// Example: for static int a = b + c, the record on a holds b and c, so a is reported. Only
		/// when a has no violation of its own is the class of a's type checked.
		/// </summary>
		public override void  analyzeVariable(com.elrevia.velbero.apt.AptVariable var)
		{
			if (isGlobalVariable(var))
			{
				// First look for dependencies of given variable in current compilation unit
				if (!checkDependecies(var, var))
				{
					// If there are no dependencies, look if var type is a class
					// that declares dependencies on this variable
					checkDependecies(var, var.getType().getReferencedClass());
				}
			}
		}
		
		/// <summary>
		/// Checks the initialization dependecies of the given declaration.</summary>
		/// <param name="var">variable under checking</param>
		/// <param name="decl">declaration</param>
		/// <returns> true, if some violations are found.</returns>
		
		private bool checkDependecies(com.elrevia.velbero.apt.AptVariable var, com.elrevia.velbero.apt.AptDeclaration decl)
		{
			if (decl == null)
				return false;
			
			Dependencies deps = (Dependencies) decl.getAuditData(java.lang.Class.FromType(typeof(Dependencies)));
			// If dependecies are found...
			if (deps != null)
			{
				// ... check if dependency list contains anything other than just this var
				if (deps.refs.size() > 1 || !deps.refs.containsKey(var))
				{
					com.elrevia.velbero.core.audit.IAuditMessage msg = message(var, "AuditGVID.1", new System.Object[] { var });
					// When message returns null the detail lines are skipped, but the method still
					// returns true.
					if (msg != null)
					{
						java.util.Iterator it = deps.refs.entrySet().iterator();
						while (it.hasNext())
						{
							java.util.Map.Entry entry = (java.util.Map.Entry) it.next();
							com.elrevia.velbero.apt.AptVariable refVar = (com.elrevia.velbero.apt.AptVariable) entry.getKey();
							com.elrevia.velbero.apt.AptPosition pos = (com.elrevia.velbero.apt.AptPosition) entry.getValue();
							// The checked variable itself is left out of the detail lines.
							if (refVar != var)
								message(msg, pos, "AuditGVID.2", new System.Object[] { refVar });
						}
					}
					return true;
				}
			}
			return false;
		}
	}
}
