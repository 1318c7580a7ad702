using System;
using System.IO;
using System.Resources;
using System.Collections;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin;
using com.ms.vjsharp.lang;
namespace com.elrevia.velbero.core.plugin
{
	
	/// <summary> Used in conjunction with message templates to control output of messages 
	/// to the console or to a document.  This class currently only supports
	/// HTML formatting.
	/// The template are in the following format:
	/// '%' [ '/' ] key
	/// where:
	/// '%' indicates the beggining of the format option.  This character can
	/// be escaped with another '%'.
	/// '/' instructs the object formatter to print the object in its fully
	/// qualified format.
	/// key describes the message object to format.  When possible the key value
	/// matches that of the appropriate Apt object's key.
	/// keys:
	/// 'i' - converts an int value to a String object
	/// 's' - converts and String value to a String object
	/// 'h' - converts a long value to its hexadecimal representation.
	/// 'p' - expects a AptPackage object.
	/// 'c' - expects a AptClass object.
	/// 'f' - expects a AptVariable object representing a field.
	/// 't' - expects a AptType object.
	/// 'd' - expects a AptDeclaration object.
	/// 'v' - expects a AptVariable object.
	/// 'm' - expects a AptMethod object.
	/// 'a' - list that contains several objects.
	/// 'U' - the URL to either the local or global ("/") velbero "docs/" directory (without a definitive reference to a file name). This can serve as a prefix to AnalyzerDescriptors' pluginDocFile would result in e.g. JSE.Core.CollectionClone.html being appended to the remaining URL. 
	/// 'A' - formats specified AnalyzerDescriptor. 
	/// 
	/// </summary>
	/// <version>  VELBERO 1.45
	/// 
	/// </version>
	/// <since>    VELBERO 1.45 
	/// 
	/// </since>
	public partial class TemplateManager
	{
        public const System.String TMPL_EXT = ".tmpl";
        public const char ORDINARY_CHAR = '%';

		/// <summary> Hasn created message templates that do not need to be reloaded.
		/// </summary>
		[NonSerialized]
		private System.Collections.Hashtable templateCache;

		/// <summary> formatter object to pass to the template applyTemplate method 
		/// </summary>
		private ITemplateFormatter templateFormatter;
		
		/// <summary> hash table to store resource bundles
		/// </summary>
		[NonSerialized]
		private System.Collections.Hashtable bundleTable;
		private static TemplateManager templateManager;

		/// <summary>
		/// Used only by the shared singleton. It has no formatter until getTemplateFormatter lazily
		/// supplies a plain TemplateFormatter.
		/// </summary>
		private TemplateManager()
		{
			templateCache = new System.Collections.Hashtable();
			bundleTable = null;
		}

		/// <summary> Used to create a TemplateManager given a specified formatter.
		/// </summary>
		/// <param name="formatter">a ITemplateFormatter object used for object 
		/// formatting in specific template messages.  
		/// </param>
		public TemplateManager(ITemplateFormatter formatter)
		{
			this.templateFormatter = formatter;
			templateCache = new System.Collections.Hashtable();
		}

        /// <summary>
        /// Lazy creation without a lock, so concurrent first calls may create separate instances.
        /// </summary>
        public static TemplateManager getTemplateManager()
        {
            if (templateManager == null)
            {
                templateManager = new TemplateManager();
            }
            return templateManager;
        }
		
		/// <summary> Specifies the ITemplateFormatter to use when applying a template to 
		/// generate messages.
		/// </summary>
		/// <param name="templateFormatter">a IformatterTemplate object
		/// </param>
		public virtual void  setTemplateFormatter(ITemplateFormatter templateFormatter)
		{
			this.templateFormatter = templateFormatter;
		}
		
		/// <summary> Returns the ITemplateFormatter that the TemplateManager is using 
		/// for template messages.
		/// </summary>
		/// <returns> the ITemplateFormatter that the TemplateManager is using 
		/// for template messages
		/// </returns>
		public virtual ITemplateFormatter getTemplateFormatter()
		{
			if (templateFormatter == null)
			{
				templateFormatter = new TemplateFormatter();
			}
			return this.templateFormatter;
		}

        public virtual String format(String template, Object[] values)
        {
            return this.substValues(template, values);
        }

        /// <summary>
        /// With an inspector, the file name is resolved under the inspector's docs folder and
        /// loaded as a URL, since the loader is null.
        /// </summary>
        public virtual String formatTemplateFile(String fileName, IAnalyzerDescriptor analyzer, Object[] values)
        {
            IExtensionDescriptor inspector = analyzer.getInspector();
            if (inspector != null)
            {
                fileName = inspector.find("docs/" + fileName).toExternalForm();
            }
            return this.formatTemplateFile(fileName, null, java.util.Locale.getDefault(), values);
        }

        /** Attempts to load the messages file using the specified context */
        public virtual String formatTemplateFile(String fileName, java.lang.ClassLoader loader, Object[] values)
        {
            return this.formatTemplateFile(fileName, loader, java.util.Locale.getDefault(), values);
        }

        public virtual String formatTemplateFile(String fileName, java.lang.ClassLoader loader, java.util.Locale locale, Object[] values)
        {
            // The cache key combines the file name and the locale.
            String cacheKey = fileName + "|" + locale.ToString();
            String partialTemplate = (String)templateCache[cacheKey];
            if (partialTemplate == null)
            {
                String localizedName = fileName;
                // Lookup order: the full locale string (e.g. x_en_US), then language only (e.g.
                // x_en), then the bare name. Each candidate gets the .tmpl suffix when loaded.
                String lang = locale.ToString();
                if (lang.Length > 0)
                {
                    localizedName += "_" + lang;
                }
                else if (locale.getVariant().Length > 0)
                {
                    localizedName += "___" + locale.getVariant();
                }
                java.io.InputStream stream = this.loadTemplateFile(loader, localizedName);
                if (stream == null)
                {
                    stream = this.loadTemplateFile(loader, fileName + "_" + locale.getLanguage());
                }
                if (stream == null)
                {
                    stream = this.loadTemplateFile(loader, fileName);
                }
                if (stream == null)
                {
                    // Returns null when no candidate loads, without calling substValues.
                    return null;
                }
                try
                {
                    java.io.ByteArrayOutputStream bytes = new java.io.ByteArrayOutputStream();
                    sbyte[] buffer = new sbyte[4096];
                    int bytesRead = stream.read(buffer, 0, 4096);
                    while (bytesRead >= 0)
                    {
                        // Collects all bytes so the whole template is decoded in one pass.
                        bytes.write(buffer, 0, bytesRead);
                        bytesRead = stream.read(buffer, 0, 4096);
                    }
                    sbyte[] content = bytes.toByteArray();
                    partialTemplate = StringImpl.createString(content, 0, content.Length);
                    templateCache[cacheKey] = partialTemplate;
                }
                catch (java.io.IOException e)
                {
                    e.printStackTrace();
                }
                finally
                {
                    try
                    {
                        stream.close();
                    }
                    catch (java.io.IOException)
                    {
                    }
                }
            }
            // After an IOException, partialTemplate is still null and is passed on as such.
            return this.substValues(partialTemplate, values);
        }

        protected internal virtual java.io.InputStream loadTemplateFile(java.lang.ClassLoader loader, System.String fileName)
        {
            if (loader == null)
            {
                try
                {
                    // Without a loader the name is taken as a URL; malformed or unreadable URLs
                    // give null.
                    return new java.net.URL(fileName + TMPL_EXT).openStream();
                }
                catch (java.net.MalformedURLException)
                {
                    return null;
                }
                catch (java.io.IOException)
                {
                    return null;
                }
            }
            else
            {
                // With a loader, dots become slashes, so a name like a.b.msg loads a/b/msg.tmpl.
                return loader.getResourceAsStream(fileName.Replace('.', '/') + TMPL_EXT);
            }
        }

		protected internal virtual java.util.ResourceBundle getResourceBundle(System.String baseName, java.util.Locale locale)
		{
			if (bundleTable == null)
			{
				bundleTable = new System.Collections.Hashtable();
			}
			// Cached by base name only; the locale of the first successful load applies to all
			// later calls. A missing bundle gives null and is retried next time.
			java.util.ResourceBundle bundle = (java.util.ResourceBundle) bundleTable[baseName];
            if (bundle == null)
            {
                try
                {
                    bundle = java.util.ResourceBundle.getBundle(baseName, locale);
                    bundleTable[baseName] = bundle;
                }
                catch (java.util.MissingResourceException)
                {
                }
            }
			return bundle;
		}
	}
}
