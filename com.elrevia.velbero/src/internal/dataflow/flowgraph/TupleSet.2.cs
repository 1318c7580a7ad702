/*
 * A set of tuples compared by reference and stored in a growable array. Only the first currentSize
 * slots are live. clear just resets that count, so later slots may still hold old tuples. insert
 * rejects duplicates with a linear scan and grows storage by defaultIncrement slots. asArray trims
 * storage to the exact size.
 */
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.tuples;
using java.io;
using java.lang;
using com.elrevia.velbero;
namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{

	/** This is a set of tuples
	*
	*/
	public class TupleSet:com.elrevia.velbero.dataflow.flowgraph.ITupleSet
	{
		public TupleSet()
		{
			elems_storage = storageDefault;
			clear();
		}
		
		public virtual bool isEmpty()
		{
			return currentSize == 0 ? true : false;
		}
		
		public virtual void  clear()
		{
			currentSize = 0;
		}

		/**
		* @param s is filter for this
		*/
		public virtual bool intersect(TupleSet s)
		{
			return filter(s.asArray());
		}
		
		/// <summary>
		/// Keeps only the elements also present in a, and returns true if any were dropped. Reusing
		/// the same storage is safe, because the write index never passes the read index i.
		/// </summary>
		public virtual bool filter(Tuple[] a)
		{
			Tuple[] storage = this.elems_storage;
			int sz = currentSize;
			clear();
			for (int i = 0; i < sz; i++)
			{
				for (int j = 0; j < a.Length; j++)
				{
					if (storage[i] == a[j])
					{
						insert((a[j]));
						break;
					}
				}
			}
			return sz == currentSize?false:true;
		}
		
		public virtual bool insert(TupleSet s)
		{
			return insert(s.asArray());
		}
		
		public virtual bool insert(Tuple[] ts)
		{
			bool res = false;
			if (ts != null)
			{
				for (int i = 0; i < ts.Length; i++)
					res |= insert(ts[i]);
			}
			
			return res;
		}
		
		/// <summary>
		/// Example: the first insert grows the empty default array to 20 slots, and the 21st insert
		/// grows it to 40.
		/// </summary>
		public virtual bool insert(Tuple t)
		{
			for (int i = 0; i < currentSize; i++)
			{
				if (t == elems_storage[i])
				{
					return false;
				}
			}
			if (currentSize == elems_storage.Length)
			{
				Tuple[] newStorage = new Tuple[currentSize + defaultIncrement];
				java.lang.System.arraycopy(elems_storage, 0, newStorage, 0, currentSize);
				elems_storage = newStorage;
			}
			elems_storage[currentSize] = t;
			currentSize++;
			return true;
		}
		
		/// <summary>
		/// The backing array may hold stale entries beyond getUsedCount.
		/// </summary>
		public Tuple[] getStorage()
		{
			return elems_storage;
		}
		
		public int getUsedCount()
		{
			return currentSize;
		}
		
		/// <summary>
		/// Trimming replaces the storage, so the returned array becomes the live storage, and the
		/// next insert grows it again by defaultIncrement.
		/// </summary>
		public virtual Tuple[] asArray()
		{
			if (currentSize != elems_storage.Length)
			{
				Tuple[] newStorage = new Tuple[currentSize];
				java.lang.System.arraycopy(elems_storage, 0, newStorage, 0, currentSize);
				elems_storage = newStorage;
			}
			return elems_storage;
		}
		
		public virtual com.elrevia.velbero.dataflow.flowgraph.ITuple[] getTuples()
		{
			return asArray();
		}
		
		public virtual void  print(java.io.PrintStream @out)
		{
			@out.print(" [");
			for (int i = 0; i < currentSize; i++)
			{
				if (i != 0)
				{
					@out.print(", ");
				}
				@out.print(elems_storage[i].getTupleId());
			}
			@out.println("]");
		}

		private int currentSize;
		/**
		* Understanding this is key to understanding the class
		* Obviously, elems_storage.length == maximum size
		*
		* 'defaultIncrement' describes how many items are added to storage
		* if there is no room to put newly inserted element.
		*/
		private Tuple[] elems_storage;

		private static readonly Tuple[] storageDefault = new Tuple[0];

		private const int defaultIncrement = 20;
	}
}
