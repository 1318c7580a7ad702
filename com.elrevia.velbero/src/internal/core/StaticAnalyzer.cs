/*
 * Acts as the single process-wide entry point of the audit engine: getInstance lazily creates one
 * shared instance, and the plugin queries return empty arrays or null until init has built the
 * PluginManager, which shutdown later releases. run takes the selected analyzer descriptors,
 * groups them by the run class of their code inspector, and calls each inspector once with its
 * group, sharing the caller's JobControl for progress and cancel. Log messages go to an ILog once
 * getLog has created one, and otherwise fall back to ErrorLog.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.lang;
using java.net;
using java.util;
using com.elrevia.velbero.@internal.dataflow.known;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.misc;
using com.elrevia.velbero.core.misc.template;
using com.elrevia.velbero.util;
using Class = java.lang.Class;
using ClassLoader = java.lang.ClassLoader;
using File = java.io.File;
using Message = com.elrevia.velbero.core.misc.Message;

namespace com.elrevia.velbero.@internal.core
{

	[JavaInterfaces("1;com/elrevia/velbero/core/IStaticAnalyzer;")]
	public class StaticAnalyzer : IStaticAnalyzer
	{
		 [JavaFlags(32778)]
		 [EditorBrowsable(EditorBrowsableState.Never)]
		 private static Class staticAnalyzerClass = Class.FromType(typeof(StaticAnalyzer));
		
		 /// <summary>
		 /// Created by init; while it is null the query methods behave as if no plugins were
		 /// loaded.
		 /// </summary>
		 private PluginManager pluginManager;
    
		 private ILog analyzerLog;
    
		 private KnownInfoLoader knownInfoLoader;
    
		 /// <summary>
		 /// Set only while run is executing, so getJobControl hands out the current job's control
		 /// and returns null otherwise.
		 /// </summary>
		 private com.elrevia.velbero.core.JobControl lastJobControl;

		 private static StaticAnalyzer instance;
    
		 private StaticAnalyzer() {}

		 [MethodImpl(MethodImplOptions.Synchronized)]
		 public static StaticAnalyzer getInstance()
		{
			
			object obj = staticAnalyzerClass;
			Monitor.Enter(obj);

			try
			{
				// Lazy creation under the lock, so concurrent first calls still receive the same
				// instance.
				if ((object) instance == null)
				{
					instance = new StaticAnalyzer();
				}
				return instance;
			}
			finally
			{
				Monitor.Exit(obj);
			}
 
		}

		 public virtual bool init(string[] pluginPath, URL[] pluginPropPath, ClassLoader[] loaders)
		{
			// Each call to init replaces both the known-info loader and the plugin manager,
			// discarding any earlier ones.
			knownInfoLoader = new KnownInfoLoader();
			pluginManager = new PluginManager(pluginPath, pluginPropPath, loaders);
			return pluginManager.init();
		}

		 public virtual void shutdown()
		{
			pluginManager.shutdown();
		}

		 public virtual KnownInfoLoader getKnownInfoLoader()
		{
			if (knownInfoLoader == null)
			{
				knownInfoLoader = new KnownInfoLoader();
			}
			return knownInfoLoader;
		}

		 public virtual ILog getLog()
		{
			if (analyzerLog == null)
			{
				analyzerLog = new Log();
			}
			return analyzerLog;
		}

		 public virtual void log(int severity, string msg, object[] values, Throwable e)
		{
			// Routing depends on whether getLog has been called, since only getLog creates
			// analyzerLog.
			if (analyzerLog != null)
			{
				analyzerLog.log(new Message(severity, Messages.getString(msg), values, e));
			}
			   else 
			   {
			 	// Without a log only severities 3, 1 and 2 are kept, mapped to ErrorLog levels 1,
			 	// 3 and 4 respectively; any other severity is dropped.
			 	if (severity == 3 || severity == 1 || severity == 2)
			 	{	
					Message mess = new Message(severity, Messages.getString(msg), values, e);
					string str = mess.getMessage(new SimpleTemplateFormatter());

					switch (severity)
					{
						case 3:
							ErrorLog.log(1, str);
							break;
						case 1:
							ErrorLog.log(3, str);
							break;
						case 2:
							ErrorLog.log(4, str);
							break;
					}
			 	} 
		   } 
   
		}

		 public virtual void log(int severity, string msg, object[] values)
		{
			log(severity, msg, values, null);
		}

		 public virtual IExtensionDescriptor[] getExtensions()
		{
			return pluginManager != null?pluginManager.getExtensions():new IExtensionDescriptor[0];
		}

		 public virtual IExtensionDescriptor getExtension(string name)
		{
			return pluginManager == null?null:pluginManager.getExtension(name);
		}

		 public virtual ICodeInspectorDescriptor[] getCodeInspectors()
		{
			return pluginManager != null?pluginManager.getCodeInspectors():new ICodeInspectorDescriptor[0];
		}

		 public virtual ICodeInspectorDescriptor getCodeInspector(string id)
		{
			return pluginManager == null?null:pluginManager.getCodeInspector(id);
		}

		 public virtual ICodeInspectorDescriptor[] getCodeInspectors(string category)
		{
			ArrayList arr = new ArrayList();
			ICodeInspectorDescriptor[] codeInspectorsArray = getCodeInspectors();
			for (int i = 0; i < codeInspectorsArray.Length; i++)
			{
				// category is the receiver of Equals, so it must not be null; descriptors whose
				// category is null never match.
				if (category.Equals(codeInspectorsArray[i].getCategory()))
				{
					arr.add(codeInspectorsArray[i]);
				}
			}
			
			return (ICodeInspectorDescriptor[])arr.toArray(new ICodeInspectorDescriptor[arr.size()]);
		}

		 public virtual void run(IProject project, IAnalyzerDescriptor[] analyzers,
			com.elrevia.velbero.core.JobControl jobControl, string platform)
		{
			lastJobControl = jobControl;
			try
			{
				// group analyzers by CodeInspectors
				HashMap inspMap = new HashMap(); // [classname -> ext]
				HashMap analMap = new HashMap(); // [classname -> List<analyzer>]
				for (int i = 0; i < analyzers.Length; i++)
				{
					IAnalyzerDescriptor desc = analyzers[i];
					CodeInspector inspector = (CodeInspector) desc.getInspector();
					string runClassName = inspector.getRunClass();
					List anals = (List) analMap.get(runClassName);
					// The first descriptor seen for a run class decides which inspector object
					// runs; later analyzers whose inspectors share that run class only join its
					// list.
					if (anals == null)
					{
						inspMap.put(runClassName, inspector);
						anals = new ArrayList();
						analMap.put(runClassName, anals);
					}
					anals.add(desc);
				}
    
				// check if task is cancelled
				if (jobControl != null && jobControl.isCanceled())
				{
					return ;
				}
	
				int count = inspMap.size();
    
				// With 4 groups the scale is set to 0.25 here and setScale(4) is called after the
				// loop; a single group leaves the scale untouched.
				if (count > 1 && jobControl != null)
				{
					jobControl.setScale(1.0 / count);
				}
    
				/**
				 * call CodeInspectors
				 */
				for (Iterator iter = inspMap.entrySet().iterator(); iter.hasNext(); )
				{
					// HashMap iteration order is unspecified, so inspectors need not run in the
					// order the analyzers were passed.
					Map.Entry entry = (Map.Entry) iter.next();
					string runClassName = (string) entry.getKey();
					ICodeInspectorDescriptor desc = (ICodeInspectorDescriptor) entry.getValue();
					ICodeInspector codeInspector = desc.createExecutableCodeInspector();
					// A run class whose descriptor yields no executable inspector is skipped
					// together with all its analyzers.
					if (codeInspector != null)
					{
						List anals = (List) analMap.get(runClassName);
						try
						{
						   	/**
						   	 * call the actual CodeInspector
						   	 */
							  codeInspector.run(project, (IAnalyzerDescriptor[]) 
									anals.toArray(new IAnalyzerDescriptor[anals.size()]),
									jobControl, platform);
						}
						catch (System.Exception ex)
						{
							// A failing inspector is reported to the project's log with severity
							// 3, and the loop continues with the next one.
							Throwable t = ThrowableWrapper.wrapThrowable(ex);
							t.printStackTrace();
							project.getLog().log(new Message(3, t.getMessage(), null, t));
						}
					}
				}
    
				if (count > 1 && jobControl != null)
				{
					jobControl.setScale(count);
				}
			}
			finally
			{
				lastJobControl = null;
			}
		}

		 public virtual com.elrevia.velbero.core.JobControl getJobControl()
		{
			return lastJobControl;
		}
	}
}
