//
// class com.elrevia.velbero.apt.AptDeclaration
//

using java.lang;

namespace com.elrevia.velbero.apt
{
    /// <summary>
    /// Object node carrying what every declaration exposes: a name and a qualified name, modifiers
    /// as two ints and an AptModifier array, and one boolean predicate per modifier or parameter
    /// kind. Audit data is keyed by a java.lang.Class for get and remove, while set takes only the
    /// data. It also returns attributes, a documentation comment and a comment chosen by a before
    /// flag, and it accepts an AptAnalyzer in analyze.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterface]
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptObject;")]
    public interface AptDeclaration : com.elrevia.velbero.apt.AptObject
    {
        string getName();
        string getQualifiedName();
        int getModifiers();
        int getDeclaredModifiers();
        AptModifier[] getModifiersList();
        bool isPublic();
        bool isProtected();
        bool isInternal();
        bool isPrivate();
        bool isStatic();
        bool isFinal();
        bool isConst();
        bool isMutable();
        bool isUnsafe();
        bool isReadOnly();
        bool isSynchronized();
        bool isOverride();
        bool isVirtual();
        bool isVolatile();
        bool isTransient();
        bool isNative();
        bool isAbstract();
        bool isOutParameter();
        bool isRefParameter();
        bool isOptionalParametersList();
        bool isImplicit();
        bool isExplicit();
        bool isTopScope();
        com.elrevia.velbero.apt.AptAuditData getAuditData(Class cls);
        void setAuditData(AptAuditData data);
        void removeAuditData(Class cls);
        AptAttribute[] getAttributes();
        AptComment getDocumentationComment();
        void analyze(AptAnalyzer analyzer);
        AptComment getComment(bool before);
    }

} // end of namespace com.elrevia.velbero.apt
