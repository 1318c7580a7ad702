/*
 * Reports containers that are filled with incompatible element types, or read back through a cast
 * that does not match what was stored. A container here is a one-dimensional array, or a non-array
 * variable whose class derives from Collection, Map, Dictionary, Iterator or Enumeration. COCC
 * gives the data-flow analyzer one ContainerFSA, which gives each tracked variable a
 * ContainerState. That state's set of TargetType entries grows as step sees element stores and
 * add, put, set or push calls. When step meets a cast read, it checks the recorded types against
 * the cast type with the static isAssignableTo helpers, under the two flags that setParameters
 * sets.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.core.project;
using com.elrevia.velbero.dataflow.fsa;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.persistence.deltas;
using com.elrevia.velbero.util;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.util;
using com.ms.vjsharp.util.zip;
using com.ms.vjsharp.io;

namespace com.elrevia.velbero.audit.plugin
{
///<remarks>
/// <p>Checks for container classes which contain values of different types.</p>
/// 
/// <p>This rule uses finite state automata to track the possible set of types which
/// may be contained by different containers.  If a container may contain more than one
/// type of object, a problem is reported.</p>
///</remarks>
public class COCC
 //extends 
	: AuditRule
{
	/// <summary>
	/// Kind codes compared with the getKind() results of types and classes below.
	/// </summary>
	const int INTERFACE_KIND = 96;
	const int OBJECT_TYPE_KIND = 108;
	const int CLASS_TYPE_KIND = 123;
	const int ARRAY_TYPE_KIND = 125;

	///<exclude/>
	public /*inner*/ class TargetType
	 //extends 
		//: 
	{
		///<exclude/>
		public AptType type;

		///<exclude/>
		public AptPosition pos;

		/// <summary>
		/// Equality looks only at type and ignores pos, so a state's HashSet holds one entry per
		/// type, and the position kept is the one added first.
		/// </summary>
		public override bool Equals(Object o)
		{
			return (o is COCC.TargetType && type.Equals(((COCC.TargetType) o).type));
		}

		public override int GetHashCode()
		{
			Object var_0 = type;
			// The hash is taken from type alone, which keeps it in agreement with Equals.
			return (var_0 is String) ? StringImpl.hashCode((String) var_0) : var_0.GetHashCode();
		}

		///<exclude/>
		public TargetType(AptType type, AptPosition pos)
		{
			this.type = type;
			this.pos = pos;
		}

		///<exclude/>
		public virtual Object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		///<exclude/>
		public override String ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}

	///<exclude/>
	public /*inner*/ class ContainerState
	 //extends 
		: FSAState
	{
		///<exclude/>
		public java.util.HashSet types;

		///<exclude/>
		public ContainerState(int id)
			: base(id)
		{
			// Used for the two fixed starting states, whose empty set means nothing has been
			// stored yet.
			types = new java.util.HashSet();
		}

		///<exclude/>
		public ContainerState(int id, COCC.ContainerState oldState, COCC.TargetType newType)
			: base(id)
		{
			// Builds a new set instead of changing oldState's, so earlier states keep their
			// contents; the result is the old types plus newType.
			types = new java.util.HashSet();
			types.addAll(oldState.types);
			types.add(newType);
		}

		/// <summary>
		/// States compare by their type sets, not by id, so two paths that stored the same types
		/// give equal states.
		/// </summary>
		public override bool Equals(Object o)
		{
			return (o is COCC.ContainerState && types.Equals(((COCC.ContainerState) o).types));
		}

		///<exclude/>
		public override Object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		///<exclude/>
		public override String ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}

	///<exclude/>
	public /*inner*/ class ContainerFSA
	 //extends 
		: FSA
	{
		public override bool copyPropagateStates()
		{
			return true;
		}

		bool isInMap(AptVariable v)
		{
			// Only local variables and formal parameters of a tracked container type count as
			// sources that another variable's value can be taken from.
			return (v != null && (v.isLocalVariable() || v.isFormalParameter()) && this.applicable(v));
		}

		/// <summary>
		/// Picks a variable's initial state from its initializer. For example, new ArrayList(10) or
		/// new ArrayList() gives contState because no argument is non-integer, while new
		/// ArrayList(other) gives noState.
		/// </summary>
		public override FSAState start(AptVariable v, AptExpression init)
		{
			if (!(init is AptAssignmentExpression))
				return noState;
			AptExpression rhs = ((AptAssignmentExpression) init).getRightOperand();
			if (rhs is AptObjectCreationExpression)
			{
				AptExpression[] args = ((AptMethodCallExpression) rhs).getArguments();
				for (int index = 0; index < args.Length; index++)
				{
					AptExpression arg = args[index];
					AptType type = arg.getType();
					if (!type.isIntegerType())
						return noState;
				}
				return contState;
			}
			else if (rhs is AptMethodCallExpression)
			{
				AptMethodCallExpression ce = (AptMethodCallExpression) rhs;
				AptExpression target = ce.getTarget();
				// Returns null instead of a state when the value comes from a tracked local or
				// parameter through a method that isInMap(AptMethod) accepts, such as it =
				// list.iterator(); step hands the analyzer the state for these same call shapes
				// through noteResult.
				if (target is AptVariableAccessExpression)
				{
					AptVariable tv = target.getReferencedVariable();
					if (this.isInMap(tv))
					{
						AptMethod m = ce.getMethod();
						if (this.isInMap(m))
							return null;
					}
				}
				else if (target is AptMethodCallExpression)
				{
					// Matches map.values().iterator(): the outer call is iterator, the inner call
					// is values, and the inner call's target is a tracked variable.
					AptMethodCallExpression tce = (AptMethodCallExpression) target;
					target = tce.getTarget();
					AptMethod m1 = ce.getMethod();
					AptMethod m2 = tce.getMethod();
					if (m1 != null && m2 != null && (target is AptVariableAccessExpression))
					{
						AptVariable tv = target.getReferencedVariable();
						if (this.isInMap(tv) &&
						    "iterator".Equals(m1.getName()) && "values".Equals(m2.getName()))
							return null;
					}
				}
			}
			else if (rhs is AptCastExpression)
			{
				AptCastExpression expr = (AptCastExpression) rhs;
				rhs = expr.getOperand();
				// Only an explicit cast of such a call counts, e.g. (Object[]) list.toArray(); an
				// implicit cast falls through to noState.
				if (!expr.isImplicitCast() && (rhs is AptMethodCallExpression))
				{
					AptMethodCallExpression ce = (AptMethodCallExpression) rhs;
					AptExpression target = ce.getTarget();
					// An unqualified call has no target, so tv stays null and isInMap rejects it.
					AptVariable tv = target != null ? target.getReferencedVariable() : null;
					if (this.isInMap(tv) && this.isInMap(ce.getMethod()))
						return null;
				}
			}
			return noState;
		}

		/// <summary>
		/// toArray, values, elements and clone are accepted from any class, while iterator and
		/// listIterator are accepted only when declared in a class derived from Collection.
		/// </summary>
		bool isInMap(AptMethod m)
		{
			if (m == null)
				return false;
			String n = m.getName();
			return ("toArray".Equals(n) ||
			         (((AptObject) m).getDeclaringClass().isDerivedFrom(coll2) &&
			           ("iterator".Equals(n) || "listIterator".Equals(n))) ||
			         "values".Equals(n) || "elements".Equals(n) ||
			         "clone".Equals(n));
		}

		public override FSAState step(AptVariable v, FSAState state, AptObject t)
		{
			// With OnlyNewContainers set, variables that did not start from an object creation
			// stay in noState, and nothing is recorded or checked for them.
			if (rule.onlyNewContainers && state == noState)
				return state;
			if (t is AptAssignmentExpression)
			{
				AptAssignmentExpression ae = (AptAssignmentExpression) t;
				AptExpression lhs = ae.getLeftOperand();
				// A store a[i] = x into the tracked array records x's runtime type.
				if (lhs is AptArrayAccessExpression)
				{
					AptArrayAccessExpression aae = (AptArrayAccessExpression) lhs;
					if (aae.getBase().getReferencedVariable() == v)
					{
						AptExpression rhs = ae.getRightOperand();
						AptType rhst = rhs.getRuntimeType();
						// Only class and array runtime types are recorded; a primitive store
						// leaves the state unchanged.
						if (rhst.getKind() == CLASS_TYPE_KIND ||
						    rhst.getKind() == ARRAY_TYPE_KIND)
						{
							COCC.ContainerState old = (COCC.ContainerState) state;
							var it = old.types.iterator();
							// If any recorded type is assignable to the new type, the state stays
							// as it is; otherwise a new state gets the next id. For example,
							// {String} then storing Object keeps the state, but {Object} then
							// storing String gives {Object, String}.
							while (true)
							{
								if (!it.hasNext())
									return new COCC.ContainerState(++count, old, new COCC.TargetType(rhst, t.getPosition()));
								if (((COCC.TargetType) it.next()).type.isAssignableTo(rhst))
									break;
							}
						}
					}
				}
			}
			else if (t is AptMethodCallExpression)
			{
				AptMethodCallExpression mce = (AptMethodCallExpression) t;
				AptMethod m = mce.getMethod();
				if (m != null)
				{
					AptExpression tgt = mce.getTarget();
					if (tgt != null)
					{
						if (tgt.getReferencedVariable() == v)
						{
							// check to see if we're in an additive method
							String meth = m.getName();
							AptExpression[] args = mce.getArguments();
							// Takes the last argument as the element, so for put the value and for
							// an indexed add or set the element is recorded.
							if (args.Length > 0 &&
								("add".Equals(meth) || "put".Equals(meth) ||
								"set".Equals(meth) || "push".Equals(meth)))
							{
								// The stored element's type goes through the same compatibility
								// scan as an array store.
								AptType rhst = args[args.Length - 1].getRuntimeType();
								if (rhst.getKind() == CLASS_TYPE_KIND ||
								    rhst.getKind() == ARRAY_TYPE_KIND)
								{
									COCC.ContainerState old = (COCC.ContainerState) state;
									var it = old.types.iterator();
									while (true)
									{
										if (!it.hasNext())
											return new COCC.ContainerState(++count, old, new COCC.TargetType(rhst, t.getPosition()));
										if (((COCC.TargetType) it.next()).type.isAssignableTo(rhst))
											break;
									}
								}
							}
							else if (isInMap(m))
							{
								// Other accepted calls on v, such as iterator(), pass the current
								// state to the analyzer as the result of t.
								getAnalyzer().noteResult(t, state);
							}
						}
						else
						{
							if (tgt is AptMethodCallExpression)
							{
								// map.values().iterator() on v also passes the state along,
								// matching the chained case in start.
								AptMethodCallExpression tmce = (AptMethodCallExpression) tgt;
								tgt = tmce.getTarget();
								AptMethod tm = tmce.getMethod();
								if (tm != null && tgt != null && tgt.getReferencedVariable() == v &&
								    "iterator".Equals(m.getName()) && "values".Equals(tm.getName()))
									getAnalyzer().noteResult(t, state);
							}
						}
					}
				}
			}
			else if (t is AptCastExpression)
			{
				AptCastExpression expr = (AptCastExpression) t;
				AptExpression op = expr.getOperand();
				// Explicit casts of get, pop, peek, next, nextElement or toArray on v are checked
				// against the recorded types.
				if (!expr.isImplicitCast() && (op is AptMethodCallExpression))
				{
					AptMethodCallExpression mce = (AptMethodCallExpression) op;
					AptMethod m = mce.getMethod();
					AptExpression tgt = mce.getTarget();
					if (m != null && tgt != null && tgt.getReferencedVariable() == v)
					{
						String name = m.getName();
						if ("get".Equals(name) || "pop".Equals(name) || "peek".Equals(name)||
						    "next".Equals(name) || "nextElement".Equals(name) || "toArray".Equals(name))
						{
							AptType et = expr.getType();
							if ("toArray".Equals(name))
							{
								// Only a one-dimensional cast of toArray is checked; (String[][])
								// list.toArray() leaves the state alone.
								if (et.getNumberOfArrayDimensions() != 1)
									return state;
								AptExpression[] args = mce.getArguments();
								// For (String[]) list.toArray(new Integer[0]), Integer[] is not
								// assignable to String[], so AuditCOCC.3 names both types, unless
								// either type is of object kind.
								if (args.Length == 1)
								{
									AptType it = args[0].getType();
									if (it.getKind() != OBJECT_TYPE_KIND && et.getKind() != OBJECT_TYPE_KIND && !it.isAssignableTo(et))
										rule.message(mce, "AuditCOCC.3", new Object[] { it, et });
								}
								et = et.getElementType();
							}
							// A cast to a type of object kind says nothing about the element type,
							// so it is skipped.
							if (et.getKind() != OBJECT_TYPE_KIND)
							{
								COCC.ContainerState old = (COCC.ContainerState) state;
								var it = old.types.iterator();
								// With HeterogenousContainers set, a report is made only when no
								// recorded type fits et, and never when none is recorded.
								// Otherwise any recorded type that does not fit triggers a report.
								// For {String, Integer} cast to String, the flag set stays silent,
								// and the flag clear reports because of Integer.
								if (rule.heterogenousContainers)
								{
									if (old.types.size() > 0)
									{
										while (it.hasNext())
											if (COCC.isAssignableTo(((COCC.TargetType)it.next()).type, et))
												return state;
									}
									else
										return state;
								}
								else
								{
									while (true)
									{
										if (!it.hasNext())
											return state;
										if (!COCC.isAssignableTo(((COCC.TargetType)it.next()).type, et))
											break;
									}
								}
								// When the main message is created, each recorded type that does
								// not fit gets an attached AuditCOCC.2 at the position where it
								// was stored.
								IAuditMessage am = rule.message(t, "AuditCOCC.1", new Object[] { et });
								if (am != null)
								{
									it = old.types.iterator();
									while (it.hasNext())
									{
										COCC.TargetType tt = (COCC.TargetType) it.next();
										if (!COCC.isAssignableTo(tt.type, et))
											rule.message(am, tt.pos, "AuditCOCC.2", new Object[] { tt.type });
									}
								}
							}
						}
						else if (isInMap(m))
						{
							getAnalyzer().noteResult(t, state);
						}
					}
				}
				else
				{
					// A cast read such as (String) a[i] on the tracked array always uses the
					// lenient test and reports only when no recorded type fits, whatever the flag.
					if ((op is AptArrayAccessExpression))
					{
						AptArrayAccessExpression aae = (AptArrayAccessExpression) op;
						if (aae.getBase().getReferencedVariable() == v)
						{
							AptType et = expr.getType();
							if (et.getKind() != OBJECT_TYPE_KIND)
							{
								COCC.ContainerState old = (COCC.ContainerState) state;
								var it = old.types.iterator();
								if (old.types.size() > 0)
								{
									while (it.hasNext())
										if (COCC.isAssignableTo(((COCC.TargetType) it.next()).type, et))
											return state;
								}
								else
									return state;
								IAuditMessage am = rule.message(t, "AuditCOCC.1", new Object[] { et });
								if (am != null)
								{
									it = old.types.iterator();
									while (it.hasNext())
									{
										COCC.TargetType tt = (COCC.TargetType) it.next();
										if (!COCC.isAssignableTo(tt.type, et))
											rule.message(am, tt.pos, "AuditCOCC.2", new Object[] { tt.type });
									}
								}
							}
						}
					}
				}
			}
			return state;
		}

		public override FSAState start(AptVariable v)
		{
			return noState;
		}

		public override bool applicable(AptVariable v)
		{
			// Multi-dimensional arrays and non-array types outside the five looked-up hierarchies
			// are not tracked.
			AptType vt = v.getType();
			int nd = vt.getNumberOfArrayDimensions();
			if (nd == 1)// array of anything is fine
				return true;
			else if (nd == 0)
			{
				// must be a Map/Collection/Iterator/Dictionary/Enumeration, anything derived from these types is fine
				AptClass cls = vt.getReferencedClass();
				if (cls != null)
				{
					if (cls.isDerivedFrom(map) || cls.isDerivedFrom(dictionary) || cls.isDerivedFrom(coll2) ||
						 cls.isDerivedFrom(enumeration) || cls.isDerivedFrom(iterator))
						return true;
				}
			}
			return false;
		}

		int	count;
		COCC.ContainerState noState;
		COCC.ContainerState contState;
		AptClass map;
		AptClass dictionary;
		AptClass coll2;
		AptClass iterator;
		AptClass enumeration;
		COCC rule;

		///<exclude/>
		public ContainerFSA(COCC m, AptModel model)
		{
			this.rule = m;
			// count starts at contState's id, so the states that step creates are numbered from 3.
			count = 2;
			noState = new COCC.ContainerState(1);
			contState = new COCC.ContainerState(2);
			// Classes looked up by name in the model, used by applicable and by the method check.
			coll2 = model.findClass("java.util.Collection");
			map = model.findClass("java.util.Map");
			dictionary = model.findClass("java.util.Dictionary");
			iterator = model.findClass("java.util.Iterator");
			enumeration = model.findClass("java.util.Enumeration");
		}

		///<exclude/>
		public override Object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		///<exclude/>
		public override String ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}

	static bool isAssignableTo(AptType from, AptType to)
	{
		// Two types are compatible if either is assignable to the other. Otherwise, at equal array
		// depth, their referenced classes are compared; String[] against Integer[] compares String
		// with Integer.
		if (from.isAssignableTo(to) || to.isAssignableTo(from))
			return true;
		if (from.getNumberOfArrayDimensions() == to.getNumberOfArrayDimensions())
			return COCC.isAssignableTo(from.getReferencedClass(), to.getReferencedClass());
		return false;
	}

	static bool isAssignableTo(AptClass from, AptClass to)
	{
		if (from.isDerivedFrom(to) || to.isDerivedFrom(from))
			return true;
		// An interface is compatible with the other class if any class derived from it is, checked
		// recursively. Comparable and Number are therefore compatible when Integer derives from
		// both.
		if (((AptObject)from).getKind() == INTERFACE_KIND)
		{
			AptClass[] der = from.getDerived();
			for (int i = 0; i < der.Length; i++)
			{
				if (COCC.isAssignableTo(der[i], to))
					return true;
			}
			return false;
		}
		if (((AptObject)to).getKind() == INTERFACE_KIND)
		{
			AptClass[] der = to.getDerived();
			for (int i = 0; i < der.Length; i++)
			{
				if (COCC.isAssignableTo(from, der[i]))
					return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Both are set by setParameters and are false when their parameter is absent.
	/// </summary>
	bool onlyNewContainers = false;
	bool heterogenousContainers = false;
	
	///<exclude/>
	public COCC()
		: base(4)
	{
	}

	public override bool requiresDataFlowAnalysis()
	{
		// The rule's checks run in the FSA that getFSA supplies to data-flow analysis.
		return true;
	}

	public override void setParameters(IParameterRegistry registry)
	{
		IBooleanParameter gp = (IBooleanParameter) registry.getParameter("GlobalAnalysis", true);
		bool b = gp != null && gp.getValue();
		IBooleanParameter op = (IBooleanParameter) registry.getParameter("OnlyNewContainers", true);
		onlyNewContainers = op != null && op.getValue();
		IBooleanParameter hp = (IBooleanParameter) registry.getParameter("HeterogenousContainers", true);
		heterogenousContainers = hp != null && hp.getValue();
	}

	public override FSA[] getFSA()
	{
		FSA[] result = new FSA[1];

		// Each call builds a new FSA bound to this rule and to the current model.
		result[0] = new COCC.ContainerFSA(this, getModel());

		return result;
	}
}

}
