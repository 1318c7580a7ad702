/*
 * Represents a predefined C# type known only by its qualified name, such as System.Int32 or
 * System.String. Each request for the referenced class or element resolves that name again in the
 * stored project through resolveToPredefined, and the type factory builds expression and variable
 * types from that class. System.String and System.Object are treated as class types, every other
 * name counts as a value type, and the numeric check uses the base class's name-based test.
 */
using System;
using com.elrevia.sci.csharp.resolution;
using com.tormera.openapi.sci;

namespace com.elrevia.sci.csharp.resolution
{
	public class ResolvedTypePredefined:ResolvedTypeBase
	{
		private String m_qn;
		private SciProject m_project;
		private SciScope m_scope;

		public ResolvedTypePredefined(String predefinedTypeQn, SciProject projectForPredefinedType, SciScope scopeFrom)
		{
			m_qn = predefinedTypeQn;
			m_project = projectForPredefinedType;
			m_scope = scopeFrom;
		}

		private SciClass getReferencedClass_()
		{
			return resolveToPredefined(m_qn, m_project);
		}

		public override bool isObject()
		{
			return (m_qn.Equals("System.Object"));
		}

		public override bool isTheSame(String qualifiedName)
		{
			return (m_qn.Equals(qualifiedName));
		}

		public override String getQn()
		{
			return m_qn;
		}

		public override bool isClassOrInterfaceType()
		{
			return isClassOrStruct();
		}

		public override SciClass getReferencedClass()
		{
			ResolvedTypePredefined this_ = this;
			return this_.getReferencedClass_();
		}

		public override String getName()
		{
			// Takes the text after the last dot, so System.Int32 gives Int32; a name without a dot
			// is returned whole.
			int indexOfDot = m_qn.LastIndexOf('.');
			if (-1 == indexOfDot)
			{
				return m_qn;
			}
			return m_qn.Substring(indexOfDot + 1);
		}

		public override SciElement getReferencedElement()
		{
			ResolvedTypePredefined this_ = this;
			return this_.getReferencedClass_();
		}

		/// <summary>
		/// True for the same type, for an implicit numeric conversion known to ImplicitConversions,
		/// or for System.String to System.Object; a null target or one without a referenced element
		/// gives false.
		/// </summary>
		public override bool isImplicitConversionExist(SciType typeConvertTo, SciSymTable symTable)
		{
			if (typeConvertTo == null)
			{
				return false;
			}
			SciElement seConvTo = typeConvertTo.getReferencedElement();
			if (seConvTo == null)
			{
				return false;
			}

			String qnConvTo = seConvTo.getQualifiedName();
			if (isTheSame(typeConvertTo) || ImplicitConversions.canImplicitNumericConversion(m_qn, qnConvTo) || ((m_qn.Equals("System.String")) && (qnConvTo.Equals("System.Object"))))
			{
				return true;
			}
			return false;
		}

		public override bool isTheSame(SciType t)
		{
			if (t == null)
			{
				return false;
			}
			SciElement e = t.getReferencedElement();
			if (e == null)
			{
				return false;
			}

			return m_qn.Equals(e.getQualifiedName());
		}

		/// <summary>
		/// Returns 0 whatever the base field holds; the parameterless base constructor used here
		/// leaves that field at 0 as well.
		/// </summary>
		public override int getClassification()
		{
			return 0;
		}

		public override bool isDelegateType()
		{
			return false;
		}

		public override bool isClassType()
		{
			return (m_qn.Equals("System.String") || isObject());
		}

		public override bool isAbstract()
		{
			return false;
		}

		public override bool isClassOrStruct()
		{
			return (m_qn.Equals("System.String") || isObject());
		}

		public override bool isValueType()
		{
			return (!(m_qn.Equals("System.String") || isObject()));
		}

		public override bool isNumericType()
		{
			return ResolvedTypeBase.isNumericType(m_qn);
		}

		public override SciType newExpressionType(SciExpression owner, SciScope scope, SciTypeFactory typeFactory, SciSymTable symTable)
		{
			ResolvedTypePredefined this_ = this;
			return typeFactory.newExpressionType(owner, scope, (SciElement) this_.getReferencedClass_());
		}

		public override SciType newVariableType(SciVariable owner, SciTypeFactory typeFactory, SciSymTable symTable)
		{
			ResolvedTypePredefined this_ = this;
			return typeFactory.newVariableType(owner, this_.getReferencedClass_());
		}
	}
}
