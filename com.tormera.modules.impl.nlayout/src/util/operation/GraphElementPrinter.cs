/*
 * Prints an object as the id of a graph element, so lists and maps of graph elements can be shown
 * through CollectionUtil's print methods.
 */
namespace com.tormera.modules.impl.nlayout.util.operation
{
	using GraphElement	= com.tormera.modules.nlayout.graph.GraphElement;
	using ObjectImpl		= com.ms.vjsharp.lang.ObjectImpl;
	using StringBuffer	= java.lang.StringBuffer;
	
	public class GraphElementPrinter:ObjectPrinter
	{
		public virtual string print(object obj)
		{
			// A null gives the text null; any other object is cast to GraphElement, so an object
			// of another type throws an invalid cast exception.
			return obj != null?new StringBuffer().append("").append(((GraphElement) obj).getId()).ToString():"null";
		}
		
		public GraphElementPrinter()
		{
			{
			}
		}
		
		public new virtual object MemberwiseClone()
		{
			object _jlo_clone_this = this;
			ObjectImpl.clone(_jlo_clone_this);
			return base.MemberwiseClone();
		}
		
		public override string ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}
}
