/*
 * Tracks, for every declaration that holds a container (variable, parameter or method result),
 * which element types are stored into it by add, put, set or push calls and which types are taken
 * out of it, plus which other containers are copied into it. Copies come from assignment,
 * initialization, argument passing and return, including through clone, iterator, values or
 * elements calls. ContainerClass records are attached as audit data and chained in a list headed
 * by containerClass, and ContainerCopy links let stored types flow from source records into
 * destination records. visitModel must run first to resolve the library classes, the visit methods
 * then fill the records, and leaveModel computes the common base classes of the stored types. It
 * reports containers whose stored types share no base, or whose retrieved type does not fit those
 * bases.
 */
using System;
using com.elrevia.velbero.apt;

	
namespace com.elrevia.velbero.audit.plugin
{
/// <summary>
/// HeterogeneousContainer
/// 
/// A series of heuristics to guess problems wRT container usage:
/// - For every container class, check types of stored elements
/// </summary>
/// 

    public class HC : com.elrevia.velbero.audit.impl.AuditRuleImpl
	{
		/// <summary>
		/// A type seen entering or leaving a container, with the position to report and whether
		/// that access is guarded by an instanceof test.
		/// </summary>
		public class ElementType
		{
			public com.elrevia.velbero.apt.AptType type;
			public com.elrevia.velbero.apt.AptPosition pos;
			public bool @checked;

			/// <summary>
			/// Equality and hash use only type, so a HashSet keeps one entry per type, holding the
			/// position of the first access.
			/// </summary>
			public override bool Equals(System.Object o)
			{
				return (o is ElementType) && type.Equals(((ElementType) o).type);
			}

			public override int GetHashCode()
			{
				System.Object tempObject;
				tempObject = type;
				return ((tempObject is System.String)?((System.String) tempObject).GetHashCode():tempObject.GetHashCode());
			}

			/// <summary>
			/// Walks up from ast, remembering the child it came from. At each enclosing if whose
			/// then-branch is that child, it checks whether the whole condition is exactly ast
			/// instanceof type. A condition combined with other operators does not match, but a
			/// match at any enclosing level counts, not only the nearest.
			/// </summary>
			private bool containsInstanceof(com.elrevia.velbero.apt.AptType type, com.elrevia.velbero.apt.AptObject ast)
			{
				com.elrevia.velbero.apt.AptObject parent = ast;
				com.elrevia.velbero.apt.AptObject lastParent = parent;
				// Get statement of this "ast"
				while ((parent = parent.getParent()) != null)
				{
					if (parent is com.elrevia.velbero.apt.AptIfStatement)
					{
						com.elrevia.velbero.apt.AptIfStatement ifStmt = (com.elrevia.velbero.apt.AptIfStatement) parent;
                        // If we have found 'if' statement, and this statement is 
                        // a "then" - part of 'if' statement...
						if (ifStmt.getThenStatement() == lastParent)
						{
							// ... get condition of the 'if statement
							com.elrevia.velbero.apt.AptExpression expr = ifStmt.getCondition();
							if (expr is com.elrevia.velbero.apt.AptInstanceofExpression)
							{
								com.elrevia.velbero.apt.AptInstanceofExpression instOfExpr = (com.elrevia.velbero.apt.AptInstanceofExpression) expr;
								if (instOfExpr.getExpression().Equals(ast) && instOfExpr.getCheckedType().Equals(type))
									return true;
							}
						}
					}
					lastParent = parent;
				}
				return false;
			}

			public ElementType(com.elrevia.velbero.apt.AptType type, com.elrevia.velbero.apt.AptObject ast)
			{
				this.type = type;
				this.pos = ast.getPosition();
				// leaveModel uses this flag to accept a retrieved type that is a subclass of a
				// common stored type.
				this.@checked = containsInstanceof(type, ast);
			}

			public new virtual System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
            
			public override System.String ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
		}
		
		//**************************************************
		//*
		//* CONTAINER COPY CLASS
		//*
		//**************************************************
		
		public class ContainerCopy
		{
			/// <summary>
			/// One node of a singly linked list of copy sources for a container: where the copy
			/// happened and which record it came from.
			/// </summary>
			public com.elrevia.velbero.apt.AptPosition pos;
			public ContainerCopy next;
			public ContainerClass container;

			public ContainerCopy(com.elrevia.velbero.apt.AptObject copy, ContainerCopy next, ContainerClass container)
			{
				this.pos = copy.getPosition();
				this.next = next;
				this.container = container;
			}

			public new virtual System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			
			public override System.String ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
		}

		//**************************************************
		//*
		//* CONTAINER CLASS
		//*
		//**************************************************
		
		public class ContainerClass : com.elrevia.velbero.apt.AptAuditData
		{
			/// <summary>
			/// next chains all records, newest first; cc heads the copy-source list; visited guards
			/// the recursive merges below.
			/// </summary>
			public ContainerClass next;
			public ContainerCopy cc;
			public java.util.HashSet getClass;
			public java.util.HashSet putClass;
			public com.elrevia.velbero.apt.AptPosition declPos;
			public bool visited;

			/// <summary>
			/// With no copy sources this returns the live putClass set rather than a copy, so
			/// callers must not modify it; otherwise it builds a fresh union over all reachable
			/// sources.
			/// </summary>
			public java.util.HashSet getPropagatedPutClass()
			{
				if (cc == null)
					return putClass;
				
				java.util.HashSet set = new java.util.HashSet();
				addPutClass(set);
				return set;
			}
			
			public void  addGetClass(java.util.HashSet set)
			{
				// visited marks records on the current recursion path, so a copy cycle such as a
				// into b and b into a terminates. It is cleared on return, so a record reached by
				// two paths is merged twice, and the HashSet absorbs the duplicates.
				if (!visited)
				{
					visited = true;
					com.elrevia.velbero.util.CollectionHelper.addAll(set, getClass);
					for (ContainerCopy c = cc; c != null; c = c.next)
						c.container.addGetClass(set);
					visited = false;
				}
			}
			
			public void  addPutClass(java.util.HashSet set)
			{
				if (!visited)
				{
					visited = true;
                    com.elrevia.velbero.util.CollectionHelper.addAll(set, putClass);
					for (ContainerCopy c = cc; c != null; c = c.next)
						c.container.addPutClass(set);
					visited = false;
				}
			}
			
			public ContainerClass()
			{
				getClass = new java.util.HashSet();
				putClass = new java.util.HashSet();
                
			}
			
			public new virtual System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			
			public override System.String ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
		}

		private com.elrevia.velbero.apt.AptClass mapClass;
		private com.elrevia.velbero.apt.AptClass enumerationClass;
		private com.elrevia.velbero.apt.AptClass dictionaryClass;
		private com.elrevia.velbero.apt.AptClass collectionClass;
		private com.elrevia.velbero.apt.AptClass iteratorClass;
		private com.elrevia.velbero.apt.AptClass objectClass;

		/// <summary>
		/// Head of the list of every ContainerClass created by getContainerClass.
		/// </summary>
		private ContainerClass containerClass;

		public HC() : base(4103)
		{
		}
		
		public override void  visitModel(com.elrevia.velbero.apt.AptModel model)
		{
			objectClass = model.findClass("java.lang.Object");
			collectionClass = model.findClass("java.util.Collection");
			mapClass = model.findClass("java.util.Map");
			dictionaryClass = model.findClass("java.util.Dictionary");
			iteratorClass = model.findClass("java.util.Iterator");
			enumerationClass = model.findClass("java.util.Enumeration");
		}
		
		/// <summary>
		/// If one class derives from the other, that base is the common one; otherwise each
		/// ancestor of t1 except Object is tried against t2. Example: B and C both extend A, so B's
		/// ancestor A is checked, C derives from A, and A is added. The set stays empty when only
		/// Object is shared.
		/// </summary>
		private void  addCommonBases(java.util.HashSet set, com.elrevia.velbero.apt.AptClass t1, com.elrevia.velbero.apt.AptClass t2)
		{
			if (t1.isDerivedFrom(t2))
                set.add(t2);
			else if (t2.isDerivedFrom(t1))
				set.add(t1);
			else
			{
				com.elrevia.velbero.apt.AptClass[] ancestors = t1.getAncestors();
				for (int i = 0; i < ancestors.Length; i++)
					if (ancestors[i] != objectClass)
						addCommonBases(set, ancestors[i], t2);
			}
		}
		
		/// <summary>
		/// Returns null when no class-typed element was stored or when any stored type is exactly
		/// Object, which leaves nothing to check. Returns an empty set when the stored types share
		/// no base but Object or differ in array dimensions. Otherwise it narrows the set one
		/// element at a time: stores of B then C (both extending A) give {B}, then {A}.
		/// </summary>
		private java.util.Set calculateCommonPutClasses(ContainerClass ct)
		{
			java.util.Iterator iter = ct.getPropagatedPutClass().iterator();
			java.util.HashSet set = new java.util.HashSet();
			bool gotClass = false;
			int dim = 0;
			
			while (iter.hasNext())
			{
                ElementType et = (ElementType)iter.next();
				com.elrevia.velbero.apt.AptClass type = et.type.getReferencedClass();
				// A single Object element returns null at once, regardless of any other types
				// seen.
				if (type == objectClass)
					return null;
				if (type == null)
					continue;
				if (gotClass)
				{
					java.util.Iterator iter2 = set.iterator();
					java.util.HashSet aux = new java.util.HashSet();
					while (iter2.hasNext())
						if (dim != et.type.getNumberOfArrayDimensions()) {
							set.clear();
							return set;
						} else
							addCommonBases(aux, (com.elrevia.velbero.apt.AptClass) iter2.next(), type);
					// The narrowed set replaces the previous one; once empty, it stays empty for
					// the remaining elements.
					set = aux;
				}
				else
				{
					set.add(type);
					dim = et.type.getNumberOfArrayDimensions();
					gotClass = true;
				}
			}
			if (!gotClass)
				return null;
			return set;
		}
		
		/// <summary>
		/// Visits every record after traversal. It skips records without a position and those with
		/// no stored or retrieved types and at most one copy source. null from
		/// calculateCommonPutClasses means no report.
		/// </summary>
		public virtual void  leaveModel(com.elrevia.velbero.apt.AptModel decl)
		{
			for (ContainerClass cont = containerClass; cont != null; cont = cont.next)
			{
				int dimensions = 0;
				if (cont.declPos == null)
					continue;
				if (cont.putClass.size() == 0 && cont.getClass.size() == 0 && (cont.cc == null || cont.cc.next == null))
					continue;
				java.util.Set ccPut = this.calculateCommonPutClasses(cont);
				com.elrevia.velbero.core.audit.IAuditMessage msg;
				java.util.Iterator iter;
				if (ccPut != null)
				{
					// No common base: AuditHC.1 at the declaration, an AuditHC.2 line per directly
					// stored type, and an AuditHC.3 group per copy source listing that source's
					// propagated stored types.
					if (ccPut.size() == 0)
					{
						msg = this.message(cont.declPos, "AuditHC.1", (System.Object[]) null);
						if (msg != null)
						{
							iter = cont.putClass.iterator();
							while (iter.hasNext())
							{
                                ElementType et = (ElementType)iter.next();
								message(msg, et.pos, "AuditHC.2", new System.Object[] { et.type });
							}
							for (ContainerCopy c = cont.cc; c != null; c = c.next)
							{
                                java.util.Set xpc = c.container.getPropagatedPutClass();
								if (xpc.size() != 0)
								{
									com.elrevia.velbero.core.audit.IAuditMessage msg2 = message(msg, c.pos, "AuditHC.3", (System.Object[]) null);
									if (msg2 != null)
									{
										iter = xpc.iterator();
										while (iter.hasNext())
										{
											ElementType et = (ElementType) iter.next();
											message(msg2, et.pos, "AuditHC.2", new System.Object[] { et.type });
										}
									}
								}
							}
						}
					}
					else
					{
						// A retrieved type fits if some common base derives from it, or if it
						// derives from a common base and the retrieval is instanceof-guarded.
						// Example: with common {A}, a retrieval of a base of A fits, while a
						// retrieval of B extending A fits only when checked.
						iter = cont.getPropagatedPutClass().iterator();
						while (iter.hasNext())
						{
							ElementType pt = (ElementType) iter.next();
							if (pt.type.getReferencedClass() != null)
							{
								dimensions = pt.type.getNumberOfArrayDimensions();
								break;
							}
						}
						iter = cont.getClass.iterator();
						while (iter.hasNext())
						{
							ElementType et = (ElementType) iter.next();
							bool compatible = false;
							// dimensions holds the array dimension shared by the stored types.
							if (et.type.getNumberOfArrayDimensions() == dimensions)
							{
                                com.elrevia.velbero.apt.AptClass type = et.type.getReferencedClass();
								java.util.Iterator iter2 = ccPut.iterator();
								while (iter2.hasNext() && !compatible)
								{
                                    com.elrevia.velbero.apt.AptClass otherType = (com.elrevia.velbero.apt.AptClass)iter2.next();
									if (otherType.isDerivedFrom(type) || (type.isDerivedFrom(otherType) && et.@checked))
										compatible = true;
								}

							}

							if (!compatible)
							{
								// The report lists the common type names (AuditHC.4) with all
								// stored types, including those from copy sources, and then every
								// retrieved type (AuditHC.5, AuditHC.6).
								msg = this.message(cont.declPos, "AuditHC.1", (System.Object[]) null);
								if (msg != null)
								{
									// The array is sized to ccPut, so the iterator yields exactly
									// one class per slot.
									System.String[] typeNames = new System.String[ccPut.size()];
									iter = ccPut.iterator();
									for (int k = 0; k < typeNames.Length; k++)
	                                    typeNames[k] = ((com.elrevia.velbero.apt.AptClass)iter.next()).getName();
									com.elrevia.velbero.core.audit.IAuditMessage msg2 = this.message(msg, cont.declPos, "AuditHC.4", new System.Object[] { typeNames });
									if (msg2 != null)
									{
										iter = cont.putClass.iterator();
										while (iter.hasNext())
										{
	                                        ElementType put = (ElementType)iter.next();
											message(msg2, put.pos, "AuditHC.2", new System.Object[] { put.type });
										}
										for (ContainerCopy c = cont.cc; c != null; c = c.next)
										{
	                                        java.util.Set cxpc = c.container.getPropagatedPutClass();
											if (cxpc.size() != 0)
											{
												com.elrevia.velbero.core.audit.IAuditMessage msg3 = message(msg2, c.pos, "AuditHC.3", (System.Object[]) null);
												if (msg3 != null)
												{
													iter = cxpc.iterator();
													while (iter.hasNext())
													{
														ElementType put = (ElementType) iter.next();
														message(msg3, put.pos, "AuditHC.2", new System.Object[] { put.type });
													}
												}
											}
										}
									}

									msg2 = this.message(msg, cont.declPos, "AuditHC.5", (System.Object[]) null);
									if (msg2 != null)
									{
										iter = cont.getClass.iterator();
										while (iter.hasNext())
										{
											ElementType get = (ElementType) iter.next();
											message(msg2, get.pos, "AuditHC.6", new System.Object[] { get.type });
										}
									}
								}
							}
							// The loop ends after the first incompatible retrieved type, so at most
							// one report is produced per container.
							if (!compatible)
								break;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Acts only when the destination is a container-typed variable or a method returning a
		/// container. It creates records for both sides as needed, even when src is not a
		/// container, and prepends a copy link so src's stored types propagate into dst.
		/// </summary>
		private void  assignContainer(com.elrevia.velbero.apt.AptObject copy, com.elrevia.velbero.apt.AptDeclaration dst, com.elrevia.velbero.apt.AptDeclaration src)
		{
			if ((dst is com.elrevia.velbero.apt.AptVariable && isContainer(((com.elrevia.velbero.apt.AptVariable) dst).getType())) || (dst is com.elrevia.velbero.apt.AptMethod && isContainer(((com.elrevia.velbero.apt.AptMethod) dst).getReturnType())))
			{
				ContainerClass cls = getContainerClass(dst);
				ContainerClass src_cls = getContainerClass(src);
				cls.cc = new ContainerCopy(copy, cls.cc, src_cls);
			}
		}
		
		/// <summary>
		/// Creates the record lazily, stamps it with the declaration's position and pushes it onto
		/// the containerClass list, so each declaration appears once.
		/// </summary>
		private ContainerClass getContainerClass(com.elrevia.velbero.apt.AptDeclaration decl)
		{
			ContainerClass cont = (ContainerClass) decl.getAuditData(java.lang.Class.FromType(typeof(ContainerClass)));
			if (cont == null)
			{
				cont = new ContainerClass();
				decl.setAuditData(cont);
				cont.declPos = decl.getPosition();
				cont.next = containerClass;
				containerClass = cont;
			}
			return cont;
		}
		
		private bool isContainer(com.elrevia.velbero.apt.AptType type)
		{
            // Array types are never treated as containers, even arrays of collections.
            if ((type != null) && type.getNumberOfArrayDimensions() == 0)
                return isContainer(type.getReferencedClass());
            return false;
		}
		
		private bool isContainer(com.elrevia.velbero.apt.AptClass type)
		{
            return (type != null && (type.isDerivedFrom(mapClass) || type.isDerivedFrom(collectionClass) || type.isDerivedFrom(dictionaryClass) || type.isDerivedFrom(iteratorClass) || type.isDerivedFrom(enumerationClass)));
		}
		
		private bool isCollection(com.elrevia.velbero.apt.AptClass type)
		{
            return (type != null && (type.isDerivedFrom(collectionClass)));
		}
		
		private bool isMap(com.elrevia.velbero.apt.AptClass type)
		{
            return (type != null && (type.isDerivedFrom(mapClass)));
        }
		
		private bool isDictionary(com.elrevia.velbero.apt.AptClass type)
		{
            return (type != null && (type.isDerivedFrom(dictionaryClass)));
        }
		
		/// <summary>
		/// First links each argument container to the matching parameter when argument and
		/// parameter counts agree. It then records stores and retrievals for calls on container
		/// methods whose target resolves to a declaration.
		/// </summary>
		public override void  visitMethodCallExpression(com.elrevia.velbero.apt.AptMethodCallExpression call)
		{
			com.elrevia.velbero.apt.AptMethod meth = (com.elrevia.velbero.apt.AptMethod) call.getReferencedDeclaration();
			if (meth == null)
				return ;
			
			com.elrevia.velbero.apt.AptExpression[] args = call.getArguments();
			com.elrevia.velbero.apt.AptVariable[] parms = meth.getParameters();
			
			if (args.Length == parms.Length)
				for (int i = 0; i < args.Length; i++)
				{
					com.elrevia.velbero.apt.AptDeclaration src = containerCopy(args[i]);
					if (src != null)
						assignContainer(call, parms[i], src);
				}
			
			com.elrevia.velbero.apt.AptExpression tgt = call.getTarget();
			if (tgt == null)
				return ;
			
			com.elrevia.velbero.apt.AptDeclaration tgtDecl = tgt.getReferencedDeclaration();
			if (tgtDecl == null)
				return ;
			
			com.elrevia.velbero.apt.AptClass cls = meth.getDeclaringClass();
			// Ignored when the method is not declared on a container class, or when the target is
			// declared inside a container class.
			if (!isContainer(cls) || isContainer(tgtDecl.getDeclaringClass()))
				return ;
			
			System.String name = meth.getName();
			if (args.Length > 0)
			{
				if (System.String.Equals(name,"add") || System.String.Equals(name,"put") || System.String.Equals(name,"set") || System.String.Equals(name,"push"))
				{
					// The last argument is the element stored, such as the value of put(key,
					// value) or the element of set(index, e); types of kind 400 are not recorded.
					com.elrevia.velbero.apt.AptType type = args[args.Length - 1].getRuntimeType();
					if (type.getKind() != com.elrevia.velbero.apt.AptObject.BAD_TYPE)
						getContainerClass(tgtDecl).putClass.add(new ElementType(type, call));
					return ;
				}
			}
			
			com.elrevia.velbero.apt.AptObject callObject = call.getParent();
			com.elrevia.velbero.apt.AptCastExpression cast = (callObject is com.elrevia.velbero.apt.AptCastExpression) ? (com.elrevia.velbero.apt.AptCastExpression) callObject : null;
			if (cast != null)
			{
				com.elrevia.velbero.apt.AptType type = cast.getType();
                if (type.getKind() == com.elrevia.velbero.apt.AptObject.BAD_TYPE)
                {
                    return;
                }
				
				ContainerClass dest = getContainerClass(tgtDecl);
				// Get-like names record the cast type. For a one-dimensional toArray cast, an
				// argument whose array type is not assignable to the cast type is reported, and
				// the element type is recorded: (String[]) list.toArray(new Object[0]) reports
				// Object[] against String[] and records String.
				if (System.String.Equals(name,"get") || System.String.Equals(name,"pop") || System.String.Equals(name,"peek") || System.String.Equals(name,"nextElement") || System.String.Equals(name,"next"))
					dest.getClass.add(new ElementType(type, cast));
				else if (System.String.Equals(name,"toArray") && type.getNumberOfArrayDimensions() == 1)
				{
					if (args.Length == 1)
					{
						com.elrevia.velbero.apt.AptType argType = args[0].getRuntimeType();
						if (argType.getKind() != com.elrevia.velbero.apt.AptObject.BAD_TYPE && !argType.isAssignableTo(type))
							message(call, "AuditCOCC.3", new System.Object[] { argType, type });
					}
					type = type.getElementType();
					if (type != null)
						dest.getClass.add(new ElementType(type, cast));
				}
			}
		}
		
		/// <summary>
		/// Resolves an expression to the declaration whose container contents it carries. clone on
		/// a container, iterator on a collection, values on a map and elements on a dictionary map
		/// to the receiver's declaration, and map.values().iterator() resolves to the map itself.
		/// Casts are unwrapped.
		/// </summary>
		private com.elrevia.velbero.apt.AptDeclaration containerCopy(com.elrevia.velbero.apt.AptExpression expr)
		{
			if (expr is com.elrevia.velbero.apt.AptMethodCallExpression)
			{
				com.elrevia.velbero.apt.AptMethodCallExpression mc = (com.elrevia.velbero.apt.AptMethodCallExpression) expr;
				com.elrevia.velbero.apt.AptMethod meth = (com.elrevia.velbero.apt.AptMethod) mc.getReferencedDeclaration();
				if (meth != null && mc.getTarget() != null)
				{
					System.String name = meth.getName();
					com.elrevia.velbero.apt.AptClass cls = meth.getDeclaringClass();
					if (name != null)
					{
						if ((System.String.Equals(name,"clone") && isContainer(cls)) || (System.String.Equals(name,"iterator") && isCollection(cls)) || (System.String.Equals(name,"values") && isMap(cls)) || (System.String.Equals(name,"elements") && isDictionary(cls)))
						{
							com.elrevia.velbero.apt.AptExpression tgt = mc.getTarget();
							if (tgt is com.elrevia.velbero.apt.AptMethodCallExpression && System.String.Equals(name,"iterator"))
							{
								com.elrevia.velbero.apt.AptMethodCallExpression tgtmc = (com.elrevia.velbero.apt.AptMethodCallExpression) tgt;
								com.elrevia.velbero.apt.AptMethod tgtmeth = tgtmc.getMethod();
								if (tgtmeth != null && System.String.Equals("values", tgtmeth.getName()))
									tgt = tgtmc.getTarget();
							}
							return tgt.getReferencedDeclaration();
						}
					}
				}
			}
			else if (expr is com.elrevia.velbero.apt.AptCastExpression)
				return containerCopy(((com.elrevia.velbero.apt.AptCastExpression) expr).getOperand());
			// Any other expression falls back to its own referenced declaration; for a call to
			// some other method this is that method, whose record visitReturnStatement fills.
			return expr.getReferencedDeclaration();
		}
		
		/// <summary>
		/// The returned container becomes a copy source of the method's record, so a caller storing
		/// the result picks up what was stored in it.
		/// </summary>
		public override void  visitReturnStatement(com.elrevia.velbero.apt.AptReturnStatement stmt)
		{
			com.elrevia.velbero.apt.AptMethod meth = stmt.getDeclaringMethod();
			com.elrevia.velbero.apt.AptExpression returnValue = stmt.getReturnExpression();
			if (returnValue != null)
			{
				com.elrevia.velbero.apt.AptDeclaration src = containerCopy(returnValue);
				if (src != null)
					assignContainer(stmt, meth, src);
			}
		}
		
		public override void  visitAssignmentExpression(com.elrevia.velbero.apt.AptAssignmentExpression asg)
		{
			// The left operand's declaration is passed as the destination and the right operand's
			// as the source, so a = b makes b a copy source of a.
			com.elrevia.velbero.apt.AptDeclaration src = containerCopy(asg.getLeftOperand());
			com.elrevia.velbero.apt.AptDeclaration dst = containerCopy(asg.getRightOperand());
			if (src != null && dst != null)
				assignContainer(asg, src, dst);
		}
		
		public override void  visitVariable(com.elrevia.velbero.apt.AptVariable var)
		{
			// An initializer such as List a = b.clone() links b's record into a, just like an
			// assignment.
			com.elrevia.velbero.apt.AptExpression init = var.getInitValue();
			if (init != null)
			{
				com.elrevia.velbero.apt.AptDeclaration src = containerCopy(init);
				if (src != null)
					assignContainer(var, var, src);
			}
		}
	}
}
