///business/core/pattern/template
using System;
using System.Collections;
using Elrevia.Together.DesignPatterns.Core.Pattern;

namespace Elrevia.Together.DesignPatterns.Core.Template
{
	/// <summary>	
	/// This is a wrapper class that implements all the methods to access
	/// the template classes.  The purpose is to encapsulate the details
	/// of locating and creating template classes.
	/// </summary>

	public class TemplateAccess
	{
    	/// <summary>
    	/// Built lazily on first access and never rebuilt; templates added to the folders later are
    	/// not seen. The lazy setup has no locking.
    	/// </summary>
    	private static Hashtable m_templates = null;

		private TemplateAccess()
			{}
		
		public static bool isTemplate( string sUPID )
		{
            init();
            return m_templates.ContainsKey(sUPID);
		}

		public static PatternImpl getTemplate( string sUPID )
		{
            init();
            return  m_templates[sUPID] as PatternImpl;
		}

        public static Hashtable getTemplates()
        {
            init();
            return m_templates;
        }

        private static void init()
        {
            if ( m_templates == null )
            {
                m_templates = new Hashtable();

                // System Pattern Repository
                string strPatternReposistoryRoot = AppEnvironment.GetInstance().GetInstallPath() + "\\templates\\CSHARP";  // //$NON-NLS-1$
                // System folders load before user folders for each language. A template whose
                // UPID is already loaded is skipped and the rest of its folder still loads,
                // so the first template with a UPID wins.
                loadTemplates1( strPatternReposistoryRoot + "\\MEMBER", "member", "csharp-member", "csharp", "cs" );
                loadTemplates1( strPatternReposistoryRoot + "\\LINK", "link", "csharp-link", "csharp", "cs" );
                loadTemplates1( strPatternReposistoryRoot + "\\CLASS", "class", "csharp-class", "csharp", "cs" );                    

                // User Pattern Repository
                strPatternReposistoryRoot = AppEnvironment.GetInstance().GetUserPath() + "\\templates\\CSHARP";  // //$NON-NLS-1$
                loadTemplates1( strPatternReposistoryRoot + "\\MEMBER", "member", "csharp-member", "csharp", "cs" );
                loadTemplates1( strPatternReposistoryRoot + "\\LINK", "link", "csharp-link", "csharp", "cs" );
                loadTemplates1( strPatternReposistoryRoot + "\\CLASS", "class", "csharp-class", "csharp", "cs" );                    

                // System Pattern Repository
                strPatternReposistoryRoot = AppEnvironment.GetInstance().GetInstallPath() + "\\templates\\VBNET";  // //$NON-NLS-1$
                loadTemplates1( strPatternReposistoryRoot + "\\MEMBER", "member", "vbnet-member", "vbnet", "vb" );
                loadTemplates1( strPatternReposistoryRoot + "\\LINK", "link", "vbnet-link", "vbnet", "vb" );
                loadTemplates1( strPatternReposistoryRoot + "\\CLASS", "class", "vbnet-class", "vbnet", "vb" );                    

                // User Pattern Repository
                strPatternReposistoryRoot = AppEnvironment.GetInstance().GetUserPath() + "\\templates\\VBNET";  // //$NON-NLS-1$
                loadTemplates1( strPatternReposistoryRoot + "\\MEMBER", "member", "vbnet-member", "vbnet", "vb" );
                loadTemplates1( strPatternReposistoryRoot + "\\LINK", "link", "vbnet-link", "vbnet", "vb" );
                loadTemplates1( strPatternReposistoryRoot + "\\CLASS", "class", "vbnet-class", "vbnet", "vb" );                    
            }
        }

        /// <summary>
        /// Gets the last part of the specified path.
        /// </summary>
        /// <param name="path">the path of a file or folder.</param>
        private static string getName( string path )
        {
            // The name follows the last backslash or forward slash; with neither, nPos is -1 and the
            // whole path is returned.
            int nPos = path.LastIndexOfAny( new char[] { '\\', '/' } );
            string name = path.Substring( nPos + 1 );
            return name;
        }
        private static void loadTemplates1(string templatesFolder, string type, string upidType, string language, string extension)
        {
            try
            {
                if (!System.IO.Directory.Exists(templatesFolder))
                {
                    // not find the properties
                    return;
                }
                // sub folders
                string[] subFolders = System.IO.Directory.GetDirectories(templatesFolder);
                for (int i = 0; i < subFolders.Length; ++i)
                {
                    // Subfolders load before the folder's own files and add their name to the
                    // UPID, so MEMBER\Sub\x.member gets the UPID "csharp-member/Sub/x".
                    loadTemplates1(subFolders[i], type, upidType + "/" + getName(subFolders[i]), language, extension);  // //$NON-NLS-1$
                }
                // same folder with propreties that have format [*.member]

                string sSuffix = ".*"; //$NON-NLS-1$
                switch (type)
                {
                    case "member":  // //$NON-NLS-1$
                        sSuffix = ".member";  // //$NON-NLS-1$
                        break;
                    case "link":  // //$NON-NLS-1$
                        sSuffix = ".link";  // //$NON-NLS-1$
                        break;
                    case "class":  // //$NON-NLS-1$
                        // Class templates are matched by the language file extension, .cs or .vb,
                        // rather than by a template-type suffix.
                        sSuffix = "." + extension;  // //$NON-NLS-1$
                        break;
                } // end switch

                subFolders = System.IO.Directory.GetFiles(templatesFolder, "*" + sSuffix);  // //$NON-NLS-1$
                System.Globalization.CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture; string sLang = ci.TwoLetterISOLanguageName;

                for (int i = 0; i < subFolders.Length; i++)
                {
                    string sPropertyFile = null;
                    // Every class template in a folder shares one property file named after the
                    // folder; member and link templates use the file path without its suffix.
                    if (type.Equals("class"))
                        sPropertyFile = templatesFolder + "\\" + getName( templatesFolder );  // since we use all the directory name.
                    else
                        sPropertyFile = subFolders[i].Substring(0, subFolders[i].Length - sSuffix.Length);
                    TemplateImpl pattern = null;
                    string fileName = subFolders[i];
                    string patternUPID = getName( fileName );
                    patternUPID = patternUPID.Substring(0, patternUPID.Length - sSuffix.Length);
                    switch (type)
                    {
                        case "member":  // //$NON-NLS-1$
                            pattern = new TemplateMember(upidType + "/" + patternUPID, subFolders[i], sPropertyFile, language);  // //$NON-NLS-1$
                            break;
                        case "link":  // //$NON-NLS-1$
                            pattern = new TemplateLink(upidType + "/" + patternUPID, subFolders[i], sPropertyFile, language);  // //$NON-NLS-1$
                            break;
                        case "class":  // //$NON-NLS-1$
                            pattern = new TemplateClass(upidType + "/" + patternUPID, subFolders[i], sPropertyFile, language);
                            break;
                    }
                    if (pattern != null && !m_templates.ContainsKey(pattern.UPID))
                    {
                        m_templates.Add(pattern.UPID, pattern);
                    }
                } // for
            } // try
            catch (Exception)
            {
            }
        }
	}
}
