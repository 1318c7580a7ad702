using System.Collections.Generic;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using Xunit;

namespace Elrevia.Together.Tests.Engine
{
	/// <summary>
	/// The data flow graph the engine builds for the one method of a class T written as C# source,
	/// read by the source model and converted as for an audit.
	/// </summary>
	public class DataflowTests : System.IDisposable
	{
		readonly VelberoFolder m_velbero = new VelberoFolder();

		public void Dispose()
		{
			m_velbero.Dispose();
		}

		/// <summary> The mnemonics of the method's tuples, in list order, leaving out labels, no-ops and variable reads. </summary>
		List<string> Tuples(string method)
		{
			string dir = m_velbero.Source("class T { " + method + " }");
			AptModel model = new com.elrevia.velbero.converter.SciToApt(com.tormera.openapi.sci.SciModelAccess.openFolder(dir)).convertModel();
			DataFlowGraph graph = new DataFlowGraph(model.findClass("T").getMethods()[0]);
			var found = new List<string>();
			for (ITuple tuple = graph.getTupleList(); tuple != null; tuple = tuple.getNext())
				if (tuple.mnemo() != "LABEL" && tuple.mnemo() != "NOP" && tuple.mnemo() != "VAR")
					found.Add(tuple.mnemo());
			return found;
		}

		// the array is allocated, then each element stored into it, then the array assigned to a
		[Theory]
		[InlineData("int F(int x) { int[] a = new int[] { x, 2 }; return a[0]; }")]
		[InlineData("int F(int x) { int[] a = { x, 2 }; return a[0]; }")]
		public void ArrayIsAllocatedBeforeItsElementsAreStored(string method)
		{
			Assert.Equal(new[] { "NEWARR", "IDX", "ASG", "IDX", "ASG", "ASG", "IDX", "ASG", "RETURN" }, Tuples(method));
		}
	}
}
