/*
 * Models a class-like declaration and answers queries about its members; isClass, isInterface and
 * isStruct test for kinds 95, 96 and 97. The member array is set once, and each typed getter
 * filters it by kind through _buildList. Each getAll variant filters getAllMembers instead, which
 * puts members of inherited classes ahead of the class's own. Most of these lists are built on
 * first request and then kept, so setMembers must run before any getter, or the kept lists go on
 * showing the old members. Lookups return the first match, so the list order decides which of two
 * members with the same name wins.
 */
namespace com.elrevia.velbero.@internal.apt {
    using System;
    using com.ms.vjsharp.cor;
    using com.ms.vjsharp.lang;
    using com.elrevia.velbero.apt;
    
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptClass;")]
    public class AptClassImpl: AptDeclarationImpl, AptClass {
        private static readonly AptDeclaration[] NO_MEMBERS;
        /// <summary>
        /// Members in the order given to setMembers; every per-kind list and every lookup in this
        /// class is derived from this array.
        /// </summary>
        private AptDeclaration[] members;
        /// <summary>
        /// This field and the ones through allInnerClasses are caches: null until the matching
        /// getter first runs, then kept for the object's lifetime with no reset.
        /// </summary>
        private AptVariable[] components;
        private AptMethod[] methods;
        private AptMethod[] constructors;
        private AptMethod[] executableFragments;
        private AptVariable[] fields;
        private AptProperty[] properties;
        private AptEnum[] enums;
        private AptClass[] innerClasses;
        private AptDeclaration[] allMembers;
        private AptMethod[] allMethods;
        private AptVariable[] allFields;
        private AptProperty[] allProperties;
        private AptEnum[] allEnums;
        private AptClass[] allInnerClasses;
        /// <summary>
        /// Unresolved references to inherited types; getInherited resolves them again on each call,
        /// while the member lists built from them stay cached.
        /// </summary>
        private AptClassReference[] bases;
        /// <summary>
        /// Kept apart from bases; among these methods only getSuperClass reads it, and it may be
        /// null.
        /// </summary>
        private AptClassReference superclass;

        public AptClassImpl(int kind, object ast, AptAttribute[] attributes, AptModifier[] modifiers, AptClassReference superclass, AptClassReference[] bases)
                : base(kind, ast, attributes, modifiers) {
            members = NO_MEMBERS;
            this.superclass = superclass;
            this.bases = bases;
        }
        /// <summary>
        /// Replaces only the array; any cache already built from the previous members stays
        /// unchanged.
        /// </summary>
        public virtual void setMembers(AptDeclaration[] members) {
            this.members = members;
        }
        public virtual AptExpression[] getInvariants() {
            return new AptExpression[0];
        }
        public virtual AptDeclaration[] getMembers() {
            return members;
        }
        /// <summary>
        /// Recurses through each inherited class's own getAllMembers in getInherited order, then
        /// appends this class's members. Example: base A holding a1 and a2, plus own member m1,
        /// gives [a1, a2, m1]. Nothing is deduplicated, so a type reached through two bases
        /// contributes its members twice.
        /// </summary>
        public virtual AptDeclaration[] getAllMembers() {
            if (allMembers == null) {
                com.elrevia.velbero.util.SafeArrayList buf = new com.elrevia.velbero.util.SafeArrayList();
                foreach (AptClass aptClass in getInherited()) {
                    AptDeclaration[] decls = aptClass.getAllMembers();
                    for (int i = 0; i < decls.Length; i++)
                        ((java.util.ArrayList)buf).add(decls[i]);
                }
                for (int i = 0;i < members.Length; i++) ((java.util.ArrayList)buf).add(members[i]);
                allMembers = (AptDeclaration[]) buf.toArray(new AptDeclaration[((java.util.ArrayList)buf).size()]);
            }
            return allMembers;
        }
        /// <summary>
        /// Own members are checked before any base, so an own member hides an inherited one with
        /// the same name. With searchInherited set, bases are searched recursively in getInherited
        /// order and the first hit wins. Returns null when nothing matches, including for an empty
        /// member array.
        /// </summary>
        public virtual AptDeclaration findMember(System.String name, bool searchInherited) {
            for (int i = 0; i < members.Length; i++) if (StringImpl.equals(name, members[i].getName())) return members[i];
            if (searchInherited) {
                foreach (AptClass aptClass in getInherited()) {
                    AptDeclaration m = aptClass.findMember(name, true);
                    if ((System.Object)m != (System.Object)null) return m;
                }
            }
            return null;
        }
        /// <summary>
        /// Own members match by name whatever their modifiers. Inherited ones go through
        /// _findVisibleMember with this class as the context, so private members are skipped, and
        /// so are internal members from another package. The cast requires each inherited class to
        /// be an AptClassImpl.
        /// </summary>
        public virtual AptDeclaration findVisibleMember(System.String name) {
            for (int i = 0; i < members.Length; i++) if (StringImpl.equals(name, members[i].getName())) return members[i];
            foreach (AptClass aptClass in getInherited()) {
                AptDeclaration found = ((AptClassImpl) aptClass)._findVisibleMember(this, name);
                if ((System.Object)found != (System.Object)null) return found;
            }
            return null;
        }
        /// <summary>
        /// A member qualifies when its name matches and it is not private; an internal member also
        /// needs a package that is the very same object as the context's package. The context stays
        /// the class that first asked, all the way down the recursion. Example: an internal member
        /// of a base in another package is skipped, and the search moves on to that base's own
        /// bases.
        /// </summary>
        [JavaFlags(18)]
        private AptDeclaration _findVisibleMember(AptClass context, System.String name) {
            for (int i = 0; i < members.Length; i++) if ((StringImpl.equals(name, members[i].getName()) && !members[i].isPrivate()) && (!members[i].isInternal() || (System.Object)((AptObject) members[i]).getPackage() == (System.Object)((AptObject) context).getPackage())) return members[i];
            foreach (AptClass aptClass in getInherited()) {
                AptDeclaration found = ((AptClassImpl) aptClass)._findVisibleMember(context, name);
                if ((System.Object)found != (System.Object)null) return found;
            }
            return null;
        }
        /// <summary>
        /// Appends each own member of the given kind, in member order; callers call it several
        /// times on one buffer to join kinds group by group.
        /// </summary>
        [JavaFlags(18)]
        private void _buildList(int kind, com.elrevia.velbero.util.SafeArrayList buf) {
            AptDeclaration[] decls = members;
            for (int i = 0; i < decls.Length; i++) {
                AptDeclaration decl = decls[i];
                if (((AptObject) decl).getKind() == kind) ((java.util.ArrayList)buf).add(decl);
            }
        }
        /// <summary>
        /// Same filter as _buildList, but applied to getAllMembers, so inherited members come
        /// first; it also fills the allMembers cache.
        /// </summary>
        [JavaFlags(18)]
        private void _buildAllList(int kind, com.elrevia.velbero.util.SafeArrayList buf) {
            AptDeclaration[] decls = getAllMembers();
            for (int i = 0; i < decls.Length; i++) {
                AptDeclaration decl = decls[i];
                if (((AptObject) decl).getKind() == kind) ((java.util.ArrayList)buf).add(decl);
            }
        }
        public virtual AptVariable[] getFields() {
            if (fields == null) {
                com.elrevia.velbero.util.SafeArrayList buf = new com.elrevia.velbero.util.SafeArrayList();
                _buildList(100, buf);
                fields = (AptVariable[]) buf.toArray(new AptVariable[((java.util.ArrayList)buf).size()]);
            }
            return fields;
        }
        public virtual AptVariable[] getAllFields() {
            if (allFields == null) {
                com.elrevia.velbero.util.SafeArrayList buf = new com.elrevia.velbero.util.SafeArrayList();
                _buildAllList(100, buf);
                allFields = (AptVariable[]) buf.toArray(new AptVariable[((java.util.ArrayList)buf).size()]);
            }
            return allFields;
        }
        /// <summary>
        /// With searchInherited set, the flat list puts inherited fields first, so a base's field
        /// named like an own field is returned instead of the own one. The same holds for the other
        /// find methods that take searchInherited, unlike findMember.
        /// </summary>
        public virtual AptVariable findField(System.String name, bool searchInherited) {
            AptVariable[] fields = !searchInherited?getFields():getAllFields();
            for (int i = 0; i < fields.Length; i++) if (StringImpl.equals(name, fields[i].getName())) return fields[i];
            return null;
        }
        public virtual AptProperty[] getProperties() {
            if (properties == null) {
                com.elrevia.velbero.util.SafeArrayList buf = new com.elrevia.velbero.util.SafeArrayList();
                _buildList(104, buf);
                properties = (AptProperty[]) buf.toArray(new AptProperty[((java.util.ArrayList)buf).size()]);
            }
            return properties;
        }
        public virtual AptProperty[] getAllProperties() {
            if (allProperties == null) {
                com.elrevia.velbero.util.SafeArrayList buf = new com.elrevia.velbero.util.SafeArrayList();
                _buildAllList(104, buf);
                allProperties = (AptProperty[]) buf.toArray(new AptProperty[((java.util.ArrayList)buf).size()]);
            }
            return allProperties;
        }
        public virtual AptProperty findProperty(System.String name, bool searchInherited) {
            AptProperty[] properties = !searchInherited?getProperties():getAllProperties();
            for (int i = 0; i < properties.Length; i++) if (StringImpl.equals(name, properties[i].getName())) return properties[i];
            return null;
        }
        public virtual AptEnum[] getEnums() {
            if (enums == null) {
                com.elrevia.velbero.util.SafeArrayList buf = new com.elrevia.velbero.util.SafeArrayList();
                _buildList(101, buf);
                enums = (AptEnum[]) buf.toArray(new AptEnum[((java.util.ArrayList)buf).size()]);
            }
            return enums;
        }
        public virtual AptEnum[] getAllEnums() {
            if (allEnums == null) {
                com.elrevia.velbero.util.SafeArrayList buf = new com.elrevia.velbero.util.SafeArrayList();
                _buildAllList(101, buf);
                allEnums = (AptEnum[]) buf.toArray(new AptEnum[((java.util.ArrayList)buf).size()]);
            }
            return allEnums;
        }
        public virtual AptEnum findEnum(System.String name, bool searchInherited) {
            AptEnum[] enums = !searchInherited?getEnums():getAllEnums();
            for (int i = 0; i < enums.Length; i++) if (StringImpl.equals(name, enums[i].getName())) return enums[i];
            return null;
        }
        /// <summary>
        /// Three passes over the members group the result by kind rather than by member order: kind
        /// 95, then 96, then 97. Example: members [interface I, class C] yield [C, I].
        /// </summary>
        public virtual AptClass[] getInnerClasses() {
            if (innerClasses == null) {
                com.elrevia.velbero.util.SafeArrayList buf = new com.elrevia.velbero.util.SafeArrayList();
                _buildList(95, buf);
                _buildList(96, buf);
                _buildList(97, buf);
                innerClasses = (AptClass[]) buf.toArray(new AptClass[((java.util.ArrayList)buf).size()]);
            }
            return innerClasses;
        }
        public virtual AptClass[] getAllInnerClasses() {
            if (allInnerClasses == null) {
                com.elrevia.velbero.util.SafeArrayList buf = new com.elrevia.velbero.util.SafeArrayList();
                _buildAllList(95, buf);
                _buildAllList(96, buf);
                _buildAllList(97, buf);
                allInnerClasses = (AptClass[]) buf.toArray(new AptClass[((java.util.ArrayList)buf).size()]);
            }
            return allInnerClasses;
        }
        public virtual AptClass findInnerClass(System.String name, bool searchInherited) {
            AptClass[] classes = !searchInherited?getInnerClasses():getAllInnerClasses();
            for (int i = 0; i < classes.Length; i++) if (StringImpl.equals(name, classes[i].getName())) return classes[i];
            return null;
        }
        /// <summary>
        /// Turns the initializer expressions of variable members into one expression statement
        /// each, in member order, inside a single compound body. Returns null when no variable has
        /// an initializer, so no empty initializer is made.
        /// </summary>
        private AptInitializerImpl _synthesizeInitializer() {
            AptStatementImpl[] statements;
            com.elrevia.velbero.util.SafeArrayList buf = new com.elrevia.velbero.util.SafeArrayList();
            for (int i = 0; i < members.Length; i++) {
                if (members[i] is AptVariable) {
                    AptVariable variable = (AptVariable) members[i];
                    AptExpression initializer = variable.getInitializer();
                    if (initializer != null) ((java.util.ArrayList)buf).add(new AptExpressionStatementImpl(null, initializer));
                }
            }
            if (((java.util.ArrayList)buf).size() == 0) {
                return null;
            }
            statements = (AptStatementImpl[]) buf.toArray(new AptStatementImpl[((java.util.ArrayList)buf).size()]);
            AptCompoundStatementImpl body = new AptCompoundStatementImpl(null, statements);
            // The statements are built with a null parent, so each is linked to the body here,
            // once the body exists.
            for (int i = 0; i < statements.Length; i++) {
                statements[i].parent = body;
            }
            return new AptInitializerImpl(this, body);
        }
        /// <summary>
        /// Explicit kind-107 members take priority, and an initializer is synthesized only when
        /// there are none. The result is not cached, so each such call builds a new synthesized
        /// object.
        /// </summary>
        public virtual AptMethod[] getInitializers() {
            com.elrevia.velbero.util.SafeArrayList buf = new com.elrevia.velbero.util.SafeArrayList();
            _buildList(107, buf);
            if (((java.util.ArrayList)buf).size() == 0) {
                AptMethod init = _synthesizeInitializer();
                if ((System.Object)init != (System.Object)null) ((java.util.ArrayList)buf).add(init);
            }
            return (AptMethod[]) buf.toArray(new AptMethod[((java.util.ArrayList)buf).size()]);
        }
        public virtual AptMethod[] getMethods() {
            if (methods == null) {
                com.elrevia.velbero.util.SafeArrayList buf = new com.elrevia.velbero.util.SafeArrayList();
                _buildList(103, buf);
                methods = (AptMethod[]) buf.toArray(new AptMethod[((java.util.ArrayList)buf).size()]);
            }
            return methods;
        }
        public virtual AptMethod[] getAllMethods() {
            if (allMethods == null) {
                com.elrevia.velbero.util.SafeArrayList buf = new com.elrevia.velbero.util.SafeArrayList();
                _buildAllList(103, buf);
                allMethods = (AptMethod[]) buf.toArray(new AptMethod[((java.util.ArrayList)buf).size()]);
            }
            return allMethods;
        }
        /// <summary>
        /// Matches on getSignature rather than the name, which tells overloads apart; the argument
        /// must use the same form that getSignature produces.
        /// </summary>
        public virtual AptMethod findMethod(System.String signature, bool searchInherited) {
            AptMethod[] methods = !searchInherited?getMethods():getAllMethods();
            for (int i = 0; i < methods.Length; i++) {
                if (StringImpl.equals(signature, methods[i].getSignature())) return methods[i];
            }
            return null;
        }
        public virtual AptMethod[] getConstructors() {
            if (constructors == null) {
                com.elrevia.velbero.util.SafeArrayList buf = new com.elrevia.velbero.util.SafeArrayList();
                _buildList(105, buf);
                constructors = (AptMethod[]) buf.toArray(new AptMethod[((java.util.ArrayList)buf).size()]);
            }
            return constructors;
        }
        public virtual AptMethod findConstructor(System.String signature) {
            AptMethod[] constructors = getConstructors();
            for (int i = 0; i < constructors.Length; i++) if (StringImpl.equals(signature, constructors[i].getSignature())) return constructors[i];
            return null;
        }
        /// <summary>
        /// Collects kind 103 without caching, so every call builds a fresh array.
        /// </summary>
        public virtual AptMethod[] getDelegates() {
            com.elrevia.velbero.util.SafeArrayList buf = new com.elrevia.velbero.util.SafeArrayList();
            _buildList(103, buf);
            return (AptMethod[]) buf.toArray(new AptMethod[((java.util.ArrayList)buf).size()]);
        }
        public virtual AptMethod[] getAllDelegates() {
            com.elrevia.velbero.util.SafeArrayList buf = new com.elrevia.velbero.util.SafeArrayList();
            _buildAllList(103, buf);
            return (AptMethod[]) buf.toArray(new AptMethod[((java.util.ArrayList)buf).size()]);
        }
        /// <summary>
        /// Matches on getName, unlike findMethod, so among overloads the first one in list order is
        /// returned.
        /// </summary>
        public virtual AptMethod findDelegate(System.String name, bool searchInherited) {
            AptMethod[] delegates = !searchInherited?getDelegates() : getAllDelegates();
            for (int i = 0; i < delegates.Length; i++) if (StringImpl.equals(name, delegates[i].getName())) return delegates[i];
            return null;
        }
        /// <summary>
        /// Order: kind 103, then 105 as in getConstructors, then 107 as in getInitializers, then
        /// each own property's getter before its setter, leaving out any accessor that is absent.
        /// Only own members are included.
        /// </summary>
        public virtual AptMethod[] getExecutableFragments() {
            if (executableFragments == null) {
                com.elrevia.velbero.util.SafeArrayList buf = new com.elrevia.velbero.util.SafeArrayList();
                _buildList(103, buf);
                _buildList(105, buf);
                _buildList(107, buf);
                AptProperty[] properties = getProperties();
                for (int i = 0; i < properties.Length; i++) {
                    AptMethod getter = properties[i].getGetter();
                    if (getter != null) ((java.util.ArrayList)buf).add(getter);
                    AptMethod setter = properties[i].getSetter();
                    if (setter != null) ((java.util.ArrayList)buf).add(setter);
                }
                executableFragments = (AptMethod[]) buf.toArray(new AptMethod[((java.util.ArrayList)buf).size()]);
            }
            return executableFragments;
        }
        /// <summary>
        /// Own kind-100 members followed by own kind-104 members, the kinds that getFields and
        /// getProperties collect.
        /// </summary>
        public virtual AptVariable[] getComponents() {
            if (components == null) {
                com.elrevia.velbero.util.SafeArrayList buf = new com.elrevia.velbero.util.SafeArrayList();
                _buildList(100, buf);
                _buildList(104, buf);
                components = (AptVariable[]) buf.toArray(new AptVariable[((java.util.ArrayList)buf).size()]);
            }
            return components;
        }
        public virtual AptClass getSuperClass() {
            return superclass != null?superclass.getClassDeclaration():null;
        }
        /// <summary>
        /// Not cached: getAllMembers, findMember, findVisibleMember and isDerivedFrom all resolve
        /// the bases again through this method.
        /// </summary>
        public virtual AptClass[] getInherited() {
            return resolveClassReferences(bases);
        }
        public virtual AptClass[] getDerived() {
            return AptObjectImpl.sourceAccessor.getSubclasses(this);
        }
        /// <summary>
        /// True when cls is this very object, when cls passes isObject, or when any inherited class
        /// is derived from cls, checked recursively. Example: C extends B extends A;
        /// C.isDerivedFrom(A) fails the first test and asks B, and B's base A matches by identity.
        /// A null cls gives false.
        /// </summary>
        public virtual bool isDerivedFrom(AptClass cls) {
            if ((System.Object) this == (System.Object) cls || cls != null && cls.isObject()) return true;
            foreach (AptClass baseClass in getInherited()) if (baseClass.isDerivedFrom(cls)) return true;
            return false;
        }
        public virtual bool isClass() {
            return kind == 95;
        }
        public virtual bool isInterface() {
            return kind == 96;
        }
        public virtual bool isStruct() {
            return kind == 97;
        }
        public override void visit(AptVisitor visitor) {
            visitor.visitClass(this);
        }
        public override void analyze(AptAnalyzer analyzer) {
            analyzer.analyzeClass(this);
        }
        public override void visitChildren(AptVisitor visitor) {
            AptCompilationUnit cu = (AptCompilationUnit) getCompilationUnit();
            // The compilation unit is visited once, through the first class reached, when
            // class-level visiting is off. The Visited marker is attached to and looked up on
            // the unit, so later classes skip it.
            if (cu != null && !((AptCompilationUnitImpl) cu).visitClasses && ((AptDeclaration) cu).getAuditData(java.lang.Class.FromType(typeof(AptClassImpl.Visited))) == null) {
                ((AptDeclaration) cu).setAuditData(new AptClassImpl.Visited(this));
                visitor.visitDeclaration((AptDeclaration) cu);
            }
            // Base-class children are visited first, then the members in array order.
            base.visitChildren(visitor);
            visitor.visitDeclarations(members);
        }
        public virtual bool isString() {
            System.String name = getQualifiedName();
            return StringImpl.equals(name, "java.lang.String") || StringImpl.equals(name, "System.String");
        }
        public virtual bool isObject() {
            System.String name = getQualifiedName();
            return StringImpl.equals(name, "java.lang.Object") || StringImpl.equals(name, "System.Object");
        }
        /// <summary>
        /// Public and protected members always pass. For a language-1 member, an internal one needs
        /// the very same package object as this class; any other member passes only if it is a
        /// constructor whose top-level class is the same as this class's. For other languages, only
        /// internal members pass besides public and protected. Example: a private constructor of a
        /// nested class inside the same outer class passes, but a private method does not.
        /// </summary>
        public virtual bool isSuperclassMemberAccessible(AptDeclaration member) {
            if (member.isPublic() || member.isProtected()) return true;
            if (((AptObject) member).getLanguage() == 1) {
                if (member.isInternal()) return (System.Object)((AptObject) member).getPackage() == (System.Object)getPackage();
                else return (member is AptMethod && ((AptMethod) member).isConstructor() && (System.Object)_getTopLevel(member) == (System.Object)_getTopLevel(this));
            }
            else return member.isInternal();
        }
        /// <summary>
        /// Starts from the declaration itself when it is a class, otherwise from its declaring
        /// class. It then follows getDeclaringClass outward until a class has none, and that class
        /// is the top level.
        /// </summary>
        private static AptClass _getTopLevel(AptDeclaration declaration) {
            AptClass c = !(declaration is AptClass) ? ((AptObject) declaration).getDeclaringClass() : (AptClass) declaration;
            for (;;) {
                if (((AptObject) c).getDeclaringClass() == null) return c;
                c = ((AptObject) c).getDeclaringClass();
            }
        }
        /// <summary>
        /// Marker stored as audit data on a compilation unit; visitChildren only tests whether one
        /// is present. The owner is the class through which the unit was visited.
        /// </summary>
        [JavaFlags(32), InnerAttribute()]
        public class Visited: AptAuditData {
            private AptClassImpl owner;
            [JavaFlags(0)]
            public Visited(AptClassImpl owner) {
                this.owner = owner;
            }
        }

    }
}
