/*
 * Splits edges that span more than one level into chains of zero-sized dummy vertices, one per
 * intermediate level, so that each segment joins adjacent levels, and merges the chains back
 * afterwards. createDummyVertices works on the arrays passed to start, and removeDummyVertices
 * undoes only what creation counted; getVertices and getEdges return whichever arrays are current.
 * Creation appends dummies and new segment edges to copies of the arrays and rewires the links.
 * Removal folds each chain's points, icons and group back into its original edge and returns the
 * saved arrays. getOrigin maps a dummy back to its original edge.
 */
#region Java to C# Import Directives
using System;

using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

using com.tormera.modules.impl.nlayout.alg.legacy.service.layout;
#endregion

namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
public sealed partial class DummyVerticesManager
{
	/// <summary>
	/// The arrays returned by getEdges: the caller's array before createDummyVertices, the extended
	/// copy afterwards, and the saved original again after removeDummyVertices.
	/// </summary>
	private Edge[] currentEdges;
	
	/// <summary>
	/// Original edge array, kept while the extended copy is in use; it is set only when at least
	/// one dummy is created.
	/// </summary>
	private Edge[] savedEdges;
	
	private int dummyCount;
	/// <summary>
	/// Resets the dummy count but leaves the saved arrays alone; createDummyVertices and
	/// removeDummyVertices work on what is passed here.
	/// </summary>
	public void  start(Vertex[] vertices, Edge[] edges)
		{
		currentVertices = vertices;
		currentEdges = edges;
		dummyCount = 0;
	}
	/// <summary>
	/// Both arrays grow by the same count, because each dummy adds one vertex and one edge. An edge
	/// from level 1 to level 4 gets dummies on levels 2 and 3 and is split into three segments; the
	/// first reuses the original edge object and the other two are new. Originals keep their
	/// indices and new items fill the tail in creation order.
	/// </summary>
	public void  createDummyVertices()
		{
		int dvCount = countDummyVertices();
		if (dvCount == 0)
			return ;

		{
			Vertex[] newVertices = new Vertex[currentVertices.Length + dvCount];
			{
				
				int i;
				for (i = 0; i < currentVertices.Length; i++)
					newVertices[i] = currentVertices[i];
			}
			;
			savedVertices = currentVertices;
			currentVertices = newVertices;
		}
		;
		{
			Edge[] newEdges = new Edge[currentEdges.Length + dvCount];
			{
				
				int i;
				for (i = 0; i < currentEdges.Length; i++)
					newEdges[i] = currentEdges[i];
			}
			;
			savedEdges = currentEdges;
			currentEdges = newEdges;
		}
		;

		int createdEdges = 0;
		int createdVertices = 0;

		{
			int i;
			for (i = 0; i < currentEdges.Length - dvCount; i++)
			{
				Edge edge = currentEdges[i];
				Vertex v1 = edge.vertex1;
				Vertex v2 = edge.vertex2;
				int l1 = v1.level;
				int l2 = v2.level;

				// Vertices at level -1 get no dummies, matching countDummyVertices so that the
				// final count check holds.
				if (l1 == - 1 || l2 == - 1)
					continue;

				int dist = System.Math.Abs(l1 - l2);

				// does edge pass over at least one level ?
				if (dist > 1)
				{
					// create DUMMY vertices

					// get direction (-1 or +1)
					int dir = l2 <= l1?- 1:1;

					// create DUMMY vertices for each individual level
					{
						int ll;
						for (ll = l1 + dir; ll != l2; ll += dir)
						{
							Vertex newVertex = new Vertex();
							{
								newVertex.setWidth(0);
								newVertex.setHeight(0);
							}
							;
							{
								newVertex.isDummy = true;
							}
							;
							newVertex.level = ll;
							// Slot 0 holds the link toward the next vertex along the chain and
							// slot 1 the link back; removeDummyVertices and getOrigin follow these
							// slots.
							newVertex.myLinks = new Link[2];

							newVertex.setSelected(v1.isSelected() || v2.isSelected());

							currentVertices[currentVertices.Length - dvCount + createdVertices] = newVertex;
							createdVertices++;
						}
					}

					// adjust trigger of vertical edge for flag fGroupable
					int iF = !edge.isGroupable()?l1 + dir * ((dist - 1) / 2):l2 - dir;

					// Icons move off the original edge: medium icons go to the segment starting at
					// level iF, right icons to the one starting at iL. For levels 1 to 4, iL is 3,
					// and iF is 2 for a non-groupable edge or 3 for a groupable one. When iF
					// equals l1, as for a non-groupable edge spanning two levels, medium icons
					// stay on the original edge.
					int iL = l2 - dir;

					// Points one before this edge's first dummy, so currentVertices[dvi + 1] is the next dummy;
					// currentVertices[dvi] is unused while ll == l1.
					int dvi = currentVertices.Length - dvCount + createdVertices - dist;

					for (int ll = l1; ll != l2; ll += dir)
					{
						Vertex vR = ll == l1?v1:currentVertices[dvi];          // the dumy vertex before the edge segment
						Vertex vR1 = ll == l2 - dir?v2:currentVertices[dvi + 1]; // the dumy vertex after the edge segment

						Edge edgeR;
						if (ll == l1)
							edgeR = edge;           // alread existing edge divided by the DUMMY vertices
						else
						{
							edgeR = new Edge();
							edgeR.setVertical(edge.isVertical());
							edgeR.setGroupId(edge.getGroupId());

							currentEdges[currentEdges.Length - dvCount + createdEdges] = edgeR;
							createdEdges++;
						}

						edgeR.vertex1 = vR;
						edgeR.vertex2 = vR1;

						Link link = null;

						// save it to 'myVertices'...
						if (vR == v1)
						{
							// The real endpoints keep their own Link objects, found by the
							// original edge and redirected to the first or the last segment.
							link = findLink(v1, edge);
						}
						else
						{
							link = new Link();
							vR.myLinks[0] = link;
						}
						link.myVertex = vR1;
						link.myEdge = edgeR;
						link.iDirected = 1;

						// save it on 'myVertices' ...
						if (vR1 == v2)
						{
							link = findLink(v2, edge);
						}
						else
						{
							link = new Link();
							vR1.myLinks[1] = link;
						}
						link.myVertex = vR;
						link.myEdge = edgeR;
						link.iDirected = - 1;

						// Move icons for not directed lines
						if (edge != edgeR)
						{
							if (ll == iF || ll == iL)
							{
								for (int k = 0; k < edge.getIconCount(); k++)
								{
									Icon icon = edge.getIconAt(k);
									int horPos = icon.getHorPos();
									if ((horPos == Icon.ICON_HOR_MEDIUM && ll == iF || horPos == Icon.ICON_HOR_RIGHT && ll == iL))
									{
										// k is stepped back because deleting shifts the later
										// icons down one place.
										edge.deleteIconAt(k);
										k--;
										edgeR.addIcon((LayoutIcon)icon);
									}
								}
							}
						}

						dvi++;
					}
				}
			}
		}
		;

		// Every dummy must come with exactly one new edge, and both counts must match the
		// precomputed total.
		if (createdVertices != dvCount || createdEdges != dvCount)
		{
                throw new java.lang.RuntimeException("DVM001");
		}

		dummyCount = dummyCount + createdVertices;
	}
	
	/// <summary>
	/// Walks each chain from its head segment, the one from a real vertex into a dummy, merging the
	/// following segments' points, icons and group into the head edge, which is the original edge
	/// object. The two real end vertices are then linked to it directly and the original arrays are
	/// restored.
	/// </summary>
	public void  removeDummyVertices()
		{
		if (dummyCount == 0)
			return ;

		{
			int i;
			for (i = 0; i < currentEdges.Length; i++)
			{
				if (!currentEdges[i].vertex2.isDummy || currentEdges[i].vertex1.isDummy)
					continue;

				{
					Edge e = currentEdges[i];

					Vertex v1 = e.vertex1;
					Vertex v2 = e.vertex2;

					Vertex v = null;
					Vertex v0 = null;

					v = v2;
					while (v.isDummy)
					{
						Edge e2 = v.myLinks[0].myEdge;

						// The joint point is appended only when it differs from the head edge's
						// current last point, so a shared bend is not duplicated.
						Point p = e2.getPointAt(0), p2 = e.getPointAt(e.getPointCount() - 1);
						if (p.x != p2.x || p.y != p2.y)
							e.addPoint((LayoutPoint)p);

						{
							int k;
							for (k = 1; k < e2.getPointCount(); k++)
							{
								Point p3 = e2.getPointAt(k);
								e.addPoint((LayoutPoint)p3);
							}
						}
						;

						{
							int k;
							for (k = 0; k < e2.getIconCount(); k++)
							{
								Icon icon = e2.getIconAt(k);
								e.addIcon((LayoutIcon)icon);
								// Segment indices are rebased: if e has 6 points after appending
								// and e2 has 4, e2's segment 0 becomes 6-4+0 = 2, which starts at
								// the point matching e2's first point.
								if (icon.getSegment() != - 1)
									icon.setSegment(e.getPointCount() - e2.getPointCount() + icon.getSegment());
							}
						}
						;

						// An edge may hold only one group; e takes over the segment's group and
						// replaces the segment inside that group's edge list.
						if (e2.myGroup != null)
						{
							if (e.myGroup != null)
                                throw new java.lang.RuntimeException("DVM002");

							{
								e.myGroup = e2.myGroup;
								Edge[] edges = e2.myGroup.myEdges;
								int k;
								for (k = 0; k < edges.Length; k++)
								{
									if (edges[k] == e2)
									{
										{
											edges[k] = e;
										}
										;
										break;
									}
								}
								if (k == edges.Length)
									throw new java.lang.RuntimeException("DVM003");
							}
							;
						}

						v0 = v;
						v = v.myLinks[0].myVertex;
					}

					e.vertex2 = v;

					Link link = findLink(v1, e);
					link.myVertex = v;
					link.myEdge = e;

					// v's back link still refers to the last segment edge, reached through v0, the
					// last dummy in the chain.
					link = findLink(v, v0.myLinks[0].myEdge);
					link.myVertex = v1;
					link.myEdge = e;
				}
				;
			}
		}
		;

		currentVertices = savedVertices;
		currentEdges = savedEdges;
		dummyCount = 0;
	}
	
	public Vertex[] getVertices()
		{
		Vertex[] _ret = currentVertices;
		return _ret;
	}
	
	public Edge[] getEdges()
		{
		Edge[] _ret = currentEdges;
		return _ret;
	}
	
	public int getDummyVerticeCount()
		{
		int _ret = dummyCount;
		return _ret;
	}
	
	/// <summary>
	/// Follows each dummy's back link in slot 1 until a non-dummy vertex is reached; that last link
	/// carries the first segment, which is the original edge object. Throws when the argument is
	/// not a dummy.
	/// </summary>
	public static Edge getOrigin(Vertex v)
		{
		if (!v.isDummy)
			throw new java.lang.RuntimeException("DVM004");

			Vertex v0 = null;
			Link l = null;

		// goto end of multiple edge ...
		v0 = v;
		while (v0.isDummy)
		{
			l = v0.myLinks[1];
			v0 = l.myVertex;
		}

		Edge _ret = l.myEdge;
				return _ret;
	}
	
	/// <summary>
	/// An edge spanning dist levels needs dist-1 dummies; levels 1 and 4 give 2.
	/// </summary>
	private int  countDummyVertices()
		{
		int ret = 0;
		{
			int i;
			for (i = 0; i < currentEdges.Length; i++)
			{
				Vertex v1 = currentEdges[i].vertex1;
				Vertex v2 = currentEdges[i].vertex2;
				int l1 = v1.level;
				int l2 = v2.level;

				// It can happen because the levels assigner must finish its method even if
				// is unable to fit all the edges to a corresponding "level" - in this case 
				// [-1] value is assigned.
				if (l1 == - 1 || l2 == - 1)
					continue;

				int dist = System.Math.Abs(l1 - l2);

				// does edge pass over at least one level ?
				if (dist > 1)
				{
					ret += dist - 1;
				}
			}
		}
		;
		int _ret = ret;
		return _ret;
	}
	/// <summary>
	/// Returns the first link of v whose edge is e.
	/// </summary>
	private static Link findLink(Vertex v, Edge e)
		{
			Link[] links = v.myLinks;
			int i;
			for (i = 0; i < links.Length; i++)
			{
				if (links[i].myEdge == e)
					break;
			}
		Link _ret = links[i];
		return _ret;
	}

	public DummyVerticesManager() {
		currentVertices = null;
		currentEdges = null;
		savedVertices = null;
		savedEdges = null;
		dummyCount = 0;
}
	
public System.Object MemberwiseClone()
{
	com.ms.vjsharp.lang.ObjectImpl.clone(this);
	System.Object tempObject;
	tempObject = base.MemberwiseClone();
	return tempObject;
}
	
	public override System.String ToString()
	{
		System.String tempString;
		tempString = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		return tempString;
	}
}
}
