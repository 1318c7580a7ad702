using System;
using com.elrevia.velbero.apt;
using com.ms.vjsharp.lang;
namespace com.elrevia.velbero.core.plugin
{
	
	/// <summary> This class implements the interface ITemplateFormatter.
	/// 
	/// </summary>
	/// <version>  VELBERO 1.45
	/// 
	/// </version>
	/// <since>    VELBERO 1.45 
	/// 
	/// </since>
	public class HTMLTemplateFormatter : TemplateFormatter, ITemplateFormatter
	{

        /// <summary>
        /// Resolves docs/&lt;analyzer id&gt;.html through the analyzer's inspector; it is null when
        /// there is no inspector.
        /// </summary>
        protected internal virtual string getDocPath(IAnalyzerDescriptor analyzer)
        {
            com.elrevia.velbero.core.IExtensionDescriptor inspector = analyzer.getInspector();
            if (inspector != null)
            {
                return inspector.find("docs/" + analyzer.getId() + ".html").getFile();
            }
            else
            {
                return null;
            }
        }
		
		/// <summary> Formats a specified AnalyzerDescriptor object. If the isQualified parameter 
		/// is set to true, then this method inserts HTML anchor tags around the name/id pair.</summary>
		/// <param name="isQualified">indicator for creation of HTML anchors 
		/// </param>
		/// <param name="key">represents AnalyzerDescriptor type
		/// </param>
		/// <param name="printObject">IAnalyzerDescriptor object to format
		/// </param>
		/// <returns> String formatted representation of the analyzer descriptor
		/// </returns>
		public override System.String format(bool isQualified, char key, System.Object printObject)
		{
			switch (key)
			{
                case 'A': 
                    IAnalyzerDescriptor analyzer = (IAnalyzerDescriptor) printObject;
				
					System.String temp = analyzer.getName() + " (" + analyzer.getId() + ")";
				
					// The doc path is resolved twice, once for the check and once for the link.
					if ((isQualified) && (getDocPath(analyzer) != null))
						return "<A HREF=\"" + getDocPath(analyzer) + "\"> " + temp + "</a>";
					return temp;
						
				case 'U': 
                    IAnalyzerDescriptor desc = (IAnalyzerDescriptor) printObject;
                    com.elrevia.velbero.core.IExtensionDescriptor inspector = desc.getInspector();
                    if (inspector != null)
                    {
                        java.net.URL r = inspector.getLocalizedLocation();
                        // Falls back to the inspector's base location when there is no localized
                        // location or its docs directory is missing locally.
                        if (r == null || !new java.io.File(r.getFile() + "docs/").exists())
                        {
                            r = inspector.getLocation();
                        }
                        return r.ToString() + "docs/";
                    }
					else
					{
						return null;
					}
			}
			// Keys other than A and U go to the plain formatter.
			return base.format(isQualified, key, printObject);
		}
	}
}
