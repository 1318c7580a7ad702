/*
 * Filters a chooser dialog by overriding its per-element selection check, so that the package test
 * decides for entities and references and the base chooser decides for everything else.
 */
namespace Elrevia.Together.DesignPatterns.UI.Transform
{
    using System.Windows.Forms;
    using Elrevia.Together.InternalAPI.UI.Choosers;
    using Elrevia.Together.OpenAPI3.Model;
    using Elrevia.Together.OpenAPI3.Model.Elements;
    using Elrevia.Together.InternalAPI.Util;



    /// <summary>
    /// Allows selecting only namespaces (packages) that are not library elements;
    /// references are resolved to the entities they point to.
    /// </summary>
    public class NamespaceChooser : ElementChooser
    {
        public NamespaceChooser(string sTitle, string helpKeyword)
            : base(sTitle, helpKeyword)
        {
        }

        protected override bool CanSelectElement(Element element)
        {
            Entity e = null;
            // A reference is judged by the entity it points to, so a reference to a non-library
            // package is selectable.
            if (element is Reference)
            {
                e = ((Reference)element).getEntity();
            }
            else
            {
                e = element as Entity;
            }
            // When no entity is found, including a reference whose getEntity returns null, the
            // base rule applies.
            if (e == null)
            {
                return base.CanSelectElement(element);
            }
            string i = e.getUniqueName().getMetaclass();
            // The metaclass must equal "Package" exactly and case-sensitively, and library
            // packages are rejected even when it matches.
            return "Package".Equals(i) && !LibraryUtils.IsLibraryElement(e);
        }
    }
}
