/*
 * Chains several iterators into one that yields all elements of each in turn, in the order they
 * were given. allIterators walks the list of iterators, and currentIterator holds the one being
 * drained. Only hasNext moves on to the next iterator, through makeTrueIterator, so next and
 * remove act on whatever iterator the last hasNext call selected.
 */
namespace com.tormera.modules.impl.nlayout.util.operation
{
	using ObjectImpl = com.ms.vjsharp.lang.ObjectImpl;
	
	public class Iterators:java.util.Iterator
	{
		private java.util.Iterator allIterators;
		private java.util.Iterator currentIterator;
		
		public Iterators(java.util.ArrayList iterators)
		{
			// With a null list, allIterators stays null and hasNext always returns false.
			allIterators = null;
			currentIterator = null;
			if (iterators != null)
			{
				allIterators = iterators.iterator();
			}
		}
		
		public Iterators(java.util.Iterator first, java.util.Iterator second)
		{
			allIterators = null;
			this.currentIterator = null;
			java.util.ArrayList iterators = new java.util.ArrayList();
			// A null first or second iterator is left out of the chain.
			addIterator(iterators, first);
			addIterator(iterators, second);
			allIterators = iterators.iterator();
		}
		
		private void  addIterator(java.util.ArrayList iterators, java.util.Iterator it)
		{
			if (it != null)
			{
				iterators.add(it);
			}
		}
		
		public virtual bool hasNext()
		{
			makeTrueIterator();
			return (this.currentIterator != null && this.currentIterator.hasNext())?true:false;
		}
		
		public virtual object next()
		{
			return this.currentIterator == null?null:this.currentIterator.next();
		}
		
		public virtual void remove()
		{
			if (this.currentIterator != null)
				this.currentIterator.remove();
		}
		
		/// <summary>
		/// Drops the current iterator once it is exhausted and takes the following one. Exhausted
		/// or null iterators further down the chain are skipped until one with elements is found.
		/// </summary>
		private void  makeTrueIterator()
		{
			if (allIterators == null)
				return ;
			// Dropping the drained iterator is what lets the loop below pick up the next one after
			// its last element.
			if (this.currentIterator != null && !this.currentIterator.hasNext())
				this.currentIterator = null;
			while (this.currentIterator == null && allIterators.hasNext())
			{
				this.currentIterator = (java.util.Iterator) allIterators.next();
				// Null or empty entries in the list are skipped the same way, so hasNext can pass
				// over several at once.
				if (this.currentIterator != null && !this.currentIterator.hasNext())
					this.currentIterator = null;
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
