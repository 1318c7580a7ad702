/*
 * Models nested exception-handling regions as a tree held in linked lists: each area points to its
 * parent (up), its first child (down) and its next sibling (next). The constructor pushes a new
 * area onto the front of its parent's child list, so children are listed newest first. setArea
 * gives an area its first and last tuple, and refineArea replaces label ends with their
 * redirections across the whole subtree. Subclasses provide findHandler; the base forms of the
 * other lookups return the shared empty array, the given return label, or false.
 */
using System;

using com.ms.vjsharp.cor;
using Generic=System.Collections.Generic;

namespace com.elrevia.velbero.@internal.dataflow.flowgraph{
	public abstract class ExceptionHandlingArea {
		
		[JavaFlags(28)]
		public static readonly com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple[] emptyArray = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple[0];
		private com.elrevia.velbero.@internal.dataflow.tuples.Tuple first;
		private com.elrevia.velbero.@internal.dataflow.tuples.Tuple last;
		private ExceptionHandlingArea up;
		private ExceptionHandlingArea next;
		private ExceptionHandlingArea down;
		
		/// <summary>
		/// Find the exception handling area for a given exception type.
		/// <p>
		/// If the ignoreFinally parameter is true, it means that
		/// the search has crossed a finally area : the search goes (in this case)
		/// up in the exception tree, while searching for an exception handling of
		/// a more special type.
		/// </summary>
		/// <param name="exceptionType">the type of exception to check against
		/// </param>
		/// <param name="ignoreFinally">a boolean which is true if the finally must be ignored
		/// </param>
		/// <returns> the label of the found exception area, or null if no area is found
		/// in this subtree
		/// </returns>
		[JavaFlags(1024)]
		public abstract com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple findHandler(com.elrevia.velbero.apt.AptClass exceptionType, bool ignoreFinally);

		[JavaFlags(4)]
		public ExceptionHandlingArea(ExceptionHandlingArea up) {
			// With a null parent the area is a root and has no siblings.
			if (up != null)
			{
				this.up = up;
				this.next = up.down;
				up.down = this;
			}
		}

		[JavaFlags(16)]
		public void  setArea(com.elrevia.velbero.@internal.dataflow.tuples.Tuple first, com.elrevia.velbero.@internal.dataflow.tuples.Tuple last){
			this.first = first;
			this.last = last;
		}

		[JavaFlags(16)]
		public ExceptionHandlingArea getUp(){
			return up;
		}
		
		[JavaFlags(16)]
		public ExceptionHandlingArea getNext(){
			return next;
		}
		
		[JavaFlags(16)]
		public ExceptionHandlingArea getDown(){
			return down;
		}
		
		[JavaFlags(16)]
		public com.elrevia.velbero.@internal.dataflow.tuples.Tuple getFirst(){
			return first;
		}
		
		[JavaFlags(16)]
		public com.elrevia.velbero.@internal.dataflow.tuples.Tuple getLast(){
			return last;
		}
		
		[JavaFlags(0)]
		virtual public com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple[] findAllHandlers(){
			return emptyArray;
		}
		
		[JavaFlags(0)]
		virtual public com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple findReturnTarget(com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple forReturn){
			// The base form passes the return label through unchanged.
			return forReturn;
		}
		
		/// <summary>
		/// Where a break or continue to target goes; the base form passes the target through unchanged.
		/// </summary>
		virtual public com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple findBranchTarget(com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple target){
			return target;
		}
		
		[JavaFlags(0)]
		virtual public com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple[] findErrorHandler(){
			return emptyArray;
		}
		
		[JavaFlags(0)]
		virtual public void  refineArea(){
			// Only label tuples are redirected; children are refined after their parent.
			first = findRedirection(first);
			last = findRedirection(last);
			for (ExceptionHandlingArea child = down; child != null; child = child.next)
				child.refineArea();
		}
		
		virtual public bool errorsCatched(){
			return false;
		}
		
		[JavaFlags(12)]
		public static com.elrevia.velbero.@internal.dataflow.tuples.Tuple findRedirection(com.elrevia.velbero.@internal.dataflow.tuples.Tuple t){
			// Any other tuple, and null, is returned unchanged.
			if (t is com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple)
				return ((com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple) t).getRedirection();
			return t;
		}

		[JavaFlags(4227077)]
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		virtual public object  MemberwiseClone(){
			com.ms.vjsharp.lang.ObjectImpl.clone((object) this);
			return base.MemberwiseClone();
		}
		
		[JavaFlags(4227073)]
		public override String  ToString(){
			return com.ms.vjsharp.lang.ObjectImpl.jloToString((object) this);
		}
	}
}
