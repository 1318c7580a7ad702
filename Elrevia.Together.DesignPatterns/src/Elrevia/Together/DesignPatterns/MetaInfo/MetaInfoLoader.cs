/*
 * Builds one PatternMetaInfo at construction by passing it first to UmlMetaInfo, then to
 * PropertyRegistrar, and exposes that same instance through MetaInfo.
 */
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.DesignPatterns;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DesignPatterns.MetaInfo
{
    public class MetaInfoLoader
    {
        private PatternMetaInfo _MetaInfo = new PatternMetaInfo();

        public MetaInfoLoader()
        {
            // Both new objects are discarded at once, so only what their constructors do to
            // _MetaInfo is kept.
            new UmlMetaInfo(_MetaInfo);
            new PropertyRegistrar(_MetaInfo);
        }

        public PatternMetaInfo MetaInfo
        {
            get { return _MetaInfo; }
        }
    }
}
