/*
 * Tracks, for each applicable variable, the set of types its value is known to have. It reports
 * casts that those types rule out, and instanceof tests whose result the recorded tests already
 * settle. getFSA gives the data-flow engine one TypeSetFSA. Its start methods seed a state from an
 * assignment's runtime type or use the empty NO_ID state, step adds types on casts and records
 * instanceof tests, and postStep looks at every state reaching an expression and emits messages.
 * The two canCastTo overloads decide whether two types or classes could ever be related by a cast.
 */
using System;
using com.elrevia.velbero;
using System.Collections;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.fsa;
using com.elrevia.velbero.parserCommon;
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.audit.plugin
{
	public class CTCOC : AuditRule
	{
		/// <summary>
		/// Pairs a type with the position where it became known. Equality and hashing use only the
		/// type, so a java.util.HashSet keeps one entry per type, and because add leaves an equal
		/// element in place, the first recorded position is kept.
		/// </summary>
		[JavaFlags(40)]
		public class TargetType
		{
			[JavaFlags(0)]
			public AptType type;
			[JavaFlags(0)]
			public AptPosition pos;
			public override bool Equals(System.Object o)
			{
				return o is TargetType?type.Equals(((TargetType) o).type):false;
			}
			public override int GetHashCode()
			{
				return type.GetHashCode();
			}
			[JavaFlags(0)]
			public TargetType(AptType type, AptPosition pos)
			{
				this.type = type;
				this.pos = pos;
			}
			
			[JavaFlags(4227076)]
			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public virtual System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			[JavaFlags(4227073)]
			public override System.String ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
		}
		/// <summary>
		/// One abstract value of a tracked variable: the set of TargetTypes it may be, plus the
		/// instanceof expressions already seen for it. Equality compares only the type sets, so two
		/// states with the same types but different recorded tests are equal.
		/// </summary>
		[JavaFlags(40)]
		public class ObjectState : FSAState
		{
			[JavaFlags(0)]
			public java.util.HashSet types;
			/// <summary>
			/// Created on the first addInstanceOf call; while it is null, hasInstanceOf returns
			/// false.
			/// </summary>
			[JavaFlags(0)]
			public java.util.HashSet iofs;
			[JavaFlags(0)]
			public ObjectState(int id):base(id)
			{
				types = new java.util.HashSet();
			}
			
			/// <summary>
			/// Copies the old set and then adds newType, leaving oldState unchanged. For example,
			/// old {A@p1} with newType A@p2 stays {A@p1}, while newType B@p3 gives {A@p1, B@p3}.
			/// </summary>
			[JavaFlags(0)]
			public ObjectState(int id, ObjectState oldState, TargetType newType):base(id)
			{
				types = new java.util.HashSet();
				java.util.Iterator it = oldState.types.iterator();
				while (it.hasNext())
					types.add(it.next());
				types.add(newType);
			}
			
			[JavaFlags(0)]
			public ObjectState(int id, TargetType type):base(id)
			{
				types = new java.util.HashSet();
				types.add(type);
			}
			public override bool Equals(System.Object o)
			{
				return o is ObjectState?((java.util.AbstractSet) types).Equals(((ObjectState) o).types):false;
			}
			
			[JavaFlags(18)]
			[JavaFlags(18)]
			public sealed override void  addInstanceOf(AptInstanceofExpression iof)
			{
				if (iofs == null)
					iofs = new java.util.HashSet();
				iofs.add(iof);
			}
			[JavaFlags(18)]
			[JavaFlags(18)]
			public sealed override bool  hasInstanceOf(AptInstanceofExpression iof)
			{
				return iofs != null && iofs.contains(iof);
			}
			[JavaFlags(4227076)]
			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public override System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			[JavaFlags(4227073)]
			public override System.String ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
		}
		[JavaFlags(32)]
		public class TypeSetFSA : FSA
		{
			private int nextId;
			/// <summary>
			/// Shared state with an empty type set, returned whenever nothing is known about the
			/// value. postStep treats an empty set as a reason to report nothing.
			/// </summary>
			private ObjectState NO_ID;
			private CTCOC __rule;

			public override bool copyPropagateStates()
			{
				return true;
			}
			/// <summary>
			/// Only an initializer that is an assignment expression with a non-null runtime type
			/// gives a typed state. Its id comes from nextId, which starts at 1 (the id of NO_ID),
			/// so the first typed state gets 2.
			/// </summary>
			public override FSAState start(AptVariable v, AptExpression init)
			{
				if (init is AptAssignmentExpression)
				{
					AptType type = init.getRuntimeType();
					if (type != null)
						return new ObjectState(System.Math.Max(System.Threading.Interlocked.Increment(ref nextId), nextId - 1), new TargetType(type, ((AptObject) init).getPosition()));
				}
				return NO_ID;
			}
			
			[JavaFlags(0)]
			public TypeSetFSA(CTCOC __rule)
			{
				this.__rule = __rule;
				nextId = 1;
				NO_ID = new ObjectState(1);
			}
			/// <summary>
			/// Runs over the full set of states reaching t. An instanceof on v first gets the check
			/// below, then falls through with its checked type into the same cast-compatibility
			/// check used for explicit casts. Every other node, implicit casts and expressions on
			/// other variables return early.
			/// </summary>
			public override void  postStep(AptVariable v, StateSet stateSet, AptObject t)
			{
				AptType type;
				if (t is AptInstanceofExpression)
				{
					AptInstanceofExpression iof = (AptInstanceofExpression) t;
					if (iof.getExpression().getReferencedVariable() != v)
						return ;
					type = iof.getCheckedType();
					if (type.getKind() == 123 || type.getKind() == 125)
					{
						// Scans the states from last to first. A state with an empty type set, or
						// with a type not assignable to the checked type, stops the scan with i at
						// 0 or above, so nothing is reported. Reporting needs every state to pass
						// and at least one to carry this instanceof, as recorded by step; matchOS
						// ends as the lowest-index such state.
						int i = stateSet.nItems();
						ObjectState matchOS = null;
						while (--i >= 0)
						{
							ObjectState os = (ObjectState) stateSet.item(i);
							if (os.types.size() == 0)
								break;
							bool assignable = true;
							java.util.Iterator it = os.types.iterator();
							while (assignable && it.hasNext())
								assignable = ((TargetType) it.next()).type.isAssignableTo(type);
							if (!assignable)
								break;
							if (os.hasInstanceOf(iof))
								matchOS = os;
						}
						if (i < 0 && matchOS != null)
						{
							// The main message gets one attached note per type in matchOS, at the
							// position where that type was learned; a null message skips the
							// notes.
							IAuditMessage msg = __rule.message(t, "AuditCTCOC.1", new System.Object[]{type});
							if (msg != null)
							{
								java.util.Iterator it = matchOS.types.iterator();
								while (it.hasNext())
								{
									TargetType tt = (TargetType) it.next();
									__rule.message(msg, tt.pos, "AuditCTCOC.2", new System.Object[]{tt.type});
								}
							}
						}
					}
				}
				else if (t is AptCastExpression)
				{
					AptCastExpression ce = (AptCastExpression) t;
					if (ce.isImplicitCast() || ((AptUnaryExpression) ce).getOperand().getReferencedVariable() != v)
						return ;
					type = ((AptExpression) ce).getType();
				}
				else
					return ;
				if (type.getKind() != 123 && type.getKind() != 125)
					return ;
				// A single state whose every type can be cast to the target is enough to report
				// nothing. A state with an empty type set passes trivially, so NO_ID reaching here
				// always suppresses the message.
				int noMatched = stateSet.nItems();
				if (noMatched == 0)
					return ;
				while (--noMatched >= 0)
				{
					ObjectState t1 = (ObjectState) stateSet.item(noMatched);
					bool castable = true;
					java.util.Iterator it = t1.types.iterator();
					while (castable && it.hasNext())
						castable = canCastTo(type, ((TargetType) it.next()).type);
					if (castable)
						return ;
				}
				// Otherwise every type, in all states, that canCastTo rejects gets a note at its
				// recorded position.
				IAuditMessage mid = __rule.message(t, "AuditCTCOC.3", new System.Object[]{type});
				if (mid != null)
				{
					for (noMatched = stateSet.nItems(); --noMatched >= 0; )
					{
						ObjectState t1 = (ObjectState) stateSet.item(noMatched);
						java.util.Iterator it = t1.types.iterator();
						while (it.hasNext())
						{
							TargetType tt = (TargetType) it.next();
							if (!canCastTo(type, tt.type))
							{
								__rule.message(mid, tt.pos, "AuditCTCOC.3", new System.Object[]{tt.type});
							}
						}
					}
				}
			}
			
			
			public override bool havePostStep()
			{
				return true;
			}
			/// <summary>
			/// Works on one state. A cast on v to a type that every current type is assignable to
			/// gives a new state with the cast type added at the cast's position; for example {A}
			/// cast to a supertype B becomes {A, B}. If any type is not assignable, the state is
			/// returned unchanged.
			/// </summary>
			public override FSAState step(AptVariable v, FSAState state, AptObject t)
			{
				if (t is AptCastExpression)
				{
					AptCastExpression ce = (AptCastExpression) t;
					if (!ce.isImplicitCast() && ((AptUnaryExpression) ce).getOperand().getReferencedVariable() == v)
					{
						AptType type = ((AptExpression) ce).getType();
						if (type.getKind() == 123 || type.getKind() == 125)
						{
							ObjectState os = (ObjectState) state;
							java.util.Iterator it = os.types.iterator();
							while (it.hasNext())
								if (!((TargetType) it.next()).type.isAssignableTo(type))
									return state;
							return new ObjectState(System.Math.Max(System.Threading.Interlocked.Increment(ref nextId), nextId - 1), os, new TargetType(type, t.getPosition()));
						}
					}
				}
				else if (t is AptInstanceofExpression)
				{
					AptInstanceofExpression iof = (AptInstanceofExpression) t;
					if (iof.getExpression().getReferencedVariable() == v)
					{
						AptType type = iof.getCheckedType();
						if (type.getKind() == 123 || type.getKind() == 125)
						{
							ObjectState os = (ObjectState) state;
							java.util.Iterator it = os.types.iterator();
							while (it.hasNext())
								if (!((TargetType) it.next()).type.isAssignableTo(type))
									return state;
							// Records the test on the existing state object, not a copy, so every
							// holder of that ObjectState sees it. This includes the shared NO_ID,
							// whose empty set lets the loop above pass.
							os.addInstanceOf(iof);
						}
					}
				}
				return state;
			}
			
			public override FSAState start(AptVariable v)
			{
				return NO_ID;
			}
			/// <summary>
			/// Only variables whose declared type has one of these two kinds are tracked, the same
			/// kinds accepted as cast and instanceof targets.
			/// </summary>
			public override bool applicable(AptVariable v)
			{
				AptType t = v.getType();
				return t.getKind() == 123 || t.getKind() == 125;
			}
			[JavaFlags(4227076)]
			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public override System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			[JavaFlags(4227073)]
			public override System.String ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
		}
		
		public CTCOC():base(4)
		{
		}
		public override bool requiresDataFlowAnalysis()
		{
			return true;
		}
		/// <summary>
		/// Two types can be cast if either is assignable to the other. Failing that, types with
		/// equal array dimension counts are compared through their referenced classes; for example,
		/// a one-dimensional and a two-dimensional array type give false without looking at the
		/// classes.
		/// </summary>
		private static bool canCastTo(AptType bt, AptType tt)
		{
			if (bt.isAssignableTo(tt) || tt.isAssignableTo(bt))
				return true;
			if (bt.getNumberOfArrayDimensions() == tt.getNumberOfArrayDimensions())
				return canCastTo(bt.getReferencedClass(), tt.getReferencedClass());
			return false;
		}
		/// <summary>
		/// A null class on either side gives false. Besides derivation in either direction, a class
		/// of kind 96 is expanded into its getDerived classes and each is tried recursively. bt is
		/// expanded first when both classes have that kind.
		/// </summary>
		private static bool canCastTo(AptClass bt, AptClass tt)
		{
			if (bt == null || tt == null)
				return false;
			if (bt.isDerivedFrom(tt) || tt.isDerivedFrom(bt))
				return true;
			if (((AptObject) bt).getKind() == 96)
			{
				System.Collections.IEnumerator it = bt.getDerived().GetEnumerator();
				while (it.MoveNext())
				{
					AptClass c = (AptClass) it.Current;
					if (canCastTo(c, tt))
						return true;
				}
			}
			else if (((AptObject) tt).getKind() == 96)
			{
				AptClass[] classes = tt.getDerived();
				for (int i = 0; i < classes.Length; i++)
					if (canCastTo(bt, classes[i]))
						return true;
			}
			return false;
		}
		/// <summary>
		/// Returns a new one-element array holding a new TypeSetFSA bound to this rule on each
		/// call.
		/// </summary>
		public override FSA[] getFSA()
		{
			int n = 1;
			
			FSA[] fsa = new FSA[n];
			fsa[0] = new TypeSetFSA(this);
			
			return fsa;
		}
	}
}
