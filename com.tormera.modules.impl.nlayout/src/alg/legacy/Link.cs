/*
 * Holds an edge, a vertex and an integer direction value together; the constructors are its only
 * logic.
 */
namespace com {
    namespace tormera {

        namespace modules {

            namespace impl {

                namespace nlayout {

                    namespace alg {

                        namespace legacy {

                            sealed public partial class Link {
                                /// <summary>
                                /// myEdge and iDirected are public and set only by the constructors
                                /// here; iDirected stays 0 after the parameterless constructor.
                                /// </summary>
                                public Edge myEdge;
                                public int iDirected;

                                public Link() {
                                    this.myVertex = null;
                                    this.myEdge = null;
                                }

                                /// <summary>
                                /// Stores the given vertex, edge and direction value unchanged.
                                /// </summary>
                                public Link(Vertex v, Edge e, int i_Directed) {
                                    this.myVertex = null;
                                    this.myEdge = null;

                                    this.myVertex = v;
                                    this.myEdge = e;
                                    this.iDirected = i_Directed;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
