using System;

namespace com.tormera.modules.nlayout.graph
{
	/// <summary>
	/// GraphSubset gives an abstraction to a parent case.
	/// </summary>
	public abstract class GraphSubset
	{

		/// <summary> Possible 'someCase' returned value.</summary>
		public const System.SByte VERTEX_CASE = 1;
		
		/// <summary>Possible 'someCase' returned value.</summary>
		public const System.SByte SIMPLE_EDGE_CASE = 2;
		
		/// <summary>Possible 'someCase' returned value.</summary>
		public const System.SByte SEMI_EDGE_CASE = 4;
		
		/// <summary>Possible 'someCase' returned value.</summary>
		public const System.SByte EDGE_CASE = SIMPLE_EDGE_CASE;
		
		/// <summary>
		/// Tells whether the case specified is inane in this parent instance.
		/// </summary>
		/// <param name="someCase">
		/// the case for which the validity in this instance to be checked.
		/// </param>
		/// <returns>
		/// the result of testing.
		/// </returns>
		public abstract System.Boolean isInane(System.SByte someCase);
		/// <summary>
		/// Tells whether the current parent instance contains something.
		/// </summary>
		/// <returns>
		/// the test result of for this.
		/// </returns>
		public abstract System.Boolean isEmpty();

		/// <summary>
		/// Sets 'initArray' as the array of its wrapped objects.
		/// </summary>
		/// <param name="initArray">
		/// the new arrray of its wrapped object.
		/// </param>
		/// <param name="someCase">the case of the array sent.</param>
		public abstract void  set(java.util.ArrayList initArray , System.SByte someCase);
		
		/// <summary>
		/// Gets the underlying Iterator to this object
		/// the iterator iterates over all elements of the sent type</summary>
		/// <param name="someCase">
		/// the case of the array sent.
		/// Note: Ownership - the client does NOT keep any reference to the
		/// iterator when this returns.
		/// </param>
        public abstract java.util.Iterator get(System.SByte someCase);

        /// <summary>
        /// Gets the wrappeed element with the specified element id
        /// </summary>
		/// <param name="elementId">
		/// the id of the elementa which is looked
		/// </param>
		/// <param name="someCase">
		/// the case the element to be returned
		/// </param>
		/// <returns>
		/// The searched element or <code>null</code>
		/// if the specified parametwers are inane for 'this' instance .
		/// Ownership - the client doesn't own any reference to the result.
		/// </returns>
		public abstract GraphElement get(com.tormera.modules.nlayout.identification.GraphElementId elementId , System.SByte someCase);
		
		/// <summary>Tells whether '<em>this</em>' access has a given element.</summary>
		/// <param name="elementId">the id of the element in <em>'this graph'</em></param>
		/// <param name="someCase">the case of the element</param>
		/// <returns>True if the element exists in this graph.</returns>
		public abstract System.Boolean contains(com.tormera.modules.nlayout.identification.GraphElementId elementId , System.SByte someCase);
		
		/// <summary>Gets how many elements of 'something' case is wrapped</summary>
		/// <param name="someCase">
		/// the case of the the object to be counted.
		/// </param>
		public abstract System.Int32 getSize(System.SByte someCase);
		
		/// <summary>
		/// Adds a given element of a given 'someCase' to its everything wrapped object.
		/// In this way all references of the sent element will be modified to this instance.
		/// </summary>
		/// <param name="element">
		/// the element to be added
		/// </param>
		/// <param name="someCase">
		/// the someCase the element should be wrapped
		/// </param>
		public abstract void  addTo(GraphElement element, System.SByte someCase);
		/// <summary>Adds a given element of a given 'someCase' to 
		/// its everything wrapped object.
		/// In this way all references of the sent element will be modified 
		/// to this instance.
		/// </summary>
		/// <param name="element">
		/// the element to be added</param>
        public abstract void addTo(GraphElement element);
		/// <summary>Adds all sent elements of a given 'someCase' to its everything wrapped object
		/// In this way for all the elements cach references will be modified to this isntnace
		/// Ownership - the client does NOT own any reference to the 
		/// added elements in the list.
		/// </summary>
		/// <param name="elements">
		/// the list of the element to be added
		/// Ownership - the client does NOT own any reference to the 
		/// element after the invocation.
		/// </param>
		/// <param name="someCase">
		/// the somecase the list of the gelements sent has
		/// </param>
		public abstract void  addAllTo(java.util.ArrayList elements, System.SByte someCase);
		
		/// <summary>
		/// Removes a given element of a given case from its EM wrapped object and sets the corresponding 
		/// pointers to null.
		/// </summary>
		/// <param name="element">
		/// the element to be removed
		/// </param>
		/// <param name="someCase">
		/// the someCase the element is wrapped
		/// </param>
        public abstract void removeFrom(GraphElement element, System.SByte someCase);
		
		/// <summary>
		/// Replenishes the reference list of 'this' object from the sent parameter.
		/// In this way all elements of the sent object will be added to 'this' object, 
		/// or if an element of the sent object is already in this object it won't be 
		/// added again.</summary>
        public abstract void replenish(GraphSubset replenisher);
		/// <summary>Tells whether a given case is valid.</summary>
		/// <param name="someCase">
		/// the request case
		/// </param>
		/// <returns>
		/// whether or not the case is valid
		/// </returns>
		public static System.Boolean caseIsValid(System.SByte someCase)
		{
			// EDGE_CASE has the same value as SIMPLE_EDGE_CASE, so it is also accepted here; any
			// value other than 1, 2 or 4 is rejected.
			System.Boolean ret_val = someCase == VERTEX_CASE || someCase == SIMPLE_EDGE_CASE || someCase == SEMI_EDGE_CASE;
			return ret_val;
		}
	}
}
