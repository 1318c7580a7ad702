/*
 * Customizes the $Instantiates and $name properties of an object on an interaction diagram, and
 * sends every other property to the base performer. $Instantiates is not stored on the object
 * itself. It is read from and written to the object's own dependency link child, the one that
 * ActionUtil.CheckInstantiatesLink recognizes, and any generic arguments are kept in the link's
 * $generic_parameters_text. Reading rebuilds the qualified name of the instantiated class with
 * those arguments. Validation checks that a typed name resolves to a class an object may
 * instantiate. Writing retargets, creates or deletes that link.
 */
using System;
using System.Windows.Forms;

using Elrevia.Together.ModelBasics;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.InternalAPI.Util;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.InternalAPI.Util.Persistence;
namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
    /// <summary>
    /// Performer to modify default behavior for get-ting object properties.
    /// </summary>
    internal class ObjectPropertyPerformer : ModelBasics.DesignPerformers.PropertiesPerformer
    {
        protected override string GetValue(Element element, string propName)
        {
            // Stays empty when the object instantiates nothing, so the property then reads as an
            // empty string.
            String value = "";

            switch (propName)
            {
                case "$Instantiates":
                    {
                        //Get the name of the the class that is instantiated by the type.
                        Entity linkEntity;
                        Element instantiatedEntity =
                            ActionUtil.GetInstantiatedClass(element as Entity,
                                                            out linkEntity);
                        if (instantiatedEntity != null)
                        {
                            value =
                                ((PropertyMap)instantiatedEntity).getPropertyValue("$qualified_name");

                            //Get the generic type names from the dependency link and place it in the value

                            #region GetGenericParameters
                            //Find out if the instantiated entity is a generic

                            if (value != null)
                            {
                                int indexOpen = value.IndexOf('<');
                                int indexClose = value.LastIndexOf('>');
                                // Example: the qualified name pkg.List<T> with link parameters int
                                // becomes pkg.List<int>. The result is the text up to and
                                // including the first '<', then the parameters, then the text from
                                // the last '>' onward. If there is no '<' before a '>', or the
                                // link has no parameters, the class name is returned as it is.
                                if ((indexOpen != -1) && (indexClose != -1) && (indexClose > indexOpen))
                                {
                                    // meaning it contains < > so it is a generic
                                    //Get the actual qualified parameters from the link

                                    string parameters =
                                        ((PropertyMap)linkEntity).getPropertyValue("$generic_parameters_text");

                                    if ((parameters != null) && (parameters.Length > 0))
                                    {
                                        String newValue =
                                            value.Substring(0, indexOpen + 1) + parameters +
                                            value.Substring(indexClose);
                                        value = newValue;
                                    }
                                }
                            }
                            #endregion
                        }
                    }
                    break;

                default:
                    {
                        value = base.GetValue(element, propName);
                        break;
                    }
            }

            return value;
        }

        protected override bool CanSetValue(Element element, string sPropertyName, string propValue,
                                            Element template)
        {
            bool bResult = false;

            switch (sPropertyName)
            {
                case "$name":
                    {
                        // An object name may not contain a colon.
                        bResult = (propValue.IndexOf(':') == -1);
                        break;
                    }
                case "$Instantiates":
                    {
                        // A null or blank value is always accepted, because setting it removes the
                        // link; any other text must name a class that can be instantiated.
                        if ((propValue == null) || (propValue.Trim().Length < 1))
                        {
                            bResult = true;
                        }
                        else
                        {
                            bResult = IsElementValid(propValue, element);
                        }

                        break;
                    }
                default:
                    {
                        bResult = base.CanSetValue(element, sPropertyName, propValue, template);
                        break;
                    }
            }

            return bResult;
        }

        protected override Property SetValue(Element element, string propName, string propValue,
                                             Element template)
        {
            bool bRes = false;
            // bSaveDelegation marks the default path, where the base performer's own Property is
            // returned; the $Instantiates path returns a PropertyAdapter built from propValue.
            bool bSaveDelegation = false;
            Property prop = null;

            switch (propName)
            {
                case "$Instantiates":
                    {
                        if ((propValue == null) || (propValue.Trim().Length < 1))
                        {
                            DeleteDependencyLink(element as Entity);
                            bRes = true;
                        }
                        else
                        {
                            //Remove the package specialization from the name that is currently under typing in the diagram reference
                            String strGenericParameters = null;
                            // propValue is overwritten here and the generic arguments go to
                            // strGenericParameters, so for a non-blank value the returned
                            // PropertyAdapter carries the name as it stands after this call.
                            propValue = UniqueNameUtil.getNonspecializedQualifiedName(propValue, out strGenericParameters);

                            Entity Supplier =
                                ProjectUtils.FindEntityByQName(propValue, element, true);

                            // The currently instantiated class is read before any link changes, so
                            // NeedCreateDependencyLink can compare it with the newly typed one.
                            Entity oldDependencyLinkTarget = ActionUtil.GetInstantiatedClass(element);

                            Entity linkEntity = GetDependencyLink(element as Entity);
                            // An existing link is retargeted rather than replaced and keeps its
                            // source; if the typed name resolves to nothing, the link is left
                            // unchanged.
                            if (linkEntity != null)
                            {
                                //Do not delete the link but rather adapt it
                                if (Supplier != null)
                                {
                                    ((Link)linkEntity).setParticipants(((Link)linkEntity).Source as Entity, Supplier);
                                }
                            }
                            else if (NeedCreateDependencyLink(Supplier, oldDependencyLinkTarget))
                            {
                                // With no link yet, a new one is created only when the class
                                // resolves and differs from the old one. It is then looked up
                                // again so the generic parameters can be stored on it.
                                bRes = CreateDependencyLink(propValue, element as Entity);
                                linkEntity = GetDependencyLink(element as Entity);
                            }

                            // request that the genericity be set on the link
                            if (strGenericParameters != null)
                            {
                                ((PropertyMap)linkEntity).setPropertyValue("$generic_parameters_text", strGenericParameters);
                            }
                            bRes = true;
                        }
                        break;
                    }
                default:
                    {
                        prop = base.SetValue(element, propName, propValue, template);
                        bRes = true;
                        bSaveDelegation = true;
                        break;
                    }
            }

            if (!bRes)
            {
                return null;
            }

            if (bSaveDelegation)
                return prop;
            else
                return new PropertyAdapter(propName, propValue, element);
        }

        /// <summary>
        /// Resolves the name without its generic arguments, searching from the given element. An
        /// unresolved name is invalid, and a resolved one is valid only if
        /// ActionUtil.CanBeInstantiateByObject accepts it.
        /// </summary>
        private bool IsElementValid(String fqName, Element element)
        {
            bool bRes = false;

            String generic;
            Entity entity = ProjectUtils.FindEntityByQName(UniqueNameUtil.getNonspecializedQualifiedName(fqName, out generic), element, true);

            if (entity != null)
            {
                //A form of permission test
                bRes = ActionUtil.CanBeInstantiateByObject(entity);
            }

            return bRes;
        }

        /// <summary>
        /// Builds a link template from the object to the resolved supplier and creates a
        /// rc:design:DependencyLink child of the object. Returns false when the name does not
        /// resolve or creation yields null.
        /// </summary>
        private bool CreateDependencyLink(String sFQName, Entity parent)
        {
            bool bRes = false;
            Entity supplier = ProjectUtils.FindEntityByQName(sFQName, parent, true);
            if (supplier != null)
            {
                Entity template = TemplateHelper.CreateTemplateForLink(parent, supplier);
                Entity newEntity = parent.createChildEntity("rc:design:DependencyLink", template);
                if (newEntity != null)
                {
                    bRes = true;
                }
            }

            return bRes;
        }

        /// <summary>
        /// Deletes only the first live instantiates link among the object's children and then
        /// stops; a null entity or a missing link does nothing.
        /// </summary>
        private void DeleteDependencyLink(Entity entity)
        {
            if (entity != null)
            {
                EntityEnumeration enumer = entity.children();
                while (enumer.hasMoreElements())
                {
                    Entity snapshot = enumer.next();
                    if (!(snapshot.isDeleted()) &&
                        ActionUtil.CheckInstantiatesLink(snapshot))
                    {
                        snapshot.delete();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first child that is not deleted and passes CheckInstantiatesLink, or null if
        /// there is none.
        /// </summary>
        private Entity GetDependencyLink(Entity entity)
        {
            Entity result = null;
            if (entity != null)
            {
                EntityEnumeration enumer = entity.children();
                while (enumer.hasMoreElements())
                {
                    Entity snapshot = enumer.next();
                    if (!(snapshot.isDeleted()) &&
                        ActionUtil.CheckInstantiatesLink(snapshot))
                    {
                        result = snapshot;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns true when there was no old class and the new one resolved, or when both exist
        /// and the new qualified name is non-null and differs from the old one, for example old
        /// pkg.A and new pkg.B. Returns false whenever the new supplier is null.
        /// </summary>
        private bool NeedCreateDependencyLink(Entity newSupplier, Entity oldSupplier)
        {
            bool result = false;

            if (newSupplier != null && oldSupplier != null)
            {
                String oldQName = ((PropertyMap)oldSupplier).getPropertyValue("$qualified_name");
                String newQName = ((PropertyMap)newSupplier).getPropertyValue("$qualified_name");
                if (newQName != null && (!(newQName.Equals(oldQName))))
                {
                    result = true;
                }
            }
            else if (newSupplier != null && oldSupplier == null)
            {
                result = true;
            }

            return result;
        }
    }
}
