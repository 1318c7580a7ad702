/*
 * Wraps one iterator and passes hasNext and next through to it, treating a null inner iterator as
 * empty.
 */
namespace com.tormera.modules.impl.nlayout.util.operation
{
	using ObjectImpl = com.ms.vjsharp.lang.ObjectImpl;
	
	public class KindIterator:java.util.Iterator
	{
		private java.util.Iterator internalIterator;
		
		public KindIterator(java.util.Iterator internalIterator)
		{
			this.internalIterator = internalIterator;
		}
		
		public virtual bool hasNext()
		{
			return (this.internalIterator != null && this.internalIterator.hasNext())?true:false;
		}
		
		public virtual object next()
		{
			// With a null inner iterator this returns null instead of throwing.
			return this.internalIterator != null?this.internalIterator.next():null;
		}
		
		/// <summary>
		/// Does nothing, so the wrapped collection cannot be changed through this iterator.
		/// </summary>
		public virtual void remove()
		{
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
