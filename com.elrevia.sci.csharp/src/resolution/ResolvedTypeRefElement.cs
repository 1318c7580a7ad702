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

		/// <summary>
		/// t, the type of a member of generic (or of the generic delegate itself) reached through constructed, where t is
		/// one of generic's type parameters or an array of one, as the type argument constructed gives for it: T of List<T>
		/// through List<int> is System.Int32, T[] System.Int32[], TResult of Func<T, TResult> through Func<int, string>
		/// System.String. Any other t, or an argument that names no class of the project, comes back as it is.
		/// </summary>
		public static SciType typeArgumentFor(IResolvedType constructed, SciType t, SciClass generic)
		{
			if (!(constructed is ResolvedTypeRefElement) || ((ResolvedTypeRefElement) constructed).m_type == null || t == null || generic == null || generic != constructed.getReferencedElement() || t.getReferencedElement() != null)
			{
				return t;
			}
			SciProject project = ((SciObject) generic).getProject();
			String text = t.getCanonicalText();
			int rank = text.IndexOf('[');
			int index = InvocationExpressionResolver.typeArguments(project.newTypeReference(generic).getCanonicalText()).indexOf(rank < 0 ? text : text.Substring(0, rank));
			java.util.ArrayList arguments = InvocationExpressionResolver.typeArguments(((ResolvedTypeRefElement) constructed).m_type.getCanonicalText());
			SciClass argument = index < 0 || index >= arguments.size() ? null : project.findKnownClass((String) arguments.get(index));
			if (argument == null)
			{
				return t;
			}
			return rank < 0 ? project.newTypeReference(argument) : project.newArrayTypeReference(project.newTypeReference(argument), text.Substring(rank));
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
