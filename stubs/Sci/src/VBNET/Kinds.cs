// Stands in for members of the source-code model (Elrevia.SCI) that the VB.NET module (LanguageSupport.VBNET) names.
namespace Elrevia.SCI
{
	public partial class SciElementKind
	{
		/// <summary>A VB.NET Module: a source module whose members are shared.</summary>
		public const int SOURCE_MODULE = 26;
	}
}

namespace Elrevia.SCI
{
	/// <summary>The Implements clause of a VB.NET member, as text.</summary>
	public partial interface SciInterfaceMemeberList
	{
		string GetText();
		bool CanSetText(string text);
		void SetText(string text);
	}

	/// <summary>The VB.NET language helper (the model's helper, which answers for VB.NET too).</summary>
	public partial interface SciVBNetHelper : SciLanguageHelper
	{
		SciInterfaceMemeberList GetInterfaceMemberList(SciMember member);
	}
}

namespace Elrevia.SCI
{
	/// <summary>Language modifiers of a source element that a performer reads and switches.</summary>
	public enum SciProperty
	{
		OVERLOADS, READ_ONLY, WRITE_ONLY, PARAMETRIZED_PROPERTY, INTERFACE_MEMBER_IMPLEMENTATION, WithEvents
	}

	/// <summary>
	/// The modifiers of one element: on or off. A modifier that the element's VB.NET declaration
	/// spells as a keyword is read from the source and written into it; any other is kept here.
	/// </summary>
	public partial class SciProperties
	{
		private readonly System.Collections.Hashtable m_values = new System.Collections.Hashtable();
		private readonly com.tormera.openapi.sci.model.SciElementImpl m_element;

		internal SciProperties(com.tormera.openapi.sci.model.SciElementImpl element) { m_element = element; }

		public bool this[SciProperty property]
		{
			get
			{
				bool? spelled = m_element.hasKeyword(property);
				object v = m_values[property];
				return spelled ?? (v != null && (bool)v);
			}
			set
			{
				if (!m_element.writeKeyword(property, value))
					m_values[property] = value;
			}
		}
	}

	public partial interface SciElement
	{
		SciProperties SciProperties { get; }
	}

	public partial interface SciClass
	{
		/// <summary>The qualified name of the namespace the class lies in.</summary>
		string Namespace { get; }
	}

	/// <summary>The Handles clause of a VB.NET method, as text.</summary>
	public partial interface SciEventList
	{
		string GetText();
		bool CanSetText(string text);
		void SetText(string text);
	}

	public partial interface SciVBNetHelper
	{
		SciEventList GetEventList(SciMethod method);
	}
}

namespace com.tormera.openapi.sci.model
{
	public partial class SciElementImpl
	{
		private Elrevia.SCI.SciProperties m_sciProperties;

		Elrevia.SCI.SciProperties Elrevia.SCI.SciElement.SciProperties { get { return m_sciProperties ?? (m_sciProperties = new Elrevia.SCI.SciProperties(this)); } }
	}

	public partial class SciClassImpl
	{
		string Elrevia.SCI.SciClass.Namespace { get { return getContainingNamespace().getQualifiedName(); } }
	}
}

namespace Elrevia.SCI
{
	public partial interface SciMethod
	{
		SciType ReturnType { get; }
	}

	/// <summary>The model is read from the sources and is not written back: no text or reference can be set.</summary>
	public partial interface SciParameterList
	{
		string Text { get; set; }
		bool CanSetText(string text);
	}

	public partial interface SciType
	{
		bool CanSetText(string text);
		void SetText(string text);
	}

	public partial interface SciReference
	{
		bool CanSetReferencedElement(SciElement element);
	}
}

namespace com.tormera.openapi.sci.model
{
	public partial class SciOperationImpl
	{
		Elrevia.SCI.SciType Elrevia.SCI.SciMethod.ReturnType { get { return getReturnType() as Elrevia.SCI.SciType; } }
	}

	public partial class SciParameterListImpl
	{
		string Elrevia.SCI.SciParameterList.Text { get { return getText(); } set { throw new System.NotSupportedException(); } }
		bool Elrevia.SCI.SciParameterList.CanSetText(string text) { return false; }
	}

	public partial class SciTypeImpl
	{
		bool Elrevia.SCI.SciType.CanSetText(string text) { return false; }
		void Elrevia.SCI.SciType.SetText(string text) { throw new System.NotSupportedException(); }
		bool Elrevia.SCI.SciReference.CanSetReferencedElement(Elrevia.SCI.SciElement element) { return false; }
	}

	public partial class SciRefImpl
	{
		bool Elrevia.SCI.SciReference.CanSetReferencedElement(Elrevia.SCI.SciElement element) { return false; }
	}
}

