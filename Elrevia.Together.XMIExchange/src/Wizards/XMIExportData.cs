/*
 * Holds the settings of one XMI export (the project entity, the output file name and the chosen
 * encoding) and maps between encoding display names and the names used for writing. A static table
 * of three-string rows drives every encoding lookup. getEncodings lists the display names whose
 * encoding is supported, getEncodingForJava turns a display name into the name to write with, and
 * findStandardEncoding maps either name back to a display name. setProject must run before
 * getProjectName, getModel or the default file name is used, because each reads the stored
 * project.
 */
namespace Elrevia.Together.XMIExchange.Wizards
{
    using Elrevia.Together.XMIExchange.util;
    using Elrevia.Together.OpenAPI3.Model.Elements;
    using Elrevia.Together.OpenAPI3.IDECore;
    using Elrevia.Together.OpenAPI3.IDECore.Project;

    public partial class XMIExportData
    {
        Entity theProject;
        string fileName;
        string encoding;
        /// <summary>
        /// Each row holds a display name shown to the user, then the encoding name tried first with
        /// InterchangeUtils.isSupportedEncoding. Lookups step through the table in rows, with i*3
        /// the display name and i*3+1 that encoding name, so the length must stay a multiple of
        /// three.
        /// </summary>
        private static readonly string[] encodings = {
        "Eastern European (ISO-8859-2)", "ISO-8859-2", "ISO-8859-2",
        "Latin 1 / Western European (ISO-8859-1)", "8859_1", "ISO8859-1",
        "Latin 3 / South European (ISO-8859-3)", "ISO-8859-3", "ISO-8859-3",
        "Latin 4 / North European (ISO-8859-4)", "ISO-8859-4", "ISO-8859-4",
        "Latin/Cyrillic (ISO-8859-5)", "ISO-8859-5", "ISO-8859-5",
        "Latin/Arabic (ISO-8859-6)", "ISO-8859-6", "ISO-8859-6",
        "Latin/Greek (ISO-8859-7)", "ISO-8859-7", "ISO-8859-7",
        "Latin/Hebrew (ISO-8859-8)", "ISO-8859-8", "ISO-8859-8",
        "Latin 5 / Turkish (ISO-8859-9)", "ISO-8859-9", "ISO-8859-9",
        "UTF-8", "UTF8", "UTF-8",
        "Windows / Chinese (Windows-950)", "MS950", "MS950",
        "Windows / Chinese#1 (DBCS-CP950)", "x-windows-950", "x-windows-950",
        "Windows / Chinese#2 (DBCS-CP938)", "x-MS938", "x-MS938",
        "Windows / Cyrillic (Windows-1251)", "windows-1251", "windows-1251",
        "Windows / Greek (Windows-1253)", "windows-1253", "windows-1253",
        "Windows / Japanese (Shift_JIS)", "Shift_JIS", "Shift_JIS",
        "Windows / Korean (Windows-949)", "MS949", "MS949",
        "Windows / Korean#1 (DBCS-CP949)", "x-windows-949", "x-windows-949",
        "Windows / Korean#2 (DBCS-CP970)", "x-windows-970", "x-windows-970",
        "Windows / Latin 1 (Western) - CP1252", "Cp1252", "Cp1252",
        "Win-Turkish ( iso 8859-9 )", "Cp1254", "Cp1254",
        "Windows/Latin2(Central European)", "windows-1250", "windows-1250",
        "Windows/Hebrew", "windows-1255", "windows-1255",
        "Windows/Arabic", "windows-1256", "windows-1256",
        "Windows/Baltic", "windows-1257", "windows-1257",
        "Windows/Vietnamese", "windows-1258", "windows-1258",
        "GBK (simplified Chinese)", "GBK", "GBK",
        "x-EUC-KR (Compound Text Encoding, EUC style)", "x-EUC-KR", "x-EUC-KR",
        "x-EUC-TW (TCA, CNS 11643, Taiwan)", "x-EUC-TW", "x-EUC-TW",
        "EUC-KR ( x-EUC-KR java jdk1.1.x)", "EUC_KR", "EUC_KR",
        "EUC-CN ( GB2312 java jdk1.1.x)", "GB2312", "GB2312",
        "EUC-JP (java jdk1.1.x)", "EUC_JP", "EUC_JP",
        "EUC-TW (CNS 11643 java jdk1.1.x)", "EUC_TW", "EUC_TW",
        "ISCII-Devanagari ( Hindi )", "x-ISCII91", "x-ISCII91",
        "last 2 bytes of DBCS-CP949(x-windows-949)", "KSC5601", "KSC5601",
        "cesu-8 for ISO-10646-UCSBasic encodings", "cesu-8", "cesu-8",
        "last 2 bytes of 950(x-windows-950)", "Big5", "Big5"
    };

        public XMIExportData()
        {
            fileName = "";
            // Starts with the UTF-8 display name; fileName stays empty until one of the
            // setFileName overloads runs.
            encoding = getDefaultEncoding();
        }
        
        public virtual bool isExportedPackage(Entity aPackage)
        {
            // Calling Equals on the literal means a null metaclass gives false instead of
            // throwing; a null aPackage still throws.
            return "Package".Equals (aPackage.getUniqueName().getMetaclass());
        }
        
        /**
         * Returns the project.
         * @return Entity
         */
        public virtual Entity getProject()
        {
            return theProject;
        }

        /**
         * Sets the project.
         * @param project The project to set
         */
        public virtual void setProject(Entity project)
        {
            theProject = project;
        }
            
        /**
         * Returns the project name.
         * @return string
         */
        public virtual string getProjectName()
        {
            // Throws if setProject was not called first.
            return theProject.getUniqueName().getName();
        }
            
        /**
         * Returns the fileName.
         * @return string
         */
        public virtual string getFileName()
        {
            // Only in a developer environment, and only while the name still equals the computed
            // default, the name is swapped for a fixed test path and stored, so later calls return
            // that path. In that environment getDefaultFileName runs on each call and needs the
            // project set.
            if ( (Diagnostic.isDeveloperEnvironment()) && 
                 (getDefaultFileName().Equals(this.fileName)))
            {
                fileName = "c:\\test.xml";
            }
            return fileName;
        }

        /**
         * Sets the fileName.
         * @param fileName The fileName to set
         */
        public virtual void setFileName(string fileName)
        {
            this.fileName = fileName;
        }

        /**
         * Set default setting.
         */
        public virtual void setFileName()
        {
            // Resets to the computed default; this needs the project set unless a session export
            // name exists.
            fileName = getDefaultFileName();
        }
        
        private string getDefaultFileName(){
            string retFile;
            string strProject;
            string strProjectPath;

            
            //If Output directory was set in the XMI Export activity, use it
            if (XMIModule.sessionExportFileName != null) {
                retFile = XMIModule.sessionExportFileName;
            } else {
             
                strProject = getProjectName();
            
                //output: <project location>\out\xmi\<Project>.xml
                IIdeProject cdmProject = IdeCoreAccess.ProjectManager.SupportedGroup.GetProject(strProject);
                      
                // When the IDE has no project of that name, the user.dir system property becomes
                // the base path, or an empty string if it is unset, which makes the result start
                // with the separator.
                if (null != cdmProject ) {
                    strProjectPath = cdmProject.Path;          
                } else {
                    //Default Output directory
                    strProjectPath = java.lang.System.getProperty("user.dir","");
                }

                // For project Shop at base path P this gives P\out\xmi\Shop.xml.
                retFile = strProjectPath + "\\out\\xmi\\" + getProjectName() + ".xml";
                
            }
            return retFile;
        }
        
        public virtual Model getModel () {
            return theProject.getModel();
        }

        /**
         * Returns the default encoding.
         * @return string
         */
        public static string getDefaultEncoding()
        {
            // Index 27 is the first string of the tenth row, the UTF-8 display name.
            return encodings[27];
        }
        
        /**
         * Sets the encoding.
         * @param encoding The encoding to set
         */
        public virtual void setEncoding(string encoding)
        {
            this.encoding = encoding;
        }

        /**
         * Returns the encoding.
         * @return string
         */
        public virtual string getEncoding()
        {
            return encoding;
        }
        
        /**
         * Returns the encodings.
         * @return string[]
         */
        public static string[] getEncodings()
        {
            // Builds the list in two passes. The first adds every display name whose second-column
            // encoding is supported, in table order. The second appends names not yet listed whose
            // display name is itself supported; if UTF8 is unsupported but UTF-8 is, UTF-8 lands
            // in this later group. The contains check keeps a name from being added twice.
            int count = encodings.Length / 3;
            java.util.Vector vec = new java.util.Vector() ;
            int i;
            for (i=0;i < count;i++){
                string name = encodings[i * 3];
                string enc = encodings[(i * 3) + 1];
                if (InterchangeUtils.isSupportedEncoding(enc))
                {
                    vec.addElement(name);
                }
            }
            
            for (i=0;i < count;i++){
                string name = encodings[i * 3];
                if (!vec.contains(name) && InterchangeUtils.isSupportedEncoding(name))
                {
                    vec.addElement(name);
                }
            }
            
            string[] retEnc = new string[vec.size()];
            vec.copyInto(retEnc);
            return retEnc;
        }
        
        public virtual string getEncodingForJava () {
            return getEncodingForJava (encoding);
        }
        
        /// <summary>
        /// Finds the row whose display name equals enc and returns its second-column name, or the
        /// display name itself when that name is unsupported. Null, or any string not found as a
        /// display name, comes back unchanged, so an already converted name passes through.
        /// </summary>
        public static string getEncodingForJava (string enc) {
            if (enc != null) {
                int count = encodings.Length / 3;
                for (int i=0;i < count;i++){
                    if (enc.Equals(encodings[(i * 3)])) {
                        string jEnc = encodings [(i * 3) + 1];
                        if (!InterchangeUtils.isSupportedEncoding(jEnc)) {
                            jEnc = encodings[(i * 3)];
                        }
                        return jEnc;
                    }
                }
            }
            return enc;
        }
        
        public static bool isStandardEncoding (string enc) {
            bool retVal = false;
            if (enc != null) {
                // Rebuilds the supported list on each call, so a name counts as standard only if
                // getEncodings would show it.
                string[] encods = getEncodings ();
                for (int i=0; i<encods.Length; i++) {
                    if (enc.Equals (encods[i])) {
                        retVal = true;
                        break;
                    }
                }
            }
            return retVal;
        }
        
        public static string findStandardEncoding (string enc) {
            string retVal = null;
            if (enc != null) {
                int count = encodings.Length / 3;
                for (int i=0;i < count;i++) {
                    // Matches enc against either the display name or the second-column name and
                    // stops at the first matching row. It returns the display name when either
                    // name of that row is supported, otherwise null; Cp1252, for example, maps to
                    // the Windows Latin 1 display name.
                    if (enc.Equals (encodings [(i * 3) + 1]) || enc.Equals (encodings [(i * 3)])) {
                        if (InterchangeUtils.isSupportedEncoding (encodings[(i * 3)])) {
                            retVal = encodings[(i * 3)];
                        } else if (InterchangeUtils.isSupportedEncoding (encodings[(i * 3) + 1])) {
                            retVal = encodings[(i * 3)];
                        }
                        break;
                    }
                }
            }
            return  retVal;
        }
    }
}
