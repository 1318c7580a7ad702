/*
 * Models a try construct within the tree of exception handling areas. It pairs catch labels with
 * exception types by index and optionally holds a finally handler. The lookups try this area's own
 * handlers first and fall back to the enclosing area through getUp. findReturnTarget records when
 * a return has to pass through the finally handler.
 */
using com.elrevia.velbero;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.@internal.dataflow.tuples;
using java.lang;
namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
	public class JavaTry:ExceptionHandlingArea
	{
		public virtual bool isFinallyUsedByReturn()
		{
			return finallyUsedByReturn;
		}

		/** Performs initialization with given enclosing element of the tree
		*/
		public JavaTry(ExceptionHandlingArea up):base(up)
		{
			finallyUsedByReturn = false;
		}
		
		/** Sets up the catch handlers; a null exception type
		* matches everything.
		*/
		public virtual void  setupHandlers(LabelTuple[] labels, com.elrevia.velbero.apt.AptClass[] exceptionType)
		{
			this.exceptionType = exceptionType;
			this.labels = labels;
		}
		/** Returns the first matching catch handler, else the 'finally'
		* handler unless ignored, else the handler of the enclosing area.
		*/
		public override LabelTuple findHandler(com.elrevia.velbero.apt.AptClass exceptionType, bool ignoreFinally)
		{
			if (this.exceptionType != null)
			{
				for (int i = 0; i < this.exceptionType.Length; i++)
					if (this.exceptionType[i] == null || exceptionType.isDerivedFrom(this.exceptionType[i]))
						return labels[i];
			}

			if (!ignoreFinally && finallyHandler != null)
				return finallyHandler;
			else
			{
				com.elrevia.velbero.@internal.dataflow.flowgraph.ExceptionHandlingArea up2 = getUp();
				if (up2 != null)
					return up2.findHandler(exceptionType, ignoreFinally);
				else
					return null;
			}
		}
		
		/// <summary>
		/// Needs an enclosing area. The enclosing handlers come first, then this area's catch
		/// labels, and the finally handler comes last. Example: two enclosing handlers, three
		/// labels and a finally handler give six entries, with the finally handler at index 5.
		/// </summary>
		public override LabelTuple[] findAllHandlers()
		{
			LabelTuple[] uph = getUp().findAllHandlers();
			int l = uph.Length + (labels == null?0:labels.Length) + (finallyHandler == null?0:1);
			LabelTuple[] tmp = new LabelTuple[l];
			java.lang.System.arraycopy(uph, 0, tmp, 0, uph.Length);
			if (labels != null)
			{
				java.lang.System.arraycopy(labels, 0, tmp, uph.Length, labels.Length);
			}
			if (finallyHandler != null)
				tmp[tmp.Length - 1] = finallyHandler;
			return tmp;
		}
		
		/// <summary>
		/// At the root area the original return label comes back unchanged.
		/// </summary>
		public override LabelTuple findReturnTarget(LabelTuple forReturn)
		{
			if (finallyHandler != null)
			{
				finallyUsedByReturn = true;
				return finallyHandler;
			}
			else
				return getUp().findReturnTarget(forReturn);
		}
		
		public override LabelTuple[] findErrorHandler()
		{
			// Climbs until a MethodExceptionHandlingArea is found, so one must enclose this area.
			ExceptionHandlingArea t = getUp();
			while (!(t is MethodExceptionHandlingArea))
			{
				t = t.getUp();
			}
			MethodExceptionHandlingArea area = (MethodExceptionHandlingArea) t;
			
			if (labels != null)
			{
				com.elrevia.velbero.apt.AptMethod apt_method = area.getMethod();
				// Returns the labels field itself rather than a copy.
				return labels;
			}
			else if (finallyHandler != null)
			{
				LabelTuple[] tmp = new LabelTuple[1];
				tmp[0] = finallyHandler;
				return tmp;
			}
			else
				return getUp().findErrorHandler();
		}
		
		
		/** Replaces the catch handlers by their redirection targets
		* and refines the area bounds.
		*/
		public override void  refineArea()
		{
			// Catch labels are redirected in place before the base class redirects the area bounds
			// and the nested areas.
			if (labels != null)
			{
				for (int i = 0; i < labels.Length; i++)
					labels[i] = labels[i].getRedirection();
			}
			base.refineArea();
		}
		
		public virtual void  setupFinallyHandler(LabelTuple handler)
		{
			finallyHandler = handler;
		}

		private LabelTuple[] labels;
		private LabelTuple finallyHandler;
		private AptClass[] exceptionType;
		
		private bool finallyUsedByReturn;
	}
}
