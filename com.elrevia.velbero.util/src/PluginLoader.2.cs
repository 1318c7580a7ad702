/*
 * Finds the application's base folder and loads classes by name. getBootPath takes the
 * VELBERO_HOME system property when present and otherwise derives a path from the running
 * assembly's file location. A PluginLoader keeps an array of other PluginLoader instances, set by
 * the constructor or replaced by setImports, and both loadClass overloads end in
 * java.lang.Class.forName.
 */
using System;
using com.ms.vjsharp.lang;
namespace com.elrevia.velbero.util
{
	
	public class PluginLoader:java.lang.ClassLoader
	{
		/// <summary>
		/// Uses VELBERO_HOME when it is set and not empty; otherwise works from the folder holding
		/// this assembly.
		/// </summary>
		public static System.String getBootPath()
		{
			System.String bootPath = java.lang.System.getProperty("VELBERO_HOME");
			if (bootPath != null && bootPath != (""))
			{
				return bootPath;
			}
			
			bootPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
			// Without an assembly location the current directory "." is used.
			if (bootPath == null)
				return ".";
			
			// For C:\a\b\c\d\lib.dll the file name is cut at the last separator and three parent
			// steps are added, giving C:\a\b\c\d\..\..\.., which is C:\a. A path without any
			// separator comes back unchanged.
			int idx;
			
			// Get rid of the filename
			if (0 <= ((idx = com.ms.vjsharp.lang.StringImpl.lastIndexOf(bootPath, java.io.File.separatorChar))))
				bootPath = (System.String) com.ms.vjsharp.lang.StringImpl.substring(bootPath, 0, idx) + ("\\..\\..\\..");
			
			return bootPath;
		}
		
		private PluginLoader[] imports;
		
		public PluginLoader(java.net.URL url, java.lang.ClassLoader parent, PluginLoader[] imports) : base()
		{
			this.imports = imports;
		}
		
		public virtual void  setImports(PluginLoader[] imports)
		{
			this.imports = imports;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/ClassNotFoundException;")]
		public override java.lang.Class loadClass(System.String className, bool resolve)
		{
			return java.lang.Class.forName(className);
		}
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/ClassNotFoundException;")]
		public override java.lang.Class loadClass(System.String className)
		{
			return loadClass(className, true);
		}
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
			return (System.String) com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
		[com.ms.vjsharp.cor.JavaFlags(4227076)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public override System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
