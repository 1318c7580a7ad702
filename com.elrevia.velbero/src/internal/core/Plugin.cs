/*
 * One plug-in manifest (velbero.xml): where it lies, the properties that give its %keys their
 * text, and the library (assembly) its classes come from. It creates the executables its
 * descriptors name through the util PluginLoader, loading the library first when the class is
 * not yet known.
 */
using com.elrevia.velbero.util;
using java.lang;
using java.net;

namespace com.elrevia.velbero.@internal.core
{
	public class Plugin
	{
		private readonly URL location;
		private readonly URL localizedLocation;
		private readonly java.util.Properties properties = new java.util.Properties();
		private readonly string library;
		private readonly PluginLoader loader;

		public Plugin(URL location, URL propertiesURL, string library, ClassLoader parent)
		{
			this.location = location;
			this.library = library;
			this.loader = new PluginLoader(location, parent, null);
			if (propertiesURL != null)
			{
				this.localizedLocation = new URL(propertiesURL, "");
				try
				{
					java.io.InputStream stream = propertiesURL.openStream();
					try
					{
						properties.load(stream);
					}
					finally
					{
						stream.close();
					}
				}
				catch (java.io.IOException)
				{
					// A missing properties file leaves every %key as it is written.
				}
			}
		}

		public virtual URL getLocation()
		{
			return location;
		}

		public virtual URL getLocalizedLocation()
		{
			return localizedLocation;
		}

		public virtual string getLibrary()
		{
			return library;
		}

		/// <summary> Text starting with % is a key into the plug-in's properties. </summary>
		public virtual string getString(string text)
		{
			if (text == null || !text.StartsWith("%"))
			{
				return text;
			}
			return properties.getProperty(text.Substring(1), text);
		}

		/// <summary> The file at the path, looked for beside the localized properties first. </summary>
		public virtual URL find(string path)
		{
			if (localizedLocation != null)
			{
				URL localized = new URL(localizedLocation, path);
				if (new java.io.File(System.Uri.UnescapeDataString(localized.getPath())).exists())
				{
					return localized;
				}
			}
			return new URL(location, path);
		}

		/// <summary>
		/// An instance of the class, which has to be a requiredClass; null when the class cannot be
		/// loaded or made.
		/// </summary>
		public virtual object createExecutable(string className, Class requiredClass)
		{
			try
			{
				Class c = loadClass(className);
				object executable = c.newInstance();
				if (requiredClass != null && !requiredClass.isInstance(executable))
				{
					throw new ClassCastException(className);
				}
				return executable;
			}
			catch (System.Exception e)
			{
				ErrorLog.log(ErrorLog.ERRLEVEL_ERROR, "Cannot create " + className, Util.wrapException(e));
				return null;
			}
		}

		private Class loadClass(string className)
		{
			try
			{
				return loader.loadClass(className);
			}
			catch (ClassNotFoundException)
			{
				if (library == null || library.Length == 0)
				{
					throw;
				}
				loadLibrary();
				return loader.loadClass(className);
			}
		}

		private void loadLibrary()
		{
			string file = new java.io.File(new java.io.File(System.Uri.UnescapeDataString(location.getPath())), library + ".dll").getPath();
			if (System.IO.File.Exists(file))
			{
				System.Reflection.Assembly.LoadFrom(file);
			}
			else
			{
				System.Reflection.Assembly.Load(library);
			}
		}
	}
}
