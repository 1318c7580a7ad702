/*
 * Common contract for every declaration: names, modifiers, attributes, audit data and an analyze
 * hook taking an AptAnalyzer. Modifiers come in three forms: the getModifiers and
 * getDeclaredModifiers ints and an AptModifier list. Each modifier also has its own boolean test,
 * such as isPublic or isStatic.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptObject;")]
    [JavaInterface]
    public interface AptDeclaration : AptObject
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

        /// <summary>
        /// Audit data is read with a java.lang.Class argument but stored with only the data object,
        /// so any keying by class is left to the implementation.
        /// </summary>
        AptAuditData getAuditData(java.lang.Class cls);

        void setAuditData(AptAuditData data);

        AptAttribute[] getAttributes();

        void analyze(AptAnalyzer analyzer);
    }
}
