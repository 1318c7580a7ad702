///business/core/pattern/template
using Elrevia.Together.DesignPatterns.Core.Code;

namespace Elrevia.Together.DesignPatterns.Core.Template
{
	/// <summary>
	/// Acts exactly like a member template; the header gives it category "Link" from its ".link"
	/// extension.
	/// </summary>
	public class TemplateLink : TemplateMember
	{
		public TemplateLink(string name, string template, string property, string language) 
            :
            base(name, template, property, language)
        {
        }
    }
}
