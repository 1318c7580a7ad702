/*
 * Finds the members named by an identifier in a type and the types it searches, drops those hidden
 * further down the hierarchy, and classifies the outcome as a single member, a method group or
 * ambiguous. lookup asks the resolved type for the classes to search. The nested
 * MemberAccessCandidates gathers name matches per class from the symbol table and prunes hidden
 * ones, and lookup then flattens the rest into memberSet. lookupConstructors fills the same
 * memberSet from one class's non-static constructors. memberSet is both a cache and the guard for
 * the query methods, which throw until a lookup has stored a list.
 */
namespace com.elrevia.sci.csharp
{
	
	using System;
	using System.Collections;
	using com.elrevia.sci.csharp.resolution;
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using com.tormera.openapi.sci;
	using com.tormera.openapi.sci.@enum;
	
	public class MemberLookup
	{
		
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public com.tormera.openapi.sci.SciProject sciProject;
		
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public System.String memberName;
		
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public com.elrevia.sci.csharp.resolution.IResolvedType type;
		
		/// <summary>
		/// Null until a lookup stores a list, and then never rebuilt. lookup and lookupConstructors
		/// share it, so whichever runs first decides the result, and a later lookup with a
		/// different declaredInTypeOnly returns the cached list.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public java.util.ArrayList memberSet;
		
		/// <summary>
		/// Starts true in the constructor and is settled only by checkAmbiguousLookup;
		/// containsMethodGroup is meaningful only once this is false.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public bool ambiguous;
		
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public bool containsMethodGroup;
		
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public com.tormera.openapi.sci.SciClass typeObject;
		
		public MemberLookup(System.String memberName, com.elrevia.sci.csharp.resolution.IResolvedType type, com.tormera.openapi.sci.SciProject sciProject)
		{
			memberSet = null;
			ambiguous = true;
			typeObject = null;
			this.memberName = memberName;
			this.type = type;
			this.sciProject = sciProject;
		}
		
		/// <summary>
		/// Returns null when no searched class declares a matching name; memberSet then stays null,
		/// so callers must test for null before calling isAmbiguous, which would throw. Hidden
		/// members are removed before the ambiguity check, so a base member replaced by a derived
		/// one does not make the result ambiguous.
		/// </summary>
		public virtual java.util.ArrayList lookup(SciSymTable symTable, bool declaredInTypeOnly)
		{
			if (memberSet == null)
			{
				java.util.ArrayList enclosingDelcList = type.GetTypesForMemberLookup(sciProject, declaredInTypeOnly);
				MemberAccessCandidates memberAccessCandidates = new MemberAccessCandidates(this, enclosingDelcList, symTable);
				if (memberAccessCandidates.isEmpty())
					return null;
				
				memberAccessCandidates.removeHiddenMembers();
				
				memberSet = memberAccessCandidates.getResultList();
				checkAmbiguousLookup(memberSet);
			}
			return memberSet;
		}
		
		/// <summary>
		/// Requires the type to map to exactly one declaration; otherwise it returns null and
		/// caches nothing. Static constructors are excluded, so a class whose only constructor is
		/// static yields an empty list, which checkAmbiguousLookup classifies as a method group.
		/// </summary>
		public virtual java.util.ArrayList lookupConstructors(SciSymTable symTable)
		{
			
			if (memberSet == null)
			{
				java.util.ArrayList enclosingDelcList = type.GetTypesForMemberLookup(sciProject, true);
				java.util.ArrayList members = new java.util.ArrayList();
				
				if (enclosingDelcList.size() != 1)
					return null; 
				
				// The size check above guarantees this iterator has exactly one element.
				com.tormera.openapi.sci.SciClass enclosingDeclObject = (com.tormera.openapi.sci.SciClass) (System.Object) ((java.util.AbstractList) enclosingDelcList).iterator().next();
				
				// Note: GET the memebrs from the symbol table (not from the model element) to support
				// multiple passes, as requested per Jdk1341CompilerTest.testOne.
				com.tormera.openapi.sci.@enum.SciObjectEnumeration objs = symTable.classGetConstructors(enclosingDeclObject);
				while (((java.util.Enumeration) objs).hasMoreElements())
				{
					com.tormera.openapi.sci.SciObject @object = objs.nextSciObject();
					if (!((com.tormera.openapi.sci.SciElement) ((com.tormera.openapi.sci.SciElement) @object)).hasProperty(com.tormera.openapi.sci.SciElement_Property.STATIC))
					{
						members.add(@object);
					}
				}
				
				memberSet = members;
				checkAmbiguousLookup(memberSet);
			}
			return memberSet;
		}
		
		// @exception throws JavaLangIllegalStateException
		public virtual bool isAmbiguous()
		{
			if (memberSet == null)
				throw new java.lang.IllegalStateException("Can be invoked after lookup() only.");
			return ambiguous;
		}
		
		// @exception throws JavaLangIllegalStateException
		public virtual bool isContainsMethodGroup()
		{
			// Ambiguity is checked first because checkAmbiguousLookup does not assign
			// containsMethodGroup for an ambiguous result.
			if (memberSet == null)
				throw new java.lang.IllegalStateException("Can be invoked after lookup() only.");
			if (isAmbiguous())
				throw new java.lang.IllegalStateException("Lookup is ambiguous.");
			return containsMethodGroup;
		}
		
		/// <summary>
		/// Returns null for a method group, otherwise the first element, which checkAmbiguousLookup
		/// has shown to be the only one. Throws through isContainsMethodGroup before a lookup or
		/// when the result is ambiguous.
		/// </summary>
		public virtual com.tormera.openapi.sci.SciElement getSingleMember()
		{
			if (isContainsMethodGroup())
				return null;
			return (com.tormera.openapi.sci.SciElement) (System.Object) memberSet.get(0);
		}
		
		private void  checkAmbiguousLookup(java.util.ArrayList members)
		{
			// Three outcomes: one element that is not a SciFunction is a single member; a list
			// made only of SciFunction objects, including a single function or an empty list, is a
			// method group; anything else, such as two fields or a field plus a method, is
			// ambiguous.
			if (members.size() == 1 && !(members.get(0) is com.tormera.openapi.sci.SciFunction))
			{
				// Special case: In class there can be declared only one member with name, and it is not operation.
				// NOTE: can't say for any possible extensions.
				containsMethodGroup = false;
				ambiguous = false;
			}
			else if (containsOnlyFunctions(members))
			{
				// Special case: In class there can be many name declarations if all declarations are methods, OR they are
				// from declarative classes but without any inheritance between the enclosing declarative classes i.e independent.
				containsMethodGroup = true;
				ambiguous = false;
			}
			else
			{
				ambiguous = true;
			}
		}
		
		/// <summary>
		/// Returns true for an empty list, since the loop never meets a non-function.
		/// </summary>
		private bool containsOnlyFunctions(java.util.ArrayList members)
		{
			java.util.Iterator iterator = ((java.util.AbstractList) members).iterator();
			while (iterator.hasNext())
			{
				if (!(iterator.next() is com.tormera.openapi.sci.SciFunction))
					return false;
			}
			return true;
		}
		
		private bool isAccessAccessible(com.tormera.openapi.sci.SciElement member)
		{
			return true;
		}
		
		private bool isIdentifierMatching(com.tormera.openapi.sci.SciElement member)
		{
			// Exact, case-sensitive comparison with the identifier being looked up.
			return member.getName().Equals(memberName);
		}
		
		private bool isDeclaredAbstract(com.tormera.openapi.sci.SciElement member)
		{
			return member.hasProperty(com.tormera.openapi.sci.SciElement_Property.ABSTRACT);
		}
		
		/// <summary>
		/// Holds the name matches for one lookup, keyed by declaring class, so that hiding can be
		/// worked out class by class before the lists are merged.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(34)]
		[com.ms.vjsharp.cor.InnerAttribute()]
		private class MemberAccessCandidates
		{
			
			[com.ms.vjsharp.cor.JavaFlags(0)]
			public java.util.HashMap classToMemberArrayListMap;
			
			[com.ms.vjsharp.cor.JavaFlags(0)]
			public SciSymTable symTable;
			
			private MemberLookup enclosingInstance;
			
			/// <summary>
			/// For each class the type searches, collects every member and nested class whose name
			/// matches. A class with no match gets no map entry, so isEmpty means nothing matched
			/// anywhere.
			/// </summary>
			public MemberAccessCandidates(MemberLookup enclosingInstance, java.util.ArrayList declarativeClassList, SciSymTable symTable)
			{
				this.enclosingInstance = enclosingInstance;
				classToMemberArrayListMap = new java.util.HashMap();
				this.symTable = symTable;
				
				com.tormera.openapi.sci.SciClass[] extendedClassArr = (com.tormera.openapi.sci.SciClass[]) declarativeClassList.toArray(new com.tormera.openapi.sci.SciClass[declarativeClassList.size()]);
				
				for (int i = 0; i < extendedClassArr.Length; i++)
				{
					com.tormera.openapi.sci.SciClass extendedClass = extendedClassArr[i];
					java.util.ArrayList members = new java.util.ArrayList();
					
					// Note: GET the memebrs from the symbol table (not from the model) to support
					// multiple passes, as requested per Jdk1341CompilerTest.testOne.
					com.tormera.openapi.sci.@enum.SciObjectEnumeration objectEnum = symTable.classGetObjects(extendedClass);
					while (((java.util.Enumeration) objectEnum).hasMoreElements())
					{
						com.tormera.openapi.sci.SciObject @object = objectEnum.nextSciObject();
						if (@object is com.tormera.openapi.sci.SciMember)
						{
							com.tormera.openapi.sci.SciMember member = (com.tormera.openapi.sci.SciMember) @object;
							// Check identifier matching and declared in type only.
							if (enclosingInstance.isIdentifierMatching(member) && enclosingInstance.isAccessAccessible(member))
							{
								members.add(member);
							}
						}
						else if (@object is com.tormera.openapi.sci.SciClass)
						{
							com.tormera.openapi.sci.SciClass elementClass = (com.tormera.openapi.sci.SciClass) @object;
							// Check identifier matching and declared in type only.
							if (enclosingInstance.isIdentifierMatching(elementClass) && enclosingInstance.isAccessAccessible(elementClass))
							{
								members.add(elementClass);
							}
						}
					}
					if (members.size() > 0)
						classToMemberArrayListMap.put(extendedClass, members);
				}
			}
			
			public virtual bool isEmpty()
			{
				return classToMemberArrayListMap.isEmpty();
			}
			
			public virtual void removeHiddenMembers()
			{
				// The keys are copied so the work list can shrink independently of the map; each
				// pass takes the first remaining key and removes it, so each class's list is
				// pruned once.
				java.util.ArrayList keys = new java.util.ArrayList((java.util.Collection) classToMemberArrayListMap.keySet());
				int j = 0;
				
				// Note: if some elements are hidden (removed), they should be removed from the set.
				while (keys.size() != 0)
				{
					com.tormera.openapi.sci.SciClass extendedClass = (com.tormera.openapi.sci.SciClass) keys.get(j);
					keys.remove(j);
					java.util.ArrayList memberArrayList = (java.util.ArrayList) this.classToMemberArrayListMap.get(extendedClass);
					
					removeMembersHidenByNew(memberArrayList);
				}
			}
			
			public virtual void removeStaticConstructor()
			{
				java.util.Iterator it = classToMemberArrayListMap.values().iterator();
				while (it.hasNext())
				{
					java.util.ArrayList members = (java.util.ArrayList) it.next();
					removeConstructor(members);
				}
			}
			
			private void  removeConstructor(java.util.ArrayList members)
			{
				if (members == null)
					return ;
				
				java.util.Iterator iterator = ((java.util.AbstractList) members).iterator();
				int index = 0;
				while (iterator.hasNext())
				{
					com.tormera.openapi.sci.SciObject member = (com.tormera.openapi.sci.SciObject) (System.Object) iterator.next();
					if (member is com.tormera.openapi.sci.SciMember)
					{
						com.tormera.openapi.sci.SciMember operation = (com.tormera.openapi.sci.SciMember) member;
						if (SciElement_Kind.CONSTRUCTOR == ((com.tormera.openapi.sci.SciElement) operation).getKind() && ((com.tormera.openapi.sci.SciElement) operation).hasProperty(com.tormera.openapi.sci.SciElement_Property.STATIC))
						{
							members.remove(index);
							break;
						}
					}
					index++;
				}
			}
			
			[com.ms.vjsharp.cor.JavaFlags(2)]
			public virtual java.util.ArrayList getResultList()
			{
				// Concatenates the per-class lists in HashMap iteration order, so the result order
				// does not follow the type hierarchy.
				java.util.ArrayList result = new java.util.ArrayList();
				java.util.Iterator itr = classToMemberArrayListMap.values().iterator();
				while (itr.hasNext())
				{
					java.util.ArrayList item = (java.util.ArrayList) itr.next();
					result.addAll(item);
				}
				return result;
			}
			
			/// <summary>
			/// Returns the class that the first extends entry refers to. A class with no extends
			/// entry defaults to System.Object; System.Object itself, or an entry that does not
			/// resolve to a class, gives null. Example: class A with no base yields System.Object,
			/// and class B : A yields A.
			/// </summary>
			private com.tormera.openapi.sci.SciClass getCanonicalDaclaringTypeOf(com.tormera.openapi.sci.SciClass component)
			{
				if (component == null)
					return null;
				
				com.tormera.openapi.sci.@enum.SciInheritanceEnumeration extendedTypes = component.getExtendsList().inheritances();
				if (((java.util.Enumeration) extendedTypes).hasMoreElements())
				{
					com.tormera.openapi.sci.SciInheritance extendsInheritance = extendedTypes.nextSciInheritance();
					com.tormera.openapi.sci.SciElement referencedElement = ((com.tormera.openapi.sci.SciReference) extendsInheritance).getReferencedElement();
					if (referencedElement != null && referencedElement is com.tormera.openapi.sci.SciClass)
					{
						return (com.tormera.openapi.sci.SciClass) referencedElement;
					}
				}
				else if (!"System.Object".Equals(((com.tormera.openapi.sci.SciElement) component).getQualifiedName()))
				{
					return ((com.tormera.openapi.sci.SciObject) component).getProject().findKnownClass("System.Object");
				}
				
				return null;
			}
			
			/// <summary>
			/// For every remaining candidate, finds its declaring class (the containing class of a
			/// member, or the outer class of a nested class) and prunes entries from the classes
			/// that addBaseTypes lists for it. Kinds other than operation, class, attribute, event
			/// and compound member are left untouched.
			/// </summary>
			private void  removeMembersHidenByNew(java.util.ArrayList members)
			{
				if (members == null)
					return ;
				
				for (int i = 0; i < members.size(); i++)
				{
					com.tormera.openapi.sci.SciElement member = (com.tormera.openapi.sci.SciElement) members.get(i);
					
					com.tormera.openapi.sci.SciClass declaringClass = null;
					
					if (member is com.tormera.openapi.sci.SciMember)
					{
						declaringClass = ((com.tormera.openapi.sci.SciMember) member).getContainingClass();
					}
					else if (member is com.tormera.openapi.sci.SciClass)
					{
						declaringClass = ((com.tormera.openapi.sci.SciClass) member).getContainingClass();
					}					
					
					com.tormera.openapi.sci.SciClass superClass = getCanonicalDaclaringTypeOf(declaringClass);
					
					int kind = member.getKind();
					if (com.tormera.openapi.sci.SciElement_Kind.OPERATION != kind && com.tormera.openapi.sci.SciElement_Kind.CLASS != kind && com.tormera.openapi.sci.SciElement_Kind.ATTRIBUTE != kind && com.tormera.openapi.sci.SciElement_Kind.EVENT != kind && com.tormera.openapi.sci.SciElement_Kind.COMPOUND_MEMBER != kind)
					{
						// Invalid member kind.
						continue;
					}
					
					// Names that are not methods hide by name alone, while methods hide only
					// entries with an identical signature, so base overloads with other signatures
					// survive.
					if (com.tormera.openapi.sci.SciElement_Kind.OPERATION != kind)
					{
						// Note: this applies to all other kinds of Sci types, since we can use only class name to refer them,
						// i.e. it is not possible to have class nested with the same name in other class, contained in super class.
						removeFieldIdentidierHidingType(declaringClass);
					}
					else
					{
						// Note: this applies to methods only, since Sci type system is keeping type names as string,
						// and to build full type name is not easy.
						removeMethodSignatureHiding(declaringClass, ((com.tormera.openapi.sci.SciMember) (com.tormera.openapi.sci.SciOperation) member).getSignature());
					}
				}
			}
			
			// Removes all types with members with same name.
			private void  removeFieldIdentidierHidingType(com.tormera.openapi.sci.SciClass lowestSubClass)
			{
				// In each listed class that has candidates, compound members, nested classes,
				// attributes and events are removed; operations take the continue path and are
				// kept.
				java.util.ArrayList declarativeClassesHierarchy = new java.util.ArrayList();
				ResolvedTypeBase.addBaseTypes(declarativeClassesHierarchy, lowestSubClass);
				
				for (int i = 0; i < declarativeClassesHierarchy.size(); i++)
				{
					com.tormera.openapi.sci.SciClass declarativeClass = (com.tormera.openapi.sci.SciClass) declarativeClassesHierarchy.get(i);
					if (classToMemberArrayListMap.containsKey(declarativeClass))
					{
						java.util.ArrayList declaredMembers = (java.util.ArrayList) this.classToMemberArrayListMap.get(declarativeClass);
						
						for (int j = 0; j < declaredMembers.size(); j++)
						{
							com.tormera.openapi.sci.SciElement declaredMember = (com.tormera.openapi.sci.SciElement) declaredMembers.get(j);
							
							int kind = declaredMember.getKind();
							if (com.tormera.openapi.sci.SciElement_Kind.COMPOUND_MEMBER != kind && com.tormera.openapi.sci.SciElement_Kind.CLASS != kind && com.tormera.openapi.sci.SciElement_Kind.ATTRIBUTE != kind && com.tormera.openapi.sci.SciElement_Kind.EVENT != kind)
							{
								// Invalid member kind.
								continue;
							}
							
							// Decrementing j after a removal makes the loop re-read the index the
							// next element has shifted into. Example: removing index 1 of [a, b,
							// c] moves c to index 1, and j-- followed by j++ reads it; without
							// this, c would be skipped.
							declaredMembers.remove(j--);
						}
					}
				}
			}
			
			// Removes all method types hiding and subtypes with methods with same signature and arity.
			private void  removeMethodSignatureHiding(com.tormera.openapi.sci.SciClass lowestSubClass, System.String signature)
			{
				// In each listed class that has candidates, an operation is removed only when its
				// getSignature text equals the given signature, while every non-operation entry is
				// removed because the method name hides it.
				java.util.ArrayList declarativeClassesHierarchy = new java.util.ArrayList();
				ResolvedTypeBase.addBaseTypes(declarativeClassesHierarchy, lowestSubClass);
				
				for (int i = 0; i < declarativeClassesHierarchy.size(); i++)
				{
					com.tormera.openapi.sci.SciClass declarativeClass = (com.tormera.openapi.sci.SciClass) declarativeClassesHierarchy.get(i);
					if (classToMemberArrayListMap.containsKey(declarativeClass))
					{
						java.util.ArrayList declaredMembers = (java.util.ArrayList) this.classToMemberArrayListMap.get(declarativeClass);
						
						for (int j = 0; j < declaredMembers.size(); j++)
						{
							com.tormera.openapi.sci.SciElement declaredMember = (com.tormera.openapi.sci.SciElement) declaredMembers.get(j);
							
							int kind = declaredMember.getKind();
							if (com.tormera.openapi.sci.SciElement_Kind.OPERATION == kind)
							{
								if (signature.Equals(((com.tormera.openapi.sci.SciMember) (com.tormera.openapi.sci.SciOperation) declaredMember).getSignature()))
								{
									declaredMembers.remove(j--);
								}
							}
							else
							{
								// Hidden by identifier.
								declaredMembers.remove(j--);
							}
						}
					}
				}
			}
		}
	}
}
