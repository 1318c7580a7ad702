namespace com.elrevia.velbero.@internal.dataflow.flowgraph {
    [com.ms.vjsharp.cor.JavaFlags(32)]
    public class APT_Stmt_Translator {
        private ControlFlowGraph graph;
        private ValueTable valueTable;
        private com.elrevia.velbero.@internal.dataflow.tuples.SwitchTuple currentSwitch;
        private APT_Stmt_Translator.LabelEntry labelStack;
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public ExceptionHandlingArea exceptions;
        private com.elrevia.velbero.dataflow.flowgraph.ITuple lastTuple;
        private com.elrevia.velbero.dataflow.flowgraph.IJavaLoop[] loops;
        private JavaLoop currentLoop;
        private com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple bodyStart;
        private com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple entryLabel;
        private com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple returnLabel;
        private com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple uncaughtHandler;
        [com.ms.vjsharp.cor.JavaFlags(8)]
        public static com.elrevia.velbero.dataflow.flowgraph.ITuple translateMethodBody(com.elrevia.velbero.apt.AptStatement stmt, ValueTable vtable, ControlFlowGraph g) {
            APT_Stmt_Translator translator;
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple entry = null;

            // A null body yields a null entry. In that case no tuples are created and the graph is
            // left unchanged.
            if (stmt != null) {
                // Create the entry label.
                entry = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(null, stmt);

                // Create a translator.
                translator = new APT_Stmt_Translator(vtable);

                // Initialize.
                translator.graph = g;
                translator.entryLabel = entry;
                // Layout contract: each LabelTuple is linked after the tuple passed to its
                // constructor, so the chain reads entryLabel, bodyStart, returnLabel,
                // uncaughtHandler. Contract tuples are later inserted after entryLabel and after
                // returnLabel, and the body after bodyStart, so each group stays between two of
                // these fixed labels.
                translator.bodyStart = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(translator.entryLabel, stmt);
                translator.returnLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(translator.bodyStart, stmt);

                // Create the handler for all exceptions.
                translator.uncaughtHandler = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(translator.returnLabel, stmt);

                // Setup the outermost exception handling area.
                ((ExceptionHandlingArea)g.exceptions).setArea((com.elrevia.velbero.@internal.dataflow.tuples.Tuple)translator.entryLabel, (com.elrevia.velbero.@internal.dataflow.tuples.Tuple)translator.uncaughtHandler);
                translator.exceptions = g.exceptions;

                // Translate the contracts of the method.
                translator.translatePrecondition();
                // Postconditions are translated before the body and inserted after returnLabel, so
                // they sit between returnLabel and uncaughtHandler. A return reaches them by
                // jumping to returnLabel.
                translator.translatePostcondition();

                // Translate the constructor invocation if it exists.
                com.elrevia.velbero.apt.AptConstructorInvocationExpression invocation = g.method.getConstructorInvocation();
                com.elrevia.velbero.dataflow.flowgraph.ITuple last = translator.bodyStart;
                if (invocation != null) {
                    // A constructor invocation is translated right after bodyStart, so it runs
                    // before any body statement.
                    translator.translateExpression((com.elrevia.velbero.apt.AptExpression)invocation, false, null, null, last);
                    last = translator.lastTuple;
                }

                // Translate the method body.
                translator.translateStatement(stmt, null, null, last);

                // loops stays null when the body contains no loop.
                g.loops = translator.getLoops();
            }

            // Return the entry label of the method.
            return entry;
        }

        // Translate an expression followed by an assume statement.
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateAssume(com.elrevia.velbero.apt.AptExpression condition, com.elrevia.velbero.dataflow.flowgraph.ITuple last) {
            // Translate the condition.
            com.elrevia.velbero.dataflow.flowgraph.IVal value = translateExpression(condition, true, null, null, last);

            // Add an assume tuple after the condition.
            com.elrevia.velbero.@internal.dataflow.tuples.AssumeTuple assume = new com.elrevia.velbero.@internal.dataflow.tuples.AssumeTuple(value, lastTuple, condition);

            return assume;
        }

        // Translate the preconditions of a method.
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translatePreconditions(com.elrevia.velbero.apt.AptMethod method, com.elrevia.velbero.dataflow.flowgraph.ITuple last) {
            com.elrevia.velbero.apt.AptExpression[] conditions = method.getPreconditions();
            com.elrevia.velbero.dataflow.flowgraph.ITuple current = last;
            for (int index = 0; index < conditions.Length; index++) {
                current = translateAssume(conditions[index], current);
            }
            return current;
        }

        // Translate the invariant of a class.
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateInvariantAssumes(com.elrevia.velbero.apt.AptClass cls, com.elrevia.velbero.dataflow.flowgraph.ITuple last) {
            com.elrevia.velbero.apt.AptExpression[] conditions = cls.getInvariants();
            com.elrevia.velbero.dataflow.flowgraph.ITuple current = last;
            for (int index = 0; index < conditions.Length; index++) {
                current = translateAssume(conditions[index], current);
            }
            return current;
        }

        // Translate an expression followed by a require statement.
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateRequire(com.elrevia.velbero.apt.AptExpression condition, com.elrevia.velbero.dataflow.flowgraph.ITuple last) {
            // Translate the condition.
            com.elrevia.velbero.dataflow.flowgraph.IVal value = translateExpression(condition, true, null, null, last);

            // Add a require tuple after the condition.
            com.elrevia.velbero.@internal.dataflow.tuples.RequireTuple require = new com.elrevia.velbero.@internal.dataflow.tuples.RequireTuple(value, lastTuple, condition);

            return require;
        }

        // Translate the postconditions of a method.
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translatePostconditions(com.elrevia.velbero.apt.AptMethod method, com.elrevia.velbero.dataflow.flowgraph.ITuple last) {
            com.elrevia.velbero.apt.AptExpression[] conditions = method.getPostconditions();
            com.elrevia.velbero.dataflow.flowgraph.ITuple current = last;
            for (int index = 0; index < conditions.Length; index++) {
                current = translateRequire(conditions[index], current);
            }
            return current;
        }

        // Translate the invariant of a class as requirements.
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateInvariantRequires(com.elrevia.velbero.apt.AptClass cls, com.elrevia.velbero.dataflow.flowgraph.ITuple last) {
            com.elrevia.velbero.apt.AptExpression[] conditions = cls.getInvariants();
            com.elrevia.velbero.dataflow.flowgraph.ITuple current = last;
            for (int index = 0; index < conditions.Length; index++) {
                current = translateRequire(conditions[index], current);
            }
            return current;
        }

        // Translate the precondition.
        private void translatePrecondition() {
            com.elrevia.velbero.apt.AptMethod method = graph.getMethod();
            com.elrevia.velbero.dataflow.flowgraph.ITuple current = entryLabel;

            // Processing order issue: want generate to process preconditions
            // in order from the bottom of the hierarchy to the top. If see this
            // method as a pre() for another method then we want this to
            // emulate inheritance of preconditions. So we process invariants
            // first.

            // Invariant of containing class
            com.elrevia.velbero.apt.AptClass cls;
            // Invariants are assumed from the declaring class up through each superclass, in that
            // order, before any preconditions.
            for (cls = method.getDeclaringClass(); cls != null; cls = cls.getSuperClass()) {
                current = translateInvariantAssumes(cls, current);
            }

            // Also process preconditions of overridden methods.
            com.elrevia.velbero.apt.AptMethod[] overridden = method.getOverridden();
            // Preconditions of overridden methods are chained after the invariants, and each one
            // continues from the tuple the previous one produced.
            for (int index = 0; index < overridden.Length; index++) {
                current = translatePreconditions(overridden[index], current);
            }

            // Preconditions.
            translatePreconditions(method, current);

            // If no invariants or inherited preconditions were added, add a nop after entry.
            if (current == entryLabel) {
                new com.elrevia.velbero.@internal.dataflow.tuples.NopTuple(current, method);
            }

            // Set that these tuples are for asserts.
            for (com.elrevia.velbero.@internal.dataflow.tuples.Tuple tuple = entryLabel; tuple != bodyStart; tuple = (com.elrevia.velbero.@internal.dataflow.tuples.Tuple)tuple.getNext()) {
                tuple.setAsAssertGenerated();
            }
        }

        // Translate the postcondition.
        private void translatePostcondition() {
            com.elrevia.velbero.apt.AptMethod method = graph.getMethod();
            com.elrevia.velbero.dataflow.flowgraph.ITuple current = returnLabel;

            // Processing order issue: want generate to process postconditions
            // in order from the bottom of the hierarchy to the top. If see this
            // method as a post() for another method then we want this to
            // emulate inheritance of postconditions. So we process invariants
            // first.

            // Invariant of containing class
            com.elrevia.velbero.apt.AptClass cls;
            for (cls = method.getDeclaringClass(); cls != null; cls = cls.getSuperClass()) {
                current = translateInvariantRequires(cls, current);
            }

            // Also process postconditions of overridden methods.
            com.elrevia.velbero.apt.AptMethod[] overridden = method.getOverridden();
            for (int index = 0; index < overridden.Length; index++) {
                current = translatePostconditions(overridden[index], current);
            }

            // Postconditions.
            translatePostconditions(method, current);

            // Set that these tuples are for asserts.
            for (com.elrevia.velbero.@internal.dataflow.tuples.Tuple tuple = returnLabel; tuple != uncaughtHandler; tuple = (com.elrevia.velbero.@internal.dataflow.tuples.Tuple)tuple.getNext()) {
                tuple.setAsAssertGenerated();
            }
        }

        // Translate a statement.
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateStatement(com.elrevia.velbero.apt.AptStatement statement, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple breakLabel, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple continueLabel, com.elrevia.velbero.dataflow.flowgraph.ITuple last) {
            com.elrevia.velbero.dataflow.flowgraph.ITuple result;
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple label = null;
            // The label stack is restored after dispatch. As a result, label names pushed for this
            // statement are visible only while its nested body is translated.
            APT_Stmt_Translator.LabelEntry savedLabels = labelStack;

            // Save label list before (nested) body is translated.

            com.elrevia.velbero.apt.AptLabel[] labels = statement.getLabels();
            int index;

            if (statement is com.elrevia.velbero.@internal.apt.AptStatementImpl) {
                // Process labels.

                // If the statement already has a label, then use it
                // Otherwise, either create a new label or make default label
                // point to next tuple.

                label = ((com.elrevia.velbero.@internal.apt.AptStatementImpl)statement).label;
                // A label can exist before its statement is reached, because a revert or a switch
                // group creates it with no predecessor. It is linked into the sequence only here,
                // when the statement itself is translated.
                if (label != null) {
                    // Link label in sequence.
                    label.insertAfter(last);

                    // Statement attached to label.
                    label.setAptObject((com.elrevia.velbero.apt.AptObject)statement);
                    last = label;

                } else if (labels != null && labels.Length != 0) {
                    // Create a new label and attach to tuple list.
                    last = label = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(last, statement);

                    // Store label with tuple.
                    ((com.elrevia.velbero.@internal.apt.AptStatementImpl)statement).label = label;
                }

                // Store name and label start of (nested) body. Saves stack to recover later.
                if (labels != null) {
                    for (index = 0; index < labels.Length; index++) {
                        // Every name on the statement is pushed with the same LabelTuple.
                        // setContinueLabel depends on this: it updates the run of top entries that
                        // share one target.
                        labelStack = new LabelEntry(this, labels[index].getLabelName(), label, labelStack);
                    }
                }
            }

            // Dispatch on the statement kind.
            switch (statement.getKind()) {

            case 3:
                result = translateWhile((com.elrevia.velbero.apt.AptLoopStatement)statement, last);
                break;

            case 24:
                result = translateDoWhile((com.elrevia.velbero.apt.AptLoopStatement)statement, last);
                break;

            case 10:
                result = translateFor((com.elrevia.velbero.apt.AptLoopStatement)statement, breakLabel, continueLabel, last);
                break;

            case 11:
                result = translateForeach((com.elrevia.velbero.apt.AptForeachStatement)statement, last);
                break;

            case 9:
                result = translateIf((com.elrevia.velbero.apt.AptIfStatement)statement, breakLabel, continueLabel, last);
                break;

            case 6:
                result = translateSwitch((com.elrevia.velbero.apt.AptSwitchStatement)statement, continueLabel, last);
                break;

            case 23:
                result = translateSwitchGroup((com.elrevia.velbero.apt.AptSwitchGroup)statement, breakLabel, continueLabel, last);
                break;

            case 17:
                result = translateCompound((com.elrevia.velbero.apt.AptCompoundStatement)statement, breakLabel, continueLabel, last);
                break;

            // The kind handled here has no tuples of its own, because its label work was already
            // done above.
            case 18:
                // Translated above.
                result = last;
                break;

            case 12:
                result = translateBreak((com.elrevia.velbero.apt.AptBranchStatement)statement, breakLabel, last);
                break;

            case 25:
                result = translateContinue((com.elrevia.velbero.apt.AptBranchStatement)statement, continueLabel, last);
                break;

            case 22:
                result = translateUsing((com.elrevia.velbero.apt.AptUsingStatement)statement, breakLabel, continueLabel, last);
                break;

            case 7:
                result = translateReturn((com.elrevia.velbero.apt.AptReturnStatement)statement, last);
                break;

            case 20:
                result = translateDeclarationStatement((com.elrevia.velbero.apt.AptDeclarationStatement)statement, last);
                break;

            case 19:
                result = translateExpressionStatement((com.elrevia.velbero.apt.AptExpressionStatement)statement, last);
                break;

            case 5:
                result = translateSynchronized((com.elrevia.velbero.apt.AptSynchronizedStatement)statement, breakLabel, continueLabel, last);
                break;

            case 4:
                result = translateTry((com.elrevia.velbero.apt.AptTryStatement)statement, breakLabel, continueLabel, last);
                break;

            case 8:
                result = translateThrow((com.elrevia.velbero.apt.AptThrowStatement)statement, last);
                break;

            case 92:
                result = translateAssert((com.elrevia.velbero.apt.AptAssertStatement)statement, last);
                break;

            case 13:
                result = translateRevert((com.elrevia.velbero.apt.AptBranchStatement)statement, last);
                break;

            default:
                // Any kind without a case here aborts the whole translation with a
                // java.lang.Error.
                throw new java.lang.Error("AST_Stmt_Translator.Unknown_statement_kind___1: " + statement.getKind());
            }

            // Restore label list to previous.
            labelStack = savedLabels;

            return result;
        }

        // Translate a revert statement.
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateRevert(com.elrevia.velbero.apt.AptBranchStatement statement, com.elrevia.velbero.dataflow.flowgraph.ITuple last) {
            com.elrevia.velbero.apt.AptLabel label = statement.getLabel();

            // Get target label, and emit goto tuple for revert.
            if (label != null) {
                com.elrevia.velbero.@internal.apt.AptStatementImpl target = (com.elrevia.velbero.@internal.apt.AptStatementImpl)label.getTarget();
                if (target != null) {
                    // Assure target has a label.
                    if (target.label == null) {
                        // The label is created unlinked, with a null predecessor. It joins the
                        // tuple list only when translateStatement reaches the target statement,
                        // and the goto can refer to it before then.
                        target.label = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(null, statement);
                    }

                    // Make the goto tuple with labeled branch target.
                    return new com.elrevia.velbero.@internal.dataflow.tuples.GotoTuple(target.label, last, statement);
                }
            }

            // Break-to-exit.
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple exit = exceptions.findReturnTarget(returnLabel);
            return new com.elrevia.velbero.@internal.dataflow.tuples.GotoTuple(exit, last, statement);
        }

        // Translate a foreach loop.
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateForeach(com.elrevia.velbero.apt.AptForeachStatement statement, com.elrevia.velbero.dataflow.flowgraph.ITuple last) {
            com.elrevia.velbero.apt.AptExpression collection = statement.getEnumerableCollection();
            com.elrevia.velbero.dataflow.flowgraph.IVal collectionValue = translateExpression(collection, true, null, null, last);

            // Insert assignment of the collection.
            lastTuple = new com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple((com.elrevia.velbero.dataflow.flowgraph.IVar)valueTable.pseudo(collection.getType()), collectionValue, lastTuple, collection);

            // Insert loop check, body and end labels.
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple checkLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(lastTuple, statement);
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple bodyLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(checkLabel, statement);
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple endLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(bodyLabel, statement);

            // Possible body to start loop is if the iterator has a next;
            setContinueLabel(checkLabel);
            // hasNext is a fresh pseudo boolean, not tied to the collection, so both the body
            // branch and the exit branch stay feasible for the analysis.
            com.elrevia.velbero.dataflow.flowgraph.IVal hasNext = valueTable.pseudo((com.elrevia.velbero.apt.AptType)com.elrevia.velbero.@internal.apt.AptTypeImpl.Boolean);
            com.elrevia.velbero.dataflow.flowgraph.ITuple current = new com.elrevia.velbero.@internal.dataflow.tuples.IfTuple(hasNext, bodyLabel, endLabel, checkLabel, statement);
            // The loop head for a foreach is checkLabel, and the head ends at the IfTuple. The
            // body runs from bodyLabel to endLabel.
            beginLoop((com.elrevia.velbero.dataflow.flowgraph.ITuple)bodyLabel, (com.elrevia.velbero.dataflow.flowgraph.ITuple)endLabel, (com.elrevia.velbero.dataflow.flowgraph.ITuple)checkLabel, current, (com.elrevia.velbero.apt.AptStatement)statement);

            // Each loop body gets the next loop element as part of the declaration.
            com.elrevia.velbero.apt.AptVariable iteratorVariable = statement.getIteratorVariable();

            // At the start of each iteration, the iteration variable is assigned an unknown pseudo
            // value of its own type, placed right after bodyLabel.
            current = new com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple((com.elrevia.velbero.dataflow.flowgraph.IVar)valueTable.addUserVariable(iteratorVariable, 2), valueTable.pseudo(iteratorVariable.getType()), bodyLabel, collection);

            // Flag the collection expression of the foreach.
            ((com.elrevia.velbero.@internal.apt.AptObjectImpl)(com.elrevia.velbero.@internal.apt.AptExpressionImpl)collection).setBits(16);

            // Translate body with in the loop variable in scope.
            current = translateStatement(((com.elrevia.velbero.apt.AptLoopStatement)statement).getBody(), endLabel, checkLabel, current);

            // End loop, make another iteration.
            setLoopBodyEnd((com.elrevia.velbero.dataflow.flowgraph.ITuple)new com.elrevia.velbero.@internal.dataflow.tuples.GotoTuple(checkLabel, current, statement));
            endLoop();

            return endLabel;
        }

        // Translate a while loop.
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateWhile(com.elrevia.velbero.apt.AptLoopStatement statement, com.elrevia.velbero.dataflow.flowgraph.ITuple last) {
            // Insert loop start, body and end labels.
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple startLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(last, statement);
            // The order is startLabel, bodyLabel, endLabel. The body is inserted after bodyLabel,
            // so it comes before endLabel, and the closing goto is what keeps it from falling
            // through into the exit.
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple bodyLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(startLabel, statement);
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple endLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(bodyLabel, statement);

            // Generate the test-first condition and jump to loop end if false.
            setContinueLabel(startLabel);
            // The condition is linked after startLabel and branches to bodyLabel when true and to
            // endLabel when false. lastTuple then marks the end of the loop head.
            translateExpression(statement.getCondition(), false, bodyLabel, endLabel, startLabel);
            beginLoop((com.elrevia.velbero.dataflow.flowgraph.ITuple)bodyLabel, (com.elrevia.velbero.dataflow.flowgraph.ITuple)endLabel, (com.elrevia.velbero.dataflow.flowgraph.ITuple)startLabel, lastTuple, (com.elrevia.velbero.apt.AptStatement)statement);

            // Translate the loop body.
            com.elrevia.velbero.dataflow.flowgraph.ITuple bodyEnd = translateStatement(statement.getBody(), endLabel, startLabel, bodyLabel);

            // End loop, make another iteration.
            setLoopBodyEnd((com.elrevia.velbero.dataflow.flowgraph.ITuple)new com.elrevia.velbero.@internal.dataflow.tuples.GotoTuple(startLabel, bodyEnd, statement));
            endLoop();
            return endLabel;
        }

        // Translate a do loop.
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateDoWhile(com.elrevia.velbero.apt.AptLoopStatement statement, com.elrevia.velbero.dataflow.flowgraph.ITuple last) {
            // Insert loop body, check and end labels.
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple bodyLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(last, statement);
            // The order is bodyLabel, checkLabel, endLabel. The body is inserted after bodyLabel,
            // so it falls straight into the check, and no closing goto is needed.
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple checkLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(bodyLabel, statement);
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple endLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(checkLabel, statement);

            // Generate the test-last condition and jump to loop end if false.
            setContinueLabel(checkLabel);
            // The condition after checkLabel branches back to bodyLabel when true, which forms the
            // back edge. When false, it goes on to endLabel.
            translateExpression(statement.getCondition(), false, bodyLabel, endLabel, checkLabel);
            // checkLabel is passed as both the loop end and the loop head, since here the test
            // follows the body.
            beginLoop((com.elrevia.velbero.dataflow.flowgraph.ITuple)bodyLabel, (com.elrevia.velbero.dataflow.flowgraph.ITuple)checkLabel, (com.elrevia.velbero.dataflow.flowgraph.ITuple)checkLabel, lastTuple, (com.elrevia.velbero.apt.AptStatement)statement);

            // Translate the loop body.
            com.elrevia.velbero.dataflow.flowgraph.ITuple bodyEnd = translateStatement(statement.getBody(), endLabel, checkLabel, bodyLabel);

            // End loop, make another iteration.
            setLoopBodyEnd(bodyEnd);
            endLoop();
            return endLabel;
        }

        // Translate a for loop.
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateFor(com.elrevia.velbero.apt.AptLoopStatement statement, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple breakLabel, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple continueLabel, com.elrevia.velbero.dataflow.flowgraph.ITuple last) {
            com.elrevia.velbero.apt.AptStatement[] statements = statement.getInitializers();
            com.elrevia.velbero.dataflow.flowgraph.ITuple current = last;

            // Translate statements before loop.
            int index;
            // Initializers are translated before startLabel, so they run once. They also see the
            // break and continue labels of the enclosing statement, not this loop's labels.
            for (index = 0; index < statements.Length; index++) {
                current = translateStatement(statements[index], breakLabel, continueLabel, current);
            }

            // Insert loop start, body, update and end labels.
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple startLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(current, statement);
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple bodyLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(startLabel, statement);
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple updateLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(bodyLabel, statement);
            // The order is startLabel, bodyLabel, updateLabel, endLabel. The body falls through
            // into updateLabel, and the update statements then jump back to startLabel.
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple endLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(updateLabel, statement);

            // Generate the test-first condition and jump to loop end if false.
            setContinueLabel(updateLabel);
            com.elrevia.velbero.apt.AptExpression condition = statement.getCondition();
            com.elrevia.velbero.dataflow.flowgraph.ITuple conditionEnd = startLabel;
            // With no condition, no test is emitted and the head ends at startLabel. The loop can
            // then be left only by a branch out of the body.
            if (condition != null) {
                translateExpression(statement.getCondition(), false, bodyLabel, endLabel, startLabel);
                conditionEnd = lastTuple;
            }
            beginLoop((com.elrevia.velbero.dataflow.flowgraph.ITuple)bodyLabel, (com.elrevia.velbero.dataflow.flowgraph.ITuple)endLabel, (com.elrevia.velbero.dataflow.flowgraph.ITuple)startLabel, conditionEnd, (com.elrevia.velbero.apt.AptStatement)statement);

            // Translate remaining statements in the loop body.
            translateStatement(statement.getBody(), endLabel, updateLabel, bodyLabel);

            // Translate the loop update statements.
            statements = statement.getUpdateStatements();
            current = updateLabel;
            for (int updateIndex = 0; updateIndex < statements.Length; updateIndex++) {
                // Update statements use updateLabel as their continue target and endLabel as their
                // break target.
                current = translateStatement(statements[updateIndex], endLabel, updateLabel, current);
            }

            // Generate another iteration.
            setLoopBodyEnd((com.elrevia.velbero.dataflow.flowgraph.ITuple)new com.elrevia.velbero.@internal.dataflow.tuples.GotoTuple(startLabel, current, statement));
            endLoop();
            return endLabel;
        }

        //
        //  Translate a conditional statement.
        //
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateIf(com.elrevia.velbero.apt.AptIfStatement statement, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple breakLabel, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple continueLabel, com.elrevia.velbero.dataflow.flowgraph.ITuple last) {
            // Insert labels following if statement.
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple thenLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(last, statement);
            // thenLabel is followed by elseLabel. The 'then' code is inserted after thenLabel, so
            // without an 'else' it falls into elseLabel, which also serves as the join point.
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple elseLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(thenLabel, statement);

            // Generate the test-first condition.
            translateExpression(statement.getCondition(), false, thenLabel, elseLabel, last);

            // Generate the 'then' code.
            last = translateStatement(statement.getThenStatement(), breakLabel, continueLabel, thenLabel);

            // Generate the 'else' code if it exists.
            com.elrevia.velbero.apt.AptStatement elseStatement = statement.getElseStatement();
            if (elseStatement != null) {
                // Allow branch around 'else' code.
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple endLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(elseLabel, statement);
                // This goto is linked after the 'then' code. It jumps over the 'else' code, which
                // is inserted after elseLabel and before endLabel.
                new com.elrevia.velbero.@internal.dataflow.tuples.GotoTuple(endLabel, last, statement);
                translateStatement(elseStatement, breakLabel, continueLabel, elseLabel);
                return endLabel;
            }

            // No 'else'.
            return elseLabel;
        }

        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateSwitch(com.elrevia.velbero.apt.AptSwitchStatement statement, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple continueLabel, com.elrevia.velbero.dataflow.flowgraph.ITuple last) {
            // currentSwitch is saved and restored so that a nested switch pushes its cases into
            // its own tuple. The outer switch gets its tuple back afterwards.
            com.elrevia.velbero.@internal.dataflow.tuples.SwitchTuple savedSwitch = currentSwitch;

            // The switch end label. Breaks jump here.
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple endLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(last, statement);

            com.elrevia.velbero.dataflow.flowgraph.IVal selector = translateExpression(statement.getSelector(), true, null, null, last);

            // The SwitchTuple is linked after endLabel's predecessor, which is the last selector
            // tuple, so it is evaluated after the selector.
            currentSwitch = new com.elrevia.velbero.@internal.dataflow.tuples.SwitchTuple(selector, endLabel, ((com.elrevia.velbero.@internal.dataflow.tuples.Tuple)endLabel).getPrev(), statement);
            last = currentSwitch;

            // Translate case groups—including labels, statements, and gotos.
            com.elrevia.velbero.apt.AptStatement[] body = statement.getBody();
            for (int index = 0; index < body.Length; index++) {
                // Case groups take endLabel as their break target and keep the continue label of
                // the enclosing loop.
                last = translateStatement(body[index], endLabel, continueLabel, last);
            }

            currentSwitch = savedSwitch;
            return endLabel;
        }

        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateSwitchGroup(com.elrevia.velbero.apt.AptSwitchGroup group, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple breakLabel, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple continueLabel, com.elrevia.velbero.dataflow.flowgraph.ITuple last) {
            com.elrevia.velbero.apt.AptCaseLabel[] caseLabels = group.getCaseLabels();

            // Get group statements.
            com.elrevia.velbero.apt.AptStatement[] statements = group.getStatements();

            // Get label of first case.
            com.elrevia.velbero.@internal.apt.AptStatementImpl first = (com.elrevia.velbero.@internal.apt.AptStatementImpl)statements[0];
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple label = first.label;
            if (label == null) {
                first.label = label = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(null, first);
            } else {
                label.setAptObject((com.elrevia.velbero.apt.AptObject)first);
            }

            // Add the case labels to the switch tuple.
            for (int index = 0; index < caseLabels.Length; index++) {
                // The default case and every explicit case of the group share the single label of
                // the group's first statement.
                if (caseLabels[index].isDefault()) {
                    currentSwitch.setDefaultLabel(label);
                } else {

                    // Translate case label condition.
                    com.elrevia.velbero.dataflow.flowgraph.IVal caseValue = translateExpression(caseLabels[index].getCondition(), true, null, null, currentSwitch.getPrev());

                    currentSwitch.pushCase(label, caseValue);
                }
            }

            // Translate switch group statements.
            for (int statementIndex = 0; statementIndex < statements.Length; statementIndex++) {
                // Group statements are chained in order with no goto at the end, so control falls
                // through into the next group.
                last = translateStatement(statements[statementIndex], breakLabel, continueLabel, last);
            }
            return last;
        }

        // Translate a compound statement.
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateCompound(com.elrevia.velbero.apt.AptCompoundStatement statement, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple breakLabel, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple continueLabel, com.elrevia.velbero.dataflow.flowgraph.ITuple last) {
            com.elrevia.velbero.apt.AptStatement[] statements = statement.getStatements();
            for (int index = 0; index < statements.Length; index++) {
                last = translateStatement(statements[index], breakLabel, continueLabel, last);
            }
            return last;
        }

        // Translate a break statement.
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateBreak(com.elrevia.velbero.apt.AptBranchStatement statement, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple breakLabel, com.elrevia.velbero.dataflow.flowgraph.ITuple last) {
            // Generate a goto to the label specified after 'break'.
            com.elrevia.velbero.apt.AptLabel label = statement.getLabel();
            // A labeled break whose name is not on the label stack falls back to the innermost
            // break label. When neither exists, no tuple is emitted.
            if (label != null) {
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple target = findBreakTarget(label.getLabelName());
                if (target != null) {
                    return new com.elrevia.velbero.@internal.dataflow.tuples.GotoTuple(target, last, statement);
                }

                if (breakLabel != null) {
                    return new com.elrevia.velbero.@internal.dataflow.tuples.GotoTuple(breakLabel, last, statement);
                }

                return last;
            }

            // Generate a goto to the break label for enclosing loop or switch.
            if (breakLabel != null) {
                return new com.elrevia.velbero.@internal.dataflow.tuples.GotoTuple(breakLabel, last, statement);
            }

            // No enclosing loop or switch.
            return last;
        }

        // Translate a continue statement.
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateContinue(com.elrevia.velbero.apt.AptBranchStatement statement, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple continueLabel, com.elrevia.velbero.dataflow.flowgraph.ITuple last) {
            // Generate a goto to the label specified after 'continue'.
            com.elrevia.velbero.apt.AptLabel label = statement.getLabel();
            // The same fallback as break applies, using continue targets that were recorded
            // through setContinueLabel.
            if (label != null) {
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple target = findContinueTarget(label.getLabelName());
                if (target != null) {
                    return new com.elrevia.velbero.@internal.dataflow.tuples.GotoTuple(target, last, statement);
                }

                if (continueLabel != null) {
                    return new com.elrevia.velbero.@internal.dataflow.tuples.GotoTuple(continueLabel, last, statement);
                }

                return last;
            }

            // Generate a goto the loop start for enclosing loop.
            if (continueLabel != null) {
                return new com.elrevia.velbero.@internal.dataflow.tuples.GotoTuple(continueLabel, last, statement);
            }

            // No matching identifier and no enclosing loop.
            return last;
        }

        // Translate a using statement.
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateUsing(com.elrevia.velbero.apt.AptUsingStatement statement, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple breakLabel, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple continueLabel, com.elrevia.velbero.dataflow.flowgraph.ITuple last) {
            com.elrevia.velbero.apt.AptObject resources = statement.getAcquiredResources();

            // Translate the acquired resources if they are a statement.
            if (resources is com.elrevia.velbero.apt.AptStatement) {
                last = translateStatement((com.elrevia.velbero.apt.AptStatement)resources, breakLabel, continueLabel, last);
            }

            // Translate the statement body.
            return translateStatement(statement.getBody(), breakLabel, continueLabel, last);
        }

        // Translate a return statement.
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateReturn(com.elrevia.velbero.apt.AptReturnStatement statement, com.elrevia.velbero.dataflow.flowgraph.ITuple last) {
            com.elrevia.velbero.apt.AptExpression expression = statement.getReturnExpression();

            // Get target for end of method.
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple target = exceptions.findReturnTarget(returnLabel);

            if (expression != null) {
                // Translate the expression returned.
                com.elrevia.velbero.dataflow.flowgraph.IVal value = translateExpression(expression, true, null, null, last);

                // Insert an assignment tuple storing value returned.
                Var resultVar = valueTable.getResultVar();
                // When a result variable exists, the value is assigned to it first. The return
                // then carries that variable, not the raw value.
                if (resultVar != null) {
                    lastTuple = new com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple((com.elrevia.velbero.dataflow.flowgraph.IVar)resultVar, value, lastTuple, expression);

                    // Insert the return tuple.
                    return new com.elrevia.velbero.@internal.dataflow.tuples.ReturnTuple((com.elrevia.velbero.dataflow.flowgraph.IVal)resultVar, lastTuple, statement, target);
                }

                // No place to put result, return the value itself.
                return new com.elrevia.velbero.@internal.dataflow.tuples.ReturnTuple(value, lastTuple, statement, target);
            }

            // Void return type.
            return new com.elrevia.velbero.@internal.dataflow.tuples.ReturnTuple(last, statement, target);
        }

        // Translate a variable declaration.
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateDeclarationStatement(com.elrevia.velbero.apt.AptDeclarationStatement statement, com.elrevia.velbero.dataflow.flowgraph.ITuple last) {
            com.elrevia.velbero.apt.AptDeclaration[] declarations = statement.getDeclarations();
            for (int index = 0; index < declarations.Length; index++) {
                last = translateDeclaration(declarations[index], last);
            }
            return last;
        }

        // Translate an expression statement.
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateExpressionStatement(com.elrevia.velbero.apt.AptExpressionStatement statement, com.elrevia.velbero.dataflow.flowgraph.ITuple last) {
            translateExpression(statement.getExpression(), false, null, null, last);
            return lastTuple;
        }

        // Translate a synchronized statement.
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateSynchronized(com.elrevia.velbero.apt.AptSynchronizedStatement statement, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple breakLabel, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple continueLabel, com.elrevia.velbero.dataflow.flowgraph.ITuple last) {
            // Translate the lock expression.
            com.elrevia.velbero.dataflow.flowgraph.IVal lockValue = translateExpression(statement.getExpression(), true, null, null, last);

            // Insert ownership acquisition action.
            last = new com.elrevia.velbero.@internal.dataflow.tuples.SyncTuple(lockValue, true, lastTuple, statement);

            // Translate the body in the context of the locking.
            last = translateStatement(statement.getBody(), breakLabel, continueLabel, last);

            // Insert ownership release actions.
            return new com.elrevia.velbero.@internal.dataflow.tuples.SyncTuple(lockValue, false, last, statement);
        }

        // Translate a try statement.
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateTry(com.elrevia.velbero.apt.AptTryStatement statement, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple breakLabel, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple continueLabel, com.elrevia.velbero.dataflow.flowgraph.ITuple last) {
            com.elrevia.velbero.dataflow.flowgraph.ITuple start = last;

            // Make a label to follow the potential exception handling code.
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple endLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(start, statement);

            // See if a 'finally' clause exists.
            com.elrevia.velbero.apt.AptFinallyClause finallyClause = statement.getFinallyClause();

            // Declare try-related tuple variables.
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple[] handlers = null;
            com.elrevia.velbero.apt.AptClass[] handlerClasses = null;

            // Create the try area, and set up its finally handler if there is one.
            JavaTry tryArea = new JavaTry(exceptions);
            // The finally handler is keyed on endLabel, where the finally code begins.
            if (finallyClause != null) {
                tryArea.setupFinallyHandler(endLabel);
            }
            // The new try area becomes current before the catch bodies and the try body are
            // translated. findHandler and findReturnTarget see it until getUp restores the
            // enclosing area.
            exceptions = tryArea;

            // Translate catch clauses.
            com.elrevia.velbero.apt.AptCatchClause[] catchClauses = statement.getCatchClauses();
            int index;
            com.elrevia.velbero.apt.AptVariable parameter;
            com.elrevia.velbero.dataflow.flowgraph.IVar variable;
            com.elrevia.velbero.dataflow.flowgraph.ITuple finallyEnd;
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple returnTarget;
            // When there are no catch clauses, both arrays stay null and are passed to
            // setupHandlers that way.
            if (catchClauses != null) {
                handlers = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple[catchClauses.Length];
                handlerClasses = new com.elrevia.velbero.apt.AptClass[catchClauses.Length];
                for (index = 0; index < catchClauses.Length; index++) {
                    // Make a label for the handler start.
                    last = handlers[index] = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(last, statement);

                    // Declare the variable with initialization to the incoming exception.
                    parameter = catchClauses[index].getParameter();
                    // A clause without a parameter leaves a null class entry at its index in
                    // handlerClasses.
                    if (parameter != null) {
                        handlerClasses[index] = parameter.getType().getReferencedClass();
                        variable = valueTable.addUserVariable(parameter, 2);
                        // The catch variable gets an InitTuple with kind 4. This marks its value
                        // as coming from the incoming exception, not from an expression.
                        last = new com.elrevia.velbero.@internal.dataflow.tuples.InitTuple(4, variable, last, parameter);
                    }

                    // Translate the body.
                    last = translateStatement((com.elrevia.velbero.apt.AptStatement)catchClauses[index].getBody(), breakLabel, continueLabel, last);
                    // Each handler ends with a goto to endLabel, so it does not fall into the next
                    // handler.
                    last = new com.elrevia.velbero.@internal.dataflow.tuples.GotoTuple(endLabel, last, statement);
                }
            }

            // Finish setup for exception handlers.
            tryArea.setupHandlers(handlers, handlerClasses);

            // Translate the statements in the body of the try.
            last = translateStatement((com.elrevia.velbero.apt.AptStatement)statement.getBody(), breakLabel, continueLabel, start);

            // Close off the tuple region covered by this try block.
            ((ExceptionHandlingArea)tryArea).setArea((com.elrevia.velbero.@internal.dataflow.tuples.Tuple)start.getNext(), (com.elrevia.velbero.@internal.dataflow.tuples.Tuple)last);

            // Restore the enclosing exception handling area.
            exceptions = exceptions.getUp();

            // Jump to end of try (to avoid finally block).
            new com.elrevia.velbero.@internal.dataflow.tuples.GotoTuple(endLabel, last, statement);

            // Insert the finally block if it exists.
            if (finallyClause != null) {
                finallyEnd = translateStatement((com.elrevia.velbero.apt.AptStatement)finallyClause.getBody(), breakLabel, continueLabel, endLabel);

                // When a return inside the try went through the finally area, the finally code
                // ends with a PGotoTuple. The return target is taken from the enclosing area that
                // was just restored.
                if (tryArea.isFinallyUsedByReturn()) {
                    // If return can be generated in main block or handler, then don't just fall through after finally block!  Synthesize return.
                    returnTarget = exceptions.findReturnTarget(returnLabel);
                    com.elrevia.velbero.dataflow.flowgraph.ITuple[] targets = new com.elrevia.velbero.dataflow.flowgraph.ITuple[1];
                    targets[0] = returnTarget;
                    finallyEnd = new com.elrevia.velbero.@internal.dataflow.tuples.PGotoTuple(targets, finallyEnd, finallyClause);
                }

                return finallyEnd;
            }

            // Without a finally clause, control continues at endLabel, the join point of the body
            // and all handlers.
            return endLabel;
        }

        // Translate a throw statement.
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateThrow(com.elrevia.velbero.apt.AptThrowStatement statement, com.elrevia.velbero.dataflow.flowgraph.ITuple last) {
            com.elrevia.velbero.apt.AptExpression expression = statement.getExpression();
            if (expression != null) {
                com.elrevia.velbero.dataflow.flowgraph.IVal value = translateExpression(expression, true, null, null, last);

                // Find the handler for the thrown type.
                com.elrevia.velbero.dataflow.flowgraph.ITuple handler = findHandler(expression.getRuntimeType());

                return new com.elrevia.velbero.@internal.dataflow.tuples.ThrowTuple(value, handler, lastTuple, statement);
            }

            // Re-throw, simulated by throw the incoming exception.
            return new com.elrevia.velbero.@internal.dataflow.tuples.ThrowTuple(valueTable.pseudo((com.elrevia.velbero.apt.AptType)null), uncaughtHandler, last, statement);
        }

        // Translate an assert statement.
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateAssert(com.elrevia.velbero.apt.AptAssertStatement statement, com.elrevia.velbero.dataflow.flowgraph.ITuple last) {
            // failLabel is followed by endLabel. The condition branches to endLabel when true and
            // to failLabel when false, so the failure path is placed between them.
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple failLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(last, statement);
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple endLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(failLabel, statement);
            translateExpression(statement.getCondition(), false, endLabel, failLabel, last);

            // See if we have a thrown argument.
            com.elrevia.velbero.apt.AptExpression argument = statement.getArgument();
            com.elrevia.velbero.@internal.dataflow.tuples.NewTuple newTuple;

            if (argument != null) {
                // Translate the argument as part of the result of the 'new'.
                com.elrevia.velbero.dataflow.flowgraph.IVal argumentValue = translateExpression(argument, true, null, null, failLabel);
                com.elrevia.velbero.dataflow.flowgraph.IVal[] arguments = new com.elrevia.velbero.dataflow.flowgraph.IVal[1];
                arguments[0] = argumentValue;
                newTuple = new com.elrevia.velbero.@internal.dataflow.tuples.NewTuple(arguments, lastTuple, statement);
            } else {
                // No explicit argument, just use plain constructor.
                newTuple = new com.elrevia.velbero.@internal.dataflow.tuples.NewTuple(null, failLabel, statement);
            }

            // Introduce a temporary variable to hold the new exception.
            com.elrevia.velbero.dataflow.flowgraph.IVar exceptionVar = valueTable.addTempVariable(14, newTuple);
            newTuple.setResultVar(exceptionVar);

            // Emit a throw tuple, transferring control to the 'assert' exception handler.
            com.elrevia.velbero.dataflow.flowgraph.ITuple handler = findHandler(newTuple.getTypeReference());
            // The throw is linked after the NewTuple. Its handler is chosen from the type of the
            // constructed object.
            new com.elrevia.velbero.@internal.dataflow.tuples.ThrowTuple(exceptionVar, handler, newTuple, statement);

            return endLabel;
        }

        // Translate an expression.
        private com.elrevia.velbero.dataflow.flowgraph.IVal translateExpression(com.elrevia.velbero.apt.AptExpression expression, bool needValue, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple trueLabel, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple falseLabel, com.elrevia.velbero.dataflow.flowgraph.ITuple last) {
            // A new expression translator is created for each expression. It starts after the
            // given tuple and leaves its last tuple in lastTuple, and callers read lastTuple right
            // after this call.
            APT_Expr_Translator translator = new APT_Expr_Translator(this, valueTable, last);
            com.elrevia.velbero.dataflow.flowgraph.IVal value = translator.translate(expression, needValue, trueLabel, falseLabel);
            lastTuple = translator.getLinkAfter();
            return value;
        }

        // Translate a local declaration. A variable is added to the value
        // table, and its initializer, if any, is translated after the
        // given tuple.
        private com.elrevia.velbero.dataflow.flowgraph.ITuple translateDeclaration(com.elrevia.velbero.apt.AptDeclaration declaration, com.elrevia.velbero.dataflow.flowgraph.ITuple last) {
            com.elrevia.velbero.dataflow.flowgraph.ITuple result = last;

            // More elaborate declarations are possible, but currently just
            // translate simple variable declarations.
            if (declaration is com.elrevia.velbero.apt.AptVariable) {
                com.elrevia.velbero.apt.AptVariable variable = (com.elrevia.velbero.apt.AptVariable)declaration;

                valueTable.addUserVariable(variable, 2);

                com.elrevia.velbero.apt.AptExpression initializer = variable.getInitializer();
                if (initializer == null) {
                    result = last;
                } else {
                    translateExpression(initializer, true, null, null, last);
                    result = lastTuple;
                }
            }

            return result;
        }

        // Find a handler for an exception type.
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public virtual com.elrevia.velbero.@internal.dataflow.tuples.Tuple findHandler(com.elrevia.velbero.apt.AptType exceptionType) {
            // A type without a referenced class cannot match any catch clause, so it goes to
            // uncaughtHandler.
            com.elrevia.velbero.apt.AptClass cls = exceptionType.getReferencedClass();
            return cls == null ? uncaughtHandler : findHandler(cls);
        }

        // Find a handler for an exception type.
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public virtual com.elrevia.velbero.@internal.dataflow.tuples.Tuple findHandler(com.elrevia.velbero.apt.AptClass exceptionType) {
            // If no area matches, including the outermost one, the result is uncaughtHandler, so a
            // throw always has a target.
            com.elrevia.velbero.@internal.dataflow.tuples.Tuple handler = exceptions.findHandler(exceptionType, false);
            if (handler == null) {
                handler = uncaughtHandler;
            }
            return handler;
        }

        // Return all exception handlers.
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public virtual com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple[] findAllHandlers() {
            return exceptions.findAllHandlers();
        }

        // Find the matching break target.
        private com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple findBreakTarget(string name) {
            if (name != null) {
                // The stack head is the most recently pushed label, so the innermost statement
                // with the name wins.
                for (LabelEntry entry = labelStack; entry != null; entry = entry.next) {
                    if (name.Equals(entry.name)) {
                        return entry.target;
                    }
                }
            }
            return null;
        }

        // Find the matching continue target.
        private com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple findContinueTarget(string name) {
            if (name != null) {
                for (LabelEntry entry = labelStack; entry != null; entry = entry.next) {
                    if (name.Equals(entry.name)) {
                        return entry.continueTarget;
                    }
                }
            }
            return null;
        }

        // Set the continue label for the innermost loop.
        private void setContinueLabel(com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple label) {
            // Only the consecutive top entries that share the first entry's target are updated.
            // These are the names pushed for one statement.
            if (labelStack != null) {
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple target = labelStack.target;

                // Its possible to have multiple labels for the same statement,
                // if multiple continues are possible.
                for (LabelEntry entry = labelStack; entry != null && entry.target == target; entry = entry.next) {
                    entry.continueTarget = label;
                }
            }
        }

        // Invoked upon seeing the header and footer of a block statement whose body will involve multiple tuples. Used to construct IJavaLoops structures, which describe the block structure of the source code.
        private void beginLoop(com.elrevia.velbero.dataflow.flowgraph.ITuple bodyStart, com.elrevia.velbero.dataflow.flowgraph.ITuple loopEnd, com.elrevia.velbero.dataflow.flowgraph.ITuple loopHead, com.elrevia.velbero.dataflow.flowgraph.ITuple headEnd, com.elrevia.velbero.apt.AptStatement statement) {
            JavaLoop enclosing = currentLoop;
            currentLoop = new JavaLoop(currentLoop, bodyStart, loopEnd, loopHead, headEnd, statement);
            // Only top-level loops are appended to loops. Nested loops are reached through the
            // JavaLoop chain built from currentLoop.
            if (enclosing == null) {
                com.elrevia.velbero.dataflow.flowgraph.IJavaLoop[] grown;
                int index, newLength;
                if (loops == null) {
                    loops = new com.elrevia.velbero.dataflow.flowgraph.IJavaLoop[1];
                } else {
                    // The array grows by one element for each top-level loop, copying the existing
                    // elements each time.
                    newLength = loops.Length + 1;
                    grown = new com.elrevia.velbero.dataflow.flowgraph.IJavaLoop[newLength];
                    for (index = 0; index < loops.Length; index++) {
                        grown[index] = loops[index];
                    }
                    loops = grown;
                }
                loops[loops.Length - 1] = currentLoop;
            }
        }

        // Invoked upon seeing the last tuple of a block statement, commonly encountered in looping constructs etc. Used to reflect the innermost block structure of the source code.
        [com.ms.vjsharp.cor.JavaFlags(18)]
        private void setLoopBodyEnd(com.elrevia.velbero.dataflow.flowgraph.ITuple bodyEnd) {
            currentLoop.setBodyEnd(bodyEnd);
        }

        // Invoked when leaving a block statement; returns to the enclosing block structure.
        [com.ms.vjsharp.cor.JavaFlags(18)]
        private void endLoop() {
            // getTop returns to the enclosing loop. Each beginLoop must be paired with exactly one
            // endLoop.
            currentLoop = currentLoop.getTop();
        }

        /// <summary>
        /// The constructor is private, so instances come only from translateMethodBody, which sets
        /// the remaining fields before use.
        /// </summary>
        private APT_Stmt_Translator(ValueTable vtVal) {
            valueTable = vtVal;
            currentSwitch = null;
            labelStack = null;
            lastTuple = null;
            loops = null;
            currentLoop = null;
        }

        public virtual com.elrevia.velbero.dataflow.flowgraph.IJavaLoop[] getLoops() {
            return loops;
        }

        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227076)]
        public virtual object MemberwiseClone() {
            com.ms.vjsharp.lang.ObjectImpl.clone((object)this);
            return base.MemberwiseClone();
        }

        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override string ToString() {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString((object)this);
        }

        [com.ms.vjsharp.cor.JavaFlags(34)]
        [com.ms.vjsharp.cor.InnerAttribute]
        private class LabelEntry {
            [com.ms.vjsharp.cor.JavaFlags(0)]
            public string name;
            [com.ms.vjsharp.cor.JavaFlags(0)]
            public com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple target;
            [com.ms.vjsharp.cor.JavaFlags(0)]
            public com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple continueTarget;
            [com.ms.vjsharp.cor.JavaFlags(0)]
            public APT_Stmt_Translator.LabelEntry next;
            private APT_Stmt_Translator outer;

            [com.ms.vjsharp.cor.JavaFlags(0)]
            public LabelEntry(APT_Stmt_Translator outerVal, string nameVal, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple tupleVal, APT_Stmt_Translator.LabelEntry nextVal) {
                outer = outerVal;
                name = nameVal;
                target = tupleVal;
                next = nextVal;
                continueTarget = null;
            }

            [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
            [com.ms.vjsharp.cor.JavaFlags(4227076)]
            public virtual object MemberwiseClone() {
                com.ms.vjsharp.lang.ObjectImpl.clone((object)this);
                return base.MemberwiseClone();
            }

            [com.ms.vjsharp.cor.JavaFlags(4227073)]
            public override string ToString() {
                return com.ms.vjsharp.lang.ObjectImpl.jloToString((object)this);
            }

        }
    }
}
