/*
 * Builds a DataFlowGraph for one method and runs its doLocalDataflowAnalysis pass once. It then
 * hands that same graph to a new FSAAnalyzerImpl for each FSA, in array order. The constructor
 * only creates a KnownInfoLoader for the directory URL and the model.
 */
using com.ms.vjsharp.cor;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.fsa;
using com.elrevia.velbero.@internal.dataflow;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.fsa;
using com.elrevia.velbero.@internal.dataflow.known;

namespace com.elrevia.velbero.@internal.dataflow
{
    [JavaInterfaces("1;com/elrevia/velbero/dataflow/DataflowAnalyzer;")]
    public class DataflowAnalyzerImlp : DataflowAnalyzer
    {
        public virtual void analyze(AptMethod method, FSA[] fsa)
        {
            DataFlowGraph graph = new DataFlowGraph(method);
            graph.doLocalDataflowAnalysis();
            // An empty array still builds and analyzes the graph; a null array throws when Length
            // is read, after the graph work is done.
            int i = 0;
            while (i < fsa.Length)
            {
                FSAAnalyzerImpl analyzer = new FSAAnalyzerImpl(fsa[i]);
                analyzer.processMethod(graph);
                i++;
            }
        }

        [JavaFlags(4227076)]
        [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public virtual object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }

        [JavaFlags(4227073)]
        public override string ToString()
        {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        }

        public DataflowAnalyzerImlp(java.net.URL directory, AptModel model)
        {
            // The loader is not stored, so any effect it has must come from its constructor.
            new KnownInfoLoader(directory, model);
        }
    }
}
