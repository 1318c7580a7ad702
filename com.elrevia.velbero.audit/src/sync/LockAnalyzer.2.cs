/*
 * Builds a lock-order graph and a call graph while a visitor walks the model. Each method, field
 * and class gets a descriptor that is created on first lookup and cached in its audit data.
 * Synchronized methods and blocks push monitor vertices onto the current method's monitor stack,
 * and calls and field accesses are recorded together with the monitors held at that point. Methods
 * that start threads, or that override a method listed in the static entry-point table, are
 * chained into an entry-point list. analyzeModel then builds a closure from each entry point, so
 * every visit method must have run before it.
 */
namespace com.elrevia.velbero.audit.sync {
    using System;
    using com.elrevia.velbero.apt;
    using com.elrevia.velbero.core;
    using com.elrevia.velbero.util;
    using java.lang;
    
    public class LockAnalyzer : AptAnalyzer {
        
        #region Public Fields
        
        public static bool reportAllLoops = false;
        
        /// <summary>
        /// When true, _findEntryPointMethod marks every public method as an entry point and skips
        /// the table lookup, so each public method starts its own closure in analyzeModel.
        /// </summary>
        public static bool allPublicReentrant = false;
        
        /// <summary>
        /// Read by MethodDesc.addCallee. When true, a call fans out to the non-abstract overriders
        /// of the callee even if the callee's declaring class has no sources. When false, that
        /// fan-out happens only for classes with sources.
        /// </summary>
        public static bool overrideAlienMethods = true;
        
        /// <summary>
        /// Holds the most recently constructed analyzer; each construction replaces it.
        /// </summary>
        public static LockAnalyzer instance;
        /// <summary>
        /// Head of a singly linked list threaded through MethodDesc.nextEntryPoint. New entry
        /// points are prepended, so the list runs from the most recently marked method back to the
        /// first.
        /// </summary>
        public MethodDesc entryPointList = null;
        #endregion
        
        #region Private Fields
        
        /// <summary>
        /// Compared with the kind of a call's receiver expression. A match sets flag 8, which stops
        /// MethodDesc.addCallee from adding overrider callees.
        /// </summary>
        private const int KIND_SUPER_EXPRESSION = 77;
        
        private const int KIND_CLASS_ACCESS_EXPRESSION = 78;
        
        /// <summary>
        /// A constructor whose parent has this kind is never recorded as a callee; only the
        /// thread-start check is made for it.
        /// </summary>
        private const int KIND_INTERFACE = 106;
        
        /// <summary>
        /// Only methods whose getLanguage returns this value are checked against the entry-point
        /// table.
        /// </summary>
        private const int LANGUAGE_JAVA = 1;
        
        /// <summary>
        /// Filled once by the static constructor and only read afterwards.
        /// </summary>
        private static com.elrevia.velbero.util.SafeArrayList entryPoints;
        
        /// <summary>
        /// Head of the vertex chain that createVertex builds through GraphVertex.next.
        /// </summary>
        private GraphVertex vertices = null;
        
        /// <summary>
        /// Receives a MonitorContext for each synchronized statement, so that the monitor pushed
        /// for the block can be popped again.
        /// </summary>
        private ICodeInspector inspector;
        #endregion
        
        #region Public Constructors
        
        public LockAnalyzer(ICodeInspector inspector) : 
                base() {
            this.inspector = inspector;
            LockAnalyzer.instance = this;
        }
        #endregion
        
        #region Public Methods
        
        public override GraphVertex getVertices() {
            return this.vertices;
        }
        
        /// <summary>
        /// Creates the method's descriptor here, which later visits read straight from the audit
        /// data. For a synchronized method, the class monitor (instance methods) or metaclass
        /// monitor (static methods) becomes both the first held monitor and the first top-level
        /// sync block. Methods without a declaring class get no descriptor.
        /// </summary>
        public override void visitMethod(AptMethod method) {
            if (method.getDeclaringClass() == null) {
                return ;
            }
            MethodDesc desc = this.getMethodDescriptor(method);
            if (method.isSynchronized()) {
                GraphVertex monitor = !method.isStatic()?desc.cls.classMonitor:desc.cls.metaclassMonitor;
                // push a class monitor as a first monitor
                desc.monitors.push(monitor);
                // first monitor is automatically a top
                desc.topLevelSyncBlocks.push(monitor);
                // we cannot set the position of class monitors
                // immediately, so we have to go with
                // super lazy evaluation (ugh)
                desc.syncExprs.add(method.getPosition());
            }
        }
        
        /// <summary>
        /// Records one call edge from caller to callee, with the monitors held at the call. Flags
        /// encode the call kind: 1 for an instance call on an implicit or self receiver, 2 when the
        /// caller holds a monitor, 8 for a call through a super reference. For example, an
        /// unqualified call to an instance method inside synchronized(this) gets 1 | 2 = 3.
        /// </summary>
        public override void visitMethodCallExpression(AptMethodCallExpression expr) {
            AptMethod callee = expr.getMethod();
            AptMethod caller = expr.getDeclaringMethod();
            if (callee != null && caller != null && callee.getDeclaringClass() != null) {
                MethodDesc calleeDesc = this.getMethodDescriptor(callee);
                // The caller's descriptor is read, not created, so it must already exist, either
                // from visitMethod or from an earlier getMethodDescriptor call on that method.
                MethodDesc callerDesc = (MethodDesc)caller.getAuditData(java.lang.Class.FromType(typeof(com.elrevia.velbero.audit.sync.MethodDesc)));
                int flags = 0;
                if (!callee.isStatic()) {
                    if (expr.getReference() == null || (expr.getReference() is AptSelfExpression)) {
                        flags |= 1;
                    }
                }
                // The stack includes the monitor that visitMethod pushed for a synchronized
                // caller, so any call inside a synchronized method gets flag 2.
                if (!callerDesc.monitors.empty()) {
                    flags |= 2;
                }
                if (expr.getReference() != null && expr.getReference().getKind() == KIND_SUPER_EXPRESSION) {
                    flags |= 8;
                }
                callerDesc.addCallee(this, calleeDesc, flags, expr.getPosition(), callerDesc.monitors);
            }
        }
        
        /// <summary>
        /// A constructor call either reveals a thread entry point or becomes an ordinary call edge.
        /// Under an interface-kind declaration named System.Threading.ThreadStart whose first
        /// argument refers to a method, that method is marked as an entry point. Otherwise, if
        /// there is a caller, the constructor is recorded as a callee.
        /// </summary>
        public override void visitObjectCreationExpression(AptObjectCreationExpression expr) {
            AptMethod constructor = expr.getConstructor();
            if (constructor == null) {
                return ;
            }
            AptDeclaration declaration = (AptDeclaration)constructor.getParent();
            AptMethod caller = expr.getDeclaringMethod();
            if (declaration != null && declaration.getKind() == KIND_INTERFACE) {
                if (declaration.getQualifiedName().Equals("System.Threading.ThreadStart")) {
                    // thread start
                    com.elrevia.velbero.apt.AptExpression[] args = expr.getArguments();
                    if (args.Length > 0) {
                        declaration = args[0].getReferencedDeclaration();
                        if (declaration is AptMethod) {
                            MethodDesc target = this.getMethodDescriptor((AptMethod)declaration);
                            this._markAsEntryPoint(target);
                        }
                    }
                }
            } else if (caller != null) {
                MethodDesc constructorDesc = this.getMethodDescriptor(constructor);
                MethodDesc callerDesc = (MethodDesc)caller.getAuditData(java.lang.Class.FromType(typeof(com.elrevia.velbero.audit.sync.MethodDesc)));
                // 9 is 8 | 1. The constructor is treated as a self call made through super, so no
                // overrider callees are added for it.
                callerDesc.addCallee(this, constructorDesc, 9, expr.getPosition(), callerDesc.monitors);
            }
        }
        
        /// <summary>
        /// Records each read or write of a tracked field together with the monitors the accessing
        /// method holds. Flag 1 marks a non-static field reached through an implicit or self
        /// receiver, and flag 2 marks a write, which RC tests as ACCESS_WRITE. Only non-constant
        /// variables for which isObjectField holds are tracked.
        /// </summary>
        public override void visitVariableAccessExpression(AptVariableAccessExpression expr) {
            AptVariable variable = expr.getReferencedVariable();
            AptMethod method = expr.getDeclaringMethod();
            if (method != null && variable != null && variable.isObjectField() && !variable.isConst()) {
                FieldDesc fieldDesc = this.getFieldDescriptor(variable);
                MethodDesc methodDesc = (MethodDesc)method.getAuditData(java.lang.Class.FromType(typeof(com.elrevia.velbero.audit.sync.MethodDesc)));
                int flags = 0;
                if (!variable.isStatic()) {
                    if (expr.getReference() == null || (expr.getReference() is AptSelfExpression)) {
                        flags |= 1;
                        // An unqualified own-field access inside a constructor is dropped before
                        // recording, so constructor initialization never counts as an unlocked
                        // access.
                        if (method.isConstructor()) {
                            // initialization in constructor, entire constructor is atomic
                            return ;
                        }
                    }
                }
                if (expr.isLValue()) {
                    flags |= 2;
                }
                fieldDesc.addAccessor(methodDesc, methodDesc.monitors, flags, expr.getPosition());
            }
        }
        
        /// <summary>
        /// Resolves the lock expression to a monitor vertex, links that vertex into the lock-order
        /// graph, and pushes it onto the method's monitor stack for the duration of the block.
        /// </summary>
        public override void visitSynchronizedStatement(AptSynchronizedStatement stmt) {
            GraphVertex monitor = null;
            AptExpression lockExpr = stmt.getExpression();
            AptMethod method = stmt.getDeclaringMethod();
            if (method == null) {
                return ;
            }
            MethodDesc desc = (MethodDesc)method.getAuditData(java.lang.Class.FromType(typeof(com.elrevia.velbero.audit.sync.MethodDesc)));
            // Kind 78 is the this expression: synchronized(this) maps to the same vertex a
            // synchronized method of the declaring class would use.
            if (lockExpr.getKind() == KIND_CLASS_ACCESS_EXPRESSION) {
                monitor = !method.isStatic()?desc.cls.classMonitor:desc.cls.metaclassMonitor;
            } else {
                // A field or method used as the lock gets one vertex per descriptor, created on
                // first use, so every block that locks the same field maps to the same vertex.
                AptDeclaration declaration = lockExpr.getReferencedDeclaration();
                if (declaration is AptVariable) {
                    FieldDesc fieldDesc = this.getFieldDescriptor((AptVariable)declaration);
                    monitor = fieldDesc.syncObject;
                    if (monitor == null) {
                        monitor = fieldDesc.syncObject = this.createVertex();
                    }
                } else if (declaration is AptMethod) {
                    MethodDesc methodDesc = this.getMethodDescriptor((AptMethod)declaration);
                    monitor = methodDesc.syncObject;
                    if (monitor == null) {
                        monitor = methodDesc.syncObject = this.createVertex();
                    }
                }
            }
            // Any other lock expression gets a fresh vertex for each statement, so two such blocks
            // never count as the same lock.
            if (monitor == null) {
                monitor = this.createVertex();
            }
            // When the block is nested inside another one, an edge is added from the innermost
            // held monitor to this one, tagged with the statement position; synchronized(a){
            // synchronized(b){} } adds a→b. An outermost block instead becomes a top-level sync
            // block, and its expression is appended to syncExprs so that both lists keep matching
            // indexes for buildConcurrentClosure.
            if (!desc.monitors.empty()) {
                desc.monitors.top().addEdge(monitor, stmt.getPosition(), CallContext.synchronizedEnter);
            } else {
                desc.syncExprs.add(lockExpr);
                desc.topLevelSyncBlocks.push(monitor);
            }
            // MonitorContext.pop undoes this push. Later calls and field accesses see the correct
            // held monitors only if each pushed context is popped exactly once when its block
            // ends.
            desc.monitors.push(monitor);
            this.inspector.pushContext((AptVisitorContext)new MonitorContext(this, desc));
        }
        
        /// <summary>
        /// Each entry point is closed over separately, starting with the one marked most recently.
        /// </summary>
        public override void analyzeModel(AptModel model) {
            for (MethodDesc desc = this.entryPointList; desc != null; desc = desc.nextEntryPoint) {
                desc.buildConcurrentClosure();
            }
        }
        
        /// <summary>
        /// Descriptor lookups create the descriptor on first use and cache it in the object's audit
        /// data, keyed by descriptor type, so repeated lookups return the same instance.
        /// </summary>
        public override FieldDesc getFieldDescriptor(AptVariable field) {
            FieldDesc desc = (FieldDesc)field.getAuditData(java.lang.Class.FromType(typeof(com.elrevia.velbero.audit.sync.FieldDesc)));
            if (desc == null) {
                desc = this.getClassDescriptor(field.getDeclaringClass()).addField(field);
                field.setAuditData((AptAuditData)desc);
            }
            return desc;
        }
        
        /// <summary>
        /// The entry-point test runs only when the descriptor is first created, so each method is
        /// classified once.
        /// </summary>
        public override MethodDesc getMethodDescriptor(AptMethod method) {
            MethodDesc desc = (MethodDesc)method.getAuditData(java.lang.Class.FromType(typeof(com.elrevia.velbero.audit.sync.MethodDesc)));
            if (desc == null) {
                desc = this.getClassDescriptor(method.getDeclaringClass()).addMethod(method);
                this._findEntryPointMethod(desc);
                method.setAuditData((AptAuditData)desc);
            }
            return desc;
        }
        
        /// <summary>
        /// The ClassDesc is created with this analyzer, and its addField and addMethod create the
        /// field and method descriptors above.
        /// </summary>
        public override ClassDesc getClassDescriptor(AptClass cls) {
            ClassDesc desc = (ClassDesc)cls.getAuditData(java.lang.Class.FromType(typeof(com.elrevia.velbero.audit.sync.ClassDesc)));
            if (desc == null) {
                desc = new ClassDesc(this, cls);
                cls.setAuditData((AptAuditData)desc);
            }
            return desc;
        }
        
        /// <summary>
        /// Prepends the new vertex to the chain that getVertices returns, so the chain lists
        /// vertices newest first.
        /// </summary>
        public override GraphVertex createVertex() {
            GraphVertex vertex = new GraphVertex();
            vertex.next = this.vertices;
            this.vertices = vertex;
            return vertex;
        }
        #endregion
        #region Private Methods
        
        /// <summary>
        /// The M_ENTRY_POINT bit keeps each descriptor in entryPointList only once, so analyzeModel
        /// builds its closure only once.
        /// </summary>
        private void _markAsEntryPoint(MethodDesc desc) {
            if ((desc.attr & MethodDesc.M_ENTRY_POINT) == 0) {
                desc.attr |= MethodDesc.M_ENTRY_POINT;
                desc.nextEntryPoint = this.entryPointList;
                this.entryPointList = desc;
            }
        }

        // If method matches any entry point description, mark it as entry point
        private void _findEntryPointMethod(MethodDesc desc) {
            // A table entry matches when its base class exists in the model, the method's name and
            // signature equal the entry's strings, and the declaring class derives from that base.
            // Entries whose base class the model cannot find are skipped. The first match marks
            // the method and returns, and since every match has the same effect, scanning backward
            // does not change the result.
            AptMethod method = desc.method;
            AptClass owner = method.getDeclaringClass();
            if (allPublicReentrant && method.isPublic()) {
                this._markAsEntryPoint(desc);
            } else if (method.getLanguage() == LANGUAGE_JAVA) {
                for (int index = LockAnalyzer.entryPoints.size() - 1; index >= 0; index--) {
                    LockAnalyzer.EntryPoint entry = (LockAnalyzer.EntryPoint)LockAnalyzer.entryPoints.get(index);
                    AptClass baseClass = method.getModel().findClass(entry.baseClassName);
                    if (baseClass != null
                            && entry.overriddenMethodName.Equals(method.getName())
                            && entry.overriddenMethodSignature.Equals(method.getSignature())
                            && owner.isDerivedFrom(baseClass)) {
                        this._markAsEntryPoint(desc);
                        return ;
                    }
                }
            }
        }
        #endregion
        #region EntryPoint
        
        /// <summary>
        /// One row of the entry-point table: a base type name plus a method name and signature,
        /// compared by string equality with AptMethod.getName and getSignature.
        /// </summary>
        public class EntryPoint {
            
            #region Package Fields
            
            public string baseClassName;
            
            public string overriddenMethodName;
            
            public string overriddenMethodSignature;
            #endregion
            #region Package Constructors
            
            public EntryPoint(string baseClassName, string overriddenMethodName, string overriddenMethodSignature) : 
                    base() {
                this.baseClassName = baseClassName;
                this.overriddenMethodName = overriddenMethodName;
                this.overriddenMethodSignature = overriddenMethodSignature;
            }
            #endregion
        }
        #endregion
        #region MonitorContext
        
        /// <summary>
        /// Ties a pushed monitor to the descriptor whose stack it was pushed on, so pop removes it
        /// from that same stack.
        /// </summary>
        public class MonitorContext : AptVisitorContext {
            
            private LockAnalyzer analyzer;
            
            public readonly MethodDesc methodDesc;
            
            public MonitorContext(LockAnalyzer analyzer, MethodDesc methodDesc) : 
                    base() {
                this.analyzer = analyzer;
                this.methodDesc = methodDesc;
            }
            
            public virtual void pop() {
                this.methodDesc.monitors.pop();
            }
        }
        #endregion
        #region <static> (Get/Set Methods)
        
        /// <summary>
        /// Builds the entry-point table once. Each signature must equal what getSignature returns
        /// character for character; an entry that differs anywhere never matches.
        /// </summary>
        static LockAnalyzer() {
            com.elrevia.velbero.util.SafeArrayList list;
            list = new SafeArrayList();
            list.add(new LockAnalyzer.EntryPoint("java.lang.Runnable","run", "()V"));
            list.add(new LockAnalyzer.EntryPoint("javax.servlet.Servlet","doPost", "(Ljavax/servlet/http/HttpServletRequest;Ljavax/servlet/http/HttpServletResponse;)V"));
            list.add(new LockAnalyzer.EntryPoint("javax.servlet.Servlet","doGet", "(Ljavax/servlet/http/HttpServletRequest;Ljavax/servlet/http/HttpServletResponse;)V"));
            list.add(new LockAnalyzer.EntryPoint("javax.servlet.Servlet","init", "(Ljavax/servlet/ServletConfig;)V"));
            list.add(new LockAnalyzer.EntryPoint("javax.servlet.Servlet","destroy", "()V"));
            list.add(new LockAnalyzer.EntryPoint("javax.servlet.Servlet","service", "(Ljavax/servlet/ServletRequest;Ljavax/servlet/ServletResponse;)V"));
            list.add(new LockAnalyzer.EntryPoint("javax.servlet.http.HttpServlet","doPost", "(Ljavax/servlet/http/HttpServletRequest;Ljavax/servlet/http/HttpServletResponse;)V"));
            list.add(new LockAnalyzer.EntryPoint("javax.servlet.http.HttpServlet","doGet", "(Ljavax/servlet/http/HttpServletRequest;Ljavax/servlet/http/HttpServletResponse;)V"));
            list.add(new LockAnalyzer.EntryPoint("javax.servlet.http.HttpServlet","init", "(Ljavax/servlet/ServletConfig;)V"));
            list.add(new LockAnalyzer.EntryPoint("javax.servlet.http.HttpServlet","destroy", "()V"));
            list.add(new LockAnalyzer.EntryPoint("javax.servlet.http.HttpServlet","service", "(Ljavax/servlet/http/HttpServletRequest;Ljavax/servlet/http/HttpServletResponse;)V"));
            // command pattern
            list.add(new LockAnalyzer.EntryPoint("com.elrevia.vcbeans.IVCCommand","doCommand", "(Lcom/elrevia/vcbeans/VCCommandEvent;)V"));
            // Elrevia com base interface
            list.add(new LockAnalyzer.EntryPoint("com.elrevia.bcl.Plugin","destroy", "()V"));
            list.add(new LockAnalyzer.EntryPoint("com.elrevia.bcl.Plugin","init", "(Lcom/elrevia/bcl/PluginEnvironment;)V"));
            list.add(new LockAnalyzer.EntryPoint("com.elrevia.bcl.Plugin","configure", "()V"));
            // Velbero plugins
            list.add(new LockAnalyzer.EntryPoint("com.elrevia.velbero.core.plugin.PluginBase","destroy", "()V"));
            list.add(new LockAnalyzer.EntryPoint("com.elrevia.velbero.core.plugin.PluginBase","init", "(Lcom/elrevia/velbero/core/plugin/IPluginHost;)V"));
            list.add(new LockAnalyzer.EntryPoint("com.elrevia.velbero.core.plugin.PluginBase","configure", "()V"));
            list.add(new LockAnalyzer.EntryPoint("com.elrevia.velbero.core.plugin.PluginBase","run", "()V"));
            list.add(new LockAnalyzer.EntryPoint("com.elrevia.velbero.core.IOptionsPage","getOptions", "()Lcom/elrevia/velbero/core/IParameterRegistry;"));
            list.add(new LockAnalyzer.EntryPoint("java.beans.PropertyChangeListener","propertyChange", "(Ljava/beans/PropertyChangeEvent;)V"));
            list.add(new LockAnalyzer.EntryPoint("java.awt.event.ActionListener","actionPerformed", "(Ljava/awt/event/ActionEvent;)V"));
            list.add(new LockAnalyzer.EntryPoint("java.awt.event.MouseListener","mouseClicked", "(Ljava/awt/event/MouseEvent;)V"));
            list.add(new LockAnalyzer.EntryPoint("java.awt.event.MouseListener","mousePressed", "(Ljava/awt/event/MouseEvent;)V"));
            list.add(new LockAnalyzer.EntryPoint("java.awt.event.MouseListener","mouseReleased", "(Ljava/awt/event/MouseEvent;)V"));
            list.add(new LockAnalyzer.EntryPoint("java.awt.event.MouseListener","mouseEntered", "(Ljava/awt/event/MouseEvent;)V"));
            list.add(new LockAnalyzer.EntryPoint("java.awt.event.MouseListener","mouseExited", "(Ljava/awt/event/MouseEvent;)V"));
            list.add(new LockAnalyzer.EntryPoint("java.awt.event.FocusListener","focusGained", "(Ljava/awt/event/FocusEvent;)V"));
            list.add(new LockAnalyzer.EntryPoint("java.awt.event.FocusListener","focusLost", "(Ljava/awt/event/FocusEvent;)V"));
            list.add(new LockAnalyzer.EntryPoint("javax.swing.event.HyperlinkListener","hyperlinkUpdate", "(Ljavax/swing/event/HyperlinkEvent;)V"));
            list.add(new LockAnalyzer.EntryPoint("java.awt.event.KeyListener","keyPressed", "(Ljava/awt/event/KeyEvent;)V"));
            list.add(new LockAnalyzer.EntryPoint("java.awt.event.KeyListener","keyReleased", "(Ljava/awt/event/KeyEvent;)V"));
            list.add(new LockAnalyzer.EntryPoint("java.awt.event.KeyListener","keyTyped", "(Ljava/awt/event/KeyEvent;)V"));
            // The static field is assigned only after the list is complete.
            entryPoints = list;
        }
        #endregion
    }
}
