/*
 * Breaks cycles formed by vertical edges. removeVerticalCycles lays the vertices out in one order,
 * then marks each vertical edge whose vertex1 comes after its vertex2 as not vertical and records
 * it. restoreVerticalCycles marks those edges vertical again. The order is kept in each vertex's
 * tempFlag (placed) and tempInt (position), overwriting whatever those fields held, so the two
 * calls are paired around work that needs acyclic vertical edges.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	
	
	public class VerticalCyclesManager
	{
		private Vertex[] myVertices;
		private Edge[] myEdges;
		private System.Collections.ArrayList removedEdges;
		
		public VerticalCyclesManager()
		{
			myVertices = null;
			myEdges = null;
		}
		
		
		public virtual void  removeVerticalCycles(Vertex[] vertices, Edge[] edges)
		{
			myVertices = vertices;
			myEdges = edges;
			// Positions fill from both ends: i1 is the next free slot at the front and i2 is the
			// first used slot at the back.
			Vertex[] vertices2 = new Vertex[myVertices.Length];
			int i1 = 0;
			int i2 = vertices2.Length;
			for (int i = 0; i < myVertices.Length; i++)
			{
				myVertices[i].tempFlag = false;
			}
			bool changed = true;
			while (changed != false)
			{
				changed = false;
				for (int i = 0; i < myVertices.Length; i++)
				{
					if (i1 == i2)
						return ;
					Vertex v = myVertices[i];
					if (v.tempFlag)
						continue;
					// Counts only vertical links to other vertices that are not yet placed;
					// self-loops and placed neighbours no longer constrain the order.
					bool containsSourceEdge = false;
					bool containsDestinationEdge = false;
					for (int j = 0; j < v.myLinks.Length; j++)
					{
						Link link = v.myLinks[j];
						if (!link.myEdge.isVertical())
							continue;
						if (link.myVertex.tempFlag)
							continue;
						if (link.myVertex == v)
							continue;
						if (link.iDirected > 0)
						{
							containsDestinationEdge = true;
						}
						else
						{
							containsSourceEdge = true;
						}
						if (containsSourceEdge && containsDestinationEdge)
						    break;
					}
					// A vertex with no iDirected <= 0 links goes to the front, and one with no
					// iDirected > 0 links goes to the back. Repeating until a pass places nothing
					// peels off every vertex not held in a cycle.
					if (!containsSourceEdge)
					{
						vertices2[i1] = v;
						v.tempFlag = true;
						v.tempInt = i1;
						i1++;
						changed = true;
					}
					else if (!containsDestinationEdge)
					{
						vertices2[--i2] = v;
						v.tempFlag = true;
						v.tempInt = i2;
						changed = true;
					}
				}
			}
			// Peeling placed every vertex, so this returns without changing any edge.
			if (i1 == i2)
				return ;
			// The remaining vertices are inserted one at a time into a middle block that starts at
			// i1 and holds cycleLength vertices.
			int cycleLength = 0;
			for (int i = 0; i < myVertices.Length; i++)
			{
				Vertex v = myVertices[i];
				if (v.tempFlag)
					continue;
				if (cycleLength == 0)
				{
					vertices2[i1] = v;
					v.tempFlag = true;
					v.tempInt = i1;
					cycleLength++;
					continue;
				}
				int minBalance = System.Int32.MaxValue;
				int minIndex = - 1;
				for (int index = i1; index <= i1 + cycleLength; index++)
				{
					// Balance counts the links to middle-block vertices that would point the wrong
					// way if v sat at index. The index with the fewest wins, ties go to the lowest
					// index, and counting stops once a position can no longer beat the best.
					int balance = 0;
					for (int j = 0; j < v.myLinks.Length; j++)
					{
						Link link = v.myLinks[j];
						if (!link.myEdge.isVertical())
							continue;
						if (link.myVertex == v)
							continue;
						if (!link.myVertex.tempFlag)
							continue;
						int destInd = link.myVertex.tempInt;
						if (i1 <= destInd && destInd < i2)
						{
							if (link.iDirected > 0 == destInd < index)
							{
								balance++;
								if (balance >= minBalance)
								{
									break;
								}
							}
						}
					}
					if (balance < minBalance)
					{
						minBalance = balance;
						minIndex = index;
					}
				}
				// Moves the later middle-block vertices one slot right and updates their tempInt
				// to match.
				for (int ind = i1 + cycleLength - 1; ind >= minIndex; ind--)
				{
					vertices2[ind + 1] = vertices2[ind];
					vertices2[ind + 1].tempInt = ind + 1;
				}
				vertices2[minIndex] = v;
				v.tempFlag = true;
				v.tempInt = minIndex;
				cycleLength++;
			}
			// The remaining vertices must fill exactly the gap between the two peeled ends.
			if (cycleLength != i2 - i1)
			{
				throw new System.SystemException("VCMG001");
			}
			removedEdges = new System.Collections.ArrayList();
			for (int i = 0; i < myEdges.Length; i++)
			{
				Edge edge = myEdges[i];
				if (!edge.isVertical())
					continue;
				if (edge.vertex1 == edge.vertex2)
					continue;
				// After this, every remaining vertical edge runs from a lower tempInt to a higher
				// one, so the vertical edges form no cycle.
				if (edge.vertex1.tempInt > edge.vertex2.tempInt)
				{
					edge.setVertical(false);
					removedEdges.Add(edge);
				}
			}
		}
		
		
		public virtual void  restoreVerticalCycles()
		{
			// Returns at once if no edges have been recorded; clearing the list afterwards makes a
			// second call do nothing.
			if (removedEdges == null)
				return ;
			for (int i = 0; i < removedEdges.Count; i++)
			{
				((Edge) removedEdges[i]).setVertical(true);
			}
			removedEdges = null;
		}
		[System.Diagnostics.DebuggerStepThrough()]
		public new virtual System.Object MemberwiseClone()
		{
			return base.MemberwiseClone();
		}
		
		[System.Diagnostics.DebuggerStepThrough()]
		public override System.String ToString()
		{
			System.String r = this.GetType().FullName + "@" + this.GetHashCode().ToString("x");
			return r;
		}
	}
}
