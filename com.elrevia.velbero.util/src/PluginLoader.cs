/*
 * Provides the boot directory for plug-ins and a class loader whose lookups go through
 * Class.forName by class name.
 */
using System;

namespace com.elrevia.velbero.util
{
using java.io;
using java.net;
using java.lang;
using java.util;

using Assembly = System.Reflection.Assembly;

   /**   
    * Class loader for plug-ins.
	*/ 
    public class PluginLoader : ClassLoader
    {
         private PluginLoader[] imports = null; // not used

      /*
       * Returns VELBERO_HOME if it is set, otherwise the directory three levels above the executing assembly.
       */
      public static String getBootPath() 
	  {
         String assemblyPath = java.lang.System.getProperty("VELBERO_HOME");

	 // An empty property counts as unset, so the lookup falls through to the assembly location.
	 if (assemblyPath != null && !assemblyPath.Equals(""))
            return assemblyPath;

         assemblyPath = Assembly.GetExecutingAssembly().Location;
         if (assemblyPath == null)
            return ".";

         int idx = assemblyPath.LastIndexOf(java.io.File.separatorChar);
         // Cuts the file name off the assembly path and climbs three directories: dir\a\b\c\x.dll
         // becomes dir\a\b\c\..\..\.., which resolves to dir. A path without a separator is
         // returned unchanged.
         return idx < 0 ? assemblyPath : assemblyPath.Substring(0, idx) + "\\..\\..\\..".Replace('\\', java.io.File.separatorChar);
     }

	 /*
	 * The constructor allows to create class loader instance for particular URL
	 */
     public PluginLoader(URL url, ClassLoader parent, PluginLoader[] imports)
	 {
        // Only the imports array is kept; setImports can replace it later.
        this.imports = imports;
     }

     public virtual void setImports(PluginLoader[] imports) {
         this.imports = imports;
     }

     public override Class loadClass(String className, bool resolve) {
		 return Class.forName(className);
	 }

	 public override Class loadClass(String className)
     {
		 return loadClass(className, true);
     }
   }
}
