using System;

using java.util;

using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin
{
    /// <summary>
    /// Reports classes whose methods fall into groups that use disjoint sets
    /// of private or internal instance fields.
    /// </summary>
    /// <remarks>
    /// Only classes without a superclass other than Object and without derived
    /// classes are analyzed.
    /// </remarks>
    public class DCL : AuditRule
	{
        public DCL()
            : base(4)
        {
        }

        public override void visitClass(AptClass type)
		{
			if (type.isClass() && Util.hasFullInfo(type))
			{
                AptClass supercls = type.getSuperClass();
                if (supercls == null || supercls.isObject())
                    // do not reuse derived fields - too many false positives
                    if (type.getDerived().Length == 0)
                        new ClassChecker(this, type);
            }
		}

        private class ClassChecker : AptVisitor
        {
            private AptClass cls;   // analyzed class
            /// <summary>
            /// current method
            /// </summary>
            private ClassMethod curMethod;

            /// <summary>
            /// map between every method and accosiated data structure
            /// </summary>
            private HashMap methodMap;
            /// <summary>
            /// map between every private or internal instance field and
            /// accosiate data structure
            /// </summary>
            private HashMap fieldMap;

            /// <summary>
            /// rule that reports the warnings
            /// </summary>
            private DCL dcl;

            /// <summary>
            /// analyzes the given class and reports its disjoint method groups
            /// </summary>
            public ClassChecker(DCL dcl, AptClass cls)
            {
                this.dcl = dcl;
                methodMap = new HashMap();
                fieldMap = new HashMap();
                this.cls = cls;
                AptVariable[] fields = cls.getFields();
                for (int i = 0; i < fields.Length; i++)
                {
                    AptVariable field = fields[i];
                    // Static fields are shared by all instances, so they never count toward
                    // cohesion.
                    if (field.isStatic())
                        continue;
                    if (field.isPrivate() || field.isInternal())
                        fieldMap.put(field, new ClassField(this, field));
                }
                AptMethod[] methods = cls.getExecutableFragments();
                for (int i = 0; i < methods.Length; i++)
                {
                    AptMethod method = methods[i];
                    // Initializers are left out of both the map and the walk; they usually touch
                    // every field and would join all the groups into one.
                    if (!method.isInitializer())
                        methodMap.put(method, new ClassMethod(this, method));
                }
                for (int i = 0; i < methods.Length; i++)
                {
                    AptMethod method = methods[i];
                    if (!method.isInitializer())
                    {
                        // curMethod must be set before the walk, because the visitor callbacks
                        // record every usage into it.
                        curMethod = findMethod(method);
                        method.visit(new AptRecursiveVisitor(this));
                    }
                }
                // Field usage is first made transitive: a method that calls another method of this
                // class also counts as using every field that callee uses, so grouping sees
                // indirect access.
                propagateImpacts();
                HashMap methodSetMap = new HashMap();
                for (Iterator i = methodMap.values().iterator(); i.hasNext(); )
                {
                    ClassMethod masterMethod = (ClassMethod) i.next();
                    AptMethod id = masterMethod.method;
                    // Adds the method to its own callee set; with the self check in addToSet this
                    // never changes the field sets, and only guarantees each method is in
                    // calleeMethodSet.
                    defaultMethodUsage(id);
                    ClassField col = null;
                    // The first field of each method names the group after that method; every
                    // later field of the same method is linked to it, so fields used together end
                    // up in one set.
                    for (Iterator j = masterMethod.calleeSet.iterator(); j.hasNext(); )
                    {
                        ClassField field = (ClassField) j.next();
                        if (col == null)
                        {
                            col = field;
                            field.markSet(id);
                        }
                        else if (field.getId() != id)
                            field.joinSet(col);
                    }
                }
                // finds DCL candidates
                for (Iterator oit = methodMap.values().iterator(); oit.hasNext(); )
                {
                    ClassMethod method = (ClassMethod) oit.next();
                    for (Iterator fit = method.calleeSet.iterator(); fit.hasNext(); )
                    {
                        ClassField field = (ClassField) fit.next();
                        AptMethod id = field.getId();
                        MethodSet setOfFields = (MethodSet)methodSetMap.get(id);
                        if (setOfFields == null)
                        {
                            setOfFields = new MethodSet(this);
                            methodSetMap.put(id, setOfFields);
                        }
                        setOfFields.methodSet.add(method);    // record method for FIELD
                        setOfFields.fieldMap.put(field.field.getName(), field); // record FIELD
                    }
                }
                // Methods that use no private or internal instance field join no group and are
                // never listed in the warning.
                showDCLWarnings(methodSetMap);
            }

            /**
             * propagate field usages from called methods to their callers
             * till no more changes
             */
            private void propagateImpacts()
            {
                // Fixed-point loop: it repeats until a full pass adds no field, so call chains of
                // any depth, and cycles, are covered. It ends because the sets only grow and the
                // fields are finite.
                bool changed;
                do
                {
                    changed = false;
                    for (Iterator oit = methodMap.values().iterator(); oit.hasNext(); )
                    {
                        ClassMethod method = (ClassMethod) oit.next();
                        for (Iterator cit = method.calleeMethodSet.iterator(); cit.hasNext(); )
                        {
                            ClassMethod cm = (ClassMethod) cit.next();
                            changed |= addToSet(method.calleeSet, cm.calleeSet);
                        }
                    }
                }
                while (changed);
            }

            /// <summary>
            /// adds all elements from collection 2 to collection 1
            /// </summary>
            /// <param name="collection1"></param>
            /// <param name="collection2"></param>
            private bool addToSet(Collection collection1, Collection collection2)
            {
                bool added = false;
                // Skips a set merged with itself, which avoids changing a set while it is being
                // iterated.
                if (collection1 != collection2)
                {
                    for (Iterator it = collection2.iterator(); it.hasNext(); )
                        if (collection1.add(it.next()))
                            added = true;
                }
                return added;
            }

            /// <summary>
            /// prints warnings for potential DCL
            /// </summary>
            /// <param name="methodSetMap"></param>
            private void showDCLWarnings(HashMap methodSetMap)
            {
                // A warning needs at least two disjoint groups; one group or none means the class
                // is cohesive, or has no tracked fields.
                if (methodSetMap.values().size() > 1)
                {
                    // DCL - all methods use disjoint set of fields
                    IAuditMessage msg = dcl.message(cls, "AuditDCL.1", new object[] { cls });
                    int i = 1;
                    for (Iterator it = methodSetMap.values().iterator(); it.hasNext(); )
                    {
                        MethodSet set = (MethodSet) it.next();
                        Iterator methodIt = set.methodSet.iterator();
                        com.elrevia.velbero.util.SafeArrayList methodNames = new com.elrevia.velbero.util.SafeArrayList();
                        while (methodIt.hasNext())
                        {
                            ClassMethod method = (ClassMethod) methodIt.next();
                            methodNames.add(method.method.getName());
                        }
                        dcl.message(msg, cls, "AuditDCL.2", new object[] { new java.lang.Integer(i), 
                            (String[]) methodNames.toArray( new String[methodNames.size()])});
                        Iterator fieldIt = set.fieldMap.values().iterator();
                        com.elrevia.velbero.util.SafeArrayList fieldNames = new com.elrevia.velbero.util.SafeArrayList();
                        while (fieldIt.hasNext())
                        {
                            ClassField field = (ClassField) fieldIt.next();
                            fieldNames.add(field.field.getName());
                        }
                        dcl.message(msg, cls, "AuditDCL.3", new object[] { new java.lang.Integer(i), 
                            (String[]) fieldNames.toArray( new String[fieldNames.size()])});
                        i++;
                    }
                }
            }

            /// <summary>
            /// variable accesses - records usage of the
            /// referenced field
            /// </summary>
            /// <param name="expr"></param>
            public override void visitVariableAccessExpression(AptVariableAccessExpression expr)
            {
                defaultVarUsage(expr.getReferencedDeclaration());
            }

            /// <summary>
            /// all method calls - set usage of callee method
            /// </summary>
            /// <param name="expr"></param>
            public override void visitMethodCallExpression(AptMethodCallExpression expr)
            {
                defaultMethodUsage((AptMethod) expr.getReferencedDeclaration());
            }

            /// <summary>
            /// Records method usage.
            /// Ignores methods defined in other classes
            /// </summary>
            /// <param name="decl"> declaration to record usage for</param>
            private void defaultMethodUsage(AptMethod decl)
            {
                // Only calls to methods of this class are tracked; findMethod also returns null
                // for initializers.
                if (decl != null && decl.getDeclaringClass() == cls)
                {
                    ClassMethod method = findMethod(decl);
                    if (method != null)
                        curMethod.addCallee(method);
                }
            }

            /// <summary>
            /// Records all usages of class fields
            /// </summary>
            private void defaultVarUsage(AptObject decl)
            {
                if (decl != null)
                {
                    // Only fields in fieldMap count; locals, parameters and fields of other
                    // classes make findField return null.
                    ClassField field = findField((AptVariable) decl);
                    if (field != null)
                        curMethod.addUsage(field);
                }
            }

            /// <summary>
            /// A class field as a node of the union-find structure
            /// that groups fields by the methods using them
            /// </summary>
            private class ClassField
            {
                public AptVariable field;
                private ClassField ref_Renamed;   // next item in unify-find path
                private AptMethod method_; // writing method

                private ClassChecker outerInstance;

                public ClassField(ClassChecker outerInstance, AptVariable field) 
                {
                    this.outerInstance = outerInstance;
                    this.field = field;
                }

                /// <summary>
                /// unification find partitioning algorithm
                /// </summary>
                /// <returns></returns>
                public AptMethod getId()
                {
                    // Follows the links to the set's anchor; only the anchor's method_ is
                    // meaningful, and nodes further along the chain keep a stale or null value.
                    ClassField setAnchor = this;
                    while (setAnchor.ref_Renamed != null)
                        setAnchor = setAnchor.ref_Renamed;
                    return setAnchor.method_;
                }

                /// <summary>
                /// sets the identifier of the field's set
                /// </summary>
                /// <param name="setId"> FIELD set identifier
                /// </param>
                public void markSet(AptMethod setId)
                {
                    ClassField setAnchor = this;
                    while (setAnchor.ref_Renamed != null)
                        setAnchor = setAnchor.ref_Renamed;
                    setAnchor.method_ = setId;
                }

                /// <summary>
                /// Links this set's anchor under the given node, and the given set's id wins. There
                /// is no path compression or rank, so chains can grow long.
                /// </summary>
                public void joinSet(ClassField set)
                {
                    ClassField setAnchor = this;
                    while (setAnchor.ref_Renamed != null)
                        setAnchor = setAnchor.ref_Renamed;
                    // The old anchor's id is cleared so that only the new anchor holds the set id.
                    setAnchor.method_ = null;
                    setAnchor.ref_Renamed = set;
                }
            }

            private class ClassMethod
            {
                public AptMethod method;
                /// <summary>
                /// fields used or assigned in method
                /// </summary>
                public HashSet calleeSet;
                /// <summary>
                /// other methods used in method
                /// </summary>
                public HashSet calleeMethodSet;

                private ClassChecker outerInstance;

                public ClassMethod(ClassChecker outerInstance, AptMethod method)
                {
                    this.outerInstance = outerInstance;
                    calleeSet = new HashSet();
                    calleeMethodSet = new HashSet();
                    this.method = method;
                }

                /// <summary>
                /// field usage - both assignment and access
                /// </summary>
                /// <param name="field"> usage
                /// </param>
                public void addUsage(ClassField field)
                {
                    calleeSet.add(field);
                }

                /// <summary>
                /// records a called method of the same class
                /// </summary>
                /// <param name="method"></param>
                public void addCallee(ClassMethod method)
                {
                    calleeMethodSet.add(method);
                }
            }

            /// <summary>
            /// method to fields table
            /// </summary>
            private class MethodSet
            {
                /// <summary>
                /// all methods in set
                /// </summary>
                public HashSet methodSet = new HashSet();
                /// <summary>
                /// all fields in set
                /// </summary>
                public HashMap fieldMap = new HashMap();

                private ClassChecker outerInstance;

                public MethodSet(ClassChecker outerInstance)
                {
                    this.outerInstance = outerInstance;
                }
            }

            private ClassMethod findMethod(AptMethod method)
            {
                return (ClassMethod) methodMap.get(method);
            }

            private ClassField findField(AptVariable field)
            {
                return (ClassField) fieldMap.get(field);
            }
        }
    }
}
