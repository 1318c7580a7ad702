/*
 * Supplies the shared logic for resolved types in C# name resolution. Subclasses answer the
 * identity and kind questions (qualified name, value, class, delegate, numeric), and this base
 * class builds on those answers. It orders the classes searched for members, finds accessible
 * nested classes, applies C# unary and binary numeric promotion by comparing qualified names, and
 * turns IResolvedType conversion checks into SciType checks. The classification passed to the
 * constructor is kept in one field, read by getClassification and by the array test.
 */
using System;
using com.elrevia.sci.csharp.resolution;
using com.tormera.openapi.sci;
using com.tormera.openapi.sci.@enum;

namespace com.elrevia.sci.csharp.resolution
{

	/// <summary>
	/// Base class for resolved types.
	/// </summary>

	public abstract class ResolvedTypeBase: IResolvedType
	{
		/// <summary>
		/// Classification chosen by the subclass; stays 0 when the parameterless constructor is
		/// used.
		/// </summary>
		private int m_specialType;

		public abstract String getQn();

		public abstract bool isClassOrInterfaceType();

		/// <returns> true if this resolved type is 'System.Object'
		/// </returns>
		public abstract bool isObject();

		public abstract bool isTheSame(String qualifiedName);

		public ResolvedTypeBase(int specialTypeKind)
		{
			m_specialType = specialTypeKind;
		}

		public ResolvedTypeBase()
		{
		}

		public abstract String getName();

		public virtual int getClassification()
		{
			return m_specialType;
		}

		public abstract SciElement getReferencedElement();

		public virtual SciClass getReferencedClass()
		{
			return null;
		}

		/// <summary>
		/// The result depends only on isDelegateType, so any delegate type reports true.
		/// </summary>
		public virtual bool isCompatibleToDelegate(IResolvedType delegateTypeCompatibleTo)
		{
			if (!isDelegateType())
			{
				return false;
			}
			return true;
		}

		public virtual bool isMethodCompatibleToThisDelegate(SciOperation method)
		{
			return false;
		}

		public abstract bool isAbstract();
		public abstract bool isClassOrStruct();
		public abstract bool isClassType();

		/// <summary>
		/// Returns null when this type has no referenced class, a ResolutionType for the first
		/// inner class whose name equals memberName and is accessible from scope, and a
		/// ResolutionError when none qualifies; a same-named but inaccessible class does not stop
		/// the scan.
		/// </summary>
		public virtual Resolution getAccessibleInnerClass(String memberName, SciScope scope, SciSymTable symTable)
		{
			SciClass referencedClass = getReferencedClass();
			if (referencedClass == null)
			{
				return null;
			}

			SciClassEnumeration cl = symTable.classGetInnerClasses(referencedClass);
			while (cl.hasMoreElements())
			{
				SciClass innerClass = cl.nextSciClass();
				if (innerClass.getName().Equals(memberName))
				{
					if (ImplUtils.isAccessibleType(innerClass, scope))
					{
						return new ResolutionType(FactoryResolvedType.newResolvedType(innerClass));
					}
				}
			}
			return new ResolutionError();
		}

		public abstract bool isDelegateType();

		public abstract bool isImplicitConversionExist(SciType typeConvertTo, SciSymTable symTable);

		public abstract bool isNumericType();

		public abstract bool isTheSame(SciType t);

		public abstract bool isValueType();

		public abstract SciType newExpressionType(SciExpression owner, SciScope scope, SciTypeFactory typeFactory, SciSymTable symTable);

		public abstract SciType newVariableType(SciVariable owner, SciTypeFactory typeFactory, SciSymTable symTable);

		/// <summary>
		/// Builds the ordered, duplicate-free list of classes a member lookup searches, starting
		/// with the type's own class; declaredInTypeOnly and System.Object stop there. Value types
		/// and class or interface types then add their bases and System.Object, arrays add
		/// System.Array and System.Object, and delegates add System.Delegate and System.Object. For
		/// class C : B the list is C, B, B's bases, then Object, which appears once even when it is
		/// already a base.
		/// </summary>
		public virtual java.util.ArrayList GetTypesForMemberLookup(SciProject sciProject, bool declaredInTypeOnly)
		{
			ResolvedTypeBase this_ = this;
			java.util.ArrayList list = new java.util.ArrayList();
			SciClass cr = getReferencedClass();
			if (cr != null)
			{
				__addClass(list, cr);
			}
			if (declaredInTypeOnly)
			{
				return list;
			}
			if (isObject())
			{
				return list;
			}
			if (isValueType())
			{
				// Value types look up their own class, its bases (System.Enum, System.ValueType)
				// and then System.Object.
				ResolvedTypeBase.addBaseTypes(list, getReferencedClass());
				__addClass(list, this_.getObjectClass(sciProject));
				return list;
			}
			if (isClassOrInterfaceType())
			{
				ResolvedTypeBase.addBaseTypes(list, getReferencedClass());
				__addClass(list, this_.getObjectClass(sciProject));
				return list;
			}
			else
			{
				if (this_.__isArray())
				{
					__addClass(list, this_.getArrayClass(sciProject));
					__addClass(list, this_.getObjectClass(sciProject));
				}
				else
				{
					if (isDelegateType())
					{
						__addClass(list, this_.getDelegateClass(sciProject));
						__addClass(list, this_.getObjectClass(sciProject));
						return list;
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Non-numeric types and types without a qualified name come back as this; promoted types
		/// are resolved in sciProject from scopeFrom.
		/// </summary>
		public virtual IResolvedType DoUnaryNumericPromotion(bool unaryMinus, SciProject sciProject, SciScope scopeFrom)
		{
			if (!isNumericType())
			{
				return this;
			}
			String qn = getQn();
			if (qn == null)
			{
				return this;
			}
			IResolvedType result;
			// These small types become int. Under unary minus uint becomes long, so negating
			// uint.MaxValue still fits; without minus it stays uint. Any other numeric type is
			// returned unchanged.
			if (qn.Equals("System.SByte") || qn.Equals("System.Byte") || qn.Equals("System.Int16") || qn.Equals("System.UInt16") || qn.Equals("System.Char") || (unaryMinus && qn.Equals("System.UInt32")))
			{
				// UInt32 only reaches this branch when unaryMinus is set, because the condition
				// above admits it only then.
				if (qn.Equals("System.UInt32"))
				{
					result = FactoryResolvedType.newResolvedType("System.Int64", sciProject, scopeFrom);
				}
				else
				{
					result = FactoryResolvedType.newResolvedType("System.Int32", sciProject, scopeFrom);
				}
			}
			else
			{
				result = this;
			}
			return result;
		}

		/// <summary>
		/// Tests the wider kinds first: Decimal, Double, Single, UInt64, Int64, UInt32, otherwise
		/// Int32. Null means no promoted type exists. A null secondType is skipped by isAnyType, so
		/// the result then depends on this type alone. Examples: UInt32 with Int32 gives Int64,
		/// UInt32 with Byte gives UInt32, and Int16 with UInt16 gives Int32.
		/// </summary>
		public virtual IResolvedType DoBinaryNumericPromotion(IResolvedType secondType, SciProject sciProject, SciScope scopeFrom)
		{
			if (!isNumericType())
			{
				return this;
			}
			// A number with an operand that is no number is not promoted: 1 + "a" is a string.
			if (secondType != null && !secondType.isNumericType())
			{
				return secondType;
			}
			IResolvedType[] types = new IResolvedType[2] {this, secondType};
			IResolvedType result;
			if (isAnyType(types, "System.Decimal"))
			{
				if (isAnyType(types, "System.Double") || isAnyType(types, "System.Single"))
				{
					// Decimal has no common type with Double or Single, so null is returned.
					return null;
				}
				result = FactoryResolvedType.newResolvedType("System.Decimal", sciProject, scopeFrom);
			}
			else
			{
				if (isAnyType(types, "System.Double"))
				{
					result = FactoryResolvedType.newResolvedType("System.Double", sciProject, scopeFrom);
				}
				else
				{
					if (isAnyType(types, "System.Single"))
					{
						result = FactoryResolvedType.newResolvedType("System.Single", sciProject, scopeFrom);
					}
					else
					{
						if (isAnyType(types, "System.UInt64"))
						{
							if (isAnyType(types, "System.SByte") || isAnyType(types, "System.Int16") || isAnyType(types, "System.Int32") || isAnyType(types, "System.Int64"))
							{
								// UInt64 has no common type with a signed integral type; with
								// Byte, UInt16, UInt32 or Char it gives UInt64.
								return null;
							}
							result = FactoryResolvedType.newResolvedType("System.UInt64", sciProject, scopeFrom);
						}
						else
						{
							// Int64 is tested before UInt32, so UInt32 with Int64 gives Int64.
							if (isAnyType(types, "System.Int64"))
							{
								result = FactoryResolvedType.newResolvedType("System.Int64", sciProject, scopeFrom);
							}
							else
							{
								if (isAnyType(types, "System.UInt32"))
								{
									if (isAnyType(types, "System.SByte") || isAnyType(types, "System.Int16") || isAnyType(types, "System.Int32"))
									{
										// Int32 or a smaller signed type mixed with UInt32 needs
										// Int64 to hold both ranges.
										result = FactoryResolvedType.newResolvedType("System.Int64", sciProject, scopeFrom);
									}
									else
									{
										result = FactoryResolvedType.newResolvedType("System.UInt32", sciProject, scopeFrom);
									}
								}
								else
								{
									result = FactoryResolvedType.newResolvedType("System.Int32", sciProject, scopeFrom);
								}
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Array targets and targets without a referenced element give false. Otherwise the element
		/// is cast to SciClass, so any other element kind throws InvalidCastException, and the
		/// check goes on in the abstract SciType overload.
		/// </summary>
		public virtual bool isImplicitConversionExist(IResolvedType typeConvertTo, SciSymTable symTable)
		{
			if (typeConvertTo is ResolvedTypeArray)
			{
				return false;
			}
			SciElement seConvTo = typeConvertTo.getReferencedElement();
			if (seConvTo == null)
			{
				return false;
			}

			SciType sciTypeConvTo = ResolvedTypeRefElement.newSciTypeFromSciClass((SciClass) seConvTo);
			if (sciTypeConvTo == null)
			{
				return false;
			}
			return isImplicitConversionExist(sciTypeConvTo, symTable);
		}

		/// <summary>
		/// Tests the opposite direction, whether typeConvertFrom converts implicitly to this type.
		/// Non-array sources go to ImplicitConversions.isExists with a SciType built from this
		/// type's element cast to SciClass.
		/// </summary>
		public virtual bool isImplicitConversionExistFrom(SciType typeConvertFrom, SciSymTable symTable)
		{
			SciElement e = getReferencedElement();
			if (e == null)
			{
				return false;
			}

			if (typeConvertFrom.isArray())
			{
				//------>we cant convert array to, say, "A" class. only 'Object' 'Array' and 'Iclonable
				String qnTypeThis = e.getQualifiedName();
				if (qnTypeThis.Equals("System.Object") || qnTypeThis.Equals("System.Array") || qnTypeThis.Equals("System.ICloneable"))
				{
					return true;
				}
				return false;
			}

			SciType sciTypeConvTo = ResolvedTypeRefElement.newSciTypeFromSciClass((SciClass) e);
			if (sciTypeConvTo == null)
			{
				return false;
			}
			return ImplicitConversions.isExists(typeConvertFrom, sciTypeConvTo);
		}

		/// <summary>
		/// True when any non-null entry has the given qualified name; each non-null entry must
		/// derive from ResolvedTypeBase or the cast throws.
		/// </summary>
		private static bool isAnyType(IResolvedType[] types, String qualifiedNameOfTheType)
		{
			for (int i = 0; i < types.Length; i++)
			{
				IResolvedType t = types[i];
				if (t != null)
				{
					if (((ResolvedTypeBase) t).isTheSame(qualifiedNameOfTheType))
					{
						return true;
					}
				}
			}
			return false;
		}

		private bool __isArray()
		{
			return 2 == m_specialType;
		}

		private SciClass getObjectClass(SciProject r)
		{
			return resolveToPredefined("System.Object", r);
		}

		private SciClass getArrayClass(SciProject r)
		{
			return resolveToPredefined("System.Array", r);
		}

		private SciClass getDelegateClass(SciProject r)
		{
			return resolveToPredefined("System.Delegate", r);
		}

		/// <summary>
		/// Skips null and classes already present, so each class keeps the position of its first
		/// addition.
		/// </summary>
		private static void __addClass(java.util.ArrayList list, SciClass cl)
		{
			if ((null != cl) && (!(list.contains(cl))))
			{
				list.add(cl);
			}
		}

		/// <summary>
		/// Walks the extends list depth first and recursively, so the direct bases come before
		/// their own bases. Shared bases are added and walked only once.
		/// </summary>
		public static void addBaseTypes(java.util.ArrayList baseClasses, SciClass clazz)
		{
			SciInheritanceEnumeration classIe = clazz.getExtendsList().inheritances();
			while (classIe.hasMoreElements())
			{
				SciInheritance classInheritance = classIe.nextSciInheritance();
				SciElement classRe = classInheritance.getReferencedElement();
				// Unresolved inheritances and elements that are not classes are skipped.
				if ((null != classRe) && (classRe is SciClass) && !baseClasses.contains(classRe))
				{
					__addClass(baseClasses, (SciClass) classRe);
					addBaseTypes(baseClasses, (SciClass) classRe);
				}
			}
		}

		public static SciClass resolveToPredefined(String qnPredefined, SciProject sciProject)
		{
			return Resolver.resolveQaulifiedToPredefinedTypeClass(qnPredefined, sciProject);
		}

		/// <summary>
		/// Numeric means any simple type other than System.Boolean.
		/// </summary>
		public static bool isNumericType(String qn)
		{
			return ((CSharpLanguage.isSimpleType(qn)) && (!qn.Equals("System.Boolean")));
		}
	}
}
