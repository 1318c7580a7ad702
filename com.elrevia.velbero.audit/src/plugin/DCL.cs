/*
 * Finds classes whose instance fields fall into groups that disjoint sets of methods use, and
 * reports each group's methods and fields. visitClass passes a qualifying class to ClassProcessor,
 * whose constructor does all the work. It records the tracked fields and methods, then walks each
 * method body to note field uses and same-class calls. Next it spreads field uses along calls
 * until nothing changes, merges fields that share a method into sets, and reports when more than
 * one set remains. currentMethod must be set before each body walk, because the visitor callbacks
 * record into it.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace com.elrevia.velbero.audit.plugin{
    using AptAccessExpression = com.elrevia.velbero.apt.AptAccessExpression;
    using AptClass = com.elrevia.velbero.apt.AptClass;
    using AptExpression = com.elrevia.velbero.apt.AptExpression;
    using AptMethod = com.elrevia.velbero.apt.AptMethod;
    using AptMethodCallExpression = com.elrevia.velbero.apt.AptMethodCallExpression;
    using AptObject = com.elrevia.velbero.apt.AptObject;
    using AptVariableAccessExpression = com.elrevia.velbero.apt.AptVariableAccessExpression;
    using AuditRuleImpl = com.elrevia.velbero.audit.impl.AuditRuleImpl;
    using IAuditMessage = com.elrevia.velbero.core.audit.IAuditMessage;
    using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;

    public class DCL : AuditRuleImpl {
        public DCL(): base(4) {}

        /// <summary>
        /// Only the first entry of getSuperClass is consulted; an empty array counts as no
        /// superclass. The class must also have no descendants to be analysed.
        /// </summary>
        public override void visitClass(AptClass type) {
            if (type.isClass()) {
                AptClass[] supers = type.getSuperClass();
                AptClass cls = ((supers.Length > 0) ? supers[0] : null);
                if ((cls == null) || cls.isObject()) 
				if (type.getDescendants().Length == 0)
                        new ClassProcessor(this, type);
            }
        }
        
        [Inner, JavaFlags(34)]
        private class ClassProcessor : AptVisitor {
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), JavaFlags(32770)]
            private DCL rule;

            /// <summary>
            /// Returns null for any method without a descriptor, such as an initializer or a method
            /// of another class.
            /// </summary>
            private DCL.ClassProcessor.MethodDesc getMethod(AptMethod m) {
                return ((DCL.ClassProcessor.MethodDesc) methods.get(m));
            }
            
            /// <summary>
            /// Returns null for fields that are not tracked, which makes addUsage ignore them.
            /// </summary>
            private DCL.ClassProcessor.FieldDesc getField(AptVariable f) {
                return ((DCL.ClassProcessor.FieldDesc) fields.get(f));
            }
            
            [JavaFlags(0)]
            public ClassProcessor(DCL a, AptClass cls) {
				DCL.ClassProcessor _classProcessor = this;
                
                rule = a;
                if (a == null)
                    ObjectImpl.getClass(a);
                methods = new java.util.HashMap();
                fields = new java.util.HashMap();
                this.cls = cls;
                // Only non-static fields that are private or internal are tracked. Uses of static
                // or more visible fields never join a group.
                AptVariable[] allFields = cls.getFields();
                for (int i = 0; i < allFields.Length; i++)
                    if (!allFields[i].isStatic())
                        if (allFields[i].isPrivate() || allFields[i].isInternal())
						fields.put((object) allFields[i], (object) new DCL.ClassProcessor.FieldDesc(this, allFields[i]));
					
                AptMethod[] mth = cls.getExecutableFragments();
                int j;
                // Every descriptor is created before any body is walked, so a call to a method
                // later in the array still finds its callee in processMethodCall.
                for (j = 0; j < mth.Length; j++)
                    if (!mth[j].isInitializer())
                        methods.put((object) mth[j], (object) new DCL.ClassProcessor.MethodDesc(this, mth[j]));
					
                for (int k = 0; k < mth.Length; k++)
                    if (!mth[k].isInitializer()) {
                        // The recursive visitor wraps this processor, so the access and call
                        // callbacks below add to whichever descriptor is current while this body
                        // is walked.
                        currentMethod = _classProcessor.getMethod(mth[k]);
                        mth[k].visit(new AptRecursiveVisitor(this));
                    }
				// Runs only after all bodies are walked, so each method's field set then also
				// holds the fields of every method it reaches through calls.
				_classProcessor.buildClosure();
                
				java.util.Iterator methodIt = methods.values().iterator();
                DCL.ClassProcessor.MethodDesc md;
                AptMethod aptMethod;
                while (methodIt.hasNext()) {
                    md = (DCL.ClassProcessor.MethodDesc) methodIt.next();
                    aptMethod = md.method;
                    _classProcessor.processMethodCall(aptMethod);
                    // Merges all fields of one method into one disjoint set whose root is labelled
                    // with that method. Example: a uses x and y, then b uses y and z. For a, x is
                    // marked a and y joins x. For b, y comes first and marks the root x as b; z
                    // has id null, not b, so it joins y. All three now report b, giving one group.
                    DCL.ClassProcessor.FieldDesc firstField = null;
                    
                    java.util.Iterator fieldIt = md.fields.iterator();
					while (fieldIt.hasNext()) {
                        DCL.ClassProcessor.FieldDesc field = (DCL.ClassProcessor.FieldDesc) fieldIt.next();
                        if (firstField == null) {
                            firstField = field;
                            field.markSet(aptMethod);
						} else if (field.getId() != aptMethod)
                            field.joinSet(firstField);
                    }
                }
                
                // Groups are keyed by root label, so fields in one set share a group. A method
                // lands in the group of its fields, and a method using no tracked field is in no
                // group.
                java.util.HashMap groups = new java.util.HashMap();
                methodIt = methods.values().iterator();
                while (methodIt.hasNext()) {
                    DCL.ClassProcessor.MethodDesc groupMethod = (DCL.ClassProcessor.MethodDesc) methodIt.next();
                    
					java.util.Iterator fieldIt = groupMethod.fields.iterator();
                    while (fieldIt.hasNext()) {
                        DCL.ClassProcessor.FieldDesc groupField = (DCL.ClassProcessor.FieldDesc) fieldIt.next();
                        AptMethod id = groupField.getId();
                        DCL.ClassProcessor.Group group = (DCL.ClassProcessor.Group) groups.get(id);
                        if (group == null) {
                            group = new DCL.ClassProcessor.Group(this);
                            groups.put(id, group);
                        }
                        
                        group.methods.add(groupMethod);
                        // Group fields are keyed by name, so one name is listed once per group.
                        group.fields.put(groupField.field.getName(), groupField);
                    }
                }
                
                _classProcessor.report(groups);
            }
            
            /// <summary>
            /// Repeats full passes until no field set grows. Example: a calls b and b calls c,
            /// which uses z. A pass that handles a before b may add z only to b, so a second pass
            /// is needed to add z to a.
            /// </summary>
            private void  buildClosure() {
				DCL.ClassProcessor _classProcessor = this;
                bool chg;
                do {
					java.util.Iterator it = methods.values().iterator();
					chg = false;
                    while (it.hasNext()) {
                        DCL.ClassProcessor.MethodDesc md = (DCL.ClassProcessor.MethodDesc) it.next();
                        java.util.Iterator itCallee = md.callees.iterator();
                        DCL.ClassProcessor.MethodDesc callee;
						// The increment part runs after each callee is read in the body. It merges
						// that callee's fields into the caller and records whether anything was
						// added.
						for (; itCallee.hasNext(); chg |= _classProcessor.addAll(md.fields, callee.fields)) {
                            callee = (DCL.ClassProcessor.MethodDesc) itCallee.next();
						}
					}
                } while (chg);
            }
            
            /// <summary>
            /// Returns true only if dst gained at least one element. Passing the same collection
            /// twice adds nothing.
            /// </summary>
            private bool addAll(java.util.Collection dst, java.util.Collection src) {
                bool fChg = false;
                if (!object.ReferenceEquals(dst, src)) {
                    java.util.Iterator it = src.iterator();
                    while (it.hasNext()) {
                        if (dst.add(it.next()))
                            fChg = true;
					}
                }
                return fChg;
            }

			/// <summary>
			/// A single group means the class does not split, so nothing is reported. Group numbers
			/// start at 1 and follow HashMap iteration order, so they are not stable between runs.
			/// Each group adds two sub-messages to the class message: one with its method names,
			/// one with its field names.
			/// </summary>
			private void report(java.util.HashMap groups) {
                if (groups.values().size() > 1) {
                    IAuditMessage msg = rule.message(cls, "AuditDCL.1", new Object[]{cls});
                    int group_num = 1;
                    
                    java.util.Iterator grpIt = groups.values().iterator();
                    while (grpIt.hasNext()) {
                        DCL.ClassProcessor.Group grp = (DCL.ClassProcessor.Group) grpIt.next();
                        java.util.Iterator fmIt = grp.methods.iterator();
                        SafeArrayList mths = new SafeArrayList();
                        while (fmIt.hasNext()) {
                            DCL.ClassProcessor.MethodDesc method = (DCL.ClassProcessor.MethodDesc) fmIt.next();
                            mths.add(method.method.getName());
						}
                        
						rule.message(msg, cls, "AuditDCL.2", new Object[]{new java.lang.Integer(group_num), (String[]) mths.toArray(new String[mths.size()])});
                        
                        java.util.Iterator fIt = grp.fields.values().iterator();
                        SafeArrayList fieldNames = new SafeArrayList();
                        while (fIt.hasNext()) {
							DCL.ClassProcessor.FieldDesc fieldDesc = (DCL.ClassProcessor.FieldDesc) fIt.next();
                            fieldNames.add(fieldDesc.field.getName());
                        }
                        
                        rule.message(msg, cls, "AuditDCL.3", new Object[]{new java.lang.Integer(group_num), (String[]) fieldNames.toArray(new String[fieldNames.size()])});
						group_num++;
                    }
				}
            }
            
            /// <summary>
            /// Every referenced declaration is forwarded; addUsage drops nulls and anything that is
            /// not a tracked field.
            /// </summary>
            public override void  visitVariableAccessExpression(AptVariableAccessExpression expr) {
				DCL.ClassProcessor _classProcessor = this;
                _classProcessor.addUsage(expr.getReferencedDeclaration());
            }
            
            public override void  visitMethodCallExpression(AptMethodCallExpression expr) {
				DCL.ClassProcessor _classProcessor = this;
                _classProcessor.processMethodCall((AptMethod) expr.getReferencedDeclaration());
            }
            
            private void  processMethodCall(AptMethod mth) {
				DCL.ClassProcessor _classProcessor = this;
                // Only calls to methods declared in the analysed class that have a descriptor
                // become callees.
                if ((mth != null) && mth.getDeclaringClass() == cls) {
                    DCL.ClassProcessor.MethodDesc callee = _classProcessor.getMethod(mth);
                    if (callee != null)
                        currentMethod.addCallee(callee);
				}
            }
            
            private void  addUsage(AptObject declref) {
				DCL.ClassProcessor _classProcessor = this;
                if (declref != null) {
                    DCL.ClassProcessor.FieldDesc field = _classProcessor.getField((AptVariable) declref);
                    if (field != null)
                        currentMethod.addUsage(field);
				}
            }

            [JavaFlags(4227077)]
            public new virtual object MemberwiseClone() {
                ObjectImpl.clone(this);
                return base.MemberwiseClone();
            }

            [JavaFlags(4227073)]
            public override string ToString() {
                return ObjectImpl.jloToString(this);
            }
            
			
            [Inner, JavaFlags(34)]
            private class FieldDesc {
                [JavaFlags(0)]
                public AptVariable field;
                private DCL.ClassProcessor.FieldDesc next;
                private AptMethod setId;
				[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), JavaFlags(32770)]
				private DCL.ClassProcessor processor;

                [JavaFlags(0)]
                public FieldDesc(ClassProcessor a, AptVariable field) {
                	processor = a;
                	if (a == null) 
                		ObjectImpl.getClass(a);
                	this.field = field;
                }
                [JavaFlags(0)]
                public virtual AptMethod getId() {
					DCL.ClassProcessor.FieldDesc _fieldDesc = this;
                    for (; ; ) {
                        if (_fieldDesc.next == null)
                            return _fieldDesc.setId;
                        _fieldDesc = _fieldDesc.next;
					}
				}
                [JavaFlags(0)]
                public virtual void markSet(AptMethod setId) {
					DCL.ClassProcessor.FieldDesc _fieldDesc = this;
                    for (; ; ) {
                        if (_fieldDesc.next == null) {
                            _fieldDesc.setId = setId;
                            return ;
						}
						_fieldDesc = _fieldDesc.next;
					}   
				}
                [JavaFlags(0)]
                public virtual void joinSet(DCL.ClassProcessor.FieldDesc set) {
					DCL.ClassProcessor.FieldDesc _fieldDesc = this;
                    for (; ; ) {
                        if (_fieldDesc.next == null) {
                            _fieldDesc.setId = null;
                            _fieldDesc.next = set;
                            return ;
                        }   
                        _fieldDesc = _fieldDesc.next;
                    }
				}
                
                [JavaFlags(4227077)]
                public virtual new object MemberwiseClone() {
                    ObjectImpl.clone(this);
                    return base.MemberwiseClone();
                }
                
                [JavaFlags(4227073)]
                public override string ToString() {
                    return ObjectImpl.jloToString(this);
                }
            }
            
            [Inner, JavaFlags(34)]
            private class MethodDesc {
                [JavaFlags(0)]
                public AptMethod method;
                [JavaFlags(0)]
                public java.util.HashSet fields;
                [JavaFlags(0)]
                public java.util.HashSet callees;
            	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), JavaFlags(32770)]
            	private DCL.ClassProcessor processor;

                [JavaFlags(0)]
                public MethodDesc(ClassProcessor a, AptMethod method) {
                	processor = a;
                	if (a == null) 
                		ObjectImpl.getClass(a);
                	fields = new java.util.HashSet();
                	callees = new java.util.HashSet();
                	this.method = method;
                }
                [JavaFlags(0)]
                public virtual void addUsage(DCL.ClassProcessor.FieldDesc f) {
                	fields.add(f);
                }
                [JavaFlags(0)]
                public virtual void addCallee(DCL.ClassProcessor.MethodDesc m) {
                	callees.add(m);
                }
                [JavaFlags(4227077)]
                public virtual new object MemberwiseClone() {
                    ObjectImpl.clone(this);
                    return base.MemberwiseClone();
                }
                
                [JavaFlags(4227073)]
                public override string ToString() {
                    return ObjectImpl.jloToString(this);
                }
            }
            
            [Inner, JavaFlags(34)]
            private class Group {
            	[JavaFlags(0)]
            	public java.util.HashMap fields;
            	[JavaFlags(0)]
            	public java.util.HashSet methods;
            	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), JavaFlags(32770)]
            	private DCL.ClassProcessor processor;
                [JavaFlags(2)]
                public Group(ClassProcessor a) {
                	processor = a;
                	if (a == null) 
                		ObjectImpl.getClass(a);
                	fields = new java.util.HashMap();
                	methods = new java.util.HashSet();
                }
                [JavaFlags(4227077)]
                public virtual new object MemberwiseClone() {
                    ObjectImpl.clone(this);
                    return base.MemberwiseClone();
                }
                
                [JavaFlags(4227073)]
                public override string ToString() {
                    return ObjectImpl.jloToString(this);
                }
            }
            
            /// <summary>
            /// The class being analysed; processMethodCall compares declaring classes against it.
            /// </summary>
            private AptClass cls;
            /// <summary>
            /// Descriptor that the visitor callbacks record into during a body walk.
            /// </summary>
            private DCL.ClassProcessor.MethodDesc currentMethod;
            /// <summary>
            /// Maps each non-initializer AptMethod of the class to its MethodDesc.
            /// </summary>
            private java.util.HashMap methods;
            /// <summary>
            /// Maps each tracked AptVariable to its FieldDesc.
            /// </summary>
            private java.util.HashMap fields;
        }
    }
}
