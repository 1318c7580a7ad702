using System;
using com.tormera.openapi.sci;

namespace com.elrevia.sci.csharp.resolution
{
	/// <summary>
	/// A type that names a class, struct, interface, enum or delegate of the model, given either as
	/// a model type reference or as the class itself.
	/// </summary>
	public class ResolvedTypeRefElement : ResolvedTypeBase
	{
		private SciType m_type;
		private SciClass m_class;

		public ResolvedTypeRefElement(SciType type) : base(ResolvedTypeClassification_Fields.RAW_TYPE)
		{
			m_type = type;
		}

		public ResolvedTypeRefElement(SciClass classForType) : base(ResolvedTypeClassification_Fields.RAW_TYPE)
		{
			m_class = classForType;
		}

		/// <summary>
		/// A type reference to the class, built by the class's project; null for a null class.
		/// </summary>
		public static SciType newSciTypeFromSciClass(SciClass clazz)
		{
			if (clazz == null)
			{
				return null;
			}
			return ((SciObject) clazz).getProject().newTypeReference(clazz);
		}

		public override SciClass getReferencedClass()
		{
			if (m_class != null)
			{
				return m_class;
			}
			return m_type.getReferencedElement() as SciClass;
		}

		public override SciElement getReferencedElement()
		{
			return getReferencedClass();
		}

		private int getKind()
		{
			SciClass c = getReferencedClass();
			return c == null ? 0 : c.getKind();
		}

		public override String getQn()
		{
			SciClass c = getReferencedClass();
			return c == null ? null : c.getQualifiedName();
		}

		public override String getName()
		{
			SciClass c = getReferencedClass();
			return c == null ? null : c.getName();
		}

		public override bool isObject()
		{
			return "System.Object".Equals(getQn());
		}

		public override bool isTheSame(String qualifiedName)
		{
			return qualifiedName != null && qualifiedName.Equals(getQn());
		}

		public override bool isTheSame(SciType t)
		{
			if (t == null || t.isArray())
			{
				return false;
			}
			SciElement e = t.getReferencedElement();
			return e != null && e == getReferencedClass();
		}

		public override bool isClassOrInterfaceType()
		{
			return getKind() == SciClass_Kind.CLASS || getKind() == SciClass_Kind.INTERFACE;
		}

		public override bool isDelegateType()
		{
			return getKind() == SciClass_Kind.DELEGATE;
		}

		public override bool isClassType()
		{
			return getKind() == SciClass_Kind.CLASS;
		}

		public override bool isAbstract()
		{
			SciClass c = getReferencedClass();
			return c != null && c.hasProperty(SciElement_Property.ABSTRACT);
		}

		public override bool isClassOrStruct()
		{
			return getKind() == SciClass_Kind.CLASS || getKind() == SciClass_Kind.STRUCT;
		}

		public override bool isValueType()
		{
			return getKind() == SciClass_Kind.STRUCT || getKind() == SciClass_Kind.CONSTANTS;
		}

		public override bool isNumericType()
		{
			String qn = getQn();
			return qn != null && ResolvedTypeBase.isNumericType(qn);
		}

		public override bool isImplicitConversionExist(SciType typeConvertTo, SciSymTable symTable)
		{
			SciType from = m_type != null ? m_type : newSciTypeFromSciClass(m_class);
			if (from == null || typeConvertTo == null)
			{
				return false;
			}
			return ImplicitConversions.isExists(from, typeConvertTo);
		}

		public override SciType newExpressionType(SciExpression owner, SciScope scope, SciTypeFactory typeFactory, SciSymTable symTable)
		{
			if (m_type != null)
			{
				return typeFactory.newExpressionType(owner, scope, m_type);
			}
			return typeFactory.newExpressionType(owner, scope, (SciElement) m_class);
		}

		public override SciType newVariableType(SciVariable owner, SciTypeFactory typeFactory, SciSymTable symTable)
		{
			return typeFactory.newVariableType(owner, (SciElement) getReferencedClass());
		}
	}
}
