using com.elrevia.sci.csharp.resolution;
using com.ms.vjsharp.lang;
using com.tormera.openapi.sci;
using com.tormera.openapi.sci.@enum;
using System;

namespace com.elrevia.sci.csharp
{

    /// <summary> Namespace-or-type name resolver.
    ///
    /// </summary>
    public class NamespaceOrTypeNameResolver
    {
        /// <summary>
        /// Separator between components of qualified namespace or type name.
        /// </summary>
        public static String NAME_SEPARATOR = ".";

        /// <summary>
        /// Resolves the given name in given scope context to solve.
        /// </summary>
        /// <param name="namespaceOrTypeName">a namespace or a type name to solve.</param>
        /// <param name="containingScope"></param>
        /// <param name="symTable">system symbol table</param>
        /// <returns></returns>
        public static Resolution resolve(String namespaceOrTypeName, SciScope containingScope, SciSymTable symTable) {
            // A null name or scope gives an error and never throws here.
            if (namespaceOrTypeName == null || containingScope == null) {
                return new ResolutionError();
            }
            Resolution resolution = Resolver.resolveToPredefinedType(namespaceOrTypeName, containingScope.getProject(), containingScope);
            if (resolution != null) {
                return resolution;
            }
          
            // An empty string is not simple; it goes on to the dotted path, where no separator is
            // found.
            if (isSimpleName(namespaceOrTypeName)) {
                return resolveAsSimpleNamespaceOrTypeName(namespaceOrTypeName, containingScope, symTable);
            }

            //
            // In syntax it is known to be 
            //
            // namespace-name ::= namespace-or-type-name 
            // namespace-or-type-name :: namespace::type-name
            //	alias -- type-name

            // namespace-or-type-name :: namespace-or-type-name -- nothing to do with this..
            // 															such name is internally represented like this
            //		namespace-or-type-name ::= namespace-name . type-name
            //
            int i = StringImpl.lastIndexOf(namespaceOrTypeName, NAME_SEPARATOR);
            if (i < 0) {
                return new ResolutionError();
            }
            // The name splits at its last separator; for "A.B.C" the left part "A.B" is resolved
            // recursively and "C" is looked up in it.
            String namespaceOrTypeNamePartOfAlias = StringImpl.substring(namespaceOrTypeName, 0, i);
            String typeName = StringImpl.substring(namespaceOrTypeName, i + 1, StringImpl.length(namespaceOrTypeName));

            // The left part is resolved with the same rules, so it may itself be an alias, a
            // namespace or an outer type.
            Resolution namespaceOrTypeRelution = resolve(namespaceOrTypeNamePartOfAlias, containingScope,
                                                           symTable);

            switch (namespaceOrTypeRelution.getClassification()) {
                case Resolution.NAMESPACE:
                    // In a namespace the right part must be an accessible member of it.
                    return ImplUtils.getAccessibleNamespaceMember(((ResolutionNamespace)namespaceOrTypeRelution).getNamespace(), typeName, containingScope, // context
                            true, containingScope.getProject());
                case Resolution.TYPE:
                    IResolvedType type = ((ResolutionType)namespaceOrTypeRelution).getType();
                    // In a type the right part is looked up only among accessible nested classes
                    // of a class or struct; other types give an error.
                    if (type.isClassOrStruct()) {
                        return type.getAccessibleInnerClass(typeName, containingScope, symTable);
                    }
                    break;
            }
            return new ResolutionError();
        }

        // ***********************************************
        // PRIVATE
        // ***********************************************

        /// <summary>
        /// Resolves a simple name.
        /// </summary>
        /// <param name="namespaceOrTypeName"></param>
        /// <param name="containingScope"></param>
        /// <param name="symTable"></param>
        /// <returns>the resolution result.</returns>
        private static Resolution resolveAsSimpleNamespaceOrTypeName(String namespaceOrTypeName, SciScope containingScope, SciSymTable symTable)
        {
            // Nested classes of the enclosing class and then of each outer class are searched
            // before namespaces, so an inner type hides a namespace member.
            SciClass containingClass = Resolver.getImmediatelyEnclosingClassOf(containingScope);
            // The search stops after the outermost class, whose containing class is null.
            SciClass revIterator = containingClass;
            if (isClassOrStruct(containingClass)) {
                do {
                    SciClassEnumeration innerClasses = symTable.classGetInnerClasses(containingClass);
                    while (innerClasses.hasMoreElements()) {
                        SciClass inner = innerClasses.nextSciClass();
                        // Only accessible inner classes match; an inaccessible one is passed over
                        // and the search goes on outward.
                        if (StringImpl.equals(namespaceOrTypeName, inner.getName()) && ImplUtils.isAccessibleType(inner, containingScope)) {
                            return new ResolutionType(FactoryResolvedType.newResolvedType(inner));
                        }
                    }
                    revIterator = containingClass.getContainingClass();
                    containingClass = revIterator;
                } while (revIterator != null);
            }
            // With no matching inner class, or outside any class or struct, the namespaces and
            // directives are searched.
            return NameResolver.resolve(namespaceOrTypeName, containingScope);
        }

        /// <summary>
        /// Determines whether the given class type is 
        /// either a class or structure type.
        /// </summary>
        /// <param name="symKindId">a symbol kind id to be checked.</param>
        /// <returns>true if the kind is class or struct type. false otherwise.</returns>
        private static bool isClassOrStruct(SciClass symKindId)
        {
            if (symKindId == null) {
                return false;
            }
            int tag = symKindId.getKind();
            return tag == SciDotNetElement.KIND_CLASS || tag == SciDotNetElement.KIND_STRUCT;
        }

        /// <summary>
        /// Determines whether the given name is simple name, 
        /// i.e. it does not have any separator.
        /// </summary>
        /// <param name="namespaceOrTypeName">the name to be checked.</param>
        /// <returns>true if the given name is simple. false otherwise.</returns>
        private static bool isSimpleName(String namespaceOrTypeName)
        {
            if (StringImpl.equals("", namespaceOrTypeName)) {
                return false;
            }
            // A name is simple when it has no "." at all; a null name is not simple.
            return namespaceOrTypeName != null && StringImpl.indexOf(namespaceOrTypeName, ".") < 0;
        }
    }
}
