using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Entity = Elrevia.Together.OpenAPI3.Model.Elements.Entity;
using System.Collections;

namespace Elrevia.Together.DiagramInteraction.Util {


    /// <summary>
    /// Sorts elements based on their numeric 'ChainNumber'.
    /// </summary>
    public class ChainSorter : IComparer {
        /// <summary>
        /// Numeric comparison of elements.
        /// The entity with lowest chainNumber will be mapped to the lowest index.
        /// </summary>
        /// <param name="elem1">First entity involved in comparison.</param>
        /// <param name="elem2">Second entity involved in comparison.</param>
        public int Compare (object elem1, object elem2) {
		
			// The same object always compares equal.
		    if ( elem1 == elem2 ) {
                return 0;
            }
            // A null element sorts before any entity.
            if ( elem1 == null ) {
                return -1;
            }
            if ( elem2 == null ) {
                return 1;
            }
		
		// ChainSorter operates on UML entities.
		Entity entity1 = elem1 as Entity;
		Entity entity2 = elem2 as Entity;
		
		// Entities share one chain number scale; the lowest chain number takes the lowest index.
		int chain1 = Convert.ToInt32(entity1.getPropertyValue("ChainNumber"));
		int chain2 = Convert.ToInt32(entity2.getPropertyValue("ChainNumber"));
		
		// Equal chain numbers compare equal, so the result does not depend on argument order.
		if (chain1 < chain2) {
			return -1;
		} else if (chain1 > chain2) {
			return 1;					
		} else {
			return 0;
		}
	}
  }
}
