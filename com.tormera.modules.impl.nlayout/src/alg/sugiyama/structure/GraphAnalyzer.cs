/*
 * Groups a graph's vertices into subsets with a stack-driven depth-first search that collapses
 * each cycle it finds into one merged vertex list. extractStronglyConnoctedSubsets builds working
 * maps keyed by vertex id and starts a search from each vertex. searchComponents walks and
 * contracts through those shared maps with the help of getActiveIncidentVertices and unite. Each
 * distinct merged list is then stored under a freshly generated id, and the result is printed to
 * standard output and returned.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Collections;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.nlayout.geometry;
using com.tormera.modules.nlayout.graph;


namespace com.tormera.modules.impl.nlayout.alg.sugiyama.structure {
    public abstract class GraphAnalyzer {
        public static java.util.TreeMap extractStronglyConnoctedSubsets(Graph graph) {
            java.util.TreeMap sccs = new java.util.TreeMap();
            // An empty graph yields an empty map without building any working state.
            if (graph.isEmpty()) {
                return sccs;
            }
            // components holds each vertex's current group (one list shared by all members once
            // merged), active the vertices not yet finished, incident the neighbours still to
            // explore, and visited whether the search has reached a vertex.
            java.util.TreeMap components = new java.util.TreeMap();
            java.util.Stack stack = new java.util.Stack();
            java.util.TreeMap visited = new java.util.TreeMap();
            java.util.TreeMap incident = new java.util.TreeMap();
            java.util.TreeMap active = new java.util.TreeMap();
            for (java.util.Iterator iterator = graph.verticesIds(); iterator.hasNext();) {
                GraphElementId id = (GraphElementId)iterator.next();
                Vertex vertex = graph.getVertex(id);
                java.util.ArrayList arraylist = new java.util.ArrayList();
                arraylist.add(vertex);
                components.put(id, arraylist);
                active.put(id, vertex);
                incident.put(id, graph.getIncidentVertices(id));
                visited.put(id, java.lang.Boolean.FALSE);
            }

            // The search runs in the loop's update clause, after each start vertex has been marked
            // visited and pushed.
            for (java.util.Iterator iterator1 = graph.verticesIds(); iterator1.hasNext(); com.tormera.modules.impl.nlayout.alg.sugiyama.structure.GraphAnalyzer.searchComponents(components, active, incident, stack, graph, visited)) {
                GraphElementId startId = (GraphElementId)iterator1.next();
                visited.put(startId, java.lang.Boolean.TRUE);
                stack.push(graph.getVertex(startId));
            }

            for (java.util.Iterator iterator2 = components.keySet().iterator(); iterator2.hasNext(); ) {
                GraphElementId componentId = (GraphElementId)iterator2.next();
                java.util.ArrayList arraylist1 = (java.util.ArrayList)components.get(componentId);
                if (arraylist1 == null) {
                    continue;
                }
                // Members of a merged group point at the same list, so after it is recorded once
                // under a new id from getGrayId, each member's entry is set to null and later keys
                // of that group are skipped. For example, group [a, c] is stored when key a comes
                // up, and c's entry is nulled.
                sccs.put(graph.getIdGenerator().getGrayId(), arraylist1);

                for (int index = 0; index < arraylist1.size(); index++) {
                    components.put((((GraphElement)((Vertex)arraylist1.get(index)))).getId(), null);
                }
            }
            com.tormera.modules.impl.nlayout.alg.sugiyama.structure.GraphAnalyzer.printSccs(sccs);
            return sccs;
        }
        private static void searchComponents(java.util.TreeMap components, java.util.TreeMap active, java.util.TreeMap incident, java.util.Stack stack, Graph graph, java.util.TreeMap visited) {
            // An empty stack ends this branch of the search.
            if (((java.util.Vector)stack).isEmpty()) {
                return;
            }
            Vertex vertex = (Vertex)stack.peek();
            GraphElementId vertexId = ((GraphElement)vertex).getId();
            // A vertex with no active neighbours left is finished: it leaves the active set and
            // the stack, and the search continues from the vertex below it.
            java.util.ArrayList arraylist = com.tormera.modules.impl.nlayout.alg.sugiyama.structure.GraphAnalyzer.getActiveIncidentVertices(incident, active, vertexId);
            if (arraylist.size() == 0) {
                active.remove(vertexId);
                stack.pop();
                com.tormera.modules.impl.nlayout.alg.sugiyama.structure.GraphAnalyzer.searchComponents(components, active, incident, stack, graph, visited);
                return;
            }
            Vertex vertex1 = null;
            Vertex vertex2 = null;
            GraphElementId identification = null;
            GraphElementId identification1 = null;
            for (java.util.Iterator iterator = arraylist.iterator(); iterator.hasNext();) {
                vertex1 = (Vertex)iterator.next();
                identification = ((GraphElement)vertex1).getId();
                // Reaching an already visited neighbour closes a cycle: stack entries are popped
                // until that neighbour itself comes off, and each popped vertex's neighbours and
                // group are merged into the neighbour's entries.
                if (((java.lang.Boolean)visited.get(identification)).booleanValue()) {
                    bool flag;
                    // The condition is checked after each pop, so the loop stops once the popped
                    // id compares equal to the neighbour's id; if the stack empties first, the
                    // search returns.
                    for (flag = true; flag; flag = com.ms.vjsharp.util.Utilities.callCompareTo((java.lang.Comparable)identification1, identification) != 0) {
                        if (((java.util.Vector)stack).isEmpty()) {
                            return;
                        }
                        vertex2 = (Vertex)stack.pop();
                        identification1 = ((GraphElement)vertex2).getId();
                        active.remove(identification1);
                        incident.put(identification, com.tormera.modules.impl.nlayout.alg.sugiyama.structure.GraphAnalyzer.unite((java.util.ArrayList)incident.get(identification1), (java.util.ArrayList)incident.get(identification)));
                        java.util.ArrayList arraylist2 = com.tormera.modules.impl.nlayout.alg.sugiyama.structure.GraphAnalyzer.unite((java.util.ArrayList)components.get(identification), (java.util.ArrayList)components.get(identification1));
                        components.put(identification, arraylist2);
                    }

                    // Each member's entry is pointed at the merged list; the final assembly relies
                    // on this to record each group once.
                    java.util.ArrayList arraylist1 = (java.util.ArrayList)components.get(identification);
                    for (int index = 0; index < arraylist1.size(); index++) {
                        components.put((((GraphElement)((Vertex)arraylist1.get(index)))).getId(), arraylist1);
                    }

                    // The merged vertex drops the current vertex from its neighbours, then the
                    // neighbour, popped last, goes back on the stack and into the active set to
                    // stand for the contracted cycle.
                    ListUtil.remove((java.util.ArrayList)incident.get(identification), vertex1);
                    stack.push(vertex2);
                    active.put(identification1, vertex2);
                    com.tormera.modules.impl.nlayout.alg.sugiyama.structure.GraphAnalyzer.searchComponents(components, active, incident, stack, graph, visited);
                    continue;
                }
                // An unvisited neighbour is entered: it is pushed and marked, and the connection
                // is removed from both vertices' incident lists so it is not followed again from
                // either side.
                stack.push(vertex1);
                visited.put(identification, java.lang.Boolean.TRUE);
                ListUtil.remove((java.util.ArrayList)incident.get(identification), vertex);
                ListUtil.remove((java.util.ArrayList)incident.get(vertexId), vertex1);
                com.tormera.modules.impl.nlayout.alg.sugiyama.structure.GraphAnalyzer.searchComponents(components, active, incident, stack, graph, visited);
            }
        }
        private static java.util.ArrayList getActiveIncidentVertices(java.util.TreeMap incident, java.util.TreeMap active, GraphElementId id) {
            // Builds a new list of only the incident vertices still in the active set, separate
            // from the stored incident list that the search later edits.
            java.util.ArrayList arraylist = (java.util.ArrayList)incident.get(id);
            java.util.ArrayList arraylist1 = new java.util.ArrayList();
            for (java.util.Iterator iterator = arraylist.iterator(); iterator.hasNext();) {
                Vertex vertex = (Vertex)iterator.next();
                if (active.containsKey((((GraphElement)vertex)).getId())) {
                    arraylist1.add(vertex);
                }
            }

            return arraylist1;
        }
        /// <summary>
        /// The result keeps first's elements in order, then appends each element of second that
        /// contains does not find; [a, b] and [b, c] give [a, b, c].
        /// </summary>
        private static java.util.ArrayList unite(java.util.ArrayList first, java.util.ArrayList second) {
            java.util.ArrayList arraylist = new java.util.ArrayList();
            ListUtil.addAll(arraylist, first);
            for (java.util.Iterator iterator = second.iterator(); iterator.hasNext();) {
                Object obj = (Object)iterator.next();
                if (arraylist.contains(obj)) {
                    continue;
                }
                arraylist.add(obj);
            }

            return arraylist;
        }
        private static void printSccs(java.util.TreeMap sccs) {
            // Writes each group as its id followed by its member ids, each followed by a comma and
            // space, one group per line.
            java.lang.StringBuffer buffer = new java.lang.StringBuffer("sccs:\n");
            for (java.util.Iterator iterator = sccs.keySet().iterator(); iterator.hasNext();) {
                GraphElementId id = (GraphElementId)iterator.next();
                buffer.append(id);
                buffer.append(": ");
                java.util.ArrayList arraylist = (java.util.ArrayList)sccs.get(id);
                for (int index = 0; index < arraylist.size(); index++) {
                    buffer.append(((GraphElement)((Vertex)arraylist.get(index))).getId());
                    buffer.append(", ");
                }

                buffer.append("\n");
            }

            java.lang.System.@out.println(buffer.ToString());
        }
        
        public GraphAnalyzer() {
        }
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227076)]
        public virtual object MemberwiseClone() {
            com.ms.vjsharp.lang.ObjectImpl.clone((object)this);
            object copy = base.MemberwiseClone();
            return copy;
        }

        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override string ToString() {
            string text = com.ms.vjsharp.lang.ObjectImpl.jloToString((object)this);
            return text;
        }
    }
}
