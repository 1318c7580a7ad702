/*
 * Finds a named member of a namespace and returns a type or namespace resolution for the first
 * match, or an error resolution if there is none. When nothing matches and resolveInDependencies
 * is set, the same lookup runs in the namespace with the same qualified name in each dependency
 * project of projectNamespaceResolvedFrom. The recursive call passes false, so the search goes
 * only one level into dependencies.
 */
using System;
using com.elrevia.sci.csharp.resolution;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.tormera.openapi.sci;
using com.tormera.openapi.sci.@enum;
namespace com.elrevia.sci.csharp
{
    public class ImplUtils : Object
    {
        /// <summary>
        /// Every class counts as accessible, whatever the scope, so a class whose name matches is
        /// never passed over here.
        /// </summary>
        public static bool isAccessibleType(com.tormera.openapi.sci.SciClass type, com.tormera.openapi.sci.SciScope scope)
        {
            return true;
        }
        [JavaFlags(8)]

        public static Resolution getAccessibleNamespaceMember(com.tormera.openapi.sci.SciNamespace resolvedNamespace, System.String memberName, com.tormera.openapi.sci.SciScope scope, bool resolveInDependencies, com.tormera.openapi.sci.SciProject projectNamespaceResolvedFrom)
        {
            // Members are scanned in enumeration order and names are compared case-sensitively; a
            // same-named element that is neither a class nor a namespace is passed over and the
            // scan goes on.
            SciObjectEnumeration namespaceMembers = resolvedNamespace.objects();
            while (namespaceMembers.hasMoreElements())
            {
                com.tormera.openapi.sci.SciObject namespaceMember = namespaceMembers.nextSciObject();
                if (namespaceMember is com.tormera.openapi.sci.SciElement)
                {
                    com.tormera.openapi.sci.SciElement element = (com.tormera.openapi.sci.SciElement) namespaceMember;
                    if (element.getName().Equals(memberName))
                    {
                        if (element is com.tormera.openapi.sci.SciClass)
                        {
                            com.tormera.openapi.sci.SciClass type = (com.tormera.openapi.sci.SciClass) element;
                            if (isAccessibleType(type, scope))
                            {
                                return new ResolutionType(FactoryResolvedType.newResolvedType(type));
                            }
                        }
                        else if (element is com.tormera.openapi.sci.SciNamespace)
                        {
                            return new ResolutionNamespace((com.tormera.openapi.sci.SciNamespace) element);
                        }
                    }
                }
            }
            if (!resolveInDependencies)
                return new ResolutionError();
            SciProjectEnumeration dependenciesProjectEnumeration = SciModelAccess.getModel().dependencies(projectNamespaceResolvedFrom);
            com.tormera.openapi.sci.SciProject resolvedProject = resolvedNamespace.getProject();
            while (dependenciesProjectEnumeration.hasMoreElements())
            {
                com.tormera.openapi.sci.SciProject candidateProject = dependenciesProjectEnumeration.nextSciProject();
                // The resolved namespace's own project is skipped, since its members were already
                // scanned above.
                if (resolvedProject == candidateProject)
                    continue;
                SciNamespace candidateNamespace = candidateProject.findNamespace(resolvedNamespace.getQualifiedName());
                if (candidateNamespace == null)
                    continue;
                Resolution resolution = getAccessibleNamespaceMember(candidateNamespace, memberName, scope, false, candidateProject);
                // The first dependency result with a non-zero classification is returned, and
                // later dependencies are not tried.
                if (resolution.getClassification() != 0)
                    return resolution;
            }
            return new ResolutionError();
        }
    }
}
