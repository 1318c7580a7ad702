/*
 * Stores monitor vertices in a growable array that serves both as a stack of held monitors and as
 * a set that can be intersected. Membership is tested by reference equality. toArray caches its
 * snapshot, and push, pop and clear drop that cache.
 */
namespace com.elrevia.velbero.audit.sync {
    using com.elrevia.velbero.apt;
    using com.elrevia.velbero.core;
    using java.lang;
    
    public class VertexList {
        private GraphVertex[] items;
        private int count;
        private GraphVertex[] cachedArray;
        
        public VertexList() : 
                base() {
            // Starts with room for 8 vertices; push doubles the capacity when full, so the ninth
            // push grows it from 8 to 16.
            this.items = new GraphVertex[8];
            this.count = 0;
        }
        
        /// <summary>
        /// Adopts the given array as storage without copying it, and count becomes its full length.
        /// </summary>
        public virtual void set(GraphVertex[] vertices) {
            this.items = vertices;
            this.count = vertices.Length;
        }
        
        public GraphVertex get(int i) {
            return this.items[i];
        }
        
        public int size() {
            return this.count;
        }
        
        public bool empty() {
            return this.count == 0;
        }
        
        public void clear() {
            this.cachedArray = null;
            this.count = 0;
        }
        
        /// <summary>
        /// Order-sensitive: returns true only when the same vertices sit at the same positions.
        /// </summary>
        public bool equalsToArray(GraphVertex[] vertices) {
            if (this.count != vertices.Length) {
                return false;
            }
            GraphVertex[] current = this.items;
            for (int i = this.count - 1; i >= 0; i--) {
                if (vertices[i] != current[i]) {
                    return false;
                }
            }
            return true;
        }
        
        /// <summary>
        /// Keeps only vertices also present in the argument. Scanning from the end lets remove
        /// shift later items without skipping an unchecked one. For example, [A,B,C] intersected
        /// with [C,A] leaves [A,C].
        /// </summary>
        public void intersect(GraphVertex[] vertices) {
            for (int index = this.count - 1; index >= 0; index--) {
                int other = vertices.Length - 1;
                while (other >= 0 && this.items[index] != vertices[other]) {
                    other--;
                }
                if (other < 0) {
                    this.remove(index);
                }
            }
        }
        
        /// <summary>
        /// Returns true when no vertex appears in both; the worst case takes count × length
        /// comparisons.
        /// </summary>
        public bool emptyIntersectionWith(GraphVertex[] vertices) {
            GraphVertex[] current = this.items;
            for (int i = this.count - 1; i >= 0; i--) {
                for (int j = vertices.Length - 1; j >= 0; j--) {
                    if (current[i] == vertices[j]) {
                        return false;
                    }
                }
            }
            return true;
        }
        
        /// <summary>
        /// Shifts later items left by one and leaves the freed last slot uncleared.
        /// </summary>
        public void remove(int pos) {
            int index = pos;
            for (int last = this.count - 1; index < last; index++) {
                this.items[index] = this.items[index + 1];
            }
            this.count--;
        }
        
        public void push(GraphVertex v) {
            this.cachedArray = null;
            if (this.count == this.items.Length) {
                GraphVertex[] grown = new GraphVertex[this.count * 2];
                java.lang.System.arraycopy(this.items, 0, grown, 0, this.count);
                this.items = grown;
            }
            this.items[this.count++] = v;
        }
        
        /// <summary>
        /// pop and top both require a non-empty list.
        /// </summary>
        public GraphVertex pop() {
            this.cachedArray = null;
            return this.items[--this.count];
        }
        
        public GraphVertex top() {
            return this.items[this.count - 1];
        }
        
        /// <summary>
        /// Returns the same array object until the next push, pop or clear, so a caller that
        /// modifies it changes what later calls return.
        /// </summary>
        public virtual GraphVertex[] toArray() {
            if (this.cachedArray != null) {
                return this.cachedArray;
            }
            GraphVertex[] result = new GraphVertex[this.count];
            java.lang.System.arraycopy(this.items, 0, result, 0, this.count);
            this.cachedArray = result;
            return result;
        }
    }
}
