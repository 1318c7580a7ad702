/*
 * Builds the tuple list of one method's control-flow graph by recursive descent over its
 * statements. translate dispatches on the statement kind, and every statement translator takes the
 * tuple to link after and returns the last tuple it produced, so the caller chains the next
 * statement onto that tuple. Expressions go through a fresh APT_Expr_Translator each time, and the
 * end of the chain it built is left in the shared lastTuple field, which callers read right after
 * the call. Nested constructs share state that the translators save and restore: the label stack,
 * the current switch, the current loop and the current exception area. Labels for jumps that reach
 * a statement before it is translated are created unlinked and parked on that statement, and
 * translate links them in when it gets there.
 */
namespace com.elrevia.velbero.@internal.dataflow.flowgraph {
    using com.elrevia.velbero.apt;
    using com.elrevia.velbero.@internal.apt;
    using com.elrevia.velbero.@internal.dataflow.tuples;
    using com.elrevia.velbero.dataflow.flowgraph;
    using java.lang;
    
    
    /// <summary>
    /// Instances are created only by translateMethodBody and serve one method, so every field is
    /// translation state for that method.
    /// </summary>
    [com.ms.vjsharp.cor.JavaFlags(32)]
    public class APT_Stmt_Translator {
        
        /// <summary>
        /// Graph being filled. It is read for its method and exception area, and it receives the
        /// loops with no enclosing loop at the end.
        /// </summary>
        private ControlFlowGraph theGraph;
        
        /// <summary>
        /// Value table shared with every expression translator; user, temporary and pseudo
        /// variables are all allocated from it.
        /// </summary>
        private ValueTable vt;
        
        /// <summary>
        /// Innermost switch being translated; switch groups add their case and default labels to
        /// it. It is saved and restored around each switch so nested switches keep their cases
        /// apart.
        /// </summary>
        private SwitchTuple currSwitch;
        
        /// <summary>
        /// Stack of labels in scope, innermost first. translate pushes entries for a labelled
        /// statement and puts back the saved stack once that statement is done.
        /// </summary>
        private APT_Stmt_Translator.LabelInfo labels;
        
        /// <summary>
        /// Current exception area: the whole-method area taken from the graph, replaced by a nested
        /// JavaTry while a try body and its catch clauses are translated. Return, goto and throw
        /// targets are looked up through it.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public ExceptionHandlingArea exceptions;
        
        /// <summary>
        /// Tuple where the most recent translateExpr call ended. Callers must read it right after
        /// that call, before another expression translation overwrites it.
        /// </summary>
        private ITuple lastTuple;
        
        /// <summary>
        /// Loops that have no enclosing loop, in translation order; null until the first such loop
        /// is pushed.
        /// </summary>
        private IJavaLoop[] loops;
        
        /// <summary>
        /// Innermost loop being translated, or null outside any loop.
        /// </summary>
        private JavaLoop currentLoop;
        
        /// <summary>
        /// True while translating a statement that carries its own labels, until a nested translate
        /// call clears it. setupContinueLabel uses it to bind continue targets only when the loop
        /// statement itself is labelled.
        /// </summary>
        private bool topIsActive;
        
        /// <summary>
        /// Fixed labels that frame the method, linked as Prologue, Entry, Epilogue, End. Contract
        /// tuples sit between Prologue and Entry and between Epilogue and End, and the body is
        /// built after Entry, which places it ahead of Epilogue.
        /// </summary>
        private LabelTuple tEntry;
        
        private LabelTuple tPrologue;
        
        private LabelTuple tEpilogue;
        
        /// <summary>
        /// End is also the target of a throw that no handler in the area chain accepts.
        /// </summary>
        private LabelTuple tEnd;
        
        /// <summary>
        /// Returns the Prologue label that heads the tuple list, or null when there is no body
        /// statement. The four frame labels are linked first and the exception area is set over
        /// them. Both contract sections are filled before the body, so they are already in place
        /// when the body is inserted after Entry. A constructor invocation, if any, is translated
        /// right after Entry, and the body continues from the last tuple it left.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(8)]
        public static com.elrevia.velbero.dataflow.flowgraph.ITuple translateMethodBody(com.elrevia.velbero.apt.AptStatement stmt, ValueTable vtable, ControlFlowGraph g) {
            LabelTuple r = null;
            if ((stmt != null)) {
                r = new LabelTuple(null, stmt, "Prologue:");
                APT_Stmt_Translator t = new APT_Stmt_Translator(vtable);
                t.theGraph = g;
                t.tPrologue = r;
                t.tEntry = new LabelTuple(t.tPrologue, stmt, "Entry:");
                t.tEpilogue = new LabelTuple(t.tEntry, stmt, "Epilogue:");
                t.tEnd = new LabelTuple(t.tEpilogue, stmt, "End:");
                // Set before anything is translated, so every lookup through exceptions starts
                // from this method-wide area.
                g.exceptions.setArea(t.tPrologue, t.tEnd);
                t.exceptions = g.exceptions;
                t.translatePrologue();
                t.translateEpilogue();
                com.elrevia.velbero.apt.AptConstructorInvocationExpression c = g.method.getConstructorInvocation();
                // lxa is the chain end: Entry itself, or the last tuple of the constructor
                // invocation when there is one.
                com.elrevia.velbero.dataflow.flowgraph.ITuple lxa = t.tEntry;
                if ((c != null)) {
                    t.translateExpr(c, false, null, null, lxa);
                    lxa = t.lastTuple;
                }
                t.translate(stmt, null, null, lxa);
                // The loops are complete only once the whole body is translated; null is passed
                // when the method has none.
                g.setLoopsArray(t.getLoops());
            }
            return r;
        }
        
        /// <summary>
        /// Translates one entry condition as a value after t, then appends an AssumeTuple on that
        /// value after the expression's last tuple. It returns the AssumeTuple so the next
        /// condition chains onto it.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translatePrologueCondition(com.elrevia.velbero.apt.AptExpression e, com.elrevia.velbero.dataflow.flowgraph.ITuple t) {
            APT_Stmt_Translator self = this;
            com.elrevia.velbero.dataflow.flowgraph.IVal res = self.translateExpr(e, true, null, null, t);
            AssumeTuple r = new AssumeTuple(res, lastTuple, e);
            return r;
        }
        
        /// <summary>
        /// Chains every precondition of m in declaration order after t and returns the last tuple;
        /// with no preconditions it returns t unchanged.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateMethodPrologueCondition(com.elrevia.velbero.apt.AptMethod m, com.elrevia.velbero.dataflow.flowgraph.ITuple t) {
            APT_Stmt_Translator self = this;
            com.elrevia.velbero.apt.AptExpression[] preconditions = m.getPreconditions();
            com.elrevia.velbero.dataflow.flowgraph.ITuple tuple = t;
            for (int i = 0; i < preconditions.Length; i++) {
                tuple = self.translatePrologueCondition(preconditions[i], tuple);
            }
            return tuple;
        }
        
        /// <summary>
        /// Same chaining as for preconditions, but over the class invariants of m, which here is a
        /// class.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateClassPrologueCondition(com.elrevia.velbero.apt.AptClass m, com.elrevia.velbero.dataflow.flowgraph.ITuple t) {
            APT_Stmt_Translator self = this;
            com.elrevia.velbero.apt.AptExpression[] invs = m.getInvariants();
            com.elrevia.velbero.dataflow.flowgraph.ITuple tuple = t;
            for (int i = 0; i < invs.Length; i++) {
                tuple = self.translatePrologueCondition(invs[i], tuple);
            }
            return tuple;
        }
        
        /// <summary>
        /// Exit counterpart of translatePrologueCondition: the condition's value is checked by a
        /// RequireTuple instead of being assumed.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateEpilogueCondition(com.elrevia.velbero.apt.AptExpression e, com.elrevia.velbero.dataflow.flowgraph.ITuple t) {
            APT_Stmt_Translator self = this;
            com.elrevia.velbero.dataflow.flowgraph.IVal res = self.translateExpr(e, true, null, null, t);
            RequireTuple r = new RequireTuple(res, lastTuple, e);
            return r;
        }
        
        /// <summary>
        /// Chains every postcondition of m after t and returns the last tuple, or t itself when
        /// there are none.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateMethodEpilogueCondition(com.elrevia.velbero.apt.AptMethod m, com.elrevia.velbero.dataflow.flowgraph.ITuple t) {
            APT_Stmt_Translator self = this;
            com.elrevia.velbero.apt.AptExpression[] postconditions = m.getPostconditions();
            com.elrevia.velbero.dataflow.flowgraph.ITuple tuple = t;
            for (int i = 0; i < postconditions.Length; i++) {
                tuple = self.translateEpilogueCondition(postconditions[i], tuple);
            }
            return tuple;
        }
        
        /// <summary>
        /// Chains the invariants of class c as exit checks after t and returns the last tuple.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateClassEpilogueCondition(com.elrevia.velbero.apt.AptClass c, com.elrevia.velbero.dataflow.flowgraph.ITuple t) {
            APT_Stmt_Translator self = this;
            com.elrevia.velbero.apt.AptExpression[] invs = c.getInvariants();
            com.elrevia.velbero.dataflow.flowgraph.ITuple tuple = t;
            for (int i = 0; i < invs.Length; i++) {
                tuple = self.translateEpilogueCondition(invs[i], tuple);
            }
            return tuple;
        }
        
        /// <summary>
        /// Fills the section between Prologue and Entry. Invariants come first, walking from the
        /// declaring class up through the first entry of each getSuperClass result. The set ends
        /// the walk if a class appears twice, so a cyclic hierarchy cannot loop forever.
        /// Preconditions of the overridden methods follow, then the method's own.
        /// </summary>
        private void translatePrologue() {
            APT_Stmt_Translator self = this;
            com.elrevia.velbero.apt.AptMethod m = theGraph.getMethod();
            com.elrevia.velbero.dataflow.flowgraph.ITuple tuple = tPrologue;
            java.util.HashSet hashSet = new java.util.HashSet();
            com.elrevia.velbero.apt.AptClass c = m.getDeclaringClass();
            com.elrevia.velbero.apt.AptClass[] items;
            while ((c != null)) {
                if (hashSet.contains(c)) {
                    break;
                }
                hashSet.add(c);
                tuple = self.translateClassPrologueCondition(c, tuple);
                items = c.getSuperClass();
                if ((items.Length > 0)) {
                    c = items[0];
                }
                else {
                    break;
                }
            }
            com.elrevia.velbero.apt.AptMethod[] overridden = m.getOverridden();
            for (int i = 0; i 
                        < overridden.Length; i++) {
                tuple = self.translateMethodPrologueCondition(overridden[i], tuple);
            }
            self.translateMethodPrologueCondition(m, tuple);
            if ((tuple == tPrologue)) {
                NopTuple t = new NopTuple(tuple, m);
            }
            // Flags every tuple from Prologue up to, but not including, Entry as assert-generated,
            // Prologue included. The walk relies on every condition tuple having been linked
            // between those two labels.
            Tuple x = tPrologue;
            while ((x != tEntry)) {
                x.setAsAssertGenerated();
                x = (Tuple)x.getNext();
            }
        }
        
        /// <summary>
        /// Fills the section between Epilogue and End with the same walk as the prologue.
        /// Invariants of the class chain come first, then the postconditions of overridden methods,
        /// then the method's own, each checked by a RequireTuple. No NopTuple is added here.
        /// </summary>
        private void translateEpilogue() {
            APT_Stmt_Translator self = this;
            com.elrevia.velbero.apt.AptMethod m = theGraph.getMethod();
            com.elrevia.velbero.dataflow.flowgraph.ITuple tuple = tEpilogue;
            java.util.HashSet hashSet = new java.util.HashSet();
            com.elrevia.velbero.apt.AptClass c = m.getDeclaringClass();
            com.elrevia.velbero.apt.AptClass[] items;
            while ((c != null)) {
                if (hashSet.contains(c)) {
                    break;
                }
                hashSet.add(c);
                tuple = self.translateClassEpilogueCondition(c, tuple);
                items = c.getSuperClass();
                if ((items.Length > 0)) {
                    c = items[0];
                }
                else {
                    break;
                }
            }
            com.elrevia.velbero.apt.AptMethod[] overridden = m.getOverridden();
            for (int i = 0; i 
                        < overridden.Length; i++) {
                tuple = self.translateMethodEpilogueCondition(overridden[i], tuple);
            }
            self.translateMethodEpilogueCondition(m, tuple);
            // Flags Epilogue and every tuple after it, up to but not including End.
            Tuple x = tEpilogue;
            while ((x != tEnd)) {
                x.setAsAssertGenerated();
                x = (Tuple)x.getNext();
            }
        }
        
        /// <summary>
        /// Records any labels of stmt, hands it to the translator for its kind and returns the last
        /// tuple that translator produced. onBreak and onContinue are the targets of an unlabelled
        /// break or continue inside stmt. Either may be null, and then such a statement adds no
        /// jump.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translate(com.elrevia.velbero.apt.AptStatement stmt, LabelTuple onBreak, LabelTuple onContinue, com.elrevia.velbero.dataflow.flowgraph.ITuple linkAfter) {
            APT_Stmt_Translator self = this;
            com.elrevia.velbero.dataflow.flowgraph.ITuple result;
            LabelTuple label = null;
            // Label scope and topIsActive are saved here and restored after the dispatch, so the
            // labels of stmt are visible only inside it. Clearing topIsActive keeps a nested
            // statement from treating an outer label as its own.
            APT_Stmt_Translator.LabelInfo savedLabels = labels;
            bool savedTopIsActive = topIsActive;
            topIsActive = false;
            com.elrevia.velbero.apt.AptLabel[] labs = stmt.getLabels();
            if ((stmt is com.elrevia.velbero.@internal.apt.AptStatementImpl)) {
                label = ((com.elrevia.velbero.@internal.apt.AptStatementImpl)stmt).label;
                // A label parked on the statement earlier, by a goto or a switch group, is still
                // unlinked. It is inserted at the current chain end here, and the statement is
                // translated after it.
                if ((label != null)) {
                    label.insertAfter(linkAfter);
                    label.setAptObject(stmt);
                    linkAfter = label;
                }
                else {
                    // Otherwise a label tuple is created only when the statement has source
                    // labels. It is stored on the statement so a later goto reuses it.
                    if ((labs != null && labs.Length != 0)) {
                        linkAfter = label = new LabelTuple(linkAfter, stmt);
                        ((com.elrevia.velbero.@internal.apt.AptStatementImpl)stmt).label = label;
                    }
                }
                // Pushes one LabelInfo per name, all sharing the same tuple; names A and B push A
                // and then B, leaving B on top. Labels of a statement that is not an
                // AptStatementImpl are never recorded.
                if ((labs != null)) {
                    for (int i = 0; i < labs.Length; i++) {
                        labels = new APT_Stmt_Translator.LabelInfo(labs[i].getLabelName(), label, labels);
                        topIsActive = true;
                    }
                }
            }
            // Each kind code is routed to its translator, with stmt cast to the type that
            // translator expects. An unknown code throws an Error that carries the code.
            switch (stmt.getKind()) {
                case com.elrevia.velbero.apt.AptObject.WHILE_STATEMENT:
                    result = self.translateWhile(((com.elrevia.velbero.apt.AptLoopStatement)(stmt)), linkAfter);
                    break;
                case com.elrevia.velbero.apt.AptObject.UNTIL_STATEMENT:
                case com.elrevia.velbero.apt.AptObject.DO_STATEMENT:
                    result = self.translateDo(((com.elrevia.velbero.apt.AptLoopStatement)(stmt)), linkAfter);
                    break;
                // The for translator passes the outer break and continue targets only to its
                // initializers; its body gets the loop's own targets.
                case com.elrevia.velbero.apt.AptObject.FOR_STATEMENT:
                    result = self.translateFor(((com.elrevia.velbero.apt.AptLoopStatement)(stmt)), onBreak, onContinue, linkAfter);
                    break;
                case com.elrevia.velbero.apt.AptObject.FOREACH_STATEMENT:
                    result = self.translateForeach(((com.elrevia.velbero.apt.AptForeachStatement)(stmt)), linkAfter);
                    break;
                case com.elrevia.velbero.apt.AptObject.IF_STATEMENT:
                    result = self.translateIf(((com.elrevia.velbero.apt.AptIfStatement)(stmt)), onBreak, onContinue, linkAfter);
                    break;
                // A switch is given no onBreak, because it supplies its own end label as the break
                // target of its groups.
                case com.elrevia.velbero.apt.AptObject.SWITCH_STATEMENT:
                    result = self.translateSwitch(((com.elrevia.velbero.apt.AptSwitchStatement)(stmt)), onContinue, linkAfter);
                    break;
                case com.elrevia.velbero.apt.AptObject.SWITCH_GROUP:
                    result = self.translateSwitchGroup(((com.elrevia.velbero.apt.AptSwitchGroup)(stmt)), onBreak, onContinue, linkAfter);
                    break;
                case com.elrevia.velbero.apt.AptObject.COMPOUND_STATEMENT:
                    result = self.translateCompound(((com.elrevia.velbero.apt.AptCompoundStatement)(stmt)), onBreak, onContinue, linkAfter);
                    break;
                // This kind produces no tuples, and the chain end passes through unchanged.
                case com.elrevia.velbero.apt.AptObject.EMPTY_STATEMENT:
                    result = linkAfter;
                    break;
                case com.elrevia.velbero.apt.AptObject.BREAK_STATEMENT:
                    result = self.translateBreak(((com.elrevia.velbero.apt.AptBranchStatement)(stmt)), onBreak, linkAfter);
                    break;
                case com.elrevia.velbero.apt.AptObject.CONTINUE_STATEMENT:
                    result = self.translateContinue(((com.elrevia.velbero.apt.AptBranchStatement)(stmt)), onContinue, linkAfter);
                    break;
                case com.elrevia.velbero.apt.AptObject.USING_STATEMENT:
                    result = self.translateUsing(((com.elrevia.velbero.apt.AptUsingStatement)(stmt)), onBreak, onContinue, linkAfter);
                    break;
                case com.elrevia.velbero.apt.AptObject.RETURN_STATEMENT:
                    result = self.translateReturn(((com.elrevia.velbero.apt.AptReturnStatement)(stmt)), linkAfter);
                    break;
                case com.elrevia.velbero.apt.AptObject.DECLARATION_STATEMENT:
                    result = self.translateDeclaration(((com.elrevia.velbero.apt.AptDeclarationStatement)(stmt)), linkAfter);
                    break;
                case com.elrevia.velbero.apt.AptObject.EXPRESSION_STATEMENT:
                    result = self.translateExpression(((com.elrevia.velbero.apt.AptExpressionStatement)(stmt)), linkAfter);
                    break;
                case com.elrevia.velbero.apt.AptObject.SYNCHRONIZED_STATEMENT:
                    result = self.translateSynchronized(((com.elrevia.velbero.apt.AptSynchronizedStatement)(stmt)), onBreak, onContinue, linkAfter);
                    break;
                case com.elrevia.velbero.apt.AptObject.WITH_STATEMENT:
                    result = self.translateWith(((com.elrevia.velbero.apt.AptWithStatement)(stmt)), onBreak, onContinue, linkAfter);
                    break;
                case com.elrevia.velbero.apt.AptObject.TRY_STATEMENT:
                    result = self.translateTry(((com.elrevia.velbero.apt.AptTryStatement)(stmt)), onBreak, onContinue, linkAfter);
                    break;
                case com.elrevia.velbero.apt.AptObject.THROW_STATEMENT:
                    result = self.translateThrow(((com.elrevia.velbero.apt.AptThrowStatement)(stmt)), linkAfter);
                    break;
                case com.elrevia.velbero.apt.AptObject.ASSERT_STATEMENT:
                    result = self.translateAssert(((com.elrevia.velbero.apt.AptAssertStatement)(stmt)), linkAfter);
                    break;
                case com.elrevia.velbero.apt.AptObject.GOTO_STATEMENT:
                    result = self.translateGoto(((com.elrevia.velbero.apt.AptBranchStatement)(stmt)), linkAfter);
                    break;
                default:
                    throw new java.lang.Error(("AST_Stmt_Translator.Unknown_statement_kind___1: " + Integer.toString(stmt.getKind())));
            }
            labels = savedLabels;
            topIsActive = savedTopIsActive;
            return result;
        }
        
        /// <summary>
        /// A goto with a known target jumps to that statement's label tuple. When the target has no
        /// label yet, an unlinked one is created and parked on the statement, and translate links
        /// it in once it reaches the target; a goto back to an already translated statement finds
        /// its label linked. With no label or no target, the jump goes to the return target the
        /// exception areas give for Epilogue.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateGoto(com.elrevia.velbero.apt.AptBranchStatement stmt, com.elrevia.velbero.dataflow.flowgraph.ITuple linkAfter) {
            com.elrevia.velbero.apt.AptLabel lab = stmt.getLabel();
            if ((lab != null)) {
                com.elrevia.velbero.@internal.apt.AptStatementImpl target = ((com.elrevia.velbero.@internal.apt.AptStatementImpl)lab.getTarget());
                if ((target != null)) {
                    if ((target.label == null)) {
                        target.label = new LabelTuple(null, stmt);
                    }
                    GotoTuple result = new GotoTuple(target.label, linkAfter, stmt);
                    return result;
                }
            }
            LabelTuple target1 = exceptions.findReturnTarget(tEpilogue);
            GotoTuple result_1 = new GotoTuple(target1, linkAfter, stmt);
            return result_1;
        }
        
        /// <summary>
        /// The collection is evaluated once into a pseudo variable. The labels are linked as
        /// endLab, condLab, beginLab: endLab is the loop head and continue target, and beginLab is
        /// the exit returned to the caller. In between, an IfTuple on a fresh boolean pseudo value
        /// chooses between entering at condLab and leaving to beginLab, so the branch does not
        /// depend on the collection.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateForeach(com.elrevia.velbero.apt.AptForeachStatement stmt, com.elrevia.velbero.dataflow.flowgraph.ITuple linkAfter) {
            APT_Stmt_Translator self = this;
            com.elrevia.velbero.apt.AptExpression enumerable = stmt.getEnumerableCollection();
            com.elrevia.velbero.dataflow.flowgraph.IVal enumVar = self.translateExpr(enumerable, true, null, null, linkAfter);
            lastTuple = new AssignmentTuple(vt.pseudo(enumerable.getType()), enumVar, lastTuple, enumerable);
            LabelTuple endLab = new LabelTuple(lastTuple, stmt);
            LabelTuple condLab = new LabelTuple(endLab, stmt);
            LabelTuple beginLab = new LabelTuple(condLab, stmt);
            self.setupContinueLabel(endLab);
            com.elrevia.velbero.dataflow.flowgraph.IVal cond = vt.pseudo(AptTypeImpl.Boolean);
            com.elrevia.velbero.dataflow.flowgraph.ITuple forItObj = new IfTuple(cond, condLab, beginLab, endLab, stmt);
            self.pushLoop(condLab, beginLab, endLab, forItObj, stmt);
            // At condLab the iterator variable, registered on first use, receives a pseudo value
            // of its own type, so each pass sees an unknown element.
            com.elrevia.velbero.apt.AptVariable it = stmt.getIteratorVariable();
            com.elrevia.velbero.dataflow.flowgraph.IVar var = vt.findUserVariable(it);
            if ((var == null)) {
                var = vt.addUserVariable(it, 2);
            }
            forItObj = new AssignmentTuple(var, vt.pseudo(it.getType()), condLab, enumerable);
            ((AptExpressionImpl)enumerable).setBits(16);
            // The body follows the iterator assignment, breaks to beginLab, continues to endLab
            // and ends with a jump back to endLab.
            forItObj = self.translate(stmt.getBody(), beginLab, endLab, forItObj);
            self.setLoopBodyEnd(new GotoTuple(endLab, forItObj, stmt));
            self.restoreLoopContext();
            return beginLab;
        }
        
        /// <summary>
        /// Labels are linked as endLab, bodyLab, beginLab, which makes endLab the loop head and
        /// continue target and beginLab the exit. The condition goes right after endLab, jumping to
        /// bodyLab when true and to beginLab when false; the body follows bodyLab and ends with a
        /// goto back to endLab. Example: while (c) s; gives endLab, the tuples of c, bodyLab, the
        /// tuples of s, goto endLab, beginLab.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateWhile(com.elrevia.velbero.apt.AptLoopStatement stmt, com.elrevia.velbero.dataflow.flowgraph.ITuple linkAfter) {
            APT_Stmt_Translator self = this;
            LabelTuple endLab = new LabelTuple(linkAfter, stmt);
            LabelTuple bodyLab = new LabelTuple(endLab, stmt);
            LabelTuple beginLab = new LabelTuple(bodyLab, stmt);
            self.setupContinueLabel(endLab);
            self.translateExpr(stmt.getCondition(), false, bodyLab, beginLab, endLab);
            // lastTuple here is the end of the condition just translated, and it is recorded as
            // the loop's condition end.
            self.pushLoop(bodyLab, beginLab, endLab, lastTuple, stmt);
            com.elrevia.velbero.dataflow.flowgraph.ITuple forBody = self.translate(stmt.getBody(), beginLab, endLab, bodyLab);
            self.setLoopBodyEnd(new GotoTuple(endLab, forBody, stmt));
            self.restoreLoopContext();
            return beginLab;
        }
        
        /// <summary>
        /// Labels are linked as endLab, dummyLab, cond. The body starts at endLab, dummyLab is the
        /// continue target placed right before the condition, and the condition jumps back to
        /// endLab when true and goes to cond when false. cond is both the exit and the body's break
        /// target, and it is returned. Example: do s while (c); gives endLab, s, dummyLab, c, cond.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateDo(com.elrevia.velbero.apt.AptLoopStatement stmt, com.elrevia.velbero.dataflow.flowgraph.ITuple linkAfter) {
            APT_Stmt_Translator self = this;
            LabelTuple endLab = new LabelTuple(linkAfter, stmt);
            LabelTuple dummyLab = new LabelTuple(endLab, stmt);
            LabelTuple cond = new LabelTuple(dummyLab, stmt);
            self.setupContinueLabel(dummyLab);
            self.translateExpr(stmt.getCondition(), false, endLab, cond, dummyLab);
            self.pushLoop(endLab, dummyLab, dummyLab, lastTuple, stmt);
            com.elrevia.velbero.dataflow.flowgraph.ITuple forBody = self.translate(stmt.getBody(), cond, dummyLab, endLab);
            // No goto is added after the body, because the condition follows it directly in the
            // chain.
            self.setLoopBodyEnd(forBody);
            self.restoreLoopContext();
            return cond;
        }
        
        /// <summary>
        /// Initializers are chained first, using the outer break and continue targets. Four labels
        /// follow in order: condition, body, entry and exit. The condition sits after its label and
        /// jumps to the body or the exit. The body breaks to the exit and continues to the entry
        /// label; the update statements follow that label, and a goto returns to the condition
        /// label. The exit label is returned as the chain end.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateFor(com.elrevia.velbero.apt.AptLoopStatement stmt, LabelTuple onBreak, LabelTuple onContinue, com.elrevia.velbero.dataflow.flowgraph.ITuple linkAfter) {
            APT_Stmt_Translator self = this;
            com.elrevia.velbero.apt.AptStatement[] inits = stmt.getInitializers();
            com.elrevia.velbero.dataflow.flowgraph.ITuple forEnd = linkAfter;
            for (int i = 0; i < inits.Length; i++) {
                forEnd = self.translate(inits[i], onBreak, onContinue, forEnd);
            }
            LabelTuple toBeginBody = new LabelTuple(forEnd, stmt, "For condition");
            LabelTuple beginBody = new LabelTuple(toBeginBody, stmt, "For body");
            LabelTuple toEntry = new LabelTuple(beginBody, stmt, "For entry");
            LabelTuple toExit = new LabelTuple(toEntry, stmt, "For exit");
            self.setupContinueLabel(toEntry);
            com.elrevia.velbero.dataflow.flowgraph.ITuple beginLab;
            com.elrevia.velbero.apt.AptExpression condition = stmt.getCondition();
            if ((condition != null)) {
                self.translateExpr(stmt.getCondition(), false, beginBody, toExit, toBeginBody);
                beginLab = lastTuple;
            }
            else {
                beginLab = toBeginBody;
            }
            self.pushLoop(beginBody, toExit, toBeginBody, beginLab, stmt);
            self.translate(stmt.getBody(), toExit, toEntry, beginBody);
            com.elrevia.velbero.apt.AptStatement[] steps = stmt.getUpdateStatements();
            forEnd = toEntry;
            for (int j = 0; j < steps.Length; j++) {
                forEnd = self.translate(steps[j], toExit, toEntry, forEnd);
            }
            self.setLoopBodyEnd(new GotoTuple(toBeginBody, forEnd, stmt));
            self.restoreLoopContext();
            return toExit;
        }
        
        /// <summary>
        /// trueLab and falseLab are linked in that order, with the condition placed before both and
        /// branching to one or the other; the then part follows trueLab. Without an else, falseLab
        /// is where both paths meet, and it is returned. With an else, the then part ends with a
        /// goto to a common label after falseLab, and the else part fills the space between
        /// falseLab and that label.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateIf(com.elrevia.velbero.apt.AptIfStatement stmt, LabelTuple onBreak, LabelTuple onContinue, com.elrevia.velbero.dataflow.flowgraph.ITuple linkAfter) {
            APT_Stmt_Translator self = this;
            LabelTuple trueLab = new LabelTuple(linkAfter, stmt);
            LabelTuple falseLab = new LabelTuple(trueLab, stmt);
            self.translateExpr(stmt.getCondition(), false, trueLab, falseLab, linkAfter);
            linkAfter = self.translate(stmt.getThenStatement(), onBreak, onContinue, trueLab);
            com.elrevia.velbero.apt.AptStatement elseLab = stmt.getElseStatement();
            if ((elseLab != null)) {
                LabelTuple commonLabel = new LabelTuple(falseLab, stmt);
                GotoTuple toEnd = new GotoTuple(commonLabel, linkAfter, stmt);
                self.translate(elseLab, onBreak, onContinue, falseLab);
                return commonLabel;
            }
            return falseLab;
        }
        
        /// <summary>
        /// The end label is linked first and the selector is translated before it. The SwitchTuple
        /// is then placed right after the selector's last tuple, which is the end label's
        /// predecessor at that point. Groups are chained after the SwitchTuple with the end label
        /// as their break target, the enclosing switch is restored, and the end label is returned.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateSwitch(com.elrevia.velbero.apt.AptSwitchStatement stmt, LabelTuple onContinue, com.elrevia.velbero.dataflow.flowgraph.ITuple linkAfter) {
            APT_Stmt_Translator self = this;
            SwitchTuple prevSw = currSwitch;
            LabelTuple swEnd = new LabelTuple(linkAfter, stmt);
            com.elrevia.velbero.dataflow.flowgraph.IVal selector = self.translateExpr(stmt.getSelector(), true, null, null, linkAfter);
            currSwitch = new SwitchTuple(selector, swEnd, swEnd.getPrev(), stmt);
            linkAfter = currSwitch;
            com.elrevia.velbero.apt.AptStatement[] sg = stmt.getBody();
            for (int i = 0; i < sg.Length; i++) {
                linkAfter = self.translate(sg[i], swEnd, onContinue, linkAfter);
            }
            currSwitch = prevSw;
            return swEnd;
        }
        
        /// <summary>
        /// The jump target of a group is the label of its first statement, so the dispatch lands
        /// wherever translate later links that statement. An existing label is reused and pointed
        /// at the statement. A new one is created unlinked and parked on the statement for
        /// translate to insert.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateSwitchGroup(com.elrevia.velbero.apt.AptSwitchGroup stmt, LabelTuple onBreak, LabelTuple onContinue, com.elrevia.velbero.dataflow.flowgraph.ITuple linkAfter) {
            APT_Stmt_Translator self = this;
            com.elrevia.velbero.apt.AptCaseLabel[] ls = stmt.getCaseLabels();
            com.elrevia.velbero.apt.AptStatement[] statements = stmt.getStatements();
            LabelTuple endLab;
            if ((statements.Length > 0)) {
                com.elrevia.velbero.@internal.apt.AptStatementImpl s = ((com.elrevia.velbero.@internal.apt.AptStatementImpl)statements[0]);
                endLab = s.label;
                if ((endLab == null)) {
                    endLab = new LabelTuple(null, s);
                    s.label = endLab;
                }
                else {
                    endLab.setAptObject(s);
                }
            }
            else {
                endLab = new LabelTuple(linkAfter, stmt);
                linkAfter = endLab;
            }
            for (int i = 0; i < ls.Length; i++) {
                if (ls[i].isDefault()) {
                    currSwitch.setDefaultLabel(endLab);
                }
                else {
                    // Case values are inserted just before the SwitchTuple, so they are computed
                    // ahead of the dispatch rather than inside the group's code.
                    com.elrevia.velbero.dataflow.flowgraph.IVal x = self.translateExpr(ls[i].getCondition(), true, null, null, currSwitch.getPrev());
                    currSwitch.pushCase(endLab, x);
                }
            }
            // Statements continue the chain from the previous group's end, so a group without a
            // break falls through into the next.
            for (int i = 0; i < statements.Length; i++) {
                linkAfter = self.translate(statements[i], onBreak, onContinue, linkAfter);
            }
            return linkAfter;
        }
        
        /// <summary>
        /// Chains the statements in order, each after the last tuple of the one before; an empty
        /// block returns linkAfter.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateCompound(com.elrevia.velbero.apt.AptCompoundStatement stmt, LabelTuple onBreak, LabelTuple onContinue, com.elrevia.velbero.dataflow.flowgraph.ITuple linkAfter) {
            APT_Stmt_Translator self = this;
            com.elrevia.velbero.apt.AptStatement[] item = stmt.getStatements();
            int i = 0;
            while ((i < item.Length)) {
                linkAfter = self.translate(item[i], onBreak, onContinue, linkAfter);
                i++;
            }
            return linkAfter;
        }
        
        /// <summary>
        /// A labelled break jumps to the LabelTuple recorded for its name in the label stack. If
        /// the name is not found, or the break has no label, it jumps to onBreak, through the
        /// finally of each try it leaves; when onBreak is null no tuple is added and linkAfter is
        /// returned.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateBreak(com.elrevia.velbero.apt.AptBranchStatement stmt, LabelTuple onBreak, com.elrevia.velbero.dataflow.flowgraph.ITuple linkAfter) {
            APT_Stmt_Translator self = this;
            onBreak = exceptions.findBranchTarget(onBreak);
            com.elrevia.velbero.apt.AptLabel breakLab = stmt.getLabel();
            if ((breakLab != null)) {
                LabelTuple breakLLab = self.findLabel(breakLab.getLabelName());
                if ((breakLLab != null)) {
                    GotoTuple result = new GotoTuple(breakLLab, linkAfter, stmt);
                    return result;
                }
                else {
                    if ((onBreak != null)) {
                        GotoTuple result_1 = new GotoTuple(onBreak, linkAfter, stmt);
                        return result_1;
                    }
                    else {
                        return linkAfter;
                    }
                }
            }
            else {
                if ((onBreak != null)) {
                    GotoTuple result_2 = new GotoTuple(onBreak, linkAfter, stmt);
                    return result_2;
                }
                else {
                    return linkAfter;
                }
            }
        }
        
        /// <summary>
        /// A labelled continue looks up the continue target bound to its name. The lookup stops at
        /// the first entry with that name, and if setupContinueLabel never bound it, because the
        /// labelled statement is not a loop, the result is null and onContinue is used, through the
        /// finally of each try it leaves. With no onContinue nothing is added.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateContinue(com.elrevia.velbero.apt.AptBranchStatement stmt, LabelTuple onContinue, com.elrevia.velbero.dataflow.flowgraph.ITuple linkAfter) {
            APT_Stmt_Translator self = this;
            onContinue = exceptions.findBranchTarget(onContinue);
            com.elrevia.velbero.apt.AptLabel contLab = stmt.getLabel();
            if ((contLab != null)) {
                LabelTuple contLLab = self.findLabelForContinue(contLab.getLabelName());
                if ((contLLab != null)) {
                    GotoTuple result = new GotoTuple(contLLab, linkAfter, stmt);
                    return result;
                }
                else {
                    if ((onContinue != null)) {
                        GotoTuple result_1 = new GotoTuple(onContinue, linkAfter, stmt);
                        return result_1;
                    }
                    else {
                        return linkAfter;
                    }
                }
            }
            else {
                if ((onContinue != null)) {
                    GotoTuple result_2 = new GotoTuple(onContinue, linkAfter, stmt);
                    return result_2;
                }
                else {
                    return linkAfter;
                }
            }
        }
        
        /// <summary>
        /// Resources given as a statement are translated before the body; a resource of any other
        /// form adds no tuples.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateUsing(com.elrevia.velbero.apt.AptUsingStatement stmt, LabelTuple onBreak, LabelTuple onContinue, com.elrevia.velbero.dataflow.flowgraph.ITuple linkAfter) {
            APT_Stmt_Translator self = this;
            com.elrevia.velbero.apt.AptObject acquired = stmt.getAcquiredResources();
            if ((acquired is com.elrevia.velbero.apt.AptStatement)) {
                linkAfter = self.translate(((com.elrevia.velbero.apt.AptStatement)acquired), onBreak, onContinue, linkAfter);
            }
            return self.translate(stmt.getBody(), onBreak, onContinue, linkAfter);
        }
        
        /// <summary>
        /// The jump target comes from the current exception area, starting from Epilogue. With a
        /// value and a result variable, the value is assigned to that variable and the ReturnTuple
        /// carries the variable; without a result variable it carries the value directly. A bare
        /// return carries no value and links straight after linkAfter.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateReturn(com.elrevia.velbero.apt.AptReturnStatement stmt, com.elrevia.velbero.dataflow.flowgraph.ITuple linkAfter) {
            APT_Stmt_Translator self = this;
            com.elrevia.velbero.apt.AptExpression val = stmt.getReturnExpression();
            LabelTuple target = exceptions.findReturnTarget(tEpilogue);
            if ((val != null)) {
                com.elrevia.velbero.dataflow.flowgraph.IVal returnValue = self.translateExpr(val, true, null, null, linkAfter);
                Var resultVar = vt.getResultVar();
                if ((resultVar != null)) {
                    lastTuple = new AssignmentTuple(resultVar, returnValue, lastTuple, val);
                    ReturnTuple result = new ReturnTuple(resultVar, lastTuple, stmt, target);
                    return result;
                }
                else {
                    ReturnTuple result_1 = new ReturnTuple(returnValue, lastTuple, stmt, target);
                    return result_1;
                }
            }
            else {
                ReturnTuple result_2 = new ReturnTuple(linkAfter, stmt, target);
                return result_2;
            }
        }
        
        /// <summary>
        /// Chains the declarations of the statement in order, each after the previous one's end.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateDeclaration(com.elrevia.velbero.apt.AptDeclarationStatement stmt, com.elrevia.velbero.dataflow.flowgraph.ITuple linkAfter) {
            APT_Stmt_Translator self = this;
            com.elrevia.velbero.apt.AptDeclaration[] decls = stmt.getDeclarations();
            for (int i = 0; i < decls.Length; i++) {
                linkAfter = self.translateDecl(decls[i], linkAfter);
            }
            return linkAfter;
        }
        
        /// <summary>
        /// The expression's value is unused; the chain end is wherever the expression translator
        /// stopped.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateExpression(com.elrevia.velbero.apt.AptExpressionStatement stmt, com.elrevia.velbero.dataflow.flowgraph.ITuple linkAfter) {
            APT_Stmt_Translator self = this;
            self.translateExpr(stmt.getExpression(), false, null, null, linkAfter);
            return lastTuple;
        }
        
        /// <summary>
        /// The monitor value is evaluated once before the body, which is bracketed by an entering
        /// SyncTuple and a leaving SyncTuple on that same value.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateSynchronized(com.elrevia.velbero.apt.AptSynchronizedStatement stmt, LabelTuple onBreak, LabelTuple onContinue, com.elrevia.velbero.dataflow.flowgraph.ITuple linkAfter) {
            APT_Stmt_Translator self = this;
            com.elrevia.velbero.dataflow.flowgraph.IVal monitor = self.translateExpr(stmt.getExpression(), true, null, null, linkAfter);
            linkAfter = new SyncTuple(monitor, true, lastTuple, stmt);
            linkAfter = self.translate(stmt.getBody(), onBreak, onContinue, linkAfter);
            return new SyncTuple(monitor, false, linkAfter, stmt);
        }
        
        /// <summary>
        /// Each expression is evaluated in order into its own pseudo variable before the body, and
        /// each of those assignments is marked as used.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateWith(com.elrevia.velbero.apt.AptWithStatement stmt, LabelTuple onBreak, LabelTuple onContinue, com.elrevia.velbero.dataflow.flowgraph.ITuple linkAfter) {
            APT_Stmt_Translator self = this;
            for (int i = 0; i < stmt.getExpressions().Length; i++) {
                com.elrevia.velbero.apt.AptExpression arg = stmt.getExpressions()[i];
                com.elrevia.velbero.dataflow.flowgraph.IVal arg_v = self.translateExpr(arg, true, null, null, linkAfter);
                UserVariable t = vt.pseudo(arg.getType());
                AssignmentTuple at = new AssignmentTuple(t, arg_v, lastTuple, arg);
                at.setAsUsed();
                lastTuple = at;
                linkAfter = at;
            }
            return self.translate(stmt.getBody(), onBreak, onContinue, linkAfter);
        }
        
        /// <summary>
        /// Produces this layout: try body, goto tryEnd, catch handlers each ending with goto
        /// tryEnd, tryEnd, finally body. tryEnd is linked first after linkAfter, and handler code
        /// is inserted between linkAfter and tryEnd. Only then is the try body inserted right after
        /// linkAfter, ahead of the handlers. The protected area runs from the first body tuple to
        /// the last, leaving the handlers outside it. With a finally, tryEnd is followed by a
        /// possible goto to a second copy of the finally body, placed after the first: an exception
        /// or a return that runs the finally takes that copy and goes on from it to the enclosing
        /// handlers, the return target or End (an exception a call throws out of the method goes no
        /// further); a break or a continue out of the try takes a copy of its own and goes on to
        /// the loop's exit or next step, while the statement after the try is reached only through
        /// the first copy.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateTry(com.elrevia.velbero.apt.AptTryStatement stmt, LabelTuple onBreak, LabelTuple onContinue, com.elrevia.velbero.dataflow.flowgraph.ITuple linkAfter) {
            APT_Stmt_Translator self = this;
            com.elrevia.velbero.dataflow.flowgraph.ITuple x = linkAfter;
            LabelTuple tryEnd = new LabelTuple(x, stmt);
            com.elrevia.velbero.apt.AptFinallyClause finallyC = stmt.getFinallyClause();
            LabelTuple[] handUpds = null;
            com.elrevia.velbero.apt.AptClass[] catchTypes = null;
            JavaTry curr = new JavaTry(exceptions);
            LabelTuple onAbrupt = new LabelTuple(null, finallyC);
            // With a finally clause the new area is given onAbrupt, where the copy of the finally
            // body for exceptions, returns, breaks and continues will begin. It is given the
            // finally clause, by which a loop tells a call's exception to it from a way out.
            if ((finallyC != null)) {
                curr.setupFinallyHandler(onAbrupt, onBreak, onContinue);
            }
            // The new area is current while the catch bodies and the try body are translated, so
            // throws and returns inside them look through it first.
            exceptions = curr;
            com.elrevia.velbero.apt.AptCatchClause[] catchC = stmt.getCatchClauses();
            if ((catchC != null)) {
                handUpds = new LabelTuple[catchC.Length];
                catchTypes = new com.elrevia.velbero.apt.AptClass[catchC.Length];
                // Example: two catch clauses give handler labels h0 and h1 in that order. Each is
                // followed by an InitTuple for its parameter, its body and a goto tryEnd. A clause
                // without a parameter leaves its catch type null.
                for (int i = 0; i < catchC.Length; i++) {
                    linkAfter = handUpds[i] = new LabelTuple(linkAfter, stmt);
                    com.elrevia.velbero.apt.AptVariable param = catchC[i].getParameter();
                    if ((param != null)) {
                        catchTypes[i] = param.getType().getReferencedClass();
                        com.elrevia.velbero.dataflow.flowgraph.IVar catch_v = vt.addUserVariable(param, 2);
                        linkAfter = new InitTuple(catch_v, linkAfter, param);
                    }
                    linkAfter = self.translate(catchC[i].getBody(), onBreak, onContinue, linkAfter);
                    linkAfter = new GotoTuple(tryEnd, linkAfter, stmt);
                }
            }
            curr.setupHandlers(handUpds, catchTypes);
            // The try body is chained from the original linkAfter, which places it before every
            // handler label.
            linkAfter = self.translate(stmt.getBody(), onBreak, onContinue, x);
            curr.setArea(((Tuple)x.getNext()), ((Tuple)linkAfter));
            // The enclosing area is restored before the finally body and the return-target lookup
            // are handled, so both act outside this try.
            exceptions = exceptions.getUp();
            GotoTuple toFinally = new GotoTuple(tryEnd, linkAfter, stmt);
            if ((finallyC != null)) {
                onAbrupt.insertAfter(tryEnd);
                LabelTuple afterFinally = new LabelTuple(onAbrupt, stmt);
                com.elrevia.velbero.dataflow.flowgraph.ITuple abrupt = self.translate(finallyC.getBody(), onBreak, onContinue, onAbrupt);
                // After the second copy, an exception goes on to the enclosing error handlers, a
                // return inside the try to the enclosing return target and a throw to End; an
                // exception a call may throw is followed no further, as one outside a try is not.
                LabelTuple[] outerHandlers = exceptions.findErrorHandler();
                if ((outerHandlers.Length != 0)) {
                    abrupt = new PGotoTuple(outerHandlers, abrupt, finallyC);
                }
                if (curr.isFinallyUsedByReturn() || curr.isFinallyUsedByThrow()) {
                    abrupt = new GotoTuple((curr.isFinallyUsedByReturn() ? exceptions.findReturnTarget(tEpilogue) : tEnd), abrupt, finallyC);
                }
                else {
                    LabelTuple leaves = new LabelTuple(abrupt, finallyC);
                    abrupt = new GotoTuple(leaves, leaves, finallyC);
                }
                // The normal completion may take the second copy too, so that copy sees every
                // value, and its values are the ones the finally body's expressions keep. The first
                // copy, for the normal completion alone, is translated with its labels made anew
                // and without recording its loops, which the second copy records.
                com.elrevia.velbero.dataflow.flowgraph.ITuple[] toAbrupt = new com.elrevia.velbero.dataflow.flowgraph.ITuple[1];
                toAbrupt[0] = onAbrupt;
                IJavaLoop[] savedLoops = loops;
                JavaLoop savedLoop = currentLoop;
                currentLoop = null;
                // A break and a continue leaving the try each take a copy of their own after the
                // second, entered as the first is, and go on from it to the loop's exit or next
                // step (through the finally of an enclosing try they leave too).
                LabelTuple[] branchHandlers = curr.getBranchHandlers();
                LabelTuple[] branchTargets = new LabelTuple[] { onBreak, onContinue };
                for (int i = 0; i < branchHandlers.Length; i++) {
                    if ((branchHandlers[i] != null)) {
                        branchHandlers[i].insertAfter(abrupt);
                        clearLabels(finallyC.getBody());
                        abrupt = new GotoTuple(exceptions.findBranchTarget(branchTargets[i]), self.translate(finallyC.getBody(), onBreak, onContinue, new PGotoTuple(toAbrupt, branchHandlers[i], finallyC)), finallyC);
                    }
                }
                clearLabels(finallyC.getBody());
                com.elrevia.velbero.dataflow.flowgraph.ITuple result = self.translate(finallyC.getBody(), onBreak, onContinue, new PGotoTuple(toAbrupt, tryEnd, finallyC));
                loops = savedLoops;
                currentLoop = savedLoop;
                new GotoTuple(afterFinally, result, finallyC);
                return afterFinally;
            }
            else {
                return tryEnd;
            }
        }
        
        /// <summary>
        /// Drops the labels left on o and the statements under it, so o can be translated again.
        /// </summary>
        private static void clearLabels(com.elrevia.velbero.apt.AptObject o) {
            if ((o is com.elrevia.velbero.@internal.apt.AptStatementImpl)) {
                ((com.elrevia.velbero.@internal.apt.AptStatementImpl)o).label = null;
            }
            com.elrevia.velbero.apt.AptObject[] children = o.getChildren();
            for (int i = 0; i < children.Length; i++) {
                clearLabels(children[i]);
            }
        }
        
        /// <summary>
        /// A thrown expression jumps to the handler chosen by its runtime type, or to End when none
        /// matches. A throw without an expression throws a pseudo value with no type straight to
        /// End.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateThrow(com.elrevia.velbero.apt.AptThrowStatement stmt, com.elrevia.velbero.dataflow.flowgraph.ITuple linkAfter) {
            APT_Stmt_Translator self = this;
            com.elrevia.velbero.apt.AptExpression arg = stmt.getExpression();
            if ((arg != null)) {
                com.elrevia.velbero.dataflow.flowgraph.IVal got = self.translateExpr(arg, true, null, null, linkAfter);
                com.elrevia.velbero.dataflow.flowgraph.ITuple dest = self.findHandler(arg.getRuntimeType());
                ThrowTuple result = new ThrowTuple(got, dest, lastTuple, stmt);
                return result;
            }
            else {
                ThrowTuple result_1 = new ThrowTuple(vt.pseudo(null), tEnd, linkAfter, stmt);
                return result_1;
            }
        }
        
        /// <summary>
        /// Labels are linked as toThose, successTuple, and the condition, placed before both, jumps
        /// to successTuple when true and to toThose when false. After toThose, the failure path
        /// evaluates the optional argument and creates an exception object with it as the only
        /// constructor argument, or with none. It then stores the object in a temporary and throws
        /// it to the handler for its type. successTuple is returned, so normal flow continues after
        /// the failure path.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateAssert(com.elrevia.velbero.apt.AptAssertStatement stmt, com.elrevia.velbero.dataflow.flowgraph.ITuple linkAfter) {
            APT_Stmt_Translator self = this;
            LabelTuple toThose = new LabelTuple(linkAfter, stmt);
            LabelTuple successTuple = new LabelTuple(toThose, stmt);
            self.translateExpr(stmt.getCondition(), false, successTuple, toThose, linkAfter);
            com.elrevia.velbero.apt.AptExpression arg = stmt.getArgument();
            NewTuple exn_c;
            if ((arg != null)) {
                com.elrevia.velbero.dataflow.flowgraph.IVal val = self.translateExpr(arg, true, null, null, toThose);
                com.elrevia.velbero.dataflow.flowgraph.IVal[] args = new com.elrevia.velbero.dataflow.flowgraph.IVal[1];
                args[0] = val;
                exn_c = new NewTuple(args, lastTuple, stmt);
            }
            else {
                exn_c = new NewTuple(null, toThose, stmt);
            }
            // The temporary holds the new object so the ThrowTuple has a variable to throw, and
            // the handler is chosen from the object's type reference.
            com.elrevia.velbero.dataflow.flowgraph.IVar exn_v = self.vt.addTempVariable(14, exn_c);
            exn_c.setResultVar(exn_v);
            com.elrevia.velbero.dataflow.flowgraph.ITuple h = self.findHandler(((ExprTuple)exn_c).getTypeReference());
            new ThrowTuple(exn_v, h, exn_c, stmt);
            return successTuple;
        }
        
        /// <summary>
        /// Each call builds a new APT_Expr_Translator that starts at linkAfter. yesBranch and
        /// noBranch are passed through for the conditions of loops, if and assert. The expression's
        /// value is returned, and the end of the chain goes to lastTuple for the caller to pick up.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.IVal translateExpr(com.elrevia.velbero.apt.AptExpression expr, bool valueUsed, LabelTuple yesBranch, LabelTuple noBranch, com.elrevia.velbero.dataflow.flowgraph.ITuple linkAfter) {
            APT_Expr_Translator exprT = new APT_Expr_Translator(this, vt, linkAfter);
            com.elrevia.velbero.dataflow.flowgraph.IVal result = exprT.translate(expr, valueUsed, yesBranch, noBranch);
            lastTuple = exprT.getLinkAfter();
            return result;
        }
        
        /// <summary>
        /// Registers a declared variable in the value table. When the variable has an initializer,
        /// it translates it after linkAfter and returns its end. A variable without an initializer,
        /// or a declaration that is not a variable, adds no tuples.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateDecl(com.elrevia.velbero.apt.AptDeclaration currDecl, com.elrevia.velbero.dataflow.flowgraph.ITuple linkAfter) {
            APT_Stmt_Translator self = this;
            com.elrevia.velbero.dataflow.flowgraph.ITuple result = linkAfter;
            if ((currDecl is com.elrevia.velbero.apt.AptVariable)) {
                com.elrevia.velbero.apt.AptVariable v = ((com.elrevia.velbero.apt.AptVariable)currDecl);
                vt.addUserVariable(v, 2);
                com.elrevia.velbero.apt.AptExpression iv = v.getInitializer();
                if ((iv == null)) {
                    result = linkAfter;
                }
                else {
                    self.translateExpr(iv, true, null, null, linkAfter);
                    result = lastTuple;
                }
            }
            return result;
        }
        
        /// <summary>
        /// A type that references no class goes straight to End.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public virtual Tuple findHandler(com.elrevia.velbero.apt.AptType exceptionType) {
            com.elrevia.velbero.apt.AptClass c = exceptionType.getReferencedClass();
            return c == null? tEnd : findHandler(c);
        }
        
        /// <summary>
        /// Searches the current area chain, which changes inside try bodies; when no handler
        /// accepts the class, End is used, so an uncaught exception leaves the method there.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public virtual Tuple findHandler(com.elrevia.velbero.apt.AptClass exceptionType) {
            Tuple result = exceptions.findHandler(exceptionType, false);
            if ((result == null)) {
                result = tEnd;
            }
            return result;
        }
        
        /// <summary>
        /// Returns every handler label the current area chain reports, which depends on the try
        /// statement being translated.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public virtual LabelTuple[] findAllHandlers() {
            return exceptions.findAllHandlers();
        }
        
        /// <summary>
        /// Searches innermost first, so an inner label hides an outer one with the same name; a
        /// null or unknown name gives null.
        /// </summary>
        private LabelTuple findLabel(string labelName) {
            if ((labelName != null)) {
                for (APT_Stmt_Translator.LabelInfo x = labels; (x != null); x = x.next) {
                    if (labelName.Equals(x.name)) {
                        return x.tuple;
                    }
                }
            }
            return null;
        }
        
        private LabelTuple findLabelForContinue(string labelName) {
            if ((labelName != null)) {
                for (APT_Stmt_Translator.LabelInfo x = labels; (x != null); x = x.next) {
                    if (labelName.Equals(x.name)) {
                        return x.contTuple;
                    }
                }
            }
            return null;
        }
        
        /// <summary>
        /// Runs only when the loop statement itself is labelled. Every entry at the top of the
        /// stack that shares the newest entry's label tuple gets cLabel as its continue target.
        /// Example: A: B: while (...) pushes A and B with one tuple, so both are bound, and
        /// continue A and continue B both reach the loop's continue label.
        /// </summary>
        private void setupContinueLabel(LabelTuple cLabel) {
            if (topIsActive) {
                LabelTuple old = labels.tuple;
                for (APT_Stmt_Translator.LabelInfo x = labels; ((x != null) 
                                && ((object)(x.tuple) == (object)(old))); x = x.next) {
                    x.contTuple = cLabel;
                }
            }
        }
        
        /// <summary>
        /// Makes a new innermost JavaLoop built with the previous one. Only a loop with no
        /// enclosing loop is appended to loops, growing the array by one slot through a copy; a
        /// nested loop is known only to the JavaLoop it was built with. Example: two loops in
        /// sequence, each holding one inner loop, leave loops with length 2.
        /// </summary>
        private void pushLoop(com.elrevia.velbero.dataflow.flowgraph.ITuple bodyStart, com.elrevia.velbero.dataflow.flowgraph.ITuple bodyEnd, com.elrevia.velbero.dataflow.flowgraph.ITuple conditionStart, com.elrevia.velbero.dataflow.flowgraph.ITuple conditionEnd, com.elrevia.velbero.apt.AptStatement loopStmt) {
            JavaLoop lop = currentLoop;
            currentLoop = new JavaLoop(currentLoop, bodyStart, bodyEnd, conditionStart, conditionEnd, loopStmt);
            if ((lop == null)) {
                if ((loops == null)) {
                    loops = new IJavaLoop[1];
                }
                else {
                    IJavaLoop[] hypotetic = new IJavaLoop[loops.Length+1];
                    for (int i = 0; i< loops.Length; i++) {
                        hypotetic[i] = loops[i];
                    }
                    loops = hypotetic;
                }
                loops[loops.Length-1] = currentLoop;
            }
        }
        
        /// <summary>
        /// Records the last tuple of the innermost loop's body; this must run before
        /// restoreLoopContext pops that loop.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(18)]
        private void setLoopBodyEnd(com.elrevia.velbero.dataflow.flowgraph.ITuple t) {
            currentLoop.setBodyEnd(t);
        }
        
        /// <summary>
        /// Pops the innermost loop, making its enclosing loop, or null, current again; every
        /// pushLoop needs exactly one matching call.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(18)]
        private void restoreLoopContext() {
            currentLoop = currentLoop.getTop();
        }
        
        /// <summary>
        /// Private, so translateMethodBody is the only creator; it sets the graph, the frame labels
        /// and the exception area right after construction.
        /// </summary>
        private APT_Stmt_Translator(ValueTable vtVal) {
            vt = vtVal;
            currSwitch = null;
            labels = null;
            lastTuple = null;
            loops = null;
            currentLoop = null;
        }
        
        /// <summary>
        /// Null when the method has no loops.
        /// </summary>
        public virtual com.elrevia.velbero.dataflow.flowgraph.IJavaLoop[] getLoops() {
            return loops;
        }
        
        /// <summary>
        /// Runs ObjectImpl.clone on this object before returning the shallow copy; the attribute
        /// declares that CloneNotSupportedException can be thrown.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public virtual object MemberwiseClone() {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override string ToString() {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        }
        /// <summary>
        /// Node of the label stack. It holds one source label name, the label tuple of the
        /// statement that name marks, and a continue target that stays null unless
        /// setupContinueLabel binds it for a loop.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(42)]
        private class LabelInfo {
            
            [com.ms.vjsharp.cor.JavaFlags(0)]
            public string name;
            
            [com.ms.vjsharp.cor.JavaFlags(0)]
            public LabelTuple tuple;
            
            [com.ms.vjsharp.cor.JavaFlags(0)]
            public LabelTuple contTuple;
            
            [com.ms.vjsharp.cor.JavaFlags(0)]
            public APT_Stmt_Translator.LabelInfo next;
            
            [com.ms.vjsharp.cor.JavaFlags(0)]
            public LabelInfo(string nameVal, LabelTuple tupleVal, APT_Stmt_Translator.LabelInfo nextVal) {
                this.name = nameVal;
                this.tuple = tupleVal;
                this.next = nextVal;
                this.contTuple = null;
            }
            
            [com.ms.vjsharp.cor.JavaFlags(4227077)]
            [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
            public virtual object MemberwiseClone() {
                com.ms.vjsharp.lang.ObjectImpl.clone(this);
                return base.MemberwiseClone();
            }
            
            [com.ms.vjsharp.cor.JavaFlags(4227073)]
            public override string ToString() {
                return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
            }
        }
    }
}
