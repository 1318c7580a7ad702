using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Entity = Elrevia.Together.OpenAPI3.Model.Elements.Entity;
using System.Collections;

namespace Elrevia.Together.DiagramInteraction.Util {


    /// <summary>
    /// Sorts elements based on their numeric 'OrderNumber'.
    /// </summary>
    public class OrderSorter : IComparer {
        /// <summary>
        /// Numeric comparison of elements.
        /// The entity with lowest ordernumber will be mapped to the lowest index.
        /// </summary>
        /// <param name="elem1">First entity involved in comparison.</param>
        /// <param name="elem2">Second entity involved in comparison.</param>
        public int Compare (object elem1, object elem2) {
		
		    // Reference equality, so the same object (or two nulls) yields 0 without further
		    // comparison.
		    if ( elem1 == elem2 ) {
                return 0;
            }
            // A null element sorts before every non-null element.
            if ( elem1 == null ) {
                return -1;
            }
            if ( elem2 == null ) {
                return 1;
            }
		
		
		// OrderSorter operates on UML entities.
		Entity entity1 = elem1 as Entity;
		Entity entity2 = elem2 as Entity;

		// The property value is converted, so a numeric string also works; a missing value would
		// convert to 0.
		int order1 = Convert.ToInt32(entity1.getPropertyValue("OrderNumber"));
		int order2 = Convert.ToInt32(entity2.getPropertyValue("OrderNumber"));
		
		int orderStmt1 = 0;
		int orderStmt2 = 0;

		// Only conditional blocks carry a statement order; all other entities use 0 as
		// tie-breaker.
		if ("Conditional Block".Equals(entity1.getUniqueName().getMetaclass())){
		    orderStmt1 = Convert.ToInt32(entity1.getPropertyValue("StmtOrderNumber"));
		}
		if ("Conditional Block".Equals(entity2.getUniqueName().getMetaclass())){
		    orderStmt2 = Convert.ToInt32(entity2.getPropertyValue("StmtOrderNumber"));
		}
		
		// Compare returns 0 only when both order number and statement order are equal.
		if (order1 == order2) {
            // On equal order numbers the lower statement order comes first, e.g. order 3/stmt 1
            // before order 3/stmt 2; equal pairs return 0.
            if (orderStmt1 < orderStmt2){
                return -1;
            }
            if (orderStmt1 == orderStmt2){
                return 0;
            }
			return 1;
			
		} else if (order1 <= order2) {
			return -1;
		} else {
			return 1;					
		}
	}
  }

}
