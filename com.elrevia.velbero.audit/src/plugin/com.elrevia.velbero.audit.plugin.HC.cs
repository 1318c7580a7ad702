/*
 * Tracks which element types are stored into and cast out of container-typed declarations across a
 * model, and reports containers whose retrievals don't fit what was stored. The visit methods
 * record puts and casted gets on a ContainerClass attached to each declaration. They link
 * declarations with ContainerCopy entries wherever one container flows into another by assignment,
 * initializer, argument or return. enterModel must run first so the base classes are known.
 * leaveModel then walks every container, computes the common bases of its propagated puts, and
 * reports either puts with no common base or the first get none of them fits.
 */
using System;
using System.Collections.Generic;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
namespace com.elrevia.velbero.audit.plugin
{
	public class HC : AuditRule
	{
		/// <summary>
		/// Argument and cast types whose getKind returns this value are ignored for puts, casted
		/// gets and toArray arguments.
		/// </summary>
		private const int UnknownKind = 108;
		
		public HC() : base(7)
		{
		}
		/// <summary>
		/// These class fields are resolved once in enterModel and used with isDerivedFrom, so every
		/// class test below depends on enterModel having run first.
		/// </summary>
		private com.elrevia.velbero.apt.AptClass mapClass;
		
		private com.elrevia.velbero.apt.AptClass enumerationClass;
		
		private com.elrevia.velbero.apt.AptClass dictionaryClass;
		
		private com.elrevia.velbero.apt.AptClass collectionClass;
		
		private com.elrevia.velbero.apt.AptClass iteratorClass;
		
		/// <summary>
		/// A put whose class is exactly this one makes getCommonPutClasses give up, and
		/// addCommonBase never climbs through it.
		/// </summary>
		private com.elrevia.velbero.apt.AptClass objectClass;
		
		/// <summary>
		/// Head of a singly linked list of every container made by getContainer, newest first;
		/// leaveModel walks it.
		/// </summary>
		private HC.ContainerClass containers;
		
		/// <summary>
		/// Set by getCommonPutClasses to the dimension count of the first put with a referenced
		/// class, and read by leaveModel straight after that call, so the two must stay adjacent.
		/// </summary>
		private int arrayDimensions;
		
		public override void  enterModel(com.elrevia.velbero.apt.AptModel model)
		{
			objectClass = model.findClass("java.lang.Object");
			collectionClass = model.findClass("java.util.Collection");
			mapClass = model.findClass("java.util.Map");
			dictionaryClass = model.findClass("java.util.Dictionary");
			iteratorClass = model.findClass("java.util.Iterator");
			enumerationClass = model.findClass("java.util.Enumeration");
		}
		
		
		/// <summary>
		/// Adds to set the classes shared by first and second. If one derives from the other, the
		/// base is added. Otherwise each direct parent of first other than Object is tried
		/// recursively against second. Example: for B and C that both extend A, neither derives
		/// from the other, so B's parent A is tried, C derives from it, and A is added. When only
		/// Object is shared, nothing is added.
		/// </summary>
		private void  addCommonBase(java.util.HashSet set, com.elrevia.velbero.apt.AptClass first, com.elrevia.velbero.apt.AptClass second)
		{
			if (first.isDerivedFrom(second))
			{
				set.add(second);
			}
			else
			{
				if (second.isDerivedFrom(first))
				{
					set.add(first);
				}
				else
				{
					com.elrevia.velbero.apt.AptClass[] inherited = first.getInherited();
					for (int n = 0; n < inherited.Length; n++)
					{
						if (inherited[n] != objectClass)
						{
							addCommonBase(set, inherited[n], second);
						}
					}
				}
			}
		}
		
		
		/// <summary>
		/// Folds a container's propagated puts into the classes they all share. The first put with
		/// a referenced class seeds the set and fixes arrayDimensions; each later put replaces the
		/// set with the common bases of every member and its class. Returns null when no put has a
		/// class or any put is exactly Object. Returns an empty set when the puts share no base
		/// other than Object.
		/// </summary>
		private java.util.Set getCommonPutClasses(HC.ContainerClass container)
		{
			java.util.Iterator putIterator = container.getPropagatedPutClass().iterator();
			java.util.HashSet common = new java.util.HashSet();
			bool found = false;
			arrayDimensions = 0;
			while (putIterator.hasNext())
			{
				HC.ElementType element = (HC.ElementType) putIterator.next();
				// Puts whose type has no referenced class are skipped and leave the result
				// unchanged.
				com.elrevia.velbero.apt.AptClass elementClass = element.type.getReferencedClass();
				if (elementClass == objectClass)
				{
					return null;
				}
				if (elementClass != null)
				{
					if (found)
					{
						java.util.Iterator commonIterator = common.iterator();
						java.util.HashSet bases = new java.util.HashSet();
						while (commonIterator.hasNext())
						{
							// The count is compared against the first put's; because the check
							// sits inside the loop, it only runs while the running set has
							// members.
							if (arrayDimensions != element.type.getNumberOfArrayDimensions())
							{
								common.clear();
								return common;
							}
							addCommonBase(bases, (com.elrevia.velbero.apt.AptClass) commonIterator.next(), elementClass);
						}
						// Example: {B} with a put of C, where both extend A, gives {A}; a further
						// put of D, unrelated to A, then gives an empty set.
						common = bases;
					}
					else
					{
						common.add(elementClass);
						arrayDimensions = element.type.getNumberOfArrayDimensions();
						found = true;
					}
				}
			}
			return !found?null:common;
		}
		
		
		/// <summary>
		/// Walks up from the recorded node looking for an enclosing if whose then-branch lies on
		/// the path. The if's condition must be a bare instanceof whose operand and checked type
		/// equal the recorded node and type. An instanceof nested in &amp;&amp; or a negation
		/// doesn't count, and neither does an else-branch.
		/// </summary>
		private bool isGuardedByInstanceof(HC.ElementType element)
		{
			com.elrevia.velbero.apt.AptObject parent = element.ast;
			com.elrevia.velbero.apt.AptObject child = parent;
			while ((parent = parent.getParent()) != null)
			{
				if ((parent is com.elrevia.velbero.apt.AptIfStatement))
				{
					com.elrevia.velbero.apt.AptIfStatement ifStatement = (com.elrevia.velbero.apt.AptIfStatement) parent;
					if (ifStatement.getThenStatement() == child)
					{
						com.elrevia.velbero.apt.AptExpression condition = ifStatement.getCondition();
						if ((condition is com.elrevia.velbero.apt.AptInstanceofExpression))
						{
							com.elrevia.velbero.apt.AptInstanceofExpression check = (com.elrevia.velbero.apt.AptInstanceofExpression) condition;
							if (check.getExpression().Equals(element.ast) && check.getCheckedType().Equals(element.type))
								return true;
						}
					}
				}
				// child tracks the node just below parent, so the then-branch test looks at the
				// direct child of each if.
				child = parent;
			}
			return false;
		}
		
		
		/// <summary>
		/// Reports each container at most once: either an empty common set, or the first get that
		/// no common class fits.
		/// </summary>
		public override void  leaveModel(com.elrevia.velbero.apt.AptModel decl)
		{
			for (HC.ContainerClass container = containers; container != null;container = container.next)
			{
				int expectedDimensions = 0;
				// Containers whose declaration has no compilation unit are never reported.
				if (((com.elrevia.velbero.apt.AptObject) container.decl).getCompilationUnit() == null)
				{
					continue;
				}
				// No direct puts, no gets and at most one copy leaves nothing to compare; two or
				// more copies are still checked because their propagated puts may disagree.
				if (container.putClass.size() == 0 && container.getClass.size() == 0 && (container.cc == null || container.cc.next == null))
				{
					continue;
				}
				java.util.Set common = getCommonPutClasses(container);
				expectedDimensions = arrayDimensions;
				// null means there is nothing to check.
				if (common != null)
				{
					// An empty set means the puts share no usable base: the report lists each
					// direct put, and under each copy with propagated puts, that copy's puts.
					if (common.size() == 0)
					{
						com.elrevia.velbero.core.plugin.audit.IAuditMessage containerMessage = message(((com.elrevia.velbero.apt.AptObject) container.decl), "AuditHC.1", null);
						// Nested messages are only attached when the parent message comes back
						// non-null.
						if (containerMessage != null)
						{
							// Only this container's own puts are listed here; puts arriving
							// through copies appear under their copy.
							java.util.Iterator putIterator = container.putClass.iterator();
							while (putIterator.hasNext())
							{
								HC.ElementType put = (HC.ElementType) putIterator.next();
								message(containerMessage, put.ast, "AuditHC.2", new System.Object[]{put.type});
							}
							for (HC.ContainerCopy copy = container.cc; copy != null; copy = copy.next)
							{
								java.util.Set copyPuts = copy.container.getPropagatedPutClass();
								if (copyPuts.size() != 0)
								{
									com.elrevia.velbero.core.plugin.audit.IAuditMessage copyMessage = message(containerMessage, copy.copy, "AuditHC.3", null);
									if (copyMessage != null)
									{
										java.util.Iterator copyIterator = copyPuts.iterator();
										while (copyIterator.hasNext())
										{
											HC.ElementType copyPut = (HC.ElementType) copyIterator.next();
											message(copyMessage, copyPut.ast, "AuditHC.2", new System.Object[]{copyPut.type});
										}
									}
								}
							}
						}
					}
					else
					{
						// Gets are scanned in set order; the first failing one produces a single
						// report and ends the scan.
						java.util.Iterator getIterator = container.getClass.iterator();
						while (getIterator.hasNext())
						{
							HC.ElementType get = (HC.ElementType) getIterator.next();
							// Only gets with the expected dimension count are checked. A
							// compatible get moves the scan on to the next get without any report.
							if (get.type.getNumberOfArrayDimensions() == expectedDimensions)
							{
								com.elrevia.velbero.apt.AptClass getClassType = get.type.getReferencedClass();
								bool compatible = false;
								java.util.Iterator commonIterator = common.iterator();
								while (!compatible && commonIterator.hasNext())
								{
									com.elrevia.velbero.apt.AptClass commonClass = (com.elrevia.velbero.apt.AptClass) commonIterator.next();
									// && binds tighter than ||, so an upcast, where a common class
									// derives from the get type, is always compatible. A downcast
									// to a subclass of a common class also needs an enclosing
									// instanceof guard. Example: with common {A}, a get cast to B,
									// where B extends A, passes only inside a matching instanceof
									// B check.
									if (commonClass.isDerivedFrom(getClassType) || getClassType.isDerivedFrom(commonClass) && isGuardedByInstanceof(get))
									{
										compatible = true;
									}
								}
								if (compatible)
								{
									continue;
								}
							}
							// Reached when no common class fits the get or when its dimension
							// count differs from the puts'; either way this is the container's
							// only report.
							com.elrevia.velbero.core.plugin.audit.IAuditMessage containerMessage = message(((com.elrevia.velbero.apt.AptObject) container.decl), "AuditHC.1", null);
							if (containerMessage != null)
							{
								// The common class names go into one message. That message then
								// lists every direct put and each copy's puts, followed by a
								// sibling listing all gets.
								System.String[] names = new System.String[common.size()];
								java.util.Iterator iterator = common.iterator();
								for (int index = 0; index < names.Length; index++)
								{
									names[index] = ((com.elrevia.velbero.apt.AptDeclaration) ((com.elrevia.velbero.apt.AptClass) iterator.next())).getName();
								}
								com.elrevia.velbero.core.plugin.audit.IAuditMessage detailMessage = message(containerMessage, (com.elrevia.velbero.apt.AptObject) container.decl, "AuditHC.4", new System.Object[]{names});
								if (detailMessage != null)
								{
									iterator = container.putClass.iterator();
									while (iterator.hasNext())
									{
										HC.ElementType put = (HC.ElementType) iterator.next();
										message(detailMessage, put.ast, "AuditHC.2", new System.Object[]{put.type});
									}
									for (HC.ContainerCopy copy = container.cc; copy != null; copy = copy.next)
									{
										java.util.Set copyPuts = copy.container.getPropagatedPutClass();
										if (copyPuts.size() != 0)
										{
											com.elrevia.velbero.core.plugin.audit.IAuditMessage copyMessage = message(detailMessage, copy.copy, "AuditHC.3", null);
											if (copyMessage != null)
											{
												iterator = copyPuts.iterator();
												while (iterator.hasNext())
												{
													HC.ElementType copyPut = (HC.ElementType) iterator.next();
													message(copyMessage, copyPut.ast, "AuditHC.2", new System.Object[]{copyPut.type});
												}
											}
										}
									}
								}
								// This child lists every get recorded on the container, not only
								// the failing one.
								detailMessage = message(containerMessage, (com.elrevia.velbero.apt.AptObject) container.decl, "AuditHC.5", null);
								if (detailMessage != null)
								{
									getIterator = container.getClass.iterator();
									while (getIterator.hasNext())
									{
										HC.ElementType retrieved = (HC.ElementType) getIterator.next();
										message(detailMessage, retrieved.ast, "AuditHC.6", new System.Object[]{retrieved.type});
									}
								}
							}
							break;
						}
					}
				}
			}
		}
		
		
		/// <summary>
		/// Links source into target when target is a non-array container variable or a method
		/// returning one. Both get a ContainerClass, and target gains a ContainerCopy at the head
		/// of its cc list, so source's puts later appear in target's propagated puts. source itself
		/// is not type-checked.
		/// </summary>
		private void  recordCopy(com.elrevia.velbero.apt.AptObject ast, com.elrevia.velbero.apt.AptDeclaration target, com.elrevia.velbero.apt.AptDeclaration source)
		{
			if (target is com.elrevia.velbero.apt.AptVariable && isContainerType(((com.elrevia.velbero.apt.AptVariable) target).getType()) || target is com.elrevia.velbero.apt.AptMethod && isContainerType(((com.elrevia.velbero.apt.AptMethod) target).getReturnType()))
			{
				HC.ContainerClass targetContainer = getContainer(target);
				HC.ContainerClass sourceContainer = getContainer(source);
				targetContainer.cc = new HC.ContainerCopy(ast, targetContainer.cc, sourceContainer);
			}
		}
		
		
		/// <summary>
		/// Returns the ContainerClass stored as audit data on decl, creating, attaching and listing
		/// one on first use. Later calls for the same declaration find the stored object, so each
		/// declaration enters the containers list once.
		/// </summary>
		private HC.ContainerClass getContainer(com.elrevia.velbero.apt.AptDeclaration decl)
		{
			HC.ContainerClass container = ((HC.ContainerClass) decl.getAuditData(java.lang.Class.FromType(typeof(HC.ContainerClass))));
			if (container == null)
			{
				container = new HC.ContainerClass();
				decl.setAuditData(container);
				container.decl = decl;
				container.next = containers;
				containers = container;
			}
			return container;
		}
		
		
		/// <summary>
		/// Array types are never containers here, so a variable holding an array of lists is not
		/// tracked.
		/// </summary>
		private bool isContainerType(com.elrevia.velbero.apt.AptType type)
		{
			if (type != null && type.getNumberOfArrayDimensions() == 0)
				return isContainerClass(type.getReferencedClass());
			return false;
		}
		
		
		/// <summary>
		/// True when cls derives from any of the five container bases; null gives false.
		/// </summary>
		private bool isContainerClass(com.elrevia.velbero.apt.AptClass cls)
		{
			return !(cls == null || !cls.isDerivedFrom(mapClass) && !cls.isDerivedFrom(collectionClass) && !cls.isDerivedFrom(dictionaryClass) && !cls.isDerivedFrom(iteratorClass) && !cls.isDerivedFrom(enumerationClass));
		}
		
		
		private bool isCollectionClass(com.elrevia.velbero.apt.AptClass cls)
		{
			return !(cls == null || !cls.isDerivedFrom(collectionClass));
		}
		
		
		private bool isMapClass(com.elrevia.velbero.apt.AptClass cls)
		{
			return !(cls == null || !cls.isDerivedFrom(mapClass));
		}
		
		
		private bool isDictionaryClass(com.elrevia.velbero.apt.AptClass cls)
		{
			return !(cls == null || !cls.isDerivedFrom(dictionaryClass));
		}
		
		
		/// <summary>
		/// Handles three effects of a call. Each argument that resolves to a container is recorded
		/// as a copy into its parameter. A put-style call on a container records the last
		/// argument's type. A get-style call wrapped directly in a cast records the cast type.
		/// </summary>
		public override void  visitMethodCallExpression(com.elrevia.velbero.apt.AptMethodCallExpression call)
		{
			com.elrevia.velbero.apt.AptMethod method = (com.elrevia.velbero.apt.AptMethod) call.getReferencedDeclaration();
			if (method == null)
				return ;
			com.elrevia.velbero.apt.AptExpression[] arguments = call.getArguments();
			com.elrevia.velbero.apt.AptVariable[] parameters = method.getParameters();
			// Arguments pair with parameters by position only when the counts match; otherwise no
			// argument copies are recorded.
			if (arguments.Length == parameters.Length)
			{
				int index = 0;
				for (; index < arguments.Length; index++)
				{
					com.elrevia.velbero.apt.AptDeclaration source = getContainerDeclaration(arguments[index]);
					if (source != null)
						recordCopy(call, parameters[index], source);
				}
			}
			com.elrevia.velbero.apt.AptExpression target = call.getTarget();
			if (target == null)
				return ;
			com.elrevia.velbero.apt.AptDeclaration targetDecl = target.getReferencedDeclaration();
			if (targetDecl == null)
				return ;
			com.elrevia.velbero.apt.AptClass declaringClass = method.getDeclaringClass();
			// Only calls to methods declared in a container class count as puts or gets, and not
			// when the target's declaration sits in a container class itself.
			if (!isContainerClass(declaringClass) || isContainerClass(targetDecl.getDeclaringClass()))
				return ;
			System.String name = method.getName();
			com.elrevia.velbero.apt.AptType argumentType;
			if (arguments.Length > 0)
			{
				if (name.Equals("add") || name.Equals("put") || name.Equals("set") || name.Equals("push"))
				{
					// The last argument is the stored element: the value of put(key, value), the
					// element of set(index, element). Returning here even for an ignored type
					// keeps a put-style call from also being read as a get.
					argumentType = arguments[arguments.Length - 1].getType();
					if (argumentType.getKind() != UnknownKind)
						getContainer(targetDecl).putClass.add(new HC.ElementType(argumentType, call));
					return ;
				}
			}
			// Gets are only recorded when the call is the direct operand of a cast; an uncast get
			// records nothing.
			com.elrevia.velbero.apt.AptObject expression = call.getParent();
			if (expression is com.elrevia.velbero.apt.AptCastExpression)
			{
				com.elrevia.velbero.apt.AptCastExpression cast = (com.elrevia.velbero.apt.AptCastExpression) expression;
				com.elrevia.velbero.apt.AptType castType = cast.getType();
				if (castType.getKind() == UnknownKind)
					return ;
				HC.ContainerClass container = getContainer(targetDecl);
				if (name.Equals("get") || name.Equals("pop") || name.Equals("peek") || name.Equals("nextElement") || name.Equals("next"))
					container.getClass.add(new HC.ElementType(castType, cast));
				else if (name.Equals("toArray") && castType.getNumberOfArrayDimensions() == 1)
				{
					// With an array argument, one not assignable to the cast type gets its own
					// report. The recorded get is the cast's element type, so (B[]) c.toArray(arr)
					// compares B at zero dimensions with the puts.
					if (arguments.Length == 1)
					{
						com.elrevia.velbero.apt.AptType arrayType = arguments[0].getType();
						if (arrayType.getKind() != UnknownKind && !arrayType.isAssignableTo(castType))
							message(call, "AuditCOCC.3", new System.Object[]{arrayType, castType});
					}
					castType = castType.getElementType();
					if (castType != null)
						container.getClass.add(new HC.ElementType(castType, cast));
				}
			}
		}
		
		
		/// <summary>
		/// Resolves an expression to the declaration whose container it reads. clone on a
		/// container, iterator on a collection, values on a map and elements on a dictionary
		/// resolve to the call's target, so an iterator shares its collection's ContainerClass.
		/// Casts are unwrapped. Any other expression resolves to its referenced declaration, which
		/// for a call is the method, tying in the copies visitReturnStatement records.
		/// </summary>
		private com.elrevia.velbero.apt.AptDeclaration getContainerDeclaration(com.elrevia.velbero.apt.AptExpression expression)
		{
			if (expression is com.elrevia.velbero.apt.AptMethodCallExpression)
			{
				com.elrevia.velbero.apt.AptMethodCallExpression call = (com.elrevia.velbero.apt.AptMethodCallExpression) expression;
				com.elrevia.velbero.apt.AptMethod method = (com.elrevia.velbero.apt.AptMethod) call.getReferencedDeclaration();
				if (method != null)
				{
					System.String name = method.getName();
					com.elrevia.velbero.apt.AptClass declaringClass = method.getDeclaringClass();
					if (name.Equals("clone") && isContainerClass(declaringClass) || (name.Equals("iterator") && isCollectionClass(declaringClass) || (name.Equals("values") && isMapClass(declaringClass) || name.Equals("elements") && isDictionaryClass(declaringClass))))
					{
						com.elrevia.velbero.apt.AptExpression target = call.getTarget();
						// map.values().iterator() resolves past values to the map itself.
						if (target is com.elrevia.velbero.apt.AptMethodCallExpression && name.Equals("iterator"))
						{
							com.elrevia.velbero.apt.AptMethodCallExpression targetCall = (com.elrevia.velbero.apt.AptMethodCallExpression) target;
							com.elrevia.velbero.apt.AptMethod targetMethod = targetCall.getMethod();
							if (targetMethod != null && "values".Equals(targetMethod.getName()))
								target = targetCall.getTarget();
						}
						// A qualifying call without a target resolves to nothing.
						if (target == null)
							return null;
						return target.getReferencedDeclaration();
					}
				}
			}
			else if (expression is com.elrevia.velbero.apt.AptCastExpression)
				return getContainerDeclaration(((com.elrevia.velbero.apt.AptCastExpression) expression).getOperand());
			return expression.getReferencedDeclaration();
		}
		
		
		/// <summary>
		/// Records the returned container as a copy into the enclosing method, so a caller storing
		/// the call's result later reaches the method's puts.
		/// </summary>
		public override void  visitReturnStatement(com.elrevia.velbero.apt.AptReturnStatement stmt)
		{
			com.elrevia.velbero.apt.AptMethod method = stmt.getDeclaringMethod();
			com.elrevia.velbero.apt.AptExpression returned = stmt.getReturnExpression();
			if (returned != null)
			{
				com.elrevia.velbero.apt.AptDeclaration source = getContainerDeclaration(returned);
				if (source != null)
					recordCopy(stmt, method, source);
			}
		}
		
		
		/// <summary>
		/// Both sides pass through getContainerDeclaration, so list = (List) other.clone() links
		/// list to other.
		/// </summary>
		public override void  visitAssignmentExpression(com.elrevia.velbero.apt.AptAssignmentExpression asg)
		{
			com.elrevia.velbero.apt.AptDeclaration target = getContainerDeclaration(asg.getLeftOperand());
			com.elrevia.velbero.apt.AptDeclaration source = getContainerDeclaration(asg.getRightOperand());
			if (target != null && source != null)
				recordCopy(asg, target, source);
		}
		
		
		/// <summary>
		/// An initializer is treated like an assignment to the variable being declared.
		/// </summary>
		public override void  visitVariable(com.elrevia.velbero.apt.AptVariable var)
		{
			com.elrevia.velbero.apt.AptExpression init = var.getInitValue();
			if (init != null)
			{
				com.elrevia.velbero.apt.AptDeclaration source = getContainerDeclaration(init);
				if (source != null)
					recordCopy(var, var, source);
			}
		}
		
		/// <summary>
		/// Pairs a recorded type with the node it came from. Equality and hash use only the type,
		/// so a HashSet keeps one entry per distinct type, with the node of the first one added.
		/// </summary>
		public class ElementType
		{
			public com.elrevia.velbero.apt.AptType type;
			
			public com.elrevia.velbero.apt.AptObject ast;
			
			public override bool Equals(System.Object o)
			{
				return o is HC.ElementType && type.Equals(((HC.ElementType) o).type);
			}
			public override int GetHashCode()
			{
				return type.GetHashCode();
			}
			public ElementType(com.elrevia.velbero.apt.AptType type, com.elrevia.velbero.apt.AptObject ast)
			{
				this.type = type;
				this.ast = ast;
			}
		}
		
		/// <summary>
		/// One entry in a container's copy list: copy is the node where the flow happened,
		/// container is the source's ContainerClass, and next is the previously recorded copy.
		/// </summary>
		public class ContainerCopy
		{
			public com.elrevia.velbero.apt.AptObject copy;
			
			public HC.ContainerCopy next;
			
			public HC.ContainerClass container;
			
			public ContainerCopy(com.elrevia.velbero.apt.AptObject copy, HC.ContainerCopy next, HC.ContainerClass container)
			{
				this.copy = copy;
				this.next = next;
				this.container = container;
			}
		}
		
		public class ContainerClass:com.elrevia.velbero.apt.AptAuditData
		{
			/// <summary>
			/// Without copies, the container's own putClass set is returned directly. Otherwise a
			/// fresh set collects this container's puts and, transitively, those of every source
			/// reached through the copy lists.
			/// </summary>
			public sealed override java.util.HashSet getPropagatedPutClass()
			{
				if (cc == null)
					return putClass;
				java.util.HashSet a = new java.util.HashSet();
				addPutClass(a);
				return a;
			}
			/// <summary>
			/// Same traversal as addPutClass, gathering gets instead of puts.
			/// </summary>
			public sealed override void  addGetClass(java.util.HashSet set)
			{
				if (!visited)
				{
					visited = true;
					set.addAll(getClass);
					for (HC.ContainerCopy a = cc; a != null; a = a.next)
						a.container.addGetClass(set);
					visited = false;
				}
			}
			/// <summary>
			/// visited marks this container while its copies are followed, so a cycle such as a =
			/// b; b = a stops instead of recursing forever. It is cleared afterwards so later calls
			/// start fresh. A container reached by two paths is walked twice, and the set absorbs
			/// the duplicates.
			/// </summary>
			public sealed override void  addPutClass(java.util.HashSet set)
			{
				if (!visited)
				{
					visited = true;
					set.addAll(putClass);
					for (HC.ContainerCopy a = cc; a != null; a = a.next)
						a.container.addPutClass(set);
					visited = false;
				}
			}
			public ContainerClass()
			{
				getClass = new java.util.HashSet();
				putClass = new java.util.HashSet();
			}
			public HC.ContainerClass next;
			
			/// <summary>
			/// Copies into this container, newest first.
			/// </summary>
			public HC.ContainerCopy cc;
			
			/// <summary>
			/// Cast types retrieved directly from this declaration, one per distinct type.
			/// </summary>
			public java.util.HashSet getClass;
			
			/// <summary>
			/// Types stored directly into this declaration, one per distinct type.
			/// </summary>
			public java.util.HashSet putClass;
			
			public com.elrevia.velbero.apt.AptDeclaration decl;
			
			public bool visited;
		}
	}
}
