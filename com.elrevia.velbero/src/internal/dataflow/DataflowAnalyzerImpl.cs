/*
 * Runs the dataflow checks for one method: it builds one data flow graph, runs local dataflow
 * analysis on it, then feeds that same graph to a new FSAAnalyzerImpl for each FSA in turn. The
 * constructor hands the model to the known-info loader of the shared StaticAnalyzer. When debug
 * logging is on and a map was set through setTimering, the nanoseconds spent in each step are
 * added to that map under the class name of the timed object.
 */
using System;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.lang;
using java.util;
using com.elrevia.velbero.@internal.core;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.fsa;
using com.elrevia.velbero.@internal.dataflow.known;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.fsa;
using com.elrevia.velbero.util;
using Double = java.lang.Double;
using Iterator = java.util.Iterator;
using Map = java.util.Map;
using Thread = java.lang.Thread;

namespace com.elrevia.velbero.@internal.dataflow
{
	[JavaInterfaces("1;com/elrevia/velbero/dataflow/DataflowAnalyzer;")]
	public class DataflowAnalyzerImpl : DataflowAnalyzer
	{
		
		 public DataflowAnalyzerImpl(AptModel model)
		{
			StaticAnalyzer.getInstance().getKnownInfoLoader().setModel(model);
		}

		 public virtual void analyze(AptMethod method, FSA[] fsa)
		{
			DataFlowGraph dfg = null;
			add(this, - 1);
			try
			{
				dfg = new DataFlowGraph(method);
				dfg.doLocalDataflowAnalysis();
			}
			finally
			{
				// Timing is closed even if building the graph throws, and that exception then ends
				// the whole analysis before any FSA runs.
				add(this, 1);
			}
			for (int i = 0; i < fsa.Length; i++)
			{
				add(fsa[i], - 1);
				FSAAnalyzerImpl analyzer = new FSAAnalyzerImpl(fsa[i]);
				try
				{
					analyzer.processMethod(dfg);
				}
				finally
				{
					add(fsa[i], 1);
				}
			}
		}

		 private HashMap myPluginTimering;
    
		 public virtual void setTimering(HashMap plugin)
		{
			myPluginTimering = plugin;
		}

		 /// <summary>
		 /// Called with -1 before and +1 after a step, so the stored sum grows by end minus start:
		 /// -100 and then +250 adds 150. Totals are keyed by class name, so all FSAs of one class
		 /// share a single entry.
		 /// </summary>
		 private void add(object plugin, long operation)
		{
			if (ErrorLog.debug)
			{
				if (myPluginTimering == null)
				{
					return ;
				}
				long time = Util.nanoTime();
				if (plugin != null)
				{
					string name = ObjectImpl.getClass(plugin).getName();
					Long saveTime = (Long) myPluginTimering.get(name);
					if (saveTime == null)
					{
						myPluginTimering.put(name, new Long(operation * time));
					}
					else
					{
						  myPluginTimering.put(name, new Long(saveTime.longValue() + operation * time));
						}
				}
			}
		}
	}
}
