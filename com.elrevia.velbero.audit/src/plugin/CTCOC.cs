/*
 * Tracks, for each variable, the set of types its object is known to have. It reports explicit
 * casts to a type that is incompatible with a known type in every reaching state, and instanceof
 * checks that every reaching state already implies. getFSA supplies one TypeSetFSA. Its start
 * seeds a type from an initializing assignment, step adds the target type of a cast that all known
 * types already satisfy and records satisfied instanceof checks, and postStep judges each cast or
 * instanceof against all states. Each known type keeps the position where it became known, and
 * secondary messages use it.
 */
using com.elrevia.velbero;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.dataflow.fsa;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.util;
using System;
using System.ComponentModel;

namespace com.elrevia.velbero.audit.plugin {
    public class CTCOC : AuditRuleImpl {
        public CTCOC() : base(4100) { }

        /// <summary>
        /// Two types are compatible when either is assignable to the other. Failing that, they must
        /// have the same number of array dimensions and compatible referenced classes, so differing
        /// dimension counts are compatible only through assignability.
        /// </summary>
        private static bool isCompatible(AptType t1, AptType t2) {
            if (t1.isAssignableTo(t2) || t2.isAssignableTo(t1))
                return true;

            return t1.getNumberOfArrayDimensions() == t2.getNumberOfArrayDimensions() && CTCOC.isCompatibleClass(t1.getReferencedClass(), t2.getReferencedClass());
        }

        /// <summary>
        /// Null classes are never compatible. Beyond direct derivation in either direction, a class
        /// of kind 302 or language 32 is expanded into its descendants, and each descendant is
        /// tried recursively. So c1 and c2 count as compatible if some descendant of the expanded
        /// side is related to the other by derivation.
        /// </summary>
        private static bool isCompatibleClass(AptClass c1, AptClass c2) {
            if (c1 == null || c2 == null)
                return false;

            if (c1.isDerivedFrom(c2) || c2.isDerivedFrom(c1))
                return true;

            if (c1.getKind() == AptObject.INTERFACE_DECLARATION || c1.getLanguage() == 32) {
                AptClass[] aptClasses = c1.getDescendants();

                for (int index = 0; index < aptClasses.Length; ++index)
                    if (CTCOC.isCompatibleClass(aptClasses[index], c2))
                        return true;
            }

            if (c2.getKind() == AptObject.INTERFACE_DECLARATION || c2.getLanguage() == 32) {
                AptClass[] aptClasses = c2.getDescendants();

                    for (int index = 0; index < aptClasses.Length; ++index)
                        if (CTCOC.isCompatibleClass(c1, aptClasses[index]))
                            return true;
            }

            return false;
        }

        /// <summary>
        /// A new TypeSetFSA is made on every call, so each one has its own state counter and its
        /// own undefState.
        /// </summary>
        public override FSA[] getFSA() {
            return new FSA[1] { (FSA)new CTCOC.TypeSetFSA(this) };
        }

        /// <summary>
        /// Pairs a type known for a variable with the position where it became known. Equality and
        /// hashing use only type, so a set keeps one entry per type, and because add keeps the
        /// existing element, the first recorded position wins.
        /// </summary>
        [JavaFlags(40)]
        public class TargetType {
            [JavaFlags(0)]
            public AptType type;
            [JavaFlags(0)]
            public AptPosition pos;

            public override bool Equals(object o) {
                return o is CTCOC.TargetType && this.type.Equals((object) ((CTCOC.TargetType) o).type);
            }

            public override int GetHashCode() {
                AptType type = this.type;
                return !((object) type is string) ? ObjectImpl.hashCode((object) type) : StringImpl.hashCode((string) (object) type);
            }

            [JavaFlags(0)]
            public TargetType(AptType type, AptPosition pos) {
                this.type = type;
                this.pos = pos;
            }

            [JavaFlags(4227077)]
            [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
            public virtual object MemberwiseClone() {
                ObjectImpl.clone((object) this);
                return base.MemberwiseClone();
            }

            [JavaFlags(4227073)]
            public override string ToString() {
                return ObjectImpl.jloToString((object) this);
            }
        }

        /// <summary>
        /// A single FSA state. types holds the TargetType values known for the variable, and iofs
        /// collects instanceof expressions that step found already implied by those types. Equals
        /// compares types only, so two states with the same type set but different iofs are equal.
        /// </summary>
        [JavaFlags(40)]
        public class ObjectState : FSAState {
            [JavaFlags(0)]
            public HashSet types;
            [JavaFlags(0)]
            public HashSet iofs;

            [JavaFlags(0)]
            public ObjectState(int id)
              : base(id) {
                this.types = new HashSet();
            }

            /// <summary>
            /// Copies every TargetType of oldState and adds newType, leaving oldState unchanged; if
            /// newType's type is already present, the set does not grow.
            /// </summary>
            [JavaFlags(0)]
            public ObjectState(int id, CTCOC.ObjectState oldState, CTCOC.TargetType newType)
              : base(id) {
                this.types = new HashSet();
                Iterator iterator = oldState.types.iterator();

                    while (iterator.hasNext())
                        this.types.add(iterator.next());

                this.types.add((object) newType);
            }

            [JavaFlags(0)]
            public ObjectState(int id, CTCOC.TargetType type)
              : base(id) {
                this.types = new HashSet();
                this.types.add((object) type);
            }

            public override bool Equals(object o) {
                return o is CTCOC.ObjectState && this.types.Equals((object) ((CTCOC.ObjectState) o).types);
            }

            /// <summary>
            /// iofs is created on first use, and hasInstanceOf treats a null set as empty.
            /// </summary>
            [JavaFlags(18)]
            public void addInstanceOf(AptInstanceofExpression iof) {
                if (this.iofs == null)
                    this.iofs = new HashSet();

                this.iofs.add((object) iof);
            }

            [JavaFlags(18)]
            public bool hasInstanceOf(AptInstanceofExpression iof) {
                return this.iofs != null && this.iofs.contains((object) iof);
            }

            [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
            [JavaFlags(4227077)]
            public new virtual object MemberwiseClone() {
                ObjectImpl.clone((object) this);
                return base.MemberwiseClone();
            }

            [JavaFlags(4227073)]
            public override string ToString() {
                return ObjectImpl.jloToString((object) this);
            }
        }

        /// <summary>
        /// stateId numbers new states and starts at 1, which is the id of undefState, so the first
        /// derived state gets 2. undefState has an empty type set and is returned whenever no type
        /// is known.
        /// </summary>
        [JavaFlags(32)]
        [Inner]
        public class TypeSetFSA : FSA {
            private int stateId;
            private CTCOC.ObjectState undefState;
            [JavaFlags(32770)]
        [EditorBrowsable(EditorBrowsableState.Never)]
            private CTCOC owner;

            public override bool copyPropagateStates() {
                return true;
            }

            /// <summary>
            /// Only an initializer that is an assignment expression with a non-null runtime type
            /// seeds a known type; anything else yields the shared undefState.
            /// </summary>
            public override FSAState start(AptVariable v, AptExpression init) {
                if (init is AptAssignmentExpression) {
                    AptType runtimeType = init.getRuntimeType();

                        if (runtimeType != null)
                            return (FSAState) new CTCOC.ObjectState(this.stateId = this.stateId + 1, new CTCOC.TargetType(runtimeType, init.getPosition()));
                }

                return (FSAState) this.undefState;
            }

            /// <summary>
            /// Runs on the whole set of states reaching t and issues the reports. Only an
            /// instanceof or explicit cast whose operand is v itself is judged, and only for an
            /// applicable checked type.
            /// </summary>
            public override void postStep(AptVariable v, StateSet stateSet, AptObject t) {
                CTCOC ctcoc = this.owner;
                AptType type;

                if (t is AptInstanceofExpression) {
                    AptInstanceofExpression instanceofExpression = (AptInstanceofExpression) t;

                        if (instanceofExpression.getExpression().getReferencedVariable() != v)
                            return;

                    type = instanceofExpression.getCheckedType();

                    // The instanceof is reported only when the downward loop runs to completion.
                    // Every state must have a non-empty type set whose types are all assignable to
                    // the checked type, and at least one state must have recorded this instanceof
                    // in step. An empty set, as in undefState, breaks the loop with nItems still
                    // zero or above, so nothing is reported.
                    if (this.applicable(type)) {
                        int nItems = stateSet.nItems();
                        CTCOC.ObjectState objectState = (CTCOC.ObjectState) null;

                            while (--nItems >= 0) {
                                CTCOC.ObjectState state = (CTCOC.ObjectState) stateSet.item(nItems);

                                    if (state.types.size() == 0)
                                        break;

                                Iterator iterator = state.types.iterator();
                                bool assignable = true;

                                    while (assignable && iterator.hasNext())
                                        assignable = ((CTCOC.TargetType) iterator.next()).type.isAssignableTo(type);

                                    if (!assignable)
                                        break;

                                // When several states recorded the instanceof, objectState ends up
                                // as the one with the lowest index, because the loop runs
                                // downward.
                                if (state.hasInstanceOf(instanceofExpression))
                                    objectState = state;
                            }

                        if (nItems < 0 && objectState != null) {
                            IAuditMessage auditApt = ctcoc.message((AptObject) t, "AuditCTCOC.1", new object[1] {
                (object) type
              });

                                // Secondary messages, one per known type of objectState at its
                                // position, are attached only when message returned a non-null
                                // main message.
                                if (auditApt != null) {
                                    Iterator iterator = objectState.types.iterator();

                                        while (iterator.hasNext()) {
                                            CTCOC.TargetType targetType = (CTCOC.TargetType) iterator.next();
                                            ctcoc.message((IAuditMessage) auditApt, targetType.pos, "AuditCTCOC.2", new object[1] {
                  (object) targetType.type
                });
                                        }
                                }
                        }
                    }
                } else if (t is AptCastExpression) {
                    AptCastExpression aptCastExpression = (AptCastExpression) t;

                        if (aptCastExpression.isImplicitCast() || ((AptUnaryExpression) aptCastExpression).getOperand().getReferencedVariable() != v)
                            return;

                    type = ((AptExpression) aptCastExpression).getType();
                } else
                    return;

                // A cast is reported only if every reaching state holds at least one type
                // incompatible with the cast type. A single state whose types are all compatible
                // returns without a report, including undefState, whose empty set holds none. With
                // no states, nothing is reported.
                if (this.applicable(type)) {
                    int nItems = stateSet.nItems();

                    if (nItems == 0)
                        return;

                    while (--nItems >= 0) {
                        CTCOC.ObjectState state = (CTCOC.ObjectState) stateSet.item(nItems);
                        Iterator iterator = state.types.iterator();
                        bool hasIncompatible = false;

                            while (!hasIncompatible && iterator.hasNext())
                                hasIncompatible = !CTCOC.isCompatible(type, ((CTCOC.TargetType) iterator.next()).type);

                            if (!hasIncompatible)
                                return;
                    }

                    // The key AuditCTCOC.3 serves both the main message and each secondary message
                    // that names an incompatible known type.
                    IAuditMessage auditApt = ctcoc.message((AptObject) t, "AuditCTCOC.3", new object[1] {
              (object) type
            });

                        if (auditApt != null) {
                            // The states are walked a second time so that every incompatible type
                            // in every state is listed; a type present in several states is listed
                            // once per state.
                            nItems = stateSet.nItems();

                                while (--nItems >= 0) {
                                    CTCOC.ObjectState state = (CTCOC.ObjectState) stateSet.item(nItems);
                                    Iterator iterator = state.types.iterator();

                                        while (iterator.hasNext()) {
                                            CTCOC.TargetType targetType = (CTCOC.TargetType) iterator.next();

                                                if (!CTCOC.isCompatible(type, targetType.type))
                                                    ctcoc.message((IAuditMessage) auditApt, targetType.pos, "AuditCTCOC.3", new object[1] {
                (object) targetType.type
              });
                                        }
                                }
                        }
                }
            }

            public override bool havePostStep() {
                return true;
            }

            /// <summary>
            /// Advances a single state. From undefState, the assignability test passes vacuously on
            /// the empty set, so a cast of an unknown variable to T yields a state that knows only
            /// T at the cast's position.
            /// </summary>
            public override FSAState step(AptVariable v, FSAState state, AptObject t) {
                if (t is AptCastExpression) {
                    AptCastExpression aptCastExpression = (AptCastExpression) t;

                        if (!aptCastExpression.isImplicitCast() && ((AptUnaryExpression) aptCastExpression).getOperand().getReferencedVariable() == v) {
                            AptType type = ((AptExpression) aptCastExpression).getType();

                                if (this.applicable(type)) {
                                    CTCOC.ObjectState objectState = (CTCOC.ObjectState) state;
                                    Iterator iterator = objectState.types.iterator();
                                    bool assignable = true;

                                        while (assignable && iterator.hasNext())
                                            assignable = ((CTCOC.TargetType) iterator.next()).type.isAssignableTo(type);

                                        // The new state is built from a copy, so the incoming
                                        // state, which may be the shared undefState, is not
                                        // modified.
                                        if (assignable)
                                            return (FSAState) new CTCOC.ObjectState(this.stateId = this.stateId + 1, objectState, new CTCOC.TargetType(type, t.getPosition()));
                                }
                        }
                } else if (t is AptInstanceofExpression) {
                    AptInstanceofExpression instanceofExpression = (AptInstanceofExpression) t;

                        if (instanceofExpression.getExpression().getReferencedVariable() == v) {
                            AptType checkedType = instanceofExpression.getCheckedType();

                                if (this.applicable(checkedType)) {
                                    CTCOC.ObjectState objectState = (CTCOC.ObjectState) state;
                                    Iterator iterator = objectState.types.iterator();

                                        // If any known type is not assignable, the state is
                                        // returned untouched. Otherwise the instanceof is recorded
                                        // in place on the existing state. With an empty set the
                                        // record lands on undefState, which postStep ignores
                                        // because empty sets stop its loop.
                                        while (iterator.hasNext())
                                            if (!((CTCOC.TargetType) iterator.next()).type.isAssignableTo(checkedType))
                                                return state;

                                    objectState.addInstanceOf(instanceofExpression);
                                }
                        }
                }

                return state;
            }

            public override FSAState start(AptVariable v) {
                return (FSAState) this.undefState;
            }

            public override bool applicable(AptVariable v) {
                return this.applicable(v.getType());
            }

            /// <summary>
            /// Only types of kind 500, 501, 502 or 507 are tracked; variables and checked types of
            /// any other kind are left alone.
            /// </summary>
            public virtual bool applicable(AptType type) {
                return type.getKind() == AptObject.CLASS_TYPE || type.getKind() == AptObject.INTERFACE_TYPE || (type.getKind() == AptObject.STRUCT_TYPE || type.getKind() == AptObject.POINTER_TYPE);
            }

            /// <summary>
            /// Starts the id counter and creates undefState with id 1, the state every start path
            /// falls back to.
            /// </summary>
            [JavaFlags(0)]
            public TypeSetFSA(CTCOC ctcocArg0) {
                this.owner = ctcocArg0;

                    if (ctcocArg0 == null)
                        ObjectImpl.getClass((object) ctcocArg0);

                this.stateId = 1;
                this.undefState = new CTCOC.ObjectState(1);
            }

            [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
            [JavaFlags(4227077)]
            public new virtual object MemberwiseClone() {
                ObjectImpl.clone((object) this);
                return base.MemberwiseClone();
            }

            [JavaFlags(4227073)]
            public override string ToString() {
                return ObjectImpl.jloToString((object) this);
            }
        }
    }
}
