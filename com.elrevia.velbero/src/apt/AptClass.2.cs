/*
 * Describes a class-like declaration through families of member queries. Each member kind (members
 * in general, fields, properties, enums, inner classes, methods and delegates) has an array
 * getter, a getAll array getter and a find method that takes a searchInherited flag. Hierarchy
 * queries such as getInherited, getSuperClass, getDerived and isDerivedFrom sit beside kind tests
 * such as isClass, isInterface and isStruct.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptDeclaration;")]
    [JavaInterface]
    public interface AptClass : AptDeclaration
    {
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

        /// <summary>
        /// Methods are looked up by a signature string rather than a name, unlike fields,
        /// properties and delegates.
        /// </summary>
        AptMethod findMethod(string signature, bool searchInherited);

        AptMethod[] getConstructors();

        /// <summary>
        /// Unlike the other find methods, constructors are matched by signature with no
        /// searchInherited flag.
        /// </summary>
        AptMethod findConstructor(string signature);

        AptMethod[] getDelegates();

        AptMethod[] getAllDelegates();

        AptMethod findDelegate(string name, bool searchInherited);

        AptMethod[] getExecutableFragments();

        AptVariable[] getComponents();

        AptClass[] getInherited();

        AptClass getSuperClass();

        AptClass[] getDerived();

        bool isDerivedFrom(AptClass cls);

        bool isClass();

        bool isInterface();

        bool isStruct();

        bool isString();

        bool isObject();

        AptExpression[] getInvariants();

        bool isSuperclassMemberAccessible(AptDeclaration member);
    }
}
