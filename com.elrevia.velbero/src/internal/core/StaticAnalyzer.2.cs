/*
 * Keeps one shared analyzer that wraps a plugin manager and a lazily created message log, and
 * writes analyzer settings to an XML file. The plugin lookups return empty arrays or null until
 * init has created the manager, while shutdown uses the manager directly, so init must run first.
 * Saving writes each descriptor's id and inspector id, then recurses through its parameters,
 * nesting list parameters as child parameter elements.
 */
using com.elrevia.velbero.core;
using com.elrevia.velbero.util;
using System;
using java.io;
using java.lang;
using java.util;

namespace com.elrevia.velbero.@internal.core
{

	public class StaticAnalyzer : IStaticAnalyzer
	{
		/// <summary>
		/// These codes are compared with each parameter's getType in the switch of saveSettings; a
		/// parameter with any other code gets only its id and type written.
		/// </summary>
		private const int TYPE_INTEGER = 0;
		private const int TYPE_BOOLEAN = 1;
		private const int TYPE_STRING = 2;
		private const int TYPE_REAL = 3;
		private const int TYPE_ENUM = 4;
		private const int TYPE_LIST = 5;

		private StaticAnalyzer()
		{
		}

		/// <summary>
		/// Creates the instance on the first call and returns that same object on every later call.
		/// </summary>
		public static StaticAnalyzer getInstance()
		{
			if (instance == null)
			{
				instance = new StaticAnalyzer();
			}

			return instance;
		}
		
		public virtual bool init(System.String[] pluginPath, java.net.URL[] pluginPropPath, java.lang.ClassLoader[] loaders)
		{
            pluginManager = new PluginManager(pluginPath, pluginPropPath, loaders);
            return pluginManager.init();
		}
		
		public virtual void  shutdown()
		{
			pluginManager.shutdown();
		}
		
		public virtual ILog getLog()
		{
			if (messageLog == null)
			{
				messageLog = new Log();
			}
			return messageLog;
		}
		
		/// <summary>
		/// Messages are silently dropped until getLog has created the log; msg passes through
		/// Messages.getString before being wrapped.
		/// </summary>
		public virtual void  log(int severity, System.String msg, System.Object[] values, java.lang.Throwable e)
		{
			if (messageLog != null)
			{
				messageLog.log(new Message(severity, Messages.getString(msg), values, e));
			}
		}
		
		public virtual void  log(int severity, System.String msg, System.Object[] values)
		{
			log(severity, msg, values, null);
		}
		
		public virtual IExtensionDescriptor[] getExtensions()
		{
            return (pluginManager != null) ? pluginManager.getExtensions() : new IExtensionDescriptor[0];
		}
		
		public virtual IExtensionDescriptor getExtension(System.String name)
		{
			return (pluginManager != null) ? pluginManager.getExtension(name) : null;
		}
		
		public virtual ICodeInspectorDescriptor[] getCodeInspectors()
		{
			return (pluginManager != null) ? pluginManager.getCodeInspectors() : new ICodeInspectorDescriptor[0];
		}
		
		public virtual ICodeInspectorDescriptor getCodeInspector(System.String id)
		{
			return (pluginManager != null) ? pluginManager.getCodeInspector(id) : null;
		}
		
		/// <summary>
		/// Filters by id suffix, ordinal and case-sensitive: with category "naming", an inspector
		/// with id "style.naming" is kept and one with id "style.Naming" is not.
		/// </summary>
		public virtual ICodeInspectorDescriptor[] getCodeInspectors(System.String category)
		{
			java.util.ArrayList list = new java.util.ArrayList();
			ICodeInspectorDescriptor[] inspectors = this.getCodeInspectors();
			for (int i = 0; i < inspectors.Length; i++)
			{
				if (inspectors[i].getId().EndsWith(category, StringComparison.Ordinal))
				{
					list.add(inspectors[i]);
				}
			}

			return (ICodeInspectorDescriptor[]) list.toArray(new ICodeInspectorDescriptor[list.size()]);
		}
		
		/// <summary>
		/// Writes an analyzer-configuration root with version 1.0 and one analyzer child per
		/// descriptor, so every list item must be an IAnalyzerDescriptor or the cast fails; an
		/// IOException prints its stack trace and yields false.
		/// </summary>
		public virtual bool saveSettings(java.io.File configFile, java.util.List descriptors)
		{
			XMLMemento configuration = XMLMemento.createWriteRoot("analyzer-configuration");
            configuration.putString("version", "1.0");
            saveSettings(configuration, descriptors);
            try
            {
	            configuration.save(configFile);
	            return true;
            }
            catch (java.io.IOException ioe)
            {
                (ioe).printStackTrace();
	            return false;
            }
		}
		
		private void  saveSettings(XMLMemento xmlAnalyzers, java.util.List descriptors)
		{
			java.util.Iterator iter = descriptors.iterator();
			while (iter.hasNext())
			{
				IAnalyzerDescriptor desc = (IAnalyzerDescriptor) iter.next();
				XMLMemento analyzer = xmlAnalyzers.createChild("analyzer");
				analyzer.putString("id", desc.getId());
				analyzer.putString("inspector", desc.getInspector().getId());

				IParameter[] parameters = desc.getParameterRegistry().getParameters();
				XMLMemento settings = analyzer.createChild("settings");
				saveSettings(settings, parameters);
			}
		}
		
		private void  saveSettings(XMLMemento settings, IParameter[] parameters)
		{
			for (int i = 0; i < parameters.Length; i++)
			{
				XMLMemento memento = settings.createChild("parameter");
				memento.putString("id", parameters[i].getId());
				memento.putInteger("type", parameters[i].getType());
				switch (parameters[i].getType())
				{
					
					case TYPE_BOOLEAN: 
						java.lang.Boolean valueB = new java.lang.Boolean(((IBooleanParameter) parameters[i]).getValue());
						memento.putString("value", valueB.ToString());
						break;
					
					case TYPE_INTEGER: 
						// The value is boxed as a Long and written through intValue, so only its
						// low 32 bits reach the file.
						java.lang.Long valueL = new java.lang.Long(((IIntegerParameter) parameters[i]).getValue());
						memento.putInteger("value", valueL.intValue());
						break;
					
					case TYPE_REAL: 
						// The double is narrowed to float when written, so precision beyond float
						// is lost.
						java.lang.Double valueD = new java.lang.Double(((IRealParameter) parameters[i]).getValue());
						memento.putFloat("value", valueD.floatValue());
						break;
					
					case TYPE_STRING: 
						memento.putString("value", ((IStringParameter) parameters[i]).getValue());
						break;
					
					case TYPE_ENUM: 
						// Enums are stored by ordinal, so reordering their choices changes what a
						// saved file means.
						memento.putInteger("value", ((IEnumParameter) parameters[i]).getOrdinalValue());
						break;
					
					case TYPE_LIST: 
						// A list parameter writes no value of its own; its children become
						// parameter elements nested under this one, recursing to any depth.
						saveSettings(memento, ((IListParameter) parameters[i]).getParameters());
						break;
					
				}
			}
		}
		
		/// <summary>
		/// Set by init; null before that.
		/// </summary>
		private PluginManager pluginManager;
		/// <summary>
		/// Stays null until getLog is first called.
		/// </summary>
		private ILog messageLog;
		private static StaticAnalyzer instance;
	}
}
