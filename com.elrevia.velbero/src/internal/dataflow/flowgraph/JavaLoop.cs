/*
 * Models one loop of the analysed code by four tuple bounds, two for the body and two for the
 * condition, plus the loop statement, and classifies the loop as endless, never entered or run
 * once. Loops form a tree, because the constructor appends each loop to its enclosing loop's
 * nested array. refine replaces label bounds with their redirections across the tree. check then
 * walks the tree children first, scanning the body for branches that leave the loop and the
 * condition for where its branches go. The outcome is kept in three flags and also written as bits
 * onto the loop statement.
 */
using System;
using com.elrevia.velbero.@internal.apt;

namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
    
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/flowgraph/IJavaLoop;")]
    public class JavaLoop : com.elrevia.velbero.dataflow.flowgraph.IJavaLoop
    {
        /// <summary>
        /// These values 1, 2 and 3 are the same numbers conditionKind returns as literals.
        /// </summary>
        private const int VAL_TRUE = 1;
        private const int VAL_FALSE = 2;
        private const int VAL_BOTH = 3;
        /// <summary>
        /// The three flags are written only by check, and they read false until check clears and
        /// recomputes them.
        /// </summary>
        private bool foreverLoop = false;
        private bool zeroIterationsLoop = false;
        private bool executeOnceLoop;
        /// <summary>
        /// The scans walk getNext from a start tuple until they meet the matching end tuple, and
        /// the range tests compare tuple ids, so each end must follow its start on that chain.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.ITuple bodyStart;
        private com.elrevia.velbero.dataflow.flowgraph.ITuple bodyEnd;
        private com.elrevia.velbero.dataflow.flowgraph.ITuple conditionStart;
        private com.elrevia.velbero.dataflow.flowgraph.ITuple conditionEnd;
        private com.elrevia.velbero.apt.AptStatement loopStmt;
        /// <summary>
        /// Holds the directly enclosed loops in creation order; it is null while there are none and
        /// grows by one slot per child in pushNestedLoop.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.IJavaLoop[] nested;
        /// <summary>
        /// The enclosing loop, or null for an outermost loop.
        /// </summary>
        private JavaLoop top;
        
        /// <summary>
        /// For statement kinds 24 and 28 the loop is entered at the first body tuple, and for every
        /// other kind at the first condition tuple; a tuple that belongs to no basic block counts
        /// as reachable.
        /// </summary>
        public virtual bool entryIsReachable()
        {
            com.elrevia.velbero.dataflow.flowgraph.IBasicBlock block;
            if (loopStmt.getKind() == com.elrevia.velbero.apt.AptObject.DO_STATEMENT || loopStmt.getKind() == com.elrevia.velbero.apt.AptObject.UNTIL_STATEMENT)
            {
                block = bodyStart.basicBlock();
                return block == null || block.isReachable()?true:false;
            }
            block = conditionStart.basicBlock();
            return block == null || block.isReachable()?true:false;
        }
        
        public virtual bool isForeverLoop()
        {
            return foreverLoop;
        }
        
        public virtual bool isZeroIterationsLoop()
        {
            return zeroIterationsLoop;
        }
        
        public virtual bool isExecuteOnceLoop()
        {
            return executeOnceLoop;
        }
        
        public virtual com.elrevia.velbero.dataflow.flowgraph.IJavaLoop[] subLoops()
        {
            return nested;
        }
        
        public virtual com.elrevia.velbero.apt.AptStatement stmt()
        {
            return loopStmt;
        }
        
        /// <summary>
        /// Classifies the nested loops first, then this loop. The flags are reset and recomputed
        /// only when no reachable body tuple leaves the loop; otherwise they keep their earlier
        /// values, which are false on a fresh loop.
        /// </summary>
        public virtual void check()
        {
            JavaLoop thisLoop = this;
            
            if (nested != null)
            {
                for (int i = 0;i < nested.Length;i++)
                {
                    nested[i].check();
                }
            }
            if (thisLoop.hasBranchesOutsideOfBody() == false)
            {
                
                executeOnceLoop = false;
                zeroIterationsLoop = false;
                foreverLoop = false;
                // For kind 24, a reachable body with result 1 from conditionKind (no branch leaves
                // the condition) means endless, and result 2 (a way out but no jump back) means
                // run once; an unreachable body means never entered.
                if (loopStmt.getKind() == com.elrevia.velbero.apt.AptObject.DO_STATEMENT)
                {
                    if (thisLoop.isBodyReachable())
                    {
                        int condKind = thisLoop.conditionKind();
                        foreverLoop = condKind == 1?true:false;
                        executeOnceLoop = condKind == 2?true:false;
                        zeroIterationsLoop = false;
                    }
                    else
                    {
                        executeOnceLoop = false;
                        zeroIterationsLoop = true;
                        foreverLoop = false;
                    }
                }
                else if (loopStmt.getKind() == com.elrevia.velbero.apt.AptObject.UNTIL_STATEMENT)
                {
                    if (thisLoop.isBodyReachable())
                    {
                        int condKind = thisLoop.conditionKind();
                        // Kind 28 maps the two results the same way: 1 means endless and 2
                        // means run once.
                        foreverLoop = condKind == 1?true:false;
                        executeOnceLoop = condKind == 2?true:false;
                        zeroIterationsLoop = false;
                    }
                    else
                    {
                        executeOnceLoop = false;
                        zeroIterationsLoop = true;
                        foreverLoop = false;
                    }
                }
                else if (loopStmt.getKind() == com.elrevia.velbero.apt.AptObject.FOREACH_STATEMENT)
                {
                }
                else
                {
                    // Kind 11 has an empty branch above and keeps all three flags false. Any other
                    // kind is never counted as run once; here an unreachable body means never
                    // entered, and result 1 means endless.
                    if (!thisLoop.isBodyReachable())
                    {
                        zeroIterationsLoop = true;
                        foreverLoop = false;
                    }
                    else
                    {
                        int condKind = thisLoop.conditionKind();
                        foreverLoop = condKind == 1?true:false;
                        zeroIterationsLoop = condKind == 2?true:false;
                    }
                    executeOnceLoop = false;
                }
                // loopStmt must be an AptLoopStatementImpl or this cast throws. The bits are only
                // ever set here, never cleared, so a later check that gives other results keeps
                // the earlier bits.
                com.elrevia.velbero.@internal.apt.AptLoopStatementImpl stmt = (com.elrevia.velbero.@internal.apt.AptLoopStatementImpl) loopStmt;
                
                if (executeOnceLoop)
                {
                    stmt.setBits(512);
                }
                if (foreverLoop)
                {
                    stmt.setBits(256);
                }
                if (zeroIterationsLoop)
                {
                    stmt.setBits(1024);
                }
            }
        }
        
        /// <summary>
        /// Uses the same rule as entryIsReachable, where a tuple with no basic block counts as
        /// reachable.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(18)]
        private bool isBodyReachable()
        {
            com.elrevia.velbero.dataflow.flowgraph.IBasicBlock block = bodyStart.basicBlock();
            return block == null || block.isReachable()?true:false;
        }
        
        /// <summary>
        /// Walks the condition tuples from conditionStart through conditionEnd and looks at where
        /// their branches go. gotIn records a jump back, meaning a target before the condition
        /// start, or at it for non-constant branches. gotOut records a target outside both the body
        /// and the condition. Example: condition tuples 10 to 12, body 13 to 20, and tuple 12
        /// branches to 13 and 21. Target 21 is outside, so gotOut is set; no target is at or below
        /// 10, so gotIn stays false; the result is 2 for kinds 24 and 28 and 3 for the others.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(18)]
        private int conditionKind()
        {
            bool gotIn = false;
            bool gotOut = false;
            int bStart = bodyStart.getTupleId();
            int bEnd = bodyEnd.getTupleId();
            int cStart = conditionStart.getTupleId();
            int cEnd = conditionEnd.getTupleId();
            com.elrevia.velbero.dataflow.flowgraph.ITuple current = conditionStart;
            
            while (true)
            {
                com.elrevia.velbero.dataflow.flowgraph.ITuple[] targets = current.targets();
                if (targets != null)
                {
                    int opcode = current.getCode();
                    // For opcode 41 with a boolean constant as its first operand, only the target
                    // the constant selects is counted: index 0 when the value is true, index 1
                    // when it is false.
                    if (opcode == 41 && current.operandValues() != null && current.operandValue(0) is com.elrevia.velbero.@internal.dataflow.values.BooleanConstant)
                    {
                        
                        int idx = ((com.elrevia.velbero.dataflow.values.AptBooleanConstant) current.operandValue(0)).getValue()?0:1;
                        int id = targets[idx].getTupleId();
                        if (id < cStart)
                        {
                            gotIn = true;
                        }
                        if (id < bStart || id > bEnd)
                        {
                            if (id < cStart || id > cEnd)
                            {
                                gotOut = true;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0;i < targets.Length;i++)
                        {
                            int id = targets[i].getTupleId();
                            if (id <= cStart)
                            {
                                gotIn = true;
                            }
                            if (id < bStart || id > bEnd)
                            {
                                if (id < cStart || id > cEnd)
                                {
                                    gotOut = true;
                                }
                            }
                        }
                    }
                }
                if (current == conditionEnd)
                {
                    break ;
                }
                current = current.getNext();
            }
            // When no target leaves the condition the result is 1. A way out with no jump back
            // gives 2, but only for kinds 24 and 28. Every other case gives 3.
            if (gotOut)
            {
                if (!gotIn)
                {
                    if (loopStmt.getKind() == com.elrevia.velbero.apt.AptObject.DO_STATEMENT || loopStmt.getKind() == com.elrevia.velbero.apt.AptObject.UNTIL_STATEMENT)
                    {
                        return 2;
                    }
                }
                return 3;
            }
            return 1;
        }
        
        /// <summary>
        /// Scans the body tuples from bodyStart through bodyEnd and returns true at the first
        /// reachable tuple that has opcode 43 or a branch target outside both the body and the
        /// condition. Jumps into the condition, and a call's possible jump to a finally, do not
        /// count. Tuples without a basic block are skipped here, whereas isBodyReachable counts
        /// them as reachable.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(18)]
        private bool hasBranchesOutsideOfBody()
        {
            com.elrevia.velbero.dataflow.flowgraph.ITuple current = bodyStart;
            int bStart = bodyStart.getTupleId();
            int bEnd = bodyEnd.getTupleId();
            int cStart = conditionStart.getTupleId();
            int cEnd = conditionEnd.getTupleId();
            
            while (true)
            {
                com.elrevia.velbero.dataflow.flowgraph.IBasicBlock block = current.basicBlock();
                if (block != null && block.isReachable() == true)
                {
                    if (current.getCode() == 43)
                    {
                        return true;
                    }
                    com.elrevia.velbero.dataflow.flowgraph.ITuple[] targets = current.targets();
                    if (targets != null)
                    {
                        for (int i = 0;i < targets.Length;i++)
                        {
                            int id = targets[i].getTupleId();
                            // A possible jump (opcode 47) to a finally, a call's exception, is no
                            // way out, as a call's exception outside a try is not.
                            if ((id < bStart || id > bEnd) && !(current.getCode() == 47 && targets[i].getAptObject() is com.elrevia.velbero.apt.AptFinallyClause))
                            {
                                if (id < cStart || id > cEnd)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                if (current == bodyEnd)
                {
                    break ;
                }
                current = current.getNext();
            }
            return false;
        }
        
        /// <summary>
        /// Registering with top here is what builds the nested tree, so a child must be created
        /// after its enclosing loop.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public JavaLoop(JavaLoop top, com.elrevia.velbero.dataflow.flowgraph.ITuple bodyStart, com.elrevia.velbero.dataflow.flowgraph.ITuple bodyEnd, com.elrevia.velbero.dataflow.flowgraph.ITuple conditionStart, com.elrevia.velbero.dataflow.flowgraph.ITuple conditionEnd, com.elrevia.velbero.apt.AptStatement loopStmt)
        {
            foreverLoop = false;
            zeroIterationsLoop = false;
            this.bodyStart = bodyStart;
            this.bodyEnd = bodyEnd;
            this.conditionStart = conditionStart;
            this.conditionEnd = conditionEnd;
            this.loopStmt = loopStmt;
            nested = null;
            this.top = top;
            if (top != null)
            {
                top.pushNestedLoop(this);
            }
        }
        
        /// <summary>
        /// A label that has a redirection is replaced by its target; a label without one, and any
        /// other tuple, is returned as given.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(18)]
        private com.elrevia.velbero.dataflow.flowgraph.ITuple labelBack(com.elrevia.velbero.dataflow.flowgraph.ITuple t)
        {
            if (t is com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple)
            {
                com.elrevia.velbero.dataflow.flowgraph.ITuple n = ((com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple) t).getRedirection();
                if (n == null)
                {
                    return t;
                }
                return n;
            }
            return t;
        }
        
        /// <summary>
        /// Redirects all four bounds, then does the same for every nested loop. The cast holds
        /// because pushNestedLoop only ever stores JavaLoop objects. check and conditionKind
        /// compare the ids of these bounds, so redirected bounds change their results.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public virtual void refine()
        {
            JavaLoop thisLoop = this;
            
            conditionStart = thisLoop.labelBack(conditionStart);
            conditionEnd = thisLoop.labelBack(conditionEnd);
            bodyStart = thisLoop.labelBack(bodyStart);
            bodyEnd = thisLoop.labelBack(bodyEnd);
            if (nested != null)
            {
                for (int i = 0;i < nested.Length;i++)
                {
                    ((JavaLoop) nested[i]).refine();
                }
            }
        }
        
        /// <summary>
        /// Writes two lines for this loop's bounds and flags, then each nested loop's brief,
        /// recursively, between the nested-loop markers.
        /// </summary>
        public virtual System.String printBrief()
        {
            System.Text.StringBuilder buf = new System.Text.StringBuilder();
            
            buf.Append(new System.Text.StringBuilder().Append("JavaLoop: bodyStart = ").Append(bodyStart.getTupleId()).Append(" bodyEnd = ").Append(bodyEnd.getTupleId()).Append(" conditionStart = ").Append(conditionStart.getTupleId()).Append(" conditionEnd = ").Append(conditionEnd.getTupleId()).Append("\n").ToString());
            buf.Append(new System.Text.StringBuilder().Append("\tforeverLoop = ").Append(foreverLoop?"true":"false").Append(" executeOnceLoop ").Append(executeOnceLoop?"true":"false").Append(" zeroIterationsLoop ").Append(zeroIterationsLoop?"true":"false").Append("\n").ToString());
            if (nested != null)
            {
                buf.Append("nested loops:\n");
                for (int i = 0;i < nested.Length;i++)
                {
                    buf.Append(nested[i].printBrief());
                }
                buf.Append("end nested loops\n");
            }
            return buf.ToString();
        }
        
        /// <summary>
        /// Copies the children into an array one slot longer on every call, so they keep their
        /// order; adding n children costs on the order of n squared copies.
        /// </summary>
        private void  pushNestedLoop(JavaLoop loop)
        {
            if (nested == null)
            {
                nested = new com.elrevia.velbero.dataflow.flowgraph.IJavaLoop[1];
            }
            else
            {
                com.elrevia.velbero.dataflow.flowgraph.IJavaLoop[] newNested = new com.elrevia.velbero.dataflow.flowgraph.IJavaLoop[nested.Length + 1];
                for (int i = 0;i < nested.Length;i++)
                {
                    newNested[i] = nested[i];
                }
                nested = newNested;
            }
            nested[nested.Length - 1] = loop;
        }
        
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public virtual JavaLoop getTop()
        {
            return top;
        }
        
        /// <summary>
        /// Moves the end bound that the body scan and the range tests in check use.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(16)]
        public void  setBodyEnd(com.elrevia.velbero.dataflow.flowgraph.ITuple tp)
        {
            bodyEnd = tp;
        }
        
        /// <summary>
        /// Returns the shallow copy from base, so the copy shares the nested array, the bound
        /// tuples and the loop statement with the original.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        public virtual System.Object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone((System.Object) this);
            return base.MemberwiseClone();
        }
        
        /// <summary>
        /// Formats through the vjslib ObjectImpl helper, not through printBrief.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override System.String ToString()
        {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString((System.Object) this);
        }
    }
}
