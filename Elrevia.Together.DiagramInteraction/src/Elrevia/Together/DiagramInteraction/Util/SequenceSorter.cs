using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Entity = Elrevia.Together.OpenAPI3.Model.Elements.Entity;
using System.Collections;

namespace Elrevia.Together.DiagramInteraction.Util {

    /// <summary>
    /// Sorts elements based on their sequence number
    /// </summary>
    public class SequenceSorter : IComparer {
        /// <summary>
        /// Comparison of sequence numbers
        /// </summary>
        /// <param name="elem1">First message involved in comparison.</param>
        /// <param name="elem2">Second message involved in comparison.</param>
        public int Compare (object elem1, object elem2) {
		
		// Don't let compare return 0 unless they are the same object.
		    if ( elem1 == elem2 ) {
                return 0;
            }
            // A null message sorts before all others.
            if ( elem1 == null ) {
                return -1;
            }
            if ( elem2 == null ) {
                return 1;
            }
		
		Entity entity1 = elem1 as Entity;
		Entity entity2 = elem2 as Entity; 
		
        // Sequence numbers are hierarchical, e.g. 1.2.3 is held as {1, 2, 3}.
        int[] sequence1 = InteractionModelUtil.GetMessageSequenceNumber(entity1);
        int[] sequence2 = InteractionModelUtil.GetMessageSequenceNumber(entity2);
    
		// The sign of the result follows the sequence number comparison, which decides the message
		// order.
		return InteractionModelUtil.CompareSequenceNumbers(sequence1, sequence2);		
    }
  }
}
