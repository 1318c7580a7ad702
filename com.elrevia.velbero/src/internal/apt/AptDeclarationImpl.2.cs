/*
 * Base for every declaration node. It stores the declared modifier keywords, the attributes and a
 * chain of audit data, and it works out the effective modifier bit mask from three inputs: the
 * declared bits, the kind of the enclosing declaration and the source language. getModifiers
 * computes that mask lazily and caches it, with -1 meaning not yet computed, and every is... flag
 * test reads from it. Parent, name and qualified name come from the source accessor unless a
 * parent is stored. Equality is object identity, and two static helpers turn reference arrays into
 * resolved declarations, dropping any that do not resolve.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace com.elrevia.velbero.@internal.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptDeclaration;")]
    public abstract class AptDeclarationImpl : AptObjectImpl, AptDeclaration
    {
        /// <summary>
        /// Each modifier is a distinct power of two, so modifiers combine with OR and are tested
        /// with AND against a mask.
        /// </summary>
        private const int Public = 1;
        private const int Private = 2;
        private const int Protected = 4;
        private const int Internal = 8;
        private const int Static = 16;
        private const int Final = 32;
        private const int Synchronized = 64;
        private const int Volatile = 128;
        private const int Override = 524288;
        private const int ReadOnly = 1048576;
        private const int Unsafe = 2097152;
        private const int Virtual = 4194304;
        private const int Implicit = 8388608;
        private const int Explicit = 16777216;
        private const int Out = 33554432;
        private const int Ref = 67108864;
        private const int Params = 134217728;

        /// <summary>
        /// Head of a singly linked list of audit data, newest entry first, chained through
        /// nextAuditData.
        /// </summary>
        [JavaFlags(0x4)]
        public AptAuditData auditDataList;
        [JavaFlags(0x4)]
        public int modifiersMask;
        [JavaFlags(0x4)]
        public int declaredModifiersMask;
        [JavaFlags(0x4)]
        public AptModifier[] modifiers;
        [JavaFlags(0x4)]
        public AptAttribute[] attributes;

        public abstract void analyze(AptAnalyzer analyzer);

        /// <summary>
        /// Returns the name supplied by the source accessor, so the text follows whatever the
        /// accessor reports.
        /// </summary>
        public override string ToString()
        {
            return getName();
        }

        public override AptObject getParent()
        {
            // A stored parent takes precedence. Without one, the enclosing scope is looked up
            // through the source accessor on every call.
            return parent == null ? (AptObject)sourceAccessor.getScope(this) : parent;
        }

        public virtual string getName()
        {
            return sourceAccessor.getName(this);
        }

        public virtual string getQualifiedName()
        {
            return sourceAccessor.getQualifiedName(this);
        }

        public AptDeclarationImpl(int kind, System.Object ast, AptAttribute[] attributes, AptModifier[] modifiers)
            : base(kind, ast)
        {
            this.modifiersMask = -1; // invalidates mods cache
            this.modifiers = modifiers;
            this.attributes = attributes;
            // The declared mask is the OR of every modifier's value. An empty array leaves it at
            // 0, and a null array throws here, so modifiers must not be null.
            for (int i = 0; i < modifiers.Length; i++)
                this.declaredModifiersMask |= modifiers[i].getModifier();
        }

        public virtual int getModifiers()
        {
            // The first call builds the effective mask from the declared bits and caches it; later
            // calls return the cached value directly.
            if (modifiersMask == -1)
            {
                modifiersMask = declaredModifiersMask;

                // Static and Final together add the UNSAFE bit; either one alone does not.
                if ((modifiersMask & (Static | Final)) == (Static | Final))
                    modifiersMask |= UNSAFE;

                // The parent is read only while the cache is empty, so the result reflects the
                // parent seen on the first call.
                AptObject parent = this.getParent();

                // Members whose parent is an enum also get the UNSAFE bit.
                if (parent != null &&
                    parent.getKind() == AptKind.Enum)
                    modifiersMask |= UNSAFE;

                // modifier defaults and special handlings
                if (parent != null &&
                    parent.getKind() == AptKind.Interface)
                {
                    // Inside an interface, methods and properties become Virtual plus bit 2048,
                    // and nested classes become Static. Anything else gets bit 65536, Static and
                    // Final. Every interface member is then made Public.
                    if (this is AptMethod || this is AptProperty)
                        modifiersMask |= (Virtual | 2048);
                    else if (this is AptClass)
                        modifiersMask |= Static;
                    else
                        modifiersMask |= (65536 | Static | Final);
                    modifiersMask |= Public;
                }

                // language specific
                switch (this.getLanguage())
                {
                    case com.elrevia.velbero.apt.AptLanguage.Java:
                        // Java with no access keyword in source means package access, recorded as
                        // Internal. Access already implied above counts as an access keyword.
                        if ((modifiersMask & (Public | Private | Protected)) == 0)
                            modifiersMask |= Internal;
                        // A Java method that is neither static nor final is virtual. Example: a
                        // Java method with no modifiers ends up with Internal and Virtual, while
                        // one declared static final gets Internal only.
                        if ((modifiersMask & (Static | Final)) == 0 &&
                            kind == AptKind.Method)
                            modifiersMask |= Virtual;
                        break;
                    case com.elrevia.velbero.apt.AptLanguage.CSharp:
                        // In C#, a method or property carrying Override or bit 2048 is also marked
                        // Virtual.
                        if ((modifiersMask & (Override | 2048)) != 0)
                            if (this is AptMethod || this is AptProperty)
                                modifiersMask |= Virtual;
                        // explicit interface implementation
                        if (this is AptMethod || this is AptProperty)
                            if (this.getName().IndexOf(".") >= 0)
                                modifiersMask |= (Virtual | Override | Public);

                        // peek thru attributes that specify modifiers
                        for (int i = 0; i < attributes.Length; i++)
                        {
                            AptClass attrClass = attributes[i].getAttributeClass();
                            if (attrClass != null)
                            {
                                String attrClassName = attrClass.getQualifiedName();
                                if (StringImpl.equals("System.Runtime.CompilerServices.MethodImplAttribute", attrClassName))
                                {
                                    // Each MethodImplAttribute argument that refers to a variable
                                    // named Synchronized adds the Synchronized bit. Other
                                    // arguments are ignored, and a null parameter array is
                                    // skipped.
                                    AptExpression[] exprs = attributes[i].getParameters();
                                    if (exprs != null)
                                    {
                                        for (int j = 0; j < exprs.Length; j++)
                                        {
                                            AptVariable v = exprs[j].getReferencedVariable();
                                            if (v != null &&
                                                StringImpl.equals("Synchronized", v.getName()))
                                                modifiersMask |= Synchronized;
                                        }
                                    }
                                }
                                else if (StringImpl.equals("System.NonSerializedAttribute", attrClassName))
                                {
                                    // NonSerializedAttribute sets the same bit that isTransient
                                    // tests.
                                    modifiersMask |= FOREVER_LOOP;
                                }
                            }
                        }

                        // A C# member with no declared or implied access keyword defaults to private.
                        if ((modifiersMask & (Private | Protected | Internal | Public)) == 0)
                            modifiersMask |= Private;
                        break;
                    // Languages other than Java and C# get no language-specific defaults.
                    default: break;
                }
            }
            return modifiersMask;
        }

        /// <summary>
        /// Get the modifiers as declared in source
        /// </summary>
        public virtual int getDeclaredModifiers()
        {
            return declaredModifiersMask;
        }


        public virtual AptModifier[] getModifiersList()
        {
            return modifiers;
        }

        /// <summary>
        /// These flag tests all read the effective mask, so whichever runs first triggers the lazy
        /// computation.
        /// </summary>
        public virtual bool isPublic()
        {
            return (this.getModifiers() & Public) != 0;
        }

        public virtual bool isProtected()
        {
            return (this.getModifiers() & Protected) != 0;
        }

        public virtual bool isInternal()
        {
            return (this.getModifiers() & Internal) != 0;
        }

        public virtual bool isPrivate()
        {
            return (this.getModifiers() & Private) != 0;
        }

        public virtual bool isStatic()
        {
            return (this.getModifiers() & Static) != 0;
        }

        public virtual bool isFinal()
        {
            return (this.getModifiers() & Final) != 0;
        }

        public virtual bool isConst()
        {
            return (this.getModifiers() & UNSAFE) != 0;
        }

        public virtual bool isUnsafe()
        {
            return (this.getModifiers() & Unsafe) != 0;
        }

        public virtual bool isReadOnly()
        {
            return (this.getModifiers() & ReadOnly) != 0;
        }

        public virtual bool isSynchronized()
        {
            return (this.getModifiers() & Synchronized) != 0;
        }

        public virtual bool isOverride()
        {
            return (this.getModifiers() & Override) != 0;
        }

        public virtual bool isVirtual()
        {
            return (this.getModifiers() & Virtual) != 0;
        }

        public virtual bool isVolatile()
        {
            return (this.getModifiers() & Volatile) != 0;
        }

        public virtual bool isTransient()
        {
            return (this.getModifiers() & FOREVER_LOOP) != 0;
        }

        public virtual bool isNative()
        {
            return (this.getModifiers() & EXECUTED_ONCE_LOOP) != 0;
        }

        public virtual bool isAbstract()
        {
            return (this.getModifiers() & CALLED_ALWAYS) != 0;
        }

        public virtual bool isOutParameter()
        {
            return (this.getModifiers() & Out) != 0;
        }

        public virtual bool isRefParameter()
        {
            return (this.getModifiers() & Ref) != 0;
        }

        public virtual bool isOptionalParametersList()
        {
            return (this.getModifiers() & Params) != 0;
        }

        public virtual bool isImplicit()
        {
            return (this.getModifiers() & Implicit) != 0;
        }

        public virtual bool isExplicit()
        {
            return (this.getModifiers() & Explicit) != 0;
        }
        /// <summary>
        /// Walks the audit chain and returns the first entry whose runtime class is exactly cls, so
        /// subclasses do not match. Returns null when nothing matches.
        /// </summary>
        public virtual AptAuditData getAuditData(java.lang.Class cls)
        {
            for (AptAuditData data = this.auditDataList; data != null; data = data.nextAuditData)
                if (ObjectImpl.getClass(data) == cls)
            {
                return data;
            }
            return null;
        }

        /// <summary>
        /// Prepends data to the chain, so a newer entry of the same class shadows an older one in
        /// getAuditData. data must not be null.
        /// </summary>
        public virtual void setAuditData(AptAuditData data)
        {
            data.nextAuditData = this.auditDataList;
            this.auditDataList = data;
        }

        public virtual AptAttribute[] getAttributes()
        {
            return attributes;
        }

        public override void visit(AptVisitor visitor)
        {
            visitor.visitDeclaration(this);
        }

        public override void visitChildren(AptVisitor visitor)
        {
            visitor.visit((AptObject[])modifiers);
            visitor.visit((AptObject[])attributes);
        }

        /// <summary>
        /// Tests the bit with value 8 in the mask inherited from the base node.
        /// </summary>
        public virtual bool isTopScope()
        {
            return (this.mask & (1 << 3)) != 0;
        }

        public override void reset()
        {
            // The base state is reset first, and then the audit chain is dropped.
            base.reset();
            this.auditDataList = null;
        }


        /// <summary>
        /// A declaration is equal only to itself.
        /// If you need to override this method, then you need to override hashcode.
        /// </summary>
        public override bool Equals(Object o)
        {
            return this == o;
        }

        public override int GetHashCode()
        {
            return java.lang.System.identityHashCode(this); // object identity
        }

        public static AptClass[] resolveClassReferences(AptClassReference[] refs)
        {
            // Resolves each class reference and keeps only non-null results. The returned array
            // can therefore be shorter than refs, and it is empty when nothing resolves; refs must
            // not be null.
            SafeArrayList list = new SafeArrayList(refs.Length);
            for (int i = 0; i < refs.Length; i++)
            {
                AptClass cls = (AptClass)refs[i].getClassDeclaration();
                if (cls != null) list.add(cls);
            }
            return (AptClass[])list.toArray(new AptClass[list.size()]);
        }

        public static AptDeclaration[] resolveDeclarationReferences(AptDeclarationReference[] refs)
        {
            // Same filtering as resolveClassReferences, but over general declaration references.
            SafeArrayList list = new SafeArrayList(refs.Length);
            for (int i = 0; i < refs.Length; i++)
            {
                AptDeclaration declaration = refs[i].getDeclaration();
                if (declaration != null) list.add(declaration);
            }
            return (AptDeclaration[])list.toArray(new AptDeclaration[list.size()]);
        }

        public virtual void addDeclaredModifiers(int mask)
        {
            // Only the declared mask changes, so getModifiers picks up the new bits only if its
            // cache has not been filled yet.
            declaredModifiersMask |= mask;
        }
    }
}
