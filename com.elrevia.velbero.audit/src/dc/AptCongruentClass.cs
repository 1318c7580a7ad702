/*
 * Groups statement trees that match one representative tree into a single class. The
 * representative stays the first list entry, and each added tree points back at the class through
 * its cclass field. Depth, weight and matching all come from the representative alone.
 */
using System.Collections;

namespace com.elrevia.velbero.audit.dc
{
	using AptObject = com.elrevia.velbero.apt.AptObject;
	
	public class AptCongruentClass
	{
		private AptTree rep;
		private System.Collections.ArrayList list;
		
		public AptCongruentClass(AptTree rep)
		{
			this.rep = rep;
			list = new System.Collections.ArrayList();
			list.Add(rep);
		}
		
		public virtual void  add(AptTree t)
		{
			list.Add(t);
			t.cclass = this;
		}
		
		public virtual int size()
		{
			// Reports zero once reset has dropped the list.
			return (list == null)?0:list.Count;
		}
		
		public virtual void  reset()
		{
			list = null;
		}
		
		public virtual System.Collections.IEnumerator iterator()
		{
			return list.GetEnumerator();
		}
		
		public virtual int depth()
		{
			return rep.depth;
		}
		
		public virtual int weight()
		{
			return rep.weight;
		}
		
		public virtual bool match(AptTree t)
		{
			return rep.match(t);
		}
		
		public virtual void  print(System.IO.TextWriter @out)
		{
			IEnumerator it = list.GetEnumerator();
			while (it.MoveNext())
			{
				AptTree t = (AptTree) it.Current;
				@out.Write(t.tree + " ");
			}
		}
	}
}
