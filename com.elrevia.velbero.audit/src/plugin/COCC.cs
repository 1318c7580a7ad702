/*
 * Tracks, for each local variable or parameter that holds a one-dimensional array or a
 * collection-like object, the set of runtime types stored into it, and reports casts of values
 * taken back out that fit none or not all of those types. COCC gives the analyzer one
 * ContainerFSA. Its start methods pick the first ContainerState, and its step method moves to a
 * new state whenever a type not yet covered is stored. Each new state copies its predecessor's set
 * of TargetType entries and adds one; an entry is a stored type plus the place it was stored. The
 * two options read in setParameters change which variables are followed and how strict the cast
 * check is.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.audit.plugin;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.dataflow.fsa;
using com.elrevia.velbero.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.util;
using System.ComponentModel;

namespace com.elrevia.velbero.audit.plugin
{
	
	public class COCC : AuditRuleImpl
	{
		/// <summary>
		/// Caps the state ids the automaton hands out; past it, step stops creating states and adds
		/// types to the current one instead.
		/// </summary>
		[JavaFlags(24)]
		public const int MAX_STATES = 512;
		
		/// <summary>
		/// When set, step ignores variables whose start state is undefState, so only containers
		/// begun from a recognised construction are followed.
		/// </summary>
		private bool onlyNew;
		/// <summary>
		/// When set, a retrieval cast passes if any stored type fits it; otherwise every stored
		/// type must fit.
		/// </summary>
		private bool heterogenous;
		
		public COCC() : base(4100)
		{
		}
		
		/// <summary>
		/// Two types are compatible if either is assignable to the other; failing that, types with
		/// the same number of array dimensions compare their referenced classes, while differing
		/// dimension counts are never compatible.
		/// </summary>
		private static bool isCompatible(AptType t1, AptType t2)
		{
			if (t1.isAssignableTo(t2) || t2.isAssignableTo(t1))
			{
				return true;
			}
			else
			{
				if (t1.getNumberOfArrayDimensions() == t2.getNumberOfArrayDimensions())
				{
					return isCompatibleClass(t1.getReferencedClass(), t2.getReferencedClass());
				}
				else
				{
					return false;
				}
			}
		}
		
		/// <summary>
		/// Classes match if either derives from the other. If the first class has kind 302, each of
		/// its descendants is tried recursively against the second and any match is enough; only if
		/// the first is not of that kind is the second side expanded the same way.
		/// </summary>
		private static bool isCompatibleClass(AptClass c1, AptClass c2)
		{
			if (c1.isDerivedFrom(c2) || c2.isDerivedFrom(c1))
			{
				return true;
			}
			else
			{
				if (c1.getKind() == AptObject.INTERFACE_DECLARATION)
				{
					AptClass[] c1S = c1.getDescendants();
					for (int i = 0; i < (System.Int32) c1S.Length; i++)
					{
						AptClass @class = c1S[i];
						if (isCompatibleClass(@class, c2))
						{
							return true;
						}
					}
				}
				else
				{
					if (c2.getKind() == AptObject.INTERFACE_DECLARATION)
					{
						AptClass[] c2S = c2.getDescendants();
						for (int i = 0; i < (System.Int32) c2S.Length; i++)
						{
							AptClass @class = c2S[i];
							if (isCompatibleClass(c1, @class))
							{
								return true;
							}
						}
					}
				}
				return false;
			}
		}
		
		/// <summary>
		/// Both options default to false when the registry holds no value.
		/// </summary>
		public override void  setParameters(IParameterRegistry registry)
		{
			onlyNew = registry.getBooleanValue("OnlyNewContainers", false);
			heterogenous = registry.getBooleanValue("HeterogenousContainers", false);
		}

		/// <summary>
		/// Returns a single automaton bound to this rule and the current model; the automaton looks
		/// up the java.util types it needs when built.
		/// </summary>
		public override FSA[] getFSA()
		{
			FSA[] answer = new FSA[1];
			answer[0] = new ContainerFSA(this, this.getModel());
			return answer;
		}
		
		/// <summary>
		/// Equality and hashing use only type, so a HashSet keeps one entry per type and the pos of
		/// the first added entry stays; two stores of the same type at different places count once.
		/// </summary>
		[JavaFlags(40)]
		public class TargetType
		{
			[JavaFlags(0)]
			public AptType type;
			[JavaFlags(0)]
			public AptPosition pos;
			public override bool Equals(System.Object o)
			{ return (((bool) ((o is TargetType)?true:false)) && ((bool) (type.Equals(((TargetType) o).type)))); }
			public override int GetHashCode()
			{ AptType value = type; return (((object) value is System.String)?StringImpl.hashCode((System.String)(object) value):ObjectImpl.hashCode(value)); }

			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			[JavaFlags(4227077)]
			public virtual System.Object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			[JavaFlags(4227073)]
			public override System.String ToString()
			{ return ObjectImpl.jloToString(this); }
			[JavaFlags(0)]
			public TargetType(AptType type, AptPosition pos)
			{
				this.type = type;
				this.pos = pos;
			}
		}
		
		/// <summary>
		/// States compare by their type sets alone, not by the id given to the base. The copy
		/// constructor builds a fresh set from the old one plus the new type, leaving the old
		/// state's set as it was.
		/// </summary>
		[JavaFlags(40)]
		public class ContainerState : FSAState
		{
			[JavaFlags(0)]
			public HashSet types;
			[JavaFlags(0)]
			public ContainerState(int id)
				: base(id)
			{ this.types = new HashSet(); }
			[JavaFlags(0)]
			public ContainerState(int id, ContainerState oldState, TargetType newType)
				: base(id)
			{
				this.types = new HashSet();
				CollectionHelper.addAll(this.types, oldState.types);
				this.types.add(newType);
			}
			public  override bool Equals(System.Object o)
			{ return (((bool) ((o is ContainerState)?true:false)) && ((bool) (this.types.Equals(((ContainerState) o).types)))); }


			[JavaFlags(4227077)]
			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public new virtual System.Object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			[JavaFlags(4227073)]
			public override System.String ToString()
			{ return ObjectImpl.jloToString(this); }
		}
		
		/// <summary>
		/// Holds the counter for new state ids, the two fixed start states and the java.util types
		/// used to decide which variables and calls matter.
		/// </summary>
		[Inner]
		[JavaFlags(32)]
		public class ContainerFSA : FSA
		{
			/// <summary>
			/// Last id handed out; it starts at 2 and is pre-incremented, so the first state
			/// created by step gets id 3.
			/// </summary>
			private int stateId;
			private ContainerState undefState;
			private ContainerState initState;

			private AptClass mapClass;
			private AptClass dictionaryClass;
			private AptClass collectionClass;
			private AptClass iteratorClass;
			private AptClass enumerationClass;
			
			[JavaFlags(32770)]
			[EditorBrowsable(EditorBrowsableState.Never)]
			private COCC outer;
			public override bool copyPropagateStates()
			{
				return true;
			}
			/// <summary>
			/// Only locals and formal parameters that applicable accepts count as the source of a
			/// copy.
			/// </summary>
			[JavaFlags(18)]
			private bool isAnalyzableVariable(AptVariable var)
			{
				return (var != null) && (var.isLocalVariable() || var.isFormalParameter()) && applicable(var);
			}
			/// <summary>
			/// A variable starts in initState only when initialised with new and every constructor
			/// argument is of integer type, as in new ArrayList(10) or new Vector(); any other
			/// initialiser gives undefState. Initialisers that copy another analyzable container,
			/// directly, through x.values().iterator(), or through an explicit cast of such a call,
			/// return null instead of a state.
			/// </summary>
			public override FSAState start(AptVariable v, AptExpression init)
			{
				COCC.ContainerFSA fsa = this;
				if (!(init is AptAssignmentExpression))
				{
					return undefState;
				}
				else
				{
					AptExpression rhs = ((AptBinaryExpression) ((AptAssignmentExpression) init)).getRightOperand();
					if (rhs is AptObjectCreationExpression)
					{
						AptObjectCreationExpression expr = (AptObjectCreationExpression) rhs;
						AptExpression[] argsS = expr.getArguments();
						for (int i = 0; i < (System.Int32) argsS.Length; i++)
						{
							AptExpression arg = argsS[i];
							AptType runtimeType = arg.getType();
							// One non-integer argument, such as a source collection passed to a
							// copy constructor, makes the starting contents unknown.
							if (!runtimeType.isIntegerType())
							{
								return undefState;
							}
						}
						return initState;
					}
					else
					{
						if (rhs is AptMethodCallExpression)
						{
							AptMethodCallExpression expr = (AptMethodCallExpression) rhs;
							AptExpression target = expr.getTarget();
							if (target is AptVariableAccessExpression)
							{
								AptVariable var = target.getReferencedVariable();
								if (fsa.isAnalyzableVariable(var))
								{
									if (fsa.isCopyMethod(expr.getMethod()))
									{
										return null;
									}
								}
							}
							else
							{
								if (target is AptMethodCallExpression)
								{
									AptMethodCallExpression otherExpr = (AptMethodCallExpression) target;
									target = otherExpr.getTarget();
									// expr is the outer call and otherExpr its target, so this
									// matches x.values().iterator() where x is analyzable.
									AptMethod otherM = expr.getMethod();
									AptMethod otherMtwo = otherExpr.getMethod();
									if (otherM != null && otherMtwo != null && target is AptVariableAccessExpression)
									{
										AptVariable var = target.getReferencedVariable();
										if (fsa.isAnalyzableVariable(var))
										{
											if (StringImpl.equals(((AptDeclaration) otherM).getName(), "iterator")
												&& StringImpl.equals(((AptDeclaration) otherMtwo).getName(), "values"))
											{
												return null;
											}
										}
									}
								}
							}
						}
						else
						{
							if (rhs is AptCastExpression)
							{
								AptCastExpression cast = (AptCastExpression) rhs;
								rhs = cast.getOperand();
								// Only explicit casts are looked through; an implicit cast falls
								// through to undefState.
								if (!cast.isImplicitCast())
								{
									if (rhs is AptMethodCallExpression)
									{
										AptMethodCallExpression expr = (AptMethodCallExpression) rhs;
										AptExpression target = expr.getTarget();
										if (target is AptVariableAccessExpression)
										{
											AptVariable var = target.getReferencedVariable();
											if (fsa.isAnalyzableVariable(var))
											{
												if (fsa.isCopyMethod(expr.getMethod()))
												{
													return null;
												}
											}
										}
									}
								}
							}
						}
					}
					return undefState;
				}
			}
			/// <summary>
			/// toArray, values, elements and clone count as copies on any declaring class; iterator
			/// and listIterator count only when declared in a subtype of Collection. A method with
			/// no declaring class is never a copy.
			/// </summary>
			[JavaFlags(18)]
			private bool isCopyMethod(AptMethod method)
			{
				if (method != null && ((AptObject) method).getDeclaringClass() != null)
				{
					System.String name = ((AptDeclaration) method).getName();
					if (StringImpl.equals(name, "toArray") ||
						((((AptObject) method).getDeclaringClass().isDerivedFrom(collectionClass) &&
						(StringImpl.equals(name, "iterator") || StringImpl.equals(name, "listIterator")))) ||
						(StringImpl.equals(name, "values") || 
						StringImpl.equals(name, "elements") ||
						StringImpl.equals(name, "clone")))
					{
						return true;
					}
				}
				return false;
			}
			/// <summary>
			/// Handles three shapes involving v: storing into it (array element assignment, or add,
			/// put, set, push), copying out of it, and explicit casts of values read from it. Only
			/// stores may return a new state; reads report messages and return the state unchanged.
			/// </summary>
			public override FSAState step(AptVariable v, FSAState state, AptObject t)
			{
				COCC.ContainerFSA fsa = this;

				// if we are in only new mode, and we come to visit a variable other than one created
				// during this method, we stop there for this variable (it can't be new any more).
				if (outer.onlyNew && state == undefState)
					return state;

				if (t is AptAssignmentExpression)
				{
					AptAssignmentExpression expr = (AptAssignmentExpression) t;
					AptExpression lhs = expr.getLeftOperand();
					// Only v[i] = expr counts; a store into any other array does nothing here.
					if (lhs is AptArrayAccessExpression && ((AptArrayAccessExpression) lhs).getBase().getReferencedVariable() == v)
					{
						AptExpression rhs = expr.getRightOperand();
						AptType runtimeType = rhs.getRuntimeType();
						// applicableType limits tracking to runtime types of three particular
						// kinds; others are not recorded.
						if (applicableType(runtimeType))
						{
							ContainerState cstate = (ContainerState) state;
							// Once MAX_STATES ids are used, the type goes straight into the
							// current state's set instead of a new state; undefState is never
							// changed this way and still takes the other branch.
							if (cstate != undefState && stateId >= MAX_STATES)
							{
								cstate.types.add(new TargetType(runtimeType, t.getPosition()));
							}
							else
							{
								// A type is already covered if some stored type is assignable to
								// it. Example: with {String} stored, storing an Object finds
								// String assignable to Object and makes no new state; with
								// {Object} stored, storing a String makes the new state {Object,
								// String}.
								Iterator iter = cstate.types.iterator();
								bool known = false;
								while (!known && iter.hasNext())
								{
									TargetType type = (TargetType) iter.next();
									known = type.type.isAssignableTo(runtimeType);
								}
								if (!known)
								{
									return new ContainerState(stateId += 1, cstate, new TargetType(runtimeType, t.getPosition())); 
								}
							}
						}
					}
				}
				else
				{
					if (t is AptMethodCallExpression)
					{
						AptMethodCallExpression expr = (AptMethodCallExpression) t;
						AptMethod method = expr.getMethod();
						if (method != null)
						{
							AptExpression target = expr.getTarget();
							if (target != null && target.getReferencedVariable() == v)
							{
								System.String name = ((AptDeclaration) method).getName();

								AptExpression[] args = expr.getArguments();

								if (args.Length > 0
									&& (StringImpl.equals(name, "add") || StringImpl.equals(name, "put") || StringImpl.equals(name, "set") || StringImpl.equals(name, "push")))
								{
									// The last argument is the stored value, so map.put(key,
									// value) and list.set(i, value) record the value rather than
									// the key or index.
									AptType runtimeType = (args[args.Length - 1]).getRuntimeType();
									if (runtimeType != null && applicableType(runtimeType))
									{
										ContainerState cstate = (ContainerState) state;
										if (cstate != undefState && stateId >= MAX_STATES)
										{
											cstate.types.add(new TargetType(runtimeType, t.getPosition()));
										}
										else
										{
											Iterator iter = cstate.types.iterator();
											bool known = false;
											while (!known && iter.hasNext())
											{
												TargetType type = (TargetType) iter.next();
												known = type.type.isAssignableTo(runtimeType);
											}
											if (!known)
											{
												return new ContainerState(stateId += 1, cstate, new TargetType(runtimeType, t.getPosition()));
											}
										}
									}
								}
								else
								{
									// Other calls on v that copy it, such as v.clone() or
									// v.iterator(), have v's current state noted as the call's
									// result through the analyzer.
									if (fsa.isCopyMethod(method))
									{
										getAnalyzer().noteResult(t, state);
									}
								}
							}
							else
							{
								// Matches v.values().iterator(): method is iterator and its target
								// is a values call on v.
								if (target is AptMethodCallExpression)
								{
									AptMethodCallExpression otherExpr = (AptMethodCallExpression) target;
									target = otherExpr.getTarget();
									AptMethod otherM = otherExpr.getMethod();
									if (otherM != null && target != null && target.getReferencedVariable() == v)
									{
										if (StringImpl.equals(((AptDeclaration) method).getName(), "iterator")
											&& StringImpl.equals(((AptDeclaration) otherM).getName(), "values"))
										{
											getAnalyzer().noteResult(t, state);
										}
									}
								}
							}
						}
					}
					else
					{
						if (t is AptCastExpression)
						{
							AptCastExpression cast = (AptCastExpression) t;
							AptExpression rhs = cast.getOperand();
							// Explicit casts of a call on v are checked as retrievals; other casts
							// go to the array-element case below.
							if (!cast.isImplicitCast() && rhs is AptMethodCallExpression)
							{
								AptMethodCallExpression expr = (AptMethodCallExpression) rhs;
								AptMethod method = expr.getMethod();
								AptExpression target = expr.getTarget();
								if (method != null && target != null && target.getReferencedVariable() == v)
								{
									System.String name = ((AptDeclaration) method).getName();
									// Casts of the results of get, pop, peek, next, nextElement or
									// toArray on v are compared with the stored types; casts of
									// other copy calls only pass the state on.
									if (StringImpl.equals(name, "get") || StringImpl.equals(name, "pop") || StringImpl.equals(name, "peek") || StringImpl.equals(name, "next") || StringImpl.equals(name, "nextElement") || StringImpl.equals(name, "toArray"))
									{
										AptType assignmenttype = cast.getType();
										// A toArray result must be cast to a one-dimensional array
										// type, or the check is skipped. With one argument, that
										// argument's runtime type must be assignable to the cast
										// type unless either has kind 400, else AuditCOCC.3 is
										// reported; the cast's element type is then checked, so
										// (String[]) v.toArray() checks String.
										if (StringImpl.equals(name, "toArray"))
										{
											if (assignmenttype.getNumberOfArrayDimensions() != 1)
												return state;
											AptExpression[] args = expr.getArguments();
											if (args.Length == 1)
											{
												AptType argType = args[0].getRuntimeType();
												if (!(argType.getKind() == AptObject.BAD_TYPE || assignmenttype.getKind() == AptObject.BAD_TYPE || argType.isAssignableTo(assignmenttype)))
												{
													outer.message(expr, "AuditCOCC.3", new System.Object[]{argType, assignmenttype});
												}
											}
											assignmenttype = assignmenttype.getElementType();
										}
										// A cast target of kind 400 skips the check entirely.
										if (assignmenttype.getKind() != AptObject.BAD_TYPE)
										{
											ContainerState cstate = (ContainerState) state;
											Iterator iter = cstate.types.iterator();
											// In heterogeneous mode an empty set or any compatible
											// stored type passes. Otherwise all stored types must
											// be compatible, and an empty set passes because
											// compatible starts true. Example: with {String,
											// Integer} stored, a cast to String passes only in
											// heterogeneous mode.
											if (outer.heterogenous)
											{
												if (cstate.types.size() == 0)
												{ 
													return state;
												}
												else
												{
													while (iter.hasNext())
													{
														TargetType type = (TargetType) iter.next();
														if (isCompatible(type.type, assignmenttype))
														{
															return state;
														}
													}
												}
											}
											else
											{
												bool compatible = true;
												while (compatible && iter.hasNext())
												{
													TargetType type = (TargetType) iter.next();
													compatible = isCompatible(type.type, assignmenttype);
												}
												if (compatible)
												{
													return state;
												}
											}
											// The main message names the cast type; when one is
											// issued, an AuditCOCC.2 note is attached at each
											// place where an incompatible type was stored.
											IAuditMessage msg = outer.message(t, "AuditCOCC.1", new System.Object[]{assignmenttype});
											if (msg != null)
											{
												iter = cstate.types.iterator();
												while (iter.hasNext())
												{
													TargetType type = (TargetType) iter.next();
													if (!isCompatible(type.type, assignmenttype))
													{
														outer.message(msg, type.pos, "AuditCOCC.2", new System.Object[]{type.type});
													}
												}
											}
										}
									}
									else
									{
										if (fsa.isCopyMethod(method))
										{
											getAnalyzer().noteResult(t, state);
										}
									}
								}
							}
							else
							{
								// A cast of v[i] always uses the lenient rule, whatever the
								// heterogenous option: an empty set or any compatible stored type
								// passes.
								if (rhs is AptArrayAccessExpression && ((AptArrayAccessExpression) rhs).getBase().getReferencedVariable() == v)
								{
									AptType assignmenttype = cast.getType();
									if (assignmenttype.getKind() != AptObject.BAD_TYPE)
									{
										ContainerState cstate = (ContainerState) state;
										Iterator iter = cstate.types.iterator();
										if (cstate.types.size() == 0)
										{
											return state;
										}
										else
										{
											while (iter.hasNext())
											{
												TargetType type = (TargetType) iter.next();
												if (isCompatible(type.type, assignmenttype))
												{
													return state;
												}
											}
										}
										IAuditMessage msg = outer.message(t, "AuditCOCC.1", new System.Object[]{assignmenttype});
										if (msg != null)
										{
											iter = cstate.types.iterator();
											while (iter.hasNext())
											{
												TargetType type = (TargetType) iter.next();
												if (!isCompatible(type.type, assignmenttype))
												{
													outer.message(msg, type.pos, "AuditCOCC.2", new System.Object[]{type.type});
												}
											}
										}
									}
								}
							}
						}
					}
				}
				return state;
			}
			/// <summary>
			/// A variable with no initialiser starts unknown.
			/// </summary>
			public override FSAState start(AptVariable v)
			{
				return undefState;
			}
			/// <summary>
			/// Accepts one-dimensional arrays of any element type and non-array types derived from
			/// Map, Dictionary, Collection, Enumeration or Iterator; arrays of two or more
			/// dimensions are rejected.
			/// </summary>
			public override bool applicable(AptVariable v)
			{
				AptType t = v.getType();
				int n = t.getNumberOfArrayDimensions();
				if (n == 1)
				{
					return true;
				}
				else
				{
					if (n == 0)
					{
						AptClass class2 = t.getReferencedClass();
						if (class2 != null
							&& (class2.isDerivedFrom(this.mapClass) || class2.isDerivedFrom(this.dictionaryClass) || class2.isDerivedFrom(this.collectionClass) || class2.isDerivedFrom(this.enumerationClass) || class2.isDerivedFrom(this.iteratorClass)))
						{
							return true;
						}
					}
				}
				return false;
			}
			public virtual bool applicableType(AptType type)
			{
				return type.getKind() == AptObject.CLASS_TYPE || type.getKind() == AptObject.INTERFACE_TYPE || type.getKind() == AptObject.POINTER_TYPE;
			}
			[JavaFlags(0)]
			public ContainerFSA(COCC a, AptModel model)
			{
				outer = a;
				if (a == null)
					a.GetType();
				// Ids 1 and 2 belong to the two fixed start states, so counting continues from 2.
				this.stateId = 2;
				this.undefState = new ContainerState(1);
				this.initState = new ContainerState(2);
				this.collectionClass = model.findClass("java.util.Collection");
				this.mapClass = model.findClass("java.util.Map");
				this.dictionaryClass = model.findClass("java.util.Dictionary");
				this.iteratorClass = model.findClass("java.util.Iterator");
				this.enumerationClass = model.findClass("java.util.Enumeration");
			}
			[JavaFlags(4227077)]
			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public new virtual System.Object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			[JavaFlags(4227073)]
			public override System.String ToString()
			{ return ObjectImpl.jloToString(this); }
		}
	}
}
