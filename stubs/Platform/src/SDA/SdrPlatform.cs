// Stands in for the platform's hyperlink manager (Elrevia.Together.HyperLinks): links from model
// elements to other elements (e.g. from a method to the sequence diagram made from it), kept in the
// element's "@url" property (one URL a line), so they are saved with the model.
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
        /// <summary>An URL naming the element by its unique name; null for no element.</summary>
        public IUrlItem CreateUrlItem(Element target)
        {
            if (target == null || target.getUniqueName() == null)
                return null;
            return new UrlItem("element://" + target.getUniqueName().getUin());
        }

        public void AddHyperlink(Element source, string url)
        {
            string urls = source.getPropertyValue("@url");
            if (urls == null)
                source.setPropertyValue("@url", url);
            else if (System.Array.IndexOf(urls.Split('\n'), url) < 0)
                source.setPropertyValue("@url", urls + "\n" + url);
        }
    }

    public static partial class HyperlinkManagerAccess
    {
        public static HyperlinkManager HyperlinkManager = new HyperlinkManager();
    }
}
