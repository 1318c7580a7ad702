/*
 * Models one class of a parsed program. It holds the class's own member declarations and derives
 * cached views from them: fields, properties, enums, methods, constructors, inner types and
 * executable bodies. The "all" variants merge in members inherited from base classes, keeping only
 * those the class can access. Base classes come either from inheritance records (superclasses) or
 * from plain class references (bases), depending on the class's language. A visited set guards the
 * recursive walks over these graphs. Every setMembers call clears the derived caches so they are
 * rebuilt from the new member list.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using System;
namespace com.elrevia.velbero.@internal.apt
{
    /// <summary>
    /// Class declaration node. Member lists are resolved lazily and cached per instance; the string
    /// and object type checks are asked of the source accessor once and remembered.
    /// </summary>
    [JavaInterfaces(@"1;com/elrevia/velbero/apt/AptClass;")]
    public class AptClassImpl : AptDeclarationImpl, AptClass
    {
        private static readonly AptDeclaration[] NO_MEMBERS = new AptDeclaration[0];
        private AptClassPart[] parts = null;
        private AptTemplateParameter[] @params;
        private AptClassReference template;
        /// <summary>
        /// The class's own declarations, in declaration order; every kind filter and lookup in this
        /// class reads them through getMembers.
        /// </summary>
        private AptDeclaration[] myMembers = NO_MEMBERS;
        /// <summary>
        /// Deferred member source set by setMembers(AptMembersReference); getMembers resolves it on
        /// first use and then drops it.
        /// </summary>
        private AptMembersReference membersReference;
        /// <summary>
        /// Lazily built views of the own members; clearArrays resets each to null so the next
        /// getter rebuilds it.
        /// </summary>
        private AptVariable[] components;
        private AptMethod[] methods;
        private AptMethod[] constructors;
        private AptMethod[] executables;
        private AptVariable[] fields;
        private AptProperty[] properties;
        private AptEnum[] enums;
        private AptClass[] innerClasses;
        /// <summary>
        /// Views that include inherited members, built from getAllMembers; clearArrays resets these
        /// as well.
        /// </summary>
        private AptDeclaration[] allMembers;
        private AptMethod[] allMethods;
        private AptVariable[] allFields;
        private AptProperty[] allProperties;
        private AptEnum[] allEnums;
        private AptClass[] allInnerClasses;
        /// <summary>
        /// Base class references resolved by getAncestors; the member walk for non-32 languages,
        /// findMember, findVisibleMember and isDerivedFrom1 all use these, not superclasses.
        /// </summary>
        private AptClassReference[] bases;
        private AptClassReference[] friends;
        /// <summary>
        /// Inheritance records, each carrying modifiers, read by getBaseInheritance and
        /// getSuperClass; the member walk for language 32 uses them instead of bases.
        /// </summary>
        private AptInheritance[] superclasses;
        /// <summary>
        /// Three-state memo: 0 means not yet asked, 1 means true, -1 means false; isObjectFlag
        /// below works the same way.
        /// </summary>
        private int isStringFlag = 0;
        private int isObjectFlag = 0;
        /// <summary>
        /// Marker audit data with no content; visitChildren attaches an instance to the compilation
        /// unit before visiting it.
        /// </summary>
        [JavaFlags(40)]
        public class Visited : AptAuditData
        {
            [JavaFlags(0)]
            public Visited()
            {
            }
        }
        /// <summary>
        /// Wraps a single superclass reference in one inheritance record, carrying one modifier
        /// built with code 1; a null superclass gives an empty record array, so superclasses itself
        /// is never null after this constructor.
        /// </summary>
        public AptClassImpl(AptSourceAccessor sourceAccessor, int kind, Object ast, AptAttribute[] attributes, AptModifier[] modifiers, AptClassReference superclass, AptClassReference[] bases) : base(sourceAccessor, kind, ast, attributes, modifiers)
        {
            if (superclass != null)
            {
                this.superclasses = new AptInheritance[]
				{
					new AptInheritanceImpl(sourceAccessor, ast, new AptModifier[]
					{
						new AptModifierImpl(sourceAccessor, 1, ast)
					}, superclass)
				};
            }
            else
            {
                this.superclasses = new AptInheritance[0];
            }
            this.bases = bases;
        }
        /// <summary>
        /// Stores both arrays exactly as passed, with no null check; getSuperClass and
        /// getAllMembers1 read superclasses.Length, and isDerivedFrom1 reads bases.Length.
        /// </summary>
        public AptClassImpl(AptSourceAccessor sourceAccessor, int kind, Object ast, AptAttribute[] attributes, AptModifier[] modifiers, AptInheritance[] superclasses, AptClassReference[] bases) : base(sourceAccessor, kind, ast, attributes, modifiers)
        {
            this.superclasses = superclasses;
            this.bases = bases;
        }

        /// <summary>
        /// Clears the caches first, so no view built from the old members is returned after the
        /// change.
        /// </summary>
        public virtual void setMembers(AptDeclaration[] members)
        {
            this.clearArrays();
            this.myMembers = members;
        }

        /// <summary>
        /// Defers reading the declarations until getMembers is called, and clears the caches now so
        /// they are rebuilt from the new source.
        /// </summary>
        public virtual void setMembers(AptMembersReference members)
        {
            this.clearArrays();
            this.membersReference = members;
        }

        /// <summary>
        /// Resolves a pending reference only once: setMembers(array) stores the declarations and
        /// clears the caches, and nulling the reference afterwards makes later calls return
        /// myMembers directly.
        /// </summary>
        public virtual AptDeclaration[] getMembers()
        {
            if (this.membersReference != null)
            {
                this.setMembers(this.membersReference.getDeclarations());
                this.membersReference = null;
            }
            return this.myMembers;
        }

        /// <summary>
        /// Resets only this object's cached views; myMembers, membersReference and the base data
        /// are left alone.
        /// </summary>
        private void clearArrays()
        {
            this.components = null;
            this.methods = null;
            this.constructors = null;
            this.executables = null;
            this.fields = null;
            this.properties = null;
            this.enums = null;
            this.innerClasses = null;
            this.allMembers = null;
            this.allMethods = null;
            this.allFields = null;
            this.allProperties = null;
            this.allEnums = null;
            this.allInnerClasses = null;
        }

        /// <summary>
        /// Returns a new empty array on every call.
        /// </summary>
        public virtual AptExpression[] getInvariants()
        {
            return new AptExpression[0];
        }

        /// <summary>
        /// Starts a member walk with a new visited set and an inheritance flag of 1, whose bit 2 is
        /// clear, so this class's direct bases are always collected.
        /// </summary>
        public virtual AptDeclaration[] getAllMembers()
        {
            java.util.HashSet antiLoop = new java.util.HashSet();
            return this.getAllMembers1(antiLoop, 1);
        }

        /// <summary>
        /// Builds the merged list: members inherited from each base come first, in base order, and
        /// this class's own members are appended last. Names are not deduplicated. The visited set
        /// makes each base contribute at most once per walk, even when two paths reach it. Every
        /// inherited member also passes isSuperclassMemberAccessible as judged from this class. The
        /// result is cached in allMembers and reused on later calls whatever set is passed in.
        /// </summary>
        public virtual AptDeclaration[] getAllMembers1(java.util.HashSet antiLoop, int prevInheritance)
        {
            if (this.allMembers == null)
            {
                SafeArrayList allMembersList = new SafeArrayList();
                // For language 32 the walk follows the inheritance records and hands each base the
                // modifiers of its own inheritance record as that base's prevInheritance.
                if (this.getLanguage() == 32)
                {
                    AptInheritance[] inheritance = this.getBaseInheritance();
                    for (int i = 0; i < inheritance.Length; i++)
                    {
                        AptClass inheritedClass = inheritance[i].getInheritedClass();
                        int modifiers = inheritance[i].getModifiers();
                        if (!antiLoop.contains(inheritedClass))
                        {
                            antiLoop.add(inheritedClass);
                            // Checks how this class itself was inherited. Example: the top call
                            // passes 1, and 1 & 2 is 0, so the bases are walked. If a base B is
                            // reached through a record with modifiers 3, B's call gets 3, and 3 &
                            // 2 is 2, so B marks its own bases as visited but collects none of
                            // their members.
                            if ((prevInheritance & 2) == 2)
                            {
                                continue;
                            }
                            // The cast requires every inherited class to be an AptClassImpl; any
                            // other AptClass implementation throws InvalidCastException here.
                            AptDeclaration[] superMembers = ((AptClassImpl)inheritedClass).getAllMembers1(antiLoop, modifiers);
                            for (int j = 0; j < superMembers.Length; j++)
                            {
                                if (this.isSuperclassMemberAccessible(superMembers[j]))
                                {
                                    allMembersList.add(superMembers[j]);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Other languages walk the resolved base references and pass the caller's flag
                    // through unchanged, so bit 2 has no effect on this path.
                    AptClass[] ancestors = this.getAncestors();
                    for (int i = 0; i < ancestors.Length; i++)
                    {
                        if (!antiLoop.contains(ancestors[i]))
                        {
                            antiLoop.add(ancestors[i]);
                            AptDeclaration[] superMembers = ((AptClassImpl)ancestors[i]).getAllMembers1(antiLoop, prevInheritance);
                            for (int j = 0; j < superMembers.Length; j++)
                            {
                                if (this.isSuperclassMemberAccessible(superMembers[j]))
                                {
                                    allMembersList.add(superMembers[j]);
                                }
                            }
                        }
                    }
                }
                AptDeclaration[] members = this.getMembers();
                for (int i = 0; i < members.Length; i++)
                {
                    allMembersList.add(members[i]);
                }
                this.allMembers = (AptDeclaration[])(Object[])allMembersList.toArray((Object[])new AptDeclaration[allMembersList.size()]);
            }
            return this.allMembers;
        }

        /// <summary>
        /// Own members are searched first, then each ancestor is searched depth-first in base
        /// order, and the first name match wins. Visibility is not checked, and a null name matches
        /// only a member whose name is also null.
        /// </summary>
        public virtual AptDeclaration findMember(String name, bool searchInherited)
        {
            AptDeclaration[] members = this.getMembers();
            for (int i = 0; i < members.Length; i++)
            {
                if (StringImpl.equals(name, members[i].getName()))
                {
                    return members[i];
                }
            }
            if (searchInherited)
            {
                foreach (AptClass ancestor in this.getAncestors())
                {
                    AptDeclaration decl = ancestor.findMember(name, true);
                    if (decl != null)
                    {
                        return decl;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// This class's own members match whatever their visibility; ancestors are searched through
        /// the private overload with this class as the viewpoint, so private members there are
        /// skipped.
        /// </summary>
        public virtual AptDeclaration findVisibleMember(String name)
        {
            AptDeclaration[] members = this.getMembers();
            for (int i = 0; i < members.Length; i++)
            {
                if (StringImpl.equals(name, members[i].getName()))
                {
                    return members[i];
                }
            }
            foreach (AptClass ancestor in this.getAncestors())
            {
                AptDeclaration decl = ((AptClassImpl)ancestor).findVisibleMember(this, name);
                if (decl != null)
                {
                    return decl;
                }
            }
            return null;
        }

        [JavaFlags(18)]
        private AptDeclaration findVisibleMember(AptClass @in, String name)
        {
            AptDeclaration[] members = this.getMembers();
            for (int i = 0; i < members.Length; i++)
            {
                if (StringImpl.equals(name, members[i].getName()) && !members[i].isPrivate())
                {
                    if (!members[i].isInternal() || members[i].getPackage() == @in.getPackage())
                    {
                        return members[i];
                    }
                }
            }
            foreach (AptClass ancestor in this.getAncestors())
            {
                AptDeclaration decl = ((AptClassImpl)ancestor).findVisibleMember(@in, name);
                if (decl != null)
                {
                    return decl;
                }
            }
            return null;
        }

        /// <summary>
        /// Appends matching own members to the list in declaration order; calling it several times
        /// with different kinds builds a list grouped by kind, in call order.
        /// </summary>
        [JavaFlags(18)]
        private void filterMembers(int kind, SafeArrayList list)
        {
            AptDeclaration[] members = this.getMembers();
            for (int i = 0; i < members.Length; i++)
            {
                if (members[i].getKind() == kind)
                {
                    list.add(members[i]);
                }
            }
        }

        /// <summary>
        /// Same as filterMembers but over getAllMembers, so inherited matches come before this
        /// class's own.
        /// </summary>
        [JavaFlags(18)]
        private void filterAllMembers(int kind, SafeArrayList list)
        {
            AptDeclaration[] members = this.getAllMembers();
            for (int i = 0; i < members.Length; i++)
            {
                if (members[i].getKind() == kind)
                {
                    list.add(members[i]);
                }
            }
        }

        /// <summary>
        /// Cached until the next setMembers call.
        /// </summary>
        public virtual AptVariable[] getFields()
        {
            if (this.fields == null)
            {
                SafeArrayList fieldsList = new SafeArrayList();
                this.filterMembers(306, fieldsList);
                this.fields = (AptVariable[])(Object[])fieldsList.toArray((Object[])new AptVariable[fieldsList.size()]);
            }
            return this.fields;
        }

        /// <summary>
        /// Inherited fields come first, following the order of getAllMembers.
        /// </summary>
        public virtual AptVariable[] getAllFields()
        {
            if (this.allFields == null)
            {
                SafeArrayList fieldsList = new SafeArrayList();
                this.filterAllMembers(306, fieldsList);
                this.allFields = (AptVariable[])(Object[])fieldsList.toArray((Object[])new AptVariable[fieldsList.size()]);
            }
            return this.allFields;
        }

        /// <summary>
        /// Returns the first name match. With searchInherited, the order of getAllMembers means an
        /// inherited field is found before an own field that has the same name.
        /// </summary>
        public virtual AptVariable findField(String name, bool searchInherited)
        {
            AptVariable[] fields = !searchInherited ? this.getFields() : this.getAllFields();
            for (int i = 0; i < fields.Length; i++)
            {
                if (StringImpl.equals(name, fields[i].getName()))
                {
                    return fields[i];
                }
            }
            return null;
        }

        public virtual AptProperty[] getProperties()
        {
            if (this.properties == null)
            {
                SafeArrayList propertiesList = new SafeArrayList();
                this.filterMembers(310, propertiesList);
                this.properties = (AptProperty[])(Object[])propertiesList.toArray((Object[])new AptProperty[propertiesList.size()]);
            }
            return this.properties;
        }

        public virtual AptProperty[] getAllProperties()
        {
            if (this.allProperties == null)
            {
                SafeArrayList propertiesList = new SafeArrayList();
                this.filterAllMembers(310, propertiesList);
                this.allProperties = (AptProperty[])(Object[])propertiesList.toArray((Object[])new AptProperty[propertiesList.size()]);
            }
            return this.allProperties;
        }

        /// <summary>
        /// The name "this" selects the first property whose modifiers have bit 2097152 set; a
        /// property literally named "this" also matches through the plain name test in the else
        /// branch.
        /// </summary>
        public virtual AptProperty findProperty(String name, bool searchInherited)
        {
            AptProperty[] properties = !searchInherited ? this.getProperties() : this.getAllProperties();
            for (int i = 0; i < properties.Length; i++)
            {
                if (StringImpl.equals("this", name) && (properties[i].getModifiers() & 2097152) == 2097152)
                {
                    return properties[i];
                }
                else
                {
                    if (StringImpl.equals(name, properties[i].getName()))
                    {
                        return properties[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Cached like getFields; the kind code is 307.
        /// </summary>
        public virtual AptEnum[] getEnums()
        {
            if (this.enums == null)
            {
                SafeArrayList enumsList = new SafeArrayList();
                this.filterMembers(307, enumsList);
                this.enums = (AptEnum[])(Object[])enumsList.toArray((Object[])new AptEnum[enumsList.size()]);
            }
            return this.enums;
        }

        public virtual AptEnum[] getAllEnums()
        {
            if (this.allEnums == null)
            {
                SafeArrayList enumsList = new SafeArrayList();
                this.filterAllMembers(307, enumsList);
                this.allEnums = (AptEnum[])(Object[])enumsList.toArray((Object[])new AptEnum[enumsList.size()]);
            }
            return this.allEnums;
        }

        /// <summary>
        /// First name match wins; with searchInherited the inherited enums are checked first.
        /// </summary>
        public virtual AptEnum findEnum(String name, bool searchInherited)
        {
            AptEnum[] enums = !searchInherited ? this.getEnums() : this.getAllEnums();
            for (int i = 0; i < enums.Length; i++)
            {
                if (StringImpl.equals(name, enums[i].getName()))
                {
                    return enums[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Collects own members of the four kind codes that isClass, isInterface and isStruct test
        /// for, grouped by kind in the order 301, 315, 302, 303 rather than in declaration order.
        /// </summary>
        public virtual AptClass[] getInnerClasses()
        {
            if (this.innerClasses == null)
            {
                SafeArrayList list = new SafeArrayList();
                this.filterMembers(301, list);
                this.filterMembers(315, list);
                this.filterMembers(302, list);
                this.filterMembers(303, list);
                this.innerClasses = (AptClass[])(Object[])list.toArray((Object[])new AptClass[list.size()]);
            }
            return this.innerClasses;
        }

        /// <summary>
        /// Same four kinds over getAllMembers; within each kind, inherited types come before own
        /// types.
        /// </summary>
        public virtual AptClass[] getAllInnerClasses()
        {
            if (this.allInnerClasses == null)
            {
                SafeArrayList list = new SafeArrayList();
                this.filterAllMembers(301, list);
                this.filterAllMembers(315, list);
                this.filterAllMembers(302, list);
                this.filterAllMembers(303, list);
                this.allInnerClasses = (AptClass[])(Object[])list.toArray((Object[])new AptClass[list.size()]);
            }
            return this.allInnerClasses;
        }

        public virtual AptClass findInnerClass(String name, bool searchInherited)
        {
            AptClass[] classes = !searchInherited ? this.getInnerClasses() : this.getAllInnerClasses();
            for (int i = 0; i < classes.Length; i++)
            {
                if (StringImpl.equals(name, classes[i].getName()))
                {
                    return classes[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Builds an initializer from every own variable member that has an initializer expression,
        /// in declaration order, each wrapped in an expression statement inside one compound
        /// statement. It returns null when no variable has an initializer. The statements' parent
        /// links are set after the compound statement is created, because the compound statement
        /// takes the finished array.
        /// </summary>
        private AptInitializerImpl generateInitializer()
        {
            SafeArrayList statements = new SafeArrayList();
            AptDeclaration[] members = this.getMembers();
            for (int i = 0; i < members.Length; i++)
            {
                if (members[i] is AptVariable)
                {
                    AptVariable var = (AptVariable)members[i];
                    AptExpression initializer = var.getInitializer();
                    if (initializer != null)
                    {
                        statements.add(new AptExpressionStatementImpl(this.sourceAccessor, null, initializer));
                    }
                }
            }
            if (statements.size() == 0)
            {
                return null;
            }
            AptStatementImpl[] initStatements = (AptStatementImpl[])(Object[])statements.toArray((Object[])new AptStatementImpl[statements.size()]);
            AptCompoundStatementImpl init = new AptCompoundStatementImpl(this.sourceAccessor, null, initStatements);
            for (int i = 0; i < initStatements.Length; i++)
            {
                // Points each statement back to the compound statement that holds it.
                initStatements[i].parent = init;
            }
            return new AptInitializerImpl(this.sourceAccessor, this, init);
        }

        /// <summary>
        /// Not cached. Explicit members of kind 314 take precedence; only when there are none is a
        /// synthesized initializer added, and a new one is built on every call.
        /// </summary>
        public virtual AptMethod[] getInitializers()
        {
            SafeArrayList list = new SafeArrayList();
            this.filterMembers(314, list);
            if (list.size() == 0)
            {
                AptMethod init = this.generateInitializer();
                if (init != null)
                {
                    list.add(init);
                }
            }
            return (AptMethod[])(Object[])list.toArray((Object[])new AptMethod[list.size()]);
        }

        /// <summary>
        /// Cached own members of kind 309, in declaration order.
        /// </summary>
        public virtual AptMethod[] getMethods()
        {
            if (this.methods == null)
            {
                SafeArrayList methodsList = new SafeArrayList();
                this.filterMembers(309, methodsList);
                this.methods = (AptMethod[])(Object[])methodsList.toArray((Object[])new AptMethod[methodsList.size()]);
            }
            return this.methods;
        }

        public virtual AptMethod[] getAllMethods()
        {
            if (this.allMethods == null)
            {
                SafeArrayList methodsList = new SafeArrayList();
                this.filterAllMembers(309, methodsList);
                this.allMethods = (AptMethod[])(Object[])methodsList.toArray((Object[])new AptMethod[methodsList.size()]);
            }
            return this.allMethods;
        }

        /// <summary>
        /// Matches the full signature string exactly; a null signature returns null without reading
        /// the method lists.
        /// </summary>
        public virtual AptMethod findMethod(String signature, bool searchInherited)
        {
            if (signature != null)
            {
                AptMethod[] methods = !searchInherited ? this.getMethods() : this.getAllMethods();
                for (int i = 0; i < methods.Length; i++)
                {
                    if (StringImpl.equals(signature, methods[i].getSignature()))
                    {
                        return methods[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Cached own members of kind 311; inherited constructors are never included.
        /// </summary>
        public virtual AptMethod[] getConstructors()
        {
            if (this.constructors == null)
            {
                SafeArrayList constructorsList = new SafeArrayList();
                this.filterMembers(311, constructorsList);
                this.constructors = (AptMethod[])(Object[])constructorsList.toArray((Object[])new AptMethod[constructorsList.size()]);
            }
            return this.constructors;
        }

        /// <summary>
        /// Not cached; returns the first own member of kind 312, cast to AptMethod, or null when
        /// there is none.
        /// </summary>
        public virtual AptMethod getDestructor()
        {
            AptDeclaration[] members = this.getMembers();
            for (int i = 0; i < members.Length; i++)
            {
                if (members[i].getKind() == AptObject.DESTRUCTOR_DECLARATION)
                {
                    return (AptMethod)members[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Searches own constructors only, by exact signature; a null signature returns null.
        /// </summary>
        public virtual AptMethod findConstructor(String signature)
        {
            if (signature != null)
            {
                AptMethod[] constructors = this.getConstructors();
                for (int i = 0; i < constructors.Length; i++)
                {
                    if (StringImpl.equals(signature, constructors[i].getSignature()))
                    {
                        return constructors[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a new array on every call from own members of kind 309; nothing is cached.
        /// </summary>
        public virtual AptMethod[] getDelegates()
        {
            SafeArrayList list = new SafeArrayList();
            this.filterMembers(309, list);
            return (AptMethod[])(Object[])list.toArray((Object[])new AptMethod[list.size()]);
        }

        public virtual AptMethod[] getAllDelegates()
        {
            SafeArrayList list = new SafeArrayList();
            this.filterAllMembers(309, list);
            return (AptMethod[])(Object[])list.toArray((Object[])new AptMethod[list.size()]);
        }

        /// <summary>
        /// Matches by name, not by signature, so the first of several overloads is returned.
        /// </summary>
        public virtual AptMethod findDelegate(String name, bool searchInherited)
        {
            AptMethod[] methods = !searchInherited ? this.getDelegates() : this.getAllDelegates();
            for (int i = 0; i < methods.Length; i++)
            {
                if (StringImpl.equals(name, methods[i].getName()))
                {
                    return methods[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Collects own members of kinds 309, 311 and 314 grouped in that order, then the getter
        /// and setter of each own property, skipping null ones. An initializer synthesized by
        /// getInitializers is not included. The result is cached until setMembers.
        /// </summary>
        public virtual AptMethod[] getExecutableFragments()
        {
            if (this.executables == null)
            {
                SafeArrayList executablesList = new SafeArrayList();
                this.filterMembers(309, executablesList);
                this.filterMembers(311, executablesList);
                this.filterMembers(314, executablesList);
                AptProperty[] properties = this.getProperties();
                for (int i = 0; i < properties.Length; i++)
                {
                    AptMethod getter = properties[i].getGetter();
                    if (getter != null)
                    {
                        executablesList.add(getter);
                    }
                    AptMethod setter = properties[i].getSetter();
                    if (setter != null)
                    {
                        executablesList.add(setter);
                    }
                }
                this.executables = (AptMethod[])(Object[])executablesList.toArray((Object[])new AptMethod[executablesList.size()]);
            }
            return this.executables;
        }

        /// <summary>
        /// Own members of kind 306 come first, then those of kind 310; the array is cached until
        /// setMembers.
        /// </summary>
        public virtual AptVariable[] getComponents()
        {
            if (this.components == null)
            {
                SafeArrayList componentsList = new SafeArrayList();
                AptClassImpl _this = this;
                _this.filterMembers(306, componentsList);
                this.filterMembers(310, componentsList);
                this.components = (AptVariable[])(Object[])componentsList.toArray((Object[])new AptVariable[componentsList.size()]);
            }
            return this.components;
        }

        /// <summary>
        /// Builds a new array on every call, one entry per inheritance record, in record order.
        /// </summary>
        public virtual AptClass[] getSuperClass()
        {
            if (this.superclasses.Length > 0)
            {
                AptClass[] array = new AptClass[this.superclasses.Length];
                for (int i = 0; i < this.superclasses.Length; i++)
                {
                    array[i] = this.superclasses[i].getInheritedClass();
                }
                return array;
            }
            return new AptClass[0];
        }

        /// <summary>
        /// Returns the stored array itself, so changes a caller makes to its elements change this
        /// class.
        /// </summary>
        public virtual AptInheritance[] getBaseInheritance()
        {
            return this.superclasses;
        }

        /// <summary>
        /// Replaces the inheritance records in the same way as the first constructor but with no
        /// AST node; bases and the cached member views are not touched.
        /// </summary>
        public virtual void setSuperClass(AptClassReference clsRef)
        {
            if (clsRef != null)
            {
                this.superclasses = new AptInheritance[]
				{
					new AptInheritanceImpl(this.sourceAccessor, null, new AptModifier[]
					{
						new AptModifierImpl(sourceAccessor, 1, null)
					}, clsRef)
				};
            }
            else
            {
                this.superclasses = new AptInheritance[0];
            }
        }

        /// <summary>
        /// Resolves the base references again on every call; the result depends on what
        /// resolveClassReferences returns for the stored array.
        /// </summary>
        public virtual AptClass[] getAncestors()
        {
            return AptDeclarationImpl.resolveClassReferences(this.bases);
        }

        public virtual void setAncestors(AptClassReference[] baseRefs)
        {
            this.bases = baseRefs;
        }

        /// <summary>
        /// Returns null when friends were never set, which lets callers tell "not set" apart from
        /// an empty list.
        /// </summary>
        public virtual AptClass[] getFriends()
        {
            if (this.friends == null)
            {
                return null;
            }
            return AptDeclarationImpl.resolveClassReferences(this.friends);
        }

        public virtual void setFriends(AptClassReference[] myFriends)
        {
            this.friends = myFriends;
        }

        /// <summary>
        /// Subclasses are found by the source accessor, not stored on this class.
        /// </summary>
        public virtual AptClass[] getDescendants()
        {
            return this.sourceAccessor.getSubclasses(this);
        }

        /// <summary>
        /// Starts the derivation check with a new visited set.
        /// </summary>
        public virtual bool isDerivedFrom(AptClass cls)
        {
            java.util.HashSet antiLoop = new java.util.HashSet();
            return this.isDerivedFrom1(cls, antiLoop);
        }

        /// <summary>
        /// A class counts as derived from itself and from any class the source accessor reports as
        /// the object type. Otherwise it recurses through the resolved base references depth-first.
        /// An unresolved base (null) is skipped, and a base already in the visited set is not
        /// searched again, which ends the recursion on cyclic base graphs.
        /// </summary>
        [JavaFlags(0)]
        public virtual bool isDerivedFrom1(AptClass cls, java.util.HashSet antiLoop)
        {
            if (cls == null)
            {
                return false;
            }
            if (this == cls || cls.isObject())
            {
                return true;
            }
            for (int i = 0; i < this.bases.Length; i++)
            {
                AptClass baseClass = this.bases[i].getClassDeclaration();
                // When cls is a template with parameters that does not itself reference another
                // template, a base that references a template is replaced by that template before
                // the test, so a base built from cls's template still counts as deriving from cls.
                if (cls.getTemplateParameters().Length > 0 && cls.getReferencedTemplate() == null && baseClass != null && baseClass.getReferencedTemplate() is AptClass)
                {
                    baseClass = (AptClass)baseClass.getReferencedTemplate();
                }
                if (baseClass != null)
                {
                    if (antiLoop.contains(baseClass))
                    {
                        continue;
                    }
                    antiLoop.add(baseClass);
                    // The cast requires the base to be an AptClassImpl.
                    if (((AptClassImpl)baseClass).isDerivedFrom1(cls, antiLoop))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public virtual bool isClass()
        {
            // Both 301 and 315 count as class kinds.
            return this.kind == AptObject.CLASS_DECLARATION || this.kind == AptObject.MODULE_DECLARATION;
        }

        public virtual bool isInterface()
        {
            return this.kind == AptObject.INTERFACE_DECLARATION;
        }

        public virtual bool isStruct()
        {
            return this.kind == AptObject.STRUCT_DECLARATION;
        }

        /// <summary>
        /// Double dispatch: the visitor's class-specific callback receives this object.
        /// </summary>
        public override void visit(AptVisitor visitor)
        {
            visitor.visitClass(this);
        }

        public override void analyze(AptAnalyzer analyzer)
        {
            analyzer.analyzeClass(this);
        }

        /// <summary>
        /// Visits the compilation unit first when it does not visit classes itself and this class
        /// carries no Visited marker, then visits the inherited children, then the own members, in
        /// that order.
        /// </summary>
        public override void visitChildren(AptVisitor visitor)
        {
            AptCompilationUnit unit = this.getCompilationUnit();
            if (unit != null && !((AptCompilationUnitImpl)unit).visitClasses && unit.getAuditData(java.lang.Class.FromType(typeof(AptClassImpl.Visited))) == null)
            {
                // The marker is set on the unit before the unit is visited.
                unit.setAuditData(new AptClassImpl.Visited());
                visitor.visitDeclaration(unit);
            }
            base.visitChildren(visitor);
            visitor.visitDeclarations(this.getMembers());
        }

        /// <summary>
        /// Asks the source accessor only on the first call and returns the stored answer
        /// afterwards.
        /// </summary>
        public virtual bool isString()
        {
            if (this.isStringFlag == 0)
            {
                if (this.sourceAccessor.isStringType(this))
                {
                    this.isStringFlag = 1;
                }
                else
                {
                    this.isStringFlag = -1;
                }
            }
            return this.isStringFlag == 1;
        }

        /// <summary>
        /// Memoized the same way as isString; isDerivedFrom1 calls it on its argument for every
        /// check.
        /// </summary>
        public virtual bool isObject()
        {
            if (this.isObjectFlag == 0)
            {
                if (this.sourceAccessor.isObjectType(this))
                {
                    this.isObjectFlag = 1;
                }
                else
                {
                    this.isObjectFlag = -1;
                }
            }
            return this.isObjectFlag == 1;
        }

        /// <summary>
        /// Public and protected members are always accessible. For language 1, an internal member
        /// is accessible only from the same package object, and a constructor that is neither
        /// public, protected nor internal only from within the same top-level type. Every other
        /// language 1 member is rejected. For other languages, only internal members pass beyond
        /// public and protected.
        /// </summary>
        public virtual bool isSuperclassMemberAccessible(AptDeclaration member)
        {
            if (member.isPublic() || member.isProtected())
            {
                return true;
            }
            if (member.getLanguage() == 1)
            {
                if (member.isInternal())
                {
                    return member.getPackage() == this.getPackage();
                }
                else
                {
                    if (member is AptMethod && ((AptMethod)member).isConstructor())
                    {
                        return getTopLevelType(member) == getTopLevelType(this);
                    }
                }
                return false;
            }
            return member.isInternal();
        }

        /// <summary>
        /// Starts from the declaration itself if it is a class, otherwise from its declaring class,
        /// and follows declaring classes outward until one has none. Example: a constructor of C
        /// nested in B nested in A returns A.
        /// </summary>
        private static AptClass getTopLevelType(AptDeclaration decl)
        {
            AptClass cls = !(decl is AptClass) ? decl.getDeclaringClass() : (AptClass)decl;
            for (; ; )
            {
                if (cls.getDeclaringClass() == null)
                {
                    return cls;
                }
                cls = cls.getDeclaringClass();
            }
        }

        /// <summary>
        /// A plain bit test on this declaration's flags.
        /// </summary>
        public virtual bool isLocal()
        {
            return this.areBitsSet(AptClassImpl.LOCAL_CLASS);
        }

        public virtual bool isAnonymous()
        {
            return this.areBitsSet(AptClassImpl.ANONYMOUS_CLASS);
        }

        public virtual void setTemplateParameters(AptTemplateParameter[] @params)
        {
            this.@params = @params;
        }

        /// <summary>
        /// Never returns null: when no parameters were set, it returns a new empty array.
        /// </summary>
        public virtual AptTemplateParameter[] getTemplateParameters()
        {
            return this.@params == null ? new AptTemplateParameter[0] : this.@params;
        }

        /// <summary>
        /// Resolves the template reference on every call; the result is null when no template
        /// reference was set.
        /// </summary>
        public virtual AptTemplate getReferencedTemplate()
        {
            return this.template != null ? this.template.getClassDeclaration() : null;
        }

        public virtual void setReferencedTemplate(AptClassReference template)
        {
            this.template = template;
        }

        /// <summary>
        /// Returns null until setClassParts is called.
        /// </summary>
        public virtual AptClassPart[] getClassParts()
        {
            return this.parts;
        }

        public virtual void setClassParts(AptClassPart[] parts)
        {
            this.parts = parts;
        }
    }
}
