/*
 * Keeps Processible objects in a pendingList that respects pairwise precedence constraints, plus a
 * processedList of objects already handled. setOrder records each constraint twice: as direct
 * neighbours in Array-valued maps and as a transitive closure in HashSet-valued maps. It then
 * repositions the affected pending objects through insertOrdered. process moves the front pending
 * object to processedList, and unprocess or unprocessAll send objects back through insertOrdered.
 * freeze and melt bracket a batch of setOrder calls, so pendingList is re-sorted once at melt
 * instead of on every call. add(LayoutingQueue) merges in a second queue that is in the same
 * frozen state.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.auto {
    [com.ms.vjsharp.cor.JavaFlags(48)]
    public sealed partial class LayoutingQueue {
        /// <summary>
        /// Maps an object to an Array of the objects passed as second to setOrder with it as first,
        /// so it holds only the constraints given explicitly; afterObjects reads it.
        /// </summary>
        private com.tormera.modules.impl.nlayout.alg.legacy.collections.HashMap directAfterMap;
        /// <summary>
        /// Mirror of directAfterMap: maps an object to an Array of the objects explicitly ordered
        /// directly before it.
        /// </summary>
        private com.tormera.modules.impl.nlayout.alg.legacy.collections.HashMap directBeforeMap;
        /// <summary>
        /// Transitive closure of the constraints, mapping an object to a HashSet of every object
        /// that must follow it; getOrder and insertOrdered rely on it being complete, and setOrder
        /// keeps it in step with allBeforeMap.
        /// </summary>
        private com.tormera.modules.impl.nlayout.alg.legacy.collections.HashMap allAfterMap;
        /// <summary>
        /// Mirror of allAfterMap: maps an object to a HashSet of every object that must precede it;
        /// insertOrdered uses it to find the insertion point.
        /// </summary>
        private com.tormera.modules.impl.nlayout.alg.legacy.collections.HashMap allBeforeMap;
        /// <summary>
        /// While frozen, setOrder records constraints without reordering pendingList, and current, process
        /// and unprocess throw; melt re-sorts pendingList once against all constraints.
        /// </summary>
        private bool frozen;
        /// <summary>
        /// Marks the object unprocessed and puts it at the front of the pendingList without
        /// consulting constraints, so order holds only once setOrder or melt repositions it.
        /// </summary>
        public void @add(Processible obj) {
            obj.unprocess();
            pendingList.pushFront((object)obj);
        }

        /// <summary>
        /// Merges another queue into this one. Both queues must have the same frozen state. Each
        /// constraint map is copied key by key, and any non-null result from add aborts with an
        /// exception, even if earlier maps have already been extended. The other queue's pending
        /// and processed objects are appended at the back of this queue's lists without being
        /// re-sorted.
        /// </summary>
        public void @add(LayoutingQueue queue) {
            if (frozen != queue.frozen) {
                throw new java.lang.RuntimeException("LAQ001");
            }
            com.tormera.modules.impl.nlayout.alg.legacy.collections.HashMapIterator afterIterator = queue.directAfterMap.begin();
            while (!afterIterator.atEnd()) {
                if (directAfterMap.@add(afterIterator.key(), afterIterator.value()) != null) {
                    throw new java.lang.RuntimeException("LAQ002");
                }
                afterIterator.advance();
            }
            com.tormera.modules.impl.nlayout.alg.legacy.collections.HashMapIterator beforeIterator = queue.directBeforeMap.begin();
            while (!beforeIterator.atEnd()) {
                if (directBeforeMap.@add(beforeIterator.key(), beforeIterator.value()) != null) {
                    throw new java.lang.RuntimeException("LAQ003");
                }
                beforeIterator.advance();
            }
            com.tormera.modules.impl.nlayout.alg.legacy.collections.HashMapIterator allAfterIterator = queue.allAfterMap.begin();
            while (!allAfterIterator.atEnd()) {
                if (allAfterMap.@add(allAfterIterator.key(), allAfterIterator.value()) != null) {
                    throw new java.lang.RuntimeException("LAQ004");
                }
                allAfterIterator.advance();
            }
            com.tormera.modules.impl.nlayout.alg.legacy.collections.HashMapIterator allBeforeIterator = queue.allBeforeMap.begin();
            while (!allBeforeIterator.atEnd()) {
                if (allBeforeMap.@add(allBeforeIterator.key(), allBeforeIterator.value()) != null) {
                    throw new java.lang.RuntimeException("LAQ005");
                }
                allBeforeIterator.advance();
            }
            // Pending objects are appended in their order in the other queue and are not passed
            // through insertOrdered, so they land behind all of this queue's pending objects.
            com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator pendingIterator = queue.pendingList.begin();
            while (!pendingIterator.atEnd()) {
                pendingList.pushBack(pendingIterator.@get());
                pendingIterator.advance();
            }
            com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator processedIterator = queue.processedList.begin();
            while (!processedIterator.atEnd()) {
                processedList.pushBack(processedIterator.@get());
                processedIterator.advance();
            }
        }

        /// <summary>
        /// The iterator covers pendingList only; processed objects are not visited.
        /// </summary>
        public com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator begin() {
            com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator iterator = pendingList.begin();
            return iterator;
        }

        /// <summary>
        /// freeze must not be called twice in a row; each freeze has to be paired with a melt
        /// before the next one.
        /// </summary>
        public void freeze() {
            if (frozen) {
                throw new java.lang.RuntimeException("LAQ006");
            }
            frozen = true;
        }

        /// <summary>
        /// Rebuilds pendingList by reinserting each pending object through insertOrdered, so constraints
        /// recorded while frozen take effect; throws if not frozen.
        /// </summary>
        public void melt() {
            if (!frozen) {
                throw new java.lang.RuntimeException("LAQ007");
            }
            // The old list is detached first because insertOrdered writes into the pendingList
            // field. If it kept iterating the field, reinserted objects would be visited again.
            com.tormera.modules.impl.nlayout.alg.legacy.collections.DList pending = pendingList;
            pendingList = new com.tormera.modules.impl.nlayout.alg.legacy.collections.DList();
            com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator iterator = pending.begin();
            while (!iterator.atEnd()) {
                insertOrdered(iterator.@get());
                iterator.advance();
            }
            frozen = false;
        }

        /// <summary>
        /// Returns false when the constraints already place second before first, leaving the
        /// request unrecorded. It returns true when first-before-second is already implied, and
        /// also when the constraint is newly added. getOrder throws when both arguments are equal.
        /// </summary>
        public bool setOrder(Processible first, Processible second) {
            int order = getOrder(first, second);
            com.tormera.modules.impl.nlayout.alg.legacy.collections.HashSet afterFirst;
            com.tormera.modules.impl.nlayout.alg.legacy.collections.HashSet beforeSecond;
            com.tormera.modules.impl.nlayout.alg.legacy.collections.HashSet afterSecond;
            com.tormera.modules.impl.nlayout.alg.legacy.collections.ForwardIterator afterSecondIterator;
            object later;
            com.tormera.modules.impl.nlayout.alg.legacy.collections.HashSet beforeLater;
            com.tormera.modules.impl.nlayout.alg.legacy.collections.HashSet beforeFirst;
            com.tormera.modules.impl.nlayout.alg.legacy.collections.ForwardIterator beforeFirstIterator;
            object earlier;
            com.tormera.modules.impl.nlayout.alg.legacy.collections.HashSet afterEarlier;
            com.tormera.modules.impl.nlayout.alg.legacy.collections.ForwardIterator outerIterator;
            object outer;
            com.tormera.modules.impl.nlayout.alg.legacy.collections.HashSet afterOuter;
            com.tormera.modules.impl.nlayout.alg.legacy.collections.ForwardIterator innerIterator;
            object inner;
            com.tormera.modules.impl.nlayout.alg.legacy.collections.HashSet beforeInner;
            int removedFirst, removedSecond;
            bool result;
            if (order < 0) {
                result = false;
            }
            else if (order > 0) {
                result = true;
            }
            else {
                // Direct lists record only this explicit pair. A non-null result from either add
                // throws, so a pair that getOrder reports as unrelated must not already have a
                // direct entry.
                if (getDirectAfter(first).@add((object)second) != null || getDirectBefore(second).@add((object)first) != null) {
                    throw new java.lang.RuntimeException("LAQ008");
                }
                // Closure update. Example: with x before a and b before c already recorded,
                // setOrder(a, b) adds b and c after a, adds a and x before b, and then adds c
                // after x.
                afterFirst = getAllAfter(first);
                beforeSecond = getAllBefore(second);
                if (afterFirst.@add((object)second) != null || beforeSecond.@add((object)first) != null) {
                    throw new java.lang.RuntimeException("LAQ009");
                }
                // Everything already after second becomes after first. When add returns null, the
                // mirror entry is added as well, and that add must also return null, which keeps
                // allAfterMap and allBeforeMap symmetric.
                afterSecond = (com.tormera.modules.impl.nlayout.alg.legacy.collections.HashSet)allAfterMap.@get((object)second);
                if (afterSecond != null) {
                    afterSecondIterator = afterSecond.begin();
                    while (!((com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator)afterSecondIterator).atEnd()) {
                        later = ((com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator)afterSecondIterator).@get();
                        if (afterFirst.@add(later) == null) {
                            beforeLater = getAllBefore(later);
                            if (beforeLater.@add((object)first) != null) {
                                throw new java.lang.RuntimeException("LAQ010");
                            }
                        }
                        afterSecondIterator.advance();
                    }
                }
                // Symmetric step: everything already before first becomes before second, with the
                // same mirror bookkeeping.
                beforeFirst = (com.tormera.modules.impl.nlayout.alg.legacy.collections.HashSet)allBeforeMap.@get((object)first);
                if (beforeFirst != null) {
                    beforeFirstIterator = beforeFirst.begin();
                    while (!((com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator)beforeFirstIterator).atEnd()) {
                        earlier = ((com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator)beforeFirstIterator).@get();
                        if (beforeSecond.@add(earlier) == null) {
                            afterEarlier = getAllAfter(earlier);
                            if (afterEarlier.@add((object)second) != null) {
                                throw new java.lang.RuntimeException("LAQ011");
                            }
                        }
                        beforeFirstIterator.advance();
                    }
                }
                // Cross step: every predecessor of first gains every successor of second. The step
                // only runs when both sets exist, since otherwise one side is empty and there is
                // nothing to add.
                if (afterSecond != null && beforeFirst != null) {
                    outerIterator = beforeFirst.begin();
                    while (!((com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator)outerIterator).atEnd()) {
                        outer = ((com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator)outerIterator).@get();
                        afterOuter = getAllAfter(outer);
                        innerIterator = afterSecond.begin();
                        while (!((com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator)innerIterator).atEnd()) {
                            inner = ((com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator)innerIterator).@get();
                            if (afterOuter.@add(inner) == null) {
                                beforeInner = getAllBefore(inner);
                                if (beforeInner.@add(outer) != null) {
                                    throw new java.lang.RuntimeException("LAQ012");
                                }
                            }
                            innerIterator.advance();
                        }
                        outerIterator.advance();
                    }
                }
                // Only pending objects are repositioned; each must be in pendingList exactly once, else the
                // call throws. Both are removed before either is reinserted so that insertOrdered
                // never sees a stale copy.
                if (!frozen) {
                    if (!first.isProcessed()) {
                        removedFirst = pendingList.@remove((object)first);
                        if (removedFirst != 1) {
                            throw new java.lang.RuntimeException("LAQ013");
                        }
                    }
                    if (!second.isProcessed()) {
                        removedSecond = pendingList.@remove((object)second);
                        if (removedSecond != 1) {
                            throw new java.lang.RuntimeException("LAQ014");
                        }
                    }
                    if (!first.isProcessed()) {
                        insertOrdered(first);
                    }
                    if (!second.isProcessed()) {
                        insertOrdered(second);
                    }
                }
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Returns 1 when obj2 is known to come after obj1, -1 when it is known to come before, and
        /// 0 when they are unrelated. Only the closure maps are consulted, so indirect constraints
        /// count too. Passing equal objects (by Equals) throws.
        /// </summary>
        public int getOrder(Processible obj1, Processible obj2) {
            if (obj1.Equals((object)obj2)) {
                throw new java.lang.RuntimeException("LAQ015");
            }
            com.tormera.modules.impl.nlayout.alg.legacy.collections.HashSet allAfterFirst = (com.tormera.modules.impl.nlayout.alg.legacy.collections.HashSet)allAfterMap.@get((object)obj1);
            com.tormera.modules.impl.nlayout.alg.legacy.collections.HashSet allBeforeFirst;
            int order;
            if (allAfterFirst != null && allAfterFirst.count((object)obj2) != 0) {
                order = 1;
            }
            else {
                allBeforeFirst = (com.tormera.modules.impl.nlayout.alg.legacy.collections.HashSet)allBeforeMap.@get((object)obj1);
                if (allBeforeFirst != null && allBeforeFirst.count((object)obj2) != 0) {
                    order = -1;
                }
                else {
                    order = 0;
                }
            }
            return order;
        }

        /// <summary>
        /// Yields the direct predecessors recorded by setOrder. It returns null rather than an
        /// empty iterator when obj has none, so callers must check for null; afterObjects,
        /// allBeforeObjects and allAfterObjects follow the same convention.
        /// </summary>
        public com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator beforeObjects(Processible obj) {
            com.tormera.modules.impl.nlayout.alg.legacy.collections.Array before = (com.tormera.modules.impl.nlayout.alg.legacy.collections.Array)directBeforeMap.@get((object)obj);
            com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator iterator;
            if (before != null) {
                iterator = before.begin();
            }
            else {
                iterator = null;
            }
            return iterator;
        }

        public com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator afterObjects(Processible obj) {
            com.tormera.modules.impl.nlayout.alg.legacy.collections.Array after = (com.tormera.modules.impl.nlayout.alg.legacy.collections.Array)directAfterMap.@get((object)obj);
            com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator iterator;
            if (after != null) {
                iterator = after.begin();
            }
            else {
                iterator = null;
            }
            return iterator;
        }

        /// <summary>
        /// Unlike beforeObjects, this iterates the transitive closure, so indirect predecessors are
        /// included.
        /// </summary>
        public com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator allBeforeObjects(Processible obj) {
            com.tormera.modules.impl.nlayout.alg.legacy.collections.HashSet before = (com.tormera.modules.impl.nlayout.alg.legacy.collections.HashSet)allBeforeMap.@get((object)obj);
            com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator iterator;
            if (before != null) {
                iterator = before.begin();
            }
            else {
                iterator = null;
            }
            return iterator;
        }

        public com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator allAfterObjects(Processible obj) {
            com.tormera.modules.impl.nlayout.alg.legacy.collections.HashSet after = (com.tormera.modules.impl.nlayout.alg.legacy.collections.HashSet)allAfterMap.@get((object)obj);
            com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator iterator;
            if (after != null) {
                iterator = after.begin();
            }
            else {
                iterator = null;
            }
            return iterator;
        }

        /// <summary>
        /// Returns null when nothing is pending; it throws while frozen.
        /// </summary>
        public Processible current() {
            if (frozen) {
                throw new java.lang.RuntimeException("LAQ016");
            }
            Processible result;
            if (!pendingList.isEmpty()) {
                result = (Processible)pendingList.front();
            }
            else {
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Moves the front pending object to the processedList; calling it with nothing pending
        /// depends on DList.popFront.
        /// </summary>
        public void process() {
            if (frozen) {
                throw new java.lang.RuntimeException("LAQ017");
            }
            Processible processed = (Processible)pendingList.popFront();
            processed.process();
            processedList.@add((object)processed);
        }

        /// <summary>
        /// The object must be in processedList exactly once, otherwise this throws.
        /// </summary>
        public void unprocess(Processible obj) {
            if (frozen) {
                throw new java.lang.RuntimeException("LAQ018");
            }
            if (processedList.@remove((object)obj) != 1) {
                throw new java.lang.RuntimeException("LAQ019");
            }
            obj.unprocess();
            insertOrdered(obj);
        }

        /// <summary>
        /// Pops from the back of processedList, so the most recently processed objects are reinserted first.
        /// </summary>
        public void unprocessAll() {
            if (frozen) {
                throw new java.lang.RuntimeException("LAQ020");
            }
            // Each popped object is reinserted by insertOrdered before the next pop, so objects
            // with constraints end up after their pending predecessors regardless of pop order.
            while (processedList.size() != 0) {
                Processible obj = (Processible)processedList.popBack();
                obj.unprocess();
                insertOrdered(obj);
            }
        }

        public int processedObjectCount() {
            int count = processedList.size();
            return count;
        }

        /// <summary>
        /// Counts pending objects only; processedObjectCount covers the other list.
        /// </summary>
        public int size() {
            int count = pendingList.size();
            return count;
        }

        /// <summary>
        /// Objects with no predecessors go to the front. Otherwise the object is placed right after
        /// the last pending object that must precede it; for pendingList = [a, b, c] where only a precedes
        /// it, it lands between a and b.
        /// </summary>
        private void insertOrdered(object obj) {
            com.tormera.modules.impl.nlayout.alg.legacy.collections.HashSet before = (com.tormera.modules.impl.nlayout.alg.legacy.collections.HashSet)allBeforeMap.@get(obj);
            if (before == null) {
                pendingList.pushFront(obj);
            }
            else {
                // position starts at the front, so if no predecessor is pending the object is
                // inserted at the front even though it has constraints.
                com.tormera.modules.impl.nlayout.alg.legacy.collections.DListIterator position = pendingList.begin();
                com.tormera.modules.impl.nlayout.alg.legacy.collections.DListIterator iterator = pendingList.begin();
                while (!iterator.atEnd()) {
                    if (before.count(iterator.@get()) != 0) {
                        // A copy is taken because iterator keeps advancing; position must stay
                        // just after the latest matching predecessor seen so far.
                        position = new com.tormera.modules.impl.nlayout.alg.legacy.collections.DListIterator(iterator);
                        position.advance();
                    }
                    iterator.advance();
                }
                pendingList.insert(position, obj);
            }
        }

        /// <summary>
        /// Creates and stores the Array lazily on first use, so the returned list is the live entry
        /// in directAfterMap; getDirectBefore does the same for directBeforeMap.
        /// </summary>
        private com.tormera.modules.impl.nlayout.alg.legacy.collections.Array getDirectAfter(object obj) {
            com.tormera.modules.impl.nlayout.alg.legacy.collections.Array list = (com.tormera.modules.impl.nlayout.alg.legacy.collections.Array)directAfterMap.@get(obj);
            if (list == null) {
                list = new com.tormera.modules.impl.nlayout.alg.legacy.collections.Array();
                directAfterMap.@add(obj, (object)list);
            }
            return list;
        }

        private com.tormera.modules.impl.nlayout.alg.legacy.collections.Array getDirectBefore(object obj) {
            com.tormera.modules.impl.nlayout.alg.legacy.collections.Array list = (com.tormera.modules.impl.nlayout.alg.legacy.collections.Array)directBeforeMap.@get(obj);
            if (list == null) {
                list = new com.tormera.modules.impl.nlayout.alg.legacy.collections.Array();
                directBeforeMap.@add(obj, (object)list);
            }
            return list;
        }

        /// <summary>
        /// Creates and stores the HashSet lazily, so additions to the returned set update
        /// allAfterMap directly; getAllBefore does the same for allBeforeMap.
        /// </summary>
        private com.tormera.modules.impl.nlayout.alg.legacy.collections.HashSet getAllAfter(object obj) {
            com.tormera.modules.impl.nlayout.alg.legacy.collections.HashSet set = (com.tormera.modules.impl.nlayout.alg.legacy.collections.HashSet)allAfterMap.@get(obj);
            if (set == null) {
                set = new com.tormera.modules.impl.nlayout.alg.legacy.collections.HashSet((com.tormera.modules.impl.nlayout.alg.legacy.collections.BinaryPredicate)new com.tormera.modules.impl.nlayout.alg.legacy.collections.EqualTo(), false, 47, 0.75f);
                allAfterMap.@add(obj, (object)set);
            }
            return set;
        }

        private com.tormera.modules.impl.nlayout.alg.legacy.collections.HashSet getAllBefore(object obj) {
            com.tormera.modules.impl.nlayout.alg.legacy.collections.HashSet set = (com.tormera.modules.impl.nlayout.alg.legacy.collections.HashSet)allBeforeMap.@get(obj);
            if (set == null) {
                set = new com.tormera.modules.impl.nlayout.alg.legacy.collections.HashSet((com.tormera.modules.impl.nlayout.alg.legacy.collections.BinaryPredicate)new com.tormera.modules.impl.nlayout.alg.legacy.collections.EqualTo(), false, 47, 0.75f);
                allBeforeMap.@add(obj, (object)set);
            }
            return set;
        }

        public override string ToString() {
            return "";
        }

        /// <summary>
        /// Starts unfrozen, with empty lists and maps.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public LayoutingQueue() {
            pendingList = new com.tormera.modules.impl.nlayout.alg.legacy.collections.DList();
            processedList = new com.tormera.modules.impl.nlayout.alg.legacy.collections.DList();
            directAfterMap = new com.tormera.modules.impl.nlayout.alg.legacy.collections.HashMap();
            directBeforeMap = new com.tormera.modules.impl.nlayout.alg.legacy.collections.HashMap();
            allAfterMap = new com.tormera.modules.impl.nlayout.alg.legacy.collections.HashMap();
            allBeforeMap = new com.tormera.modules.impl.nlayout.alg.legacy.collections.HashMap();
            frozen = false;
        }

        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227076)]
        public object MemberwiseClone() {
            com.ms.vjsharp.lang.ObjectImpl.clone((object)this);
            // base.MemberwiseClone is shallow, so the copy shares its lists and maps with this
            // queue.
            object copy = base.MemberwiseClone();
            return copy;
        }
    }
}
