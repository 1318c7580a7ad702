using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Entity = Elrevia.Together.OpenAPI3.Model.Elements.Entity;
using System.Collections;
using Elrevia.Together.DiagramInteraction;
using Reference = Elrevia.Together.OpenAPI3.Model.Elements.Reference;

namespace Elrevia.Together.DiagramInteraction.Util {


    /// <summary>
    /// Sorts elements based on their numeric 'OrderNumber'.
    /// </summary>
    public class RefOrderSorter : IComparer {
        /// <summary>
        /// Numeric comparison of elements.
        /// The entity with lowest ordernumber will be mapped to the lowest index.
        /// </summary>
        /// <param name="elem1">First entity involved in comparison.</param>
        /// <param name="elem2">Second entity involved in comparison.</param>
        public int Compare (object elem1, object elem2) {
		
		// The same object always compares as 0.
		    if ( elem1 == elem2 ) {
                return 0;
            }
            // Nulls are placed first, matching OrderSorter.
            if ( elem1 == null ) {
                return -1;
            }
            if ( elem2 == null ) {
                return 1;
            }
		
		// RefOrderSorter operates on Reference not their UML property values
		Reference ref1 = elem1 as Reference;
		Reference ref2 = elem2 as Reference;
		
		// Unlike OrderSorter, the value is unboxed directly, so it must be a boxed int; any other
		// type throws InvalidCastException.
		int order1 = (int)ref1.getObjectPropertyValue("OrderNumber");
		int order2 = (int)ref2.getObjectPropertyValue("OrderNumber");
		
		// Statement order stays 0 for references that are not conditional blocks.
		int orderStmt1 = 0;
		int orderStmt2 = 0;

		if ("Conditional Block".Equals(ref1.getUniqueName().getMetaclass())){
		    orderStmt1 = (int)ref1.getObjectPropertyValue("StmtOrderNumber");
		}
		if ("Conditional Block".Equals(ref2.getUniqueName().getMetaclass())){
		    orderStmt2 = (int)ref2.getObjectPropertyValue("StmtOrderNumber");
		}
		
		// Ties on order number fall back to statement order; pairs equal in both
		// compare as 0.
		if (order1 == order2) {
            if (orderStmt1 < orderStmt2){
                return -1;
            }
			return orderStmt1 == orderStmt2 ? 0 : 1;
			
		} else if (order1 <= order2) {
			return -1;
		} else {
			return 1;					
		}
	}
  }

}
