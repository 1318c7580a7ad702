/*
 * Builds, in one visitor pass over the model, the lock data the sync rules read. It attaches
 * class, method and field descriptors to model elements as audit data, and keeps a list of lock
 * vertices whose edges record which lock was taken while another was held. Each method's monitors
 * stack mirrors the locks held at the point being visited: visitSynchronizedStatement pushes onto
 * it, and the SyncExprContext it registers pops it when the statement's visit ends. Calls and
 * field accesses are stamped with that stack. Thread entry points are collected as descriptors are
 * created, and analyzeModel then builds each entry point's concurrent closure.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.util;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.sync
{
	public class LockAnalyzer:AptAnalyzer
	{
		/// <summary>
		/// Head of every vertex made by createVertex, newest first; DEADLOCK walks it through
		/// getVertices.
		/// </summary>
		private GraphVertex verticesList;
		/// <summary>
		/// Linked through MethodDesc.nextEntryPoint, newest first, and walked by analyzeModel.
		/// </summary>
		public MethodDesc entryPointList;
		private ICodeInspector inspector;

		public LockAnalyzer(ICodeInspector inspector)
		{
			this.inspector=inspector;
		}
		// Loop through all class methods
		public override void  visitMethod(AptMethod method)
		{
			AptClass cls = method.getDeclaringClass();
			if (cls == null)
			{
				return;
			}
			MethodDesc desc = getMethodDescriptor(method);

			if (method.isSynchronized())
			{
				// Instance methods lock the class monitor and static ones the metaclass monitor,
				// so every synchronized method of a class maps to the same vertex of its class
				// descriptor.
				GraphVertex mon = !method.isStatic() ? desc.cls.classMonitor : desc.cls.metaclassMonitor;
				desc.monitors.push(mon); // include class monitor to method's monitors stack
				desc.topLevelSyncBlocks.push(mon); // method's monitor - is synchronized method block
				desc.syncExprs.add(method.getPosition());
			}
		}
		// Loop through all method calls
		public override void  visitMethodCallExpression(AptMethodCallExpression expr)
		{
			AptMethod called = expr.getMethod();
			AptMethod calling = expr.getDeclaringMethod();
			if (called != null && calling != null && called.getDeclaringClass() != null)
			{
				MethodDesc calledDesc = getMethodDescriptor(called);
				// The calling method's descriptor is read, not created, so visitMethod must
				// already have attached it; the callee's descriptor is created on demand.
				MethodDesc desc = (MethodDesc)calling.getAuditData(java.lang.Class.FromType(typeof(MethodDesc)));

				// Bit 1 marks an instance call on the implicit or self reference, bit 2 a call
				// made while a lock is held, and bit 8 a reference of kind 142; for example, run()
				// inside a synchronized block gives 1|2 = 3.
				int attr = 0;
				if (!called.isStatic())
				{
					if (expr.getReference() == null || expr.getReference() is AptSelfExpression)
					{
						attr |= 1;
					}
				}
				if (!desc.monitors.empty())
				{
					attr |= 2;
				}
				if (expr.getReference() != null && expr.getReference().getKind() == AptObject.SUPER_EXPRESSION)
				{
					attr |= 8;
				}

				desc.addCallee(this, calledDesc, attr, expr.getPosition(), desc.monitors);
			}
		}
		// Loop through all constructor calls
		public override void  visitObjectCreationExpression(AptObjectCreationExpression expr)
		{
			AptMethod constructor = expr.getConstructor();
			if (constructor == null)
			{
				return ;
			}
			AptDeclaration called = (AptDeclaration) constructor.getParent();
			AptMethod calling = expr.getDeclaringMethod();
			// Creating a System.Threading.ThreadStart makes the method named by its first argument
			// a thread entry point, instead of recording a call.
			if (called != null && called.getKind() == AptObject.DELEGATE_DECLARATION)
			{
				if ("System.Threading.ThreadStart".Equals(called.getQualifiedName()))
				{
					AptExpression[] args = ((AptMethodCallExpression)expr).getArguments();
					if (args.Length > 0)
					{
						called = args[0].getReferencedDeclaration();
						if (called is AptMethod)
						{
							MethodDesc desc = getMethodDescriptor((AptMethod)called);
							newEntryPoint(desc);
						}
					}
				}
			}
			else if (calling != null)
			{
				MethodDesc calledDesc = getMethodDescriptor(constructor);
				MethodDesc desc = (MethodDesc)calling.getAuditData(java.lang.Class.FromType(typeof(MethodDesc)));
				// Constructor calls always get attr 9 (bits 1 and 8), and never bit 2, even when
				// locks are held.
				desc.addCallee(this, calledDesc, 9, expr.getPosition(), desc.monitors);
			}
		}
		// Loop through all variable accesses
		public override void  visitVariableAccessExpression(AptVariableAccessExpression expr)
		{
			AptVariable field = expr.getReferencedVariable();
			AptMethod accessing = expr.getDeclaringMethod();
			if (accessing != null && field != null && field.	isObjectField() && ! field.isConst())
			{
				FieldDesc desc = getFieldDescriptor(field);
				MethodDesc methodDesc = (MethodDesc)accessing.getAuditData(java.lang.Class.FromType(typeof(MethodDesc)));
				// Bit 1 marks an access to the current object's own instance field and bit 2 a
				// write; for example, assigning an implicit field in an ordinary method gives 3.
				int attr = 0;
				if (!field.isStatic())
				{
					if (expr.getReference() == null || expr.getReference() is AptSelfExpression)
					{
						attr |= 1;
						if (accessing.isConstructor())
						{
						    // constructor cannot create concurrency problem,
						    //   though, make it deliberately unguarded
						    return ;
						}
					}
				}
				if (expr.isLValue())
				{
					attr |= 2;
				}
				desc.addAccessor(methodDesc, methodDesc.monitors, attr, expr.getPosition());
			}
		}
		// register each sync statements' occurrence
		public override void  visitSynchronizedStatement(AptSynchronizedStatement stmt)
		{
			GraphVertex monitor = null;
			AptExpression expr = stmt.getExpression();
			AptMethod method = stmt.getDeclaringMethod();
			if (method == null)
				return ;
			MethodDesc methodDesc = (MethodDesc)method.getAuditData(java.lang.Class.FromType(typeof(MethodDesc)));

			if (expr.getKind() == AptObject.THIS_EXPRESSION)
			{
				// "static { synchronized(ThisClass.class) {} }"
				monitor = !method.isStatic() ? methodDesc.cls.classMonitor : methodDesc.cls.metaclassMonitor;
			}
			else
			{
				// Each field or method owns one lazily created syncObject vertex, so every block
				// synchronizing on the same field, or on an expression referring to the same
				// method, uses the same lock vertex.
				AptDeclaration decl = expr.getReferencedDeclaration();
				if (decl is AptVariable)
				{
					FieldDesc desc = getFieldDescriptor((AptVariable)decl);
					monitor = desc.syncObject;
					if (monitor == null)
					{
						desc.syncObject = monitor = createVertex();
					}
				}
				else if (decl is AptMethod)
				{
					MethodDesc desc = getMethodDescriptor((AptMethod)decl);
					monitor = desc.syncObject;
					if (monitor == null)
					{
						desc.syncObject = monitor = createVertex();
					}
				}
			}
			// Any other lock expression gets a fresh vertex of its own, which never matches
			// another block's lock.
			if (monitor == null)
			{
				monitor = createVertex();
			}
			// In a nested block, an edge from the innermost held lock to this one records the
			// acquisition order that DEADLOCK searches for cycles; an outermost block is instead
			// recorded as one of the method's top-level sync blocks.
			if (!methodDesc.monitors.empty())
			{
				methodDesc.monitors.top().addEdge(monitor, stmt.getPosition(), CallContext.synchronizedEnter);
			}
			else
			{
				methodDesc.syncExprs.add(expr);
				methodDesc.topLevelSyncBlocks.push(monitor);
			}
			methodDesc.monitors.push(monitor);
			// This context's pop() removes the monitor pushed just above, so the stack is restored
			// when the inspector leaves the statement.
			inspector.pushContext(new SyncExprContext(this, methodDesc));
		}

		public override void  analyzeModel(com.elrevia.velbero.apt.AptModel model)
		{
			MethodDesc desc = entryPointList;
			while (desc != null)
			{
				desc.buildConcurrentClosure();
				desc = desc.nextEntryPoint;
			}
		}

		/// <summary>
		/// Creates the descriptor through the declaring class's descriptor and caches it on the
		/// field, so later calls return the same object.
		/// </summary>
		public virtual FieldDesc getFieldDescriptor(AptVariable field)
		{
			FieldDesc desc = (FieldDesc)field.getAuditData(java.lang.Class.FromType(typeof(FieldDesc)));
			if (desc == null)
			{
				desc = getClassDescriptor(field.getDeclaringClass()).addField(field);
				field.setAuditData(desc);
			}
			return desc;
		}

		/// <summary>
		/// Uses the same caching as getFieldDescriptor; entry-point detection runs only when the
		/// descriptor is first created, so each method is tested once.
		/// </summary>
		public virtual MethodDesc getMethodDescriptor(AptMethod method)
		{
			MethodDesc desc = (MethodDesc)method.getAuditData(java.lang.Class.FromType(typeof(MethodDesc)));
			if (desc == null)
			{
				desc = getClassDescriptor(method.getDeclaringClass()).addMethod(method);
				addEntryPoint(desc);
				method.setAuditData(desc);
			}
			return desc;
		}

		public virtual ClassDesc getClassDescriptor(AptClass cls)
		{
			ClassDesc desc = (ClassDesc)cls.getAuditData(java.lang.Class.FromType(typeof(ClassDesc)));
			if (desc == null)
			{
				desc = new ClassDesc(this, cls);
				cls.setAuditData(desc);
			}
			return desc;
		}

		/// <summary>
		/// Prepends, so getVertices yields vertices in reverse creation order.
		/// </summary>
		public virtual GraphVertex createVertex()
		{
			GraphVertex vertex = new GraphVertex();
			vertex.next = verticesList;
			verticesList = vertex;
			return vertex;
		}

		public virtual GraphVertex getVertices()
		{
			return verticesList;
		}


		private void  newEntryPoint(MethodDesc desc)
        {
            // Bit 524288 of attr marks a descriptor that is already listed, so repeated
            // registration never links it twice.
            if ((desc.attr & 524288) == 0)
            {
                desc.attr |= 524288;
                desc.nextEntryPoint = entryPointList;
                entryPointList = desc;
            }
        }

        private void  addEntryPoint(MethodDesc desc)
        {
			AptMethod method = desc.method;
			AptClass cls = method.getDeclaringClass();
			if (allPublicReentrant && method.isPublic())
			{
				newEntryPoint(desc);
			}
			else if (method.getLanguage() == 1)
			{
				// Scans the definitions from the last; the first whose base class is found in the
				// model, whose name and signature match, and which the declaring class derives
				// from makes the method an entry point.
				for (int i = entryPointsDefinitions.size(); --i >= 0; )
				{
					EntryPoint overrideDef = (EntryPoint) entryPointsDefinitions.get(i);
					AptClass overriddenCls = method.getModel().findClass(overrideDef.baseClassName);
					if (overriddenCls != null
						&& overrideDef.overriddenMethodName.Equals(method.getName())
						&& overrideDef.overriddenMethodSignature.Equals(method.getSignature())
						&& cls.isDerivedFrom(overriddenCls))
					{
						newEntryPoint(desc);
						break;
					}
				}
			}
		}

		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;"), JavaFlags(4227077)]
		public new virtual System.Object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[JavaFlags(4227073)]
		public override System.String ToString()
		{
			return ObjectImpl.jloToString(this);
		}

		/// <summary>
		/// A base-class method whose overrides count as thread entry points, matched by class name,
		/// method name and signature.
		/// </summary>
		public class EntryPoint
		{
		    public String baseClassName;
		    public String overriddenMethodName;
		    public String overriddenMethodSignature;
		    public EntryPoint(String baseClassName, String overriddenMethodName, String overriddenMethodSignature)
		    {
		        this.baseClassName = baseClassName;
		        this.overriddenMethodName = overriddenMethodName;
		        this.overriddenMethodSignature = overriddenMethodSignature;
		    }

			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;"), JavaFlags(4227077)]
			public virtual System.Object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}

			[JavaFlags(4227073)]
			public override System.String ToString()
			{
				return ObjectImpl.jloToString(this);
			}
		}
		// sorts of VisitorContext - syncExprEnter
		public class SyncExprContext:AptVisitorContext
		{
			private LockAnalyzer analyzer;
			public readonly MethodDesc methodDesc;

			/// <summary>
			/// Called when the inspector leaves the synchronized statement, which keeps monitors
			/// equal to the locks held at each visited point.
			/// </summary>
			public virtual void  pop()
			{
				methodDesc.monitors.pop();
			}
            
			public SyncExprContext(LockAnalyzer analyzer, MethodDesc methodDesc)
			{
				this.analyzer = analyzer;
				if (analyzer == null)
					ObjectImpl.getClass(analyzer);
				this.methodDesc = methodDesc;
			}

			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;"), JavaFlags(4227077)]
			public virtual System.Object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}

			[JavaFlags(4227073)]
			public override System.String ToString()
			{
				return ObjectImpl.jloToString(this);
			}
		}

		/// <summary>
		/// These flags are static, so every analyzer shares them; DEADLOCK.setParameters sets them,
		/// and reportAllLoops also changes edge deduplication in GraphVertex.addEdge and how long
		/// DEADLOCK keeps searching.
		/// </summary>
		public static bool reportAllLoops = false;
		public static bool allPublicReentrant = false;
		public static bool overrideAlienMethods = false;
		private static SafeArrayList entryPointsDefinitions = newEntryPointsDefinitions();

		/// <summary>
		/// Library methods that start a thread of control when a class overrides them.
		/// </summary>
		private static SafeArrayList newEntryPointsDefinitions()
		{
			SafeArrayList list = new SafeArrayList();
			list.add(new EntryPoint("java.lang.Runnable", "run", "run()"));
			list.add(new EntryPoint("javax.servlet.Servlet", "doPost", "doPost(javax.servlet.http.HttpServletRequest,javax.servlet.http.HttpServletResponse)"));
			list.add(new EntryPoint("javax.servlet.Servlet", "doGet", "doGet(javax.servlet.http.HttpServletRequest,javax.servlet.http.HttpServletResponse)"));
			list.add(new EntryPoint("javax.servlet.Servlet", "init", "init(javax.servlet.ServletConfig)"));
			list.add(new EntryPoint("javax.servlet.Servlet", "destroy", "destroy()"));
			list.add(new EntryPoint("javax.servlet.Servlet", "service", "service(javax.servlet.ServletRequest,javax.servlet.ServletResponse)"));
			list.add(new EntryPoint("javax.servlet.http.HttpServlet", "doPost", "doPost(javax.servlet.http.HttpServletRequest,javax.servlet.http.HttpServletResponse)"));
			list.add(new EntryPoint("javax.servlet.http.HttpServlet", "doGet", "doGet(javax.servlet.http.HttpServletRequest,javax.servlet.http.HttpServletResponse)"));
			list.add(new EntryPoint("javax.servlet.http.HttpServlet", "init", "init(javax.servlet.ServletConfig)"));
			list.add(new EntryPoint("javax.servlet.http.HttpServlet", "destroy", "destroy()"));
			list.add(new EntryPoint("javax.servlet.http.HttpServlet", "service", "service(javax.servlet.http.HttpServletRequest,javax.servlet.http.HttpServletResponse)"));
			list.add(new EntryPoint("com.elrevia.vcbeans.IVCCommand", "doCommand", "doCommand(com.elrevia.vcbeans.VCCommandEvent)"));
			list.add(new EntryPoint("com.elrevia.bcl.Plugin", "destroy", "destroy()"));
			list.add(new EntryPoint("com.elrevia.bcl.Plugin", "init", "init(com.elrevia.bcl.PluginEnvironment)"));
			list.add(new EntryPoint("com.elrevia.bcl.Plugin", "configure", "configure()"));
			list.add(new EntryPoint("com.elrevia.velbero.core.plugin.PluginBase", "destroy", "destroy()"));
			list.add(new EntryPoint("com.elrevia.velbero.core.plugin.PluginBase", "init", "init(com.elrevia.velbero.core.plugin.IPluginHost)"));
			list.add(new EntryPoint("com.elrevia.velbero.core.plugin.PluginBase", "configure", "configure()"));
			list.add(new EntryPoint("com.elrevia.velbero.core.plugin.PluginBase", "run", "run()"));
			list.add(new EntryPoint("com.elrevia.velbero.core.IOptionsPage", "getOptions", "getOptions()"));
			list.add(new EntryPoint("java.beans.PropertyChangeListener", "propertyChange", "propertyChange(java.beans.PropertyChangeEvent)"));
			list.add(new EntryPoint("java.awt.event.ActionListener", "actionPerformed", "actionPerformed(java.awt.event.ActionEvent)"));
			list.add(new EntryPoint("java.awt.event.MouseListener", "mouseClicked", "mouseClicked(java.awt.event.MouseEvent)"));
			list.add(new EntryPoint("java.awt.event.MouseListener", "mousePressed", "mousePressed(java.awt.event.MouseEvent)"));
			list.add(new EntryPoint("java.awt.event.MouseListener", "mouseReleased", "mouseReleased(java.awt.event.MouseEvent)"));
			list.add(new EntryPoint("java.awt.event.MouseListener", "mouseEntered", "mouseEntered(java.awt.event.MouseEvent)"));
			list.add(new EntryPoint("java.awt.event.MouseListener", "mouseExited", "mouseExited(java.awt.event.MouseEvent)"));
			list.add(new EntryPoint("java.awt.event.FocusListener", "focusGained", "focusGained(java.awt.event.FocusEvent)"));
			list.add(new EntryPoint("java.awt.event.FocusListener", "focusLost", "focusLost(java.awt.event.FocusEvent)"));
			list.add(new EntryPoint("javax.swing.event.HyperlinkListener", "hyperlinkUpdate", "hyperlinkUpdate(javax.swing.event.HyperlinkEvent)"));
			list.add(new EntryPoint("java.awt.event.KeyListener", "keyPressed", "keyPressed(java.awt.event.KeyEvent)"));
			list.add(new EntryPoint("java.awt.event.KeyListener", "keyReleased", "keyReleased(java.awt.event.KeyEvent)"));
			list.add(new EntryPoint("java.awt.event.KeyListener", "keyTyped", "keyTyped(java.awt.event.KeyEvent)"));
			return list;
		}
	}
}
