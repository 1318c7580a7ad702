using com.elrevia.sci.csharp.resolution;
using com.ms.vjsharp.lang;
using com.tormera.openapi.sci;
using com.tormera.openapi.sci.@enum;
using System;

namespace com.elrevia.sci.csharp
{
    /// <summary> Name resolver.
    /// 
    /// </summary>
    public class NameResolver
    {
        /// <summary> Performs name resolution with accordance to
        /// "Scopes" part namespace-names-scopes of specification.
        /// </summary>
        /// <param name="name">- a simple name to be resolved
        /// </param>
        /// <param name="containingScope">- context of resolution
        /// </param>
        /// <returns> resolution
        /// one of the following kinds of entity: 
        /// 
        /// naimspace - Resolution.NAMESPACE;
        /// type name - Resolution.TYPE;
        /// 
        /// If the resolution process failed or the entity
        /// type
        /// with name is not a namespace or type name then
        /// Resolution.ERROR is returned.
        /// 
        /// </returns>
        public static Resolution resolve(String name, SciScope containingScope)
        {
            // The walk goes outward from the innermost namespace enclosing the scope up to the
            // global namespace; the first non-null resolution wins, so inner declarations hide
            // outer ones.
            SciProject containingProject = containingScope.getProject();
            SciNamespace namespaceDecumentationCommentOrNull = Resolver.getContainingNamespaceOf(containingScope);
            SciNamespaceDeclaration namespaceDeclaraionOrNull = Resolver.getContainingNamespaceDeclarationOf(containingScope);

            // Declaration and namespace advance together: using and alias directives of a
            // namespace declaration are only tried at the level whose namespace it declares.
            for (; namespaceDecumentationCommentOrNull != null; namespaceDecumentationCommentOrNull = namespaceDecumentationCommentOrNull.getContainingNamespace())
            {
                // Members declared in the namespace itself are tried before the using and alias
                // directives of the matching declaration, so a declared member hides an imported
                // one with the same name.
                Resolution rnd = tryResolveInNamespace(name, namespaceDecumentationCommentOrNull, containingProject, containingScope);
                if (rnd != null) {
                    return rnd;
                }
                
                // Directives apply only when this level matches the current declaration, or when
                // no declaration is left and the global namespace is reached; then the file-level
                // directives are used.
                if (isNotNullDocAndNamespaceAndIsComtainsNamespaceDec(namespaceDeclaraionOrNull, namespaceDecumentationCommentOrNull)) {
                    SciScope tor = null;
                    if (namespaceDeclaraionOrNull != null) {
                        tor = namespaceDeclaraionOrNull;
                        // Moving the declaration to its enclosing one keeps it paired with the
                        // namespace the next iteration reaches.
                        namespaceDeclaraionOrNull = Resolver.getContainingNamespaceDeclarationOf(namespaceDeclaraionOrNull.getContainingScope());
                    } else {
                        // With no enclosing namespace declaration, the compilation unit's own
                        // directives are the ones to try.
                        tor = containingScope.getContainingFile();
                    }
                    rnd = tryResolveWithinSinglefile(name, tor);
                    if (rnd != null) {
                        return rnd;
                    }
                }
            }
            // Reached only when every level up to the root returned null, including an empty
            // namespace chain.
            return new ResolutionError();
        }

        /// <param name="namespaceDeclaraionOrNull">
        /// </param>
        /// <param name="namespaceDecumentationCommentOrNull">
        /// </param>
        /// <returns>
        /// </returns>
        private static bool isNotNullDocAndNamespaceAndIsComtainsNamespaceDec(SciNamespaceDeclaration namespaceDeclaraionOrNull, SciNamespace namespaceDecumentationCommentOrNull)
        {
            // True either at the global namespace with no declaration left, or when the
            // declaration declares exactly this namespace; a null namespace with a null
            // declaration gives false.
            return (namespaceDeclaraionOrNull == null && isGlobalNamespace(namespaceDecumentationCommentOrNull))
|| (namespaceDeclaraionOrNull != null && namespaceDecumentationCommentOrNull == namespaceDeclaraionOrNull.getNamespace());
        }

        private static bool isGlobalNamespace(SciNamespace sciNamespace)
        {
            // The global namespace is the only one without a containing namespace.
            return sciNamespace != null && sciNamespace.getContainingNamespace() == null;
        }

        private static Resolution tryResolveInNamespace(String name, SciNamespace ns, SciProject containingProject, SciScope containingScope)
        {
            
            // Declarations of this namespace in its own project are tried first, without duplicate
            // checks, so the first matching class or a namespace wins.
            Resolution declaredResolution = tryResolveNameWithingNamespace(name, ns.objects(), false, false, containingScope);
            if (declaredResolution != null) {
                return declaredResolution;
            }
            
            // Dependencies are searched only for namespaces of the project being resolved; for a
            // namespace of another project null is returned.
            if (ns.getProject() != containingProject) {
                return null;
            }

            // Without import checks the first dependency that holds the namespace decides, even
            // when its result is null.
            return tryResolveNameWithingNamespaceWithoutFilesCore(name, ns, false/*no imports*/ , containingScope,
                                                containingProject);
        }

        /// <param name="name">- a simple name to be resolved
        /// </param>
        /// <param name="ns">- the namespace upon whose declarations resolution is to be done.
        /// </param>
        /// <param name="containingProject">- project to be resolved in
        /// </param>
        /// <param name="containingScope">- context of resolution
        /// </param>
        /// <returns> resolution type result.
        /// </returns>
        private static Resolution tryResolveTypeInNamespace(String name, SciNamespace ns, SciProject containingProject, SciScope containingScope)
        {
            
            // Duplicate checking is on, so two classes with the name in this namespace give an
            // error rather than the first one.
            Resolution declaredResolution = tryResolveNameWithingNamespace(name, ns.objects(), false, true, containingScope);
            if (declaredResolution != null && declaredResolution.getClassification() == Resolution.TYPE) {
                return declaredResolution;
            }
            
            // The same namespace name is looked up in every dependent project, since a using
            // directive brings in members from all of them.
            Resolution importedResolution = tryResolveNameWithingNamespaceWithoutFilesCore(name, ns, false, // no imports
                                                            containingScope, containingProject);
            if (importedResolution != null) {
                if (Resolution.isError(importedResolution)) {
                    return new ResolutionError();
                }
                if (importedResolution.getClassification() == Resolution.TYPE) {
                    
                    // A type found both here and in a dependency is ambiguous, so it is an error.
                    if (declaredResolution != null) {
                        return new ResolutionError();
                    }
                    declaredResolution = importedResolution;
                }
            }
            
            // A namespace member is not acceptable, because a using directive imports types only,
            // never nested namespaces.
            if (declaredResolution != null && declaredResolution.getClassification() != Resolution.TYPE) {
                return new ResolutionError();
            }
            return declaredResolution;
        }

        /// <summary>
        /// Tries to resolve the name within given namespace.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="ns">the namespace the resolution is performed upon.</param>
        /// <param name="importsConsidered">whether to consider imports.</param>
        /// <param name="containingScope"></param>
        /// <param name="containingProject">
        /// project name is to be resolved in.
        /// </param>
        /// <returns>resolution result: an entity with 
        /// kind from<code>Resolution</code> set:
        /// </returns>
        private static Resolution tryResolveNameWithingNamespaceWithoutFilesCore(String name, SciNamespace ns, bool importsConsidered, SciScope containingScope, SciProject containingProject)
        {
            // The namespace is matched across projects by its qualified name, as each project has
            // its own namespace objects.
            String nsName = ns.getQualifiedName();
            SciProjectEnumeration projects = containingProject.dependencies();
            Resolution rtn = null;

            while (projects.hasMoreElements()) {
                // ns is reused for the namespace of the current dependency; the passed-in one is
                // no longer needed below.
                ns = projects.nextSciProject().findNamespace(nsName);
                if (ns != null) {
                    Resolution declaredResolution = tryResolveNameWithingNamespace(name, ns.objects(), true, importsConsidered, containingScope);

                    if (rtn != null) {
                        
                        // Without import checks a second project holding the namespace ends the
                        // search with the first result.
                        if (!importsConsidered) {
                            return rtn; // if we are resolving name in all loaded project's namespaces then one resolution result is enough
                        } else if (declaredResolution != null) {
                            return new ResolutionError();
                        }
                    }
                    
                    // A later project with no match overwrites an earlier result with null.
                    rtn = declaredResolution;
                }
            }
            return rtn;
        }

        /// <summary> tries to resolve NS qualified name with declarations located in given enumeration.
        /// </summary>
        /// <param name="name">- a simple name to be resolved
        /// </param>
        /// <param name="enumerator">- declarations
        /// </param>
        /// <param name="shouldMoveToRoot">- may be ef=qual to false only in case when it is called the first time (i.e. called with original namespace)
        /// to handle cases with infinite recursion.
        /// </param>
        /// <param name="importsConsidered">
        /// flag determining whether using-alias directive is to be considered.
        /// </param>
        /// <param name="containingScope"></param>
        /// <returns> resolution result: an entity with 
        /// kind from<code>Resolution</code> set:
        /// NAMESPACE - if there is only one member (namespace type or another kind) in the NS,
        /// TYPE - if there is only one member (class type or another kind) with name in the NS,
        /// ERROR - if one of the rules for type and namesapce members is broken.
        /// null - if member with the <code> name </code> has not been found.
        /// </returns>
        private static Resolution tryResolveNameWithingNamespace(String name, SciObjectEnumeration enumerator, bool shouldMoveToRoot, bool importsConsidered,
                                                                 SciScope containingScope)
        {
            Resolution rtn = null;
            while (enumerator.hasMoreElements()) {
                SciObject obj = enumerator.nextSciObject();
                // Only named elements can match; other objects in the enumeration are skipped.
                if (!(obj is SciElement)) {
                    continue; // only named elements are of interest
                }
                SciElement element = (SciElement)obj;
                if (Resolver.isNameEquals(name, element)) {
                    if (element is SciClass) {
                        // With duplicate checking on, a second class with the same name is an
                        // error; without it the first class ends the loop.
                        if (importsConsidered && rtn != null) {
                            return new ResolutionError();
                        }
                        // Both branches and the else case build the same resolution; the abstract
                        // property does not change the result here.
                        if (shouldMoveToRoot) {
                            if (!element.hasProperty(SciDotNetElement.CLASS_PROPERTY_ISABSTRACT)) {
                                rtn = new ResolutionType(FactoryResolvedType.newResolvedType((SciClass)element));
                            } else {
                                rtn = new ResolutionType(FactoryResolvedType.newResolvedType((SciClass)element));
                            }
                        } else {
                            rtn = new ResolutionType(FactoryResolvedType.newResolvedType((SciClass)element));
                        }
                        if (!importsConsidered) {
                            break;
                        }
                    }
                    // NAMESPACE or its kind case
                    else if (element is SciNamespace) {
                        // A namespace is returned at once, even when a class with the name was
                        // found before it.
                        return new ResolutionNamespace((SciNamespace)element);
                    }
                }
            }
            return rtn;
        }

        /// <summary> Resolves the given name in containing file.
        /// 
        /// </summary>
        /// <param name="name">- name to be resolved.
        /// </param>
        /// <param name="containingScope">- scope, the operation's declaration occurs in.
        /// </param>
        /// <returns> the resolution result.
        /// </returns>
        private static Resolution tryResolveWithinSinglefile(string name, SciScope containingScope)
        {
            SciProject containingProject = containingScope.getProject();
            // Only namespace declarations and files carry using and alias directives.
            if (!(containingScope is SciNamespaceDeclaration) && !(containingScope is SciFile)) {
               return null; // it is impossible resolve name in single file in such case.
            }

            java.util.ArrayList usifgAndAliasDirectiveEnumeration = Resolver.getDirectivesFrom(containingScope);
            // Directives are tried in the order they are returned; the first alias match or type
            // found through a using directive wins.
            for (int i = 0; i < usifgAndAliasDirectiveEnumeration.size(); i++) {
                SciElement referencedElement = null;
                SciDirective directive = (SciDirective)usifgAndAliasDirectiveEnumeration.get(i);
                switch (directive.getKind()) {
                    case SciCSharpElement.ALIAS_DIRECTIVE:
                        SciAliasDirective aliasDirective = (SciAliasDirective)directive;

                        // An alias matches only on the exact name; it yields a namespace or class,
                        // and anything else it refers to is an error.
                        if (StringImpl.equals(name, aliasDirective.getName())) {
                            referencedElement = ((SciReference)aliasDirective).getReferencedElement();
                            if (referencedElement is SciNamespace) {
                                return new ResolutionNamespace((SciNamespace)referencedElement);
                            } else if (referencedElement is SciClass) {
                                return new ResolutionType(FactoryResolvedType.newResolvedType((SciClass)referencedElement));
                            } else {
                                return new ResolutionError();
                            }
                        }
                        break;
                    case SciCSharpElement.USING_DIRECTIVE:
                        SciUsingDirective usingDirective = (SciUsingDirective)directive;
                        // The referenced element is read as already resolved; a using directive
                        // that does not refer to a namespace is skipped.
                        referencedElement = ((SciReference)usingDirective).getReferencedElement(); // resolved in tySyntax
                                                                                                // module
                        if (!(referencedElement is SciNamespace)) {
                            continue;
                        }

                        SciNamespace @namespace = (SciNamespace)referencedElement;
                        // Through a using directive only types are considered, with ambiguity
                        // across projects reported as an error.
                        Resolution resolution = tryResolveTypeInNamespace(name, @namespace, containingProject,
                                                                          containingScope);
                        if (resolution != null) {
                            return resolution;
                        }
                        break;
                    default: ;
                        break;
                }
            }
            return null;
        }
    }
}
