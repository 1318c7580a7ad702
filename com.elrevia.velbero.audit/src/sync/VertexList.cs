/*
 * A growable stack of graph vertices used as lock sets; it starts with room for 8 and doubles when
 * full. toArray returns a cached copy of the used part, which push, pop and clear discard.
 * Vertices are compared by reference.
 */
using com.ms.vjsharp;

namespace com.elrevia.velbero.audit.sync {
public class VertexList {
		private GraphVertex[] arr;
		private int used;
		private GraphVertex[] cachedValue;

		public VertexList() {
			arr=new GraphVertex[8];
			used=0;
		}

		/// <summary>
		/// Adopts the given array itself as the backing store.
		/// </summary>
		public virtual void set(GraphVertex[] a) {
			arr=a;
			used=a.Length;
		}

		public GraphVertex get(int i) {
			return arr[i];
		}

		public int size() {
			return used;
		}

		public bool empty() {
			return used==0;
		}

		public void clear() {
			cachedValue=null;
			used=0;
		}

		/// <summary>
		/// Equal only with the same length and the same vertices in the same order.
		/// </summary>
		public bool equalsToArray(GraphVertex[] a) {
			if (used!=a.Length) return false;
			GraphVertex[] al=arr;
			int i;
			for (i=used; --i>=0;) if (a[i]!=al[i]) return false;
			return true;
		}

		public void intersect(GraphVertex[] a) {
			int i, j;
			// Walking backward lets remove shift entries already checked; survivors keep their
			// order.
			for (i=used; --i>=0;) {
				for (j=a.Length; --j>=0 && arr[i]!=a[j];){}
				if (j<0) remove(i);
			}
		}

		public bool emptyIntersectionWith(GraphVertex[] a) {
			GraphVertex[] arr=this.arr;
			int i, j;
			for (i=used; --i>=0;) {
				for (j=a.Length; --j>=0;) if (arr[i]==a[j]) return false;
			}
			return true;
		}

		public void remove(int pos) {
			int i;
			for (i=pos; i<used-1; ++i) arr[i]=arr[i+1];
			--used;
		}

		public void push(GraphVertex v) {
			cachedValue=null;
			if (used==arr.Length) {
				GraphVertex[] newarr=new GraphVertex[used*2];
				java.lang.System.arraycopy(arr, 0, newarr, 0, used);
				arr=newarr;
			}
			arr[used++]=v;
		}

		public GraphVertex pop() {
			cachedValue=null;
			return arr[--used];
		}

		public GraphVertex top() {
			return arr[used-1];
		}

		public virtual GraphVertex[] toArray() {
			if (cachedValue!=null) return cachedValue;
			GraphVertex[] cv=new GraphVertex[used];
			java.lang.System.arraycopy(arr, 0, cv, 0, used);
			cachedValue=cv;
			return cv;
		}
	}
}
