// Stands in for the platform's hyperlink manager (Elrevia.Together.HyperLinks): links from model
// elements to other elements (e.g. from a method to the sequence diagram made from it), kept in memory.
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.HyperLinks
{
    public partial interface IUrlItem
    {
        string Url { get; }
    }

    public partial class UrlItem : IUrlItem
    {
        public UrlItem(string url) { Url = url; }
        public string Url { get; private set; }
    }

    public partial class HyperlinkManager
    {
        private readonly Hashtable links = new Hashtable();

        /// <summary>An URL naming the element by its unique name; null for no element.</summary>
        public IUrlItem CreateUrlItem(Element target)
        {
            if (target == null || target.getUniqueName() == null)
                return null;
            return new UrlItem("element://" + target.getUniqueName().getUin());
        }

        public void AddHyperlink(Element source, string url)
        {
            ArrayList urls = (ArrayList)links[source];
            if (urls == null)
                links[source] = urls = new ArrayList();
            if (!urls.Contains(url))
                urls.Add(url);
        }

        public IList GetHyperlinks(Element source)
        {
            return (IList)links[source] ?? new ArrayList();
        }
    }

    public static partial class HyperlinkManagerAccess
    {
        public static HyperlinkManager HyperlinkManager = new HyperlinkManager();
    }
}
