//
// class com.elrevia.velbero.apt.AptClass
//

using java.lang;

namespace com.elrevia.velbero.apt
{
    /// <summary>
    /// Template node that describes a class-like type entirely through query methods. Members,
    /// fields, properties, enums, inner classes, methods and delegates each come as a get and
    /// getAll array pair, plus a find method that takes a name (a signature for methods) and a
    /// searchInherited flag. Constructors are found by signature alone, and the destructor has a
    /// single getter. Ancestry comes back as AptClass arrays, including getSuperClass, which
    /// returns an array rather than one class, while isDerivedFrom tests against one class. Boolean
    /// predicates tell classes, interfaces, structs and other kinds apart, and AptEnum extends this
    /// interface.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterface]
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptTemplate;")]
    public interface AptClass : com.elrevia.velbero.apt.AptTemplate
    {
        AptClassPart[] getClassParts();
        AptDeclaration[] getMembers();
        AptDeclaration[] getAllMembers();
        AptDeclaration findMember(string name, bool searchInherited);
        AptDeclaration findVisibleMember(string name);
        AptVariable[] getFields();
        AptVariable[] getAllFields();
        AptVariable findField(string name, bool searchInherited);
        AptProperty[] getProperties();
        AptProperty[] getAllProperties();
        AptProperty findProperty(string name, bool searchInherited);
        AptEnum[] getEnums();
        AptEnum[] getAllEnums();
        AptEnum findEnum(string name, bool searchInherited);
        AptClass[] getInnerClasses();
        AptClass[] getAllInnerClasses();
        AptClass findInnerClass(string name, bool searchInherited);
        AptMethod[] getInitializers();
        AptMethod[] getMethods();
        AptMethod[] getAllMethods();
        AptMethod findMethod(string signature, bool searchInherited);
        AptMethod[] getConstructors();
        AptMethod getDestructor();
        AptMethod findConstructor(string signature);
        AptMethod[] getDelegates();
        AptMethod[] getAllDelegates();
        AptMethod findDelegate(string name, bool searchInherited);
        AptMethod[] getExecutableFragments();
        AptVariable[] getComponents();
        AptClass[] getAncestors();
        AptClass[] getSuperClass();
        AptInheritance[] getBaseInheritance();
        AptClass[] getDescendants();
        AptClass[] getFriends();
        bool isDerivedFrom(com.elrevia.velbero.apt.AptClass type);
        bool isClass();
        bool isInterface();
        bool isStruct();
        bool isString();
        bool isObject();
        AptExpression[] getInvariants();
        bool isSuperclassMemberAccessible(AptDeclaration member);
        bool isLocal();
        bool isAnonymous();
    }

} // end of namespace com.elrevia.velbero.apt
