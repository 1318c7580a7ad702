// Stand-in for the platform's source-code model interfaces (com.tormera.openapi.sci): the
// elements of a project (namespaces, classes, members, variables), its files and directives.
// Implemented over Roslyn in ../Model.
namespace com.tormera.openapi.sci
{
	using com.tormera.openapi.sci.@enum;

	public partial interface SciObject
	{
		string getText();
		string getLanguage();
		SciProject getProject();
		SciTextPositions getPositions();
		SciFile getContainingFile();
		SciScope getContainingScope();
	}

	public partial interface SciScope : SciObject
	{
		SciObjectEnumeration objects();
		SciElementEnumeration declaredElements();
	}

	public partial interface SciTextPositions
	{
		int getStartOffset();
		int getEndOffset();
		int getStartLine();
		int getStartColumn();
	}

	public partial interface SciElement : SciScope
	{
		int getKind();
		bool hasProperty(int property);
		string getName();
		string getQualifiedName();
		SciClass getContainingClass();
		SciNamespace getContainingNamespace();
	}

	public partial interface SciNamespace : SciElement
	{
		SciClassEnumeration classes();
		SciNamespaceEnumeration namespaces();
	}

	public partial interface SciInheritanceList : SciObject
	{
		SciInheritanceEnumeration inheritances();
	}

	public partial interface SciClass : SciElement
	{
		SciClassEnumeration classes();
		SciAttributeEnumeration attributes();
		SciOperationEnumeration operations();
		SciElementEnumeration members();
		SciInheritanceEnumeration inheritances();
		SciInheritanceList getExtendsList();
		SciInheritanceList getImplementsList();
	}

	public partial interface SciMember : SciElement
	{
		/// <summary>Name and parameter types, e.g. "M(System.Int32,System.String)"; other members: the name.</summary>
		string getSignature();
	}

	public partial interface SciVariable : SciElement
	{
		SciType getType();
		SciExpression getInitialValue();
	}

	/// <summary>A field (or an enum constant, or a field-like event).</summary>
	public partial interface SciAttribute : SciVariable, SciMember
	{
	}

	public partial interface SciParameter : SciVariable
	{
		SciElement getOwner();
	}

	public partial interface SciParameterList : SciObject
	{
		SciParameterEnumeration parameters();
	}

	public partial interface SciFunction : SciElement
	{
		SciParameterList getParameterList();
		SciType getReturnType();
		SciCodeBlock getCodeBlock();
	}

	public partial interface SciOperation : SciFunction, SciMember
	{
	}

	public partial interface SciDelegate : SciClass, SciFunction
	{
	}

	public partial interface SciCompoundMember : SciMember
	{
		SciType getType();
		SciAccessorEnumeration accessors();
	}

	public partial interface SciAccessor : SciElement
	{
		SciCompoundMember getContainingMember();
		SciParameter getParameter();
		SciCodeBlock getCodeBlock();
	}

	/// <summary>An initializer block (Java); C# sources have none.</summary>
	public partial interface SciInitializer : SciElement
	{
		SciCodeBlock getCodeBlock();
	}

	public partial interface SciReference : SciObject
	{
		SciElement getReferencedElement();
		string getReferenceText();
	}

	/// <summary>
	/// A type reference. getCanonicalText gives the fully qualified CLR name, with C# generic and rank
	/// suffixes: "System.Int32", "System.String[]", "System.Int32[,][]", "System.Void", "N.Outer.Inner".
	/// </summary>
	public partial interface SciType : SciReference
	{
		bool isNull();
		bool isVoid();
		bool isArray();
		string getCanonicalText();
	}

	public partial interface SciInheritance : SciReference
	{
	}

	public partial interface SciFile : SciScope
	{
		string getName();
		string getQualifiedName();
		SciClassEnumeration classes();
		/// <summary>The file's comments (SciComment) in text order.</summary>
		SciObjectEnumeration comments();
	}

	public partial interface SciNamespaceDeclaration : SciScope
	{
		SciNamespace getNamespace();
	}

	public partial interface SciDirective : SciObject
	{
		int getKind();
	}

	public partial interface SciUsingDirective : SciDirective, SciReference
	{
	}

	public partial interface SciAliasDirective : SciDirective, SciReference
	{
		string getName();
	}

	public partial interface SciComment : SciObject
	{
		string getContent();
	}

	public partial interface SciProject : SciScope
	{
		string getName();
		SciNamespace getRootNamespace();
		SciClass findClass(string qualifiedName);
		SciNamespace findNamespace(string qualifiedName);
		SciLanguageHelper getLanguageHelper();
		SciFileEnumeration files();
		/// <summary>The projects this one depends on.</summary>
		SciProjectEnumeration dependencies();
		/// <summary>A class of the project or of the framework it is built against.</summary>
		SciClass findKnownClass(string qualifiedName);
		/// <summary>A type reference to the class, not tied to any source text.</summary>
		SciType newTypeReference(SciClass clazz);
		/// <summary>An array type reference: the element type with C# rank specifiers such as "[]" or "[,][]".</summary>
		SciType newArrayTypeReference(SciType elementType, string dimensions);
	}

	public partial interface SciModel
	{
		SciProjectEnumeration projects();
		SciProjectEnumeration dependencies(SciProject project);
		SciLanguageHelper getLanguageHelper(string language);
	}

	public partial interface SciLanguageHelper
	{
		SciComment getComment(SciObject obj, bool before);
	}

	public partial interface SciNetHelper : SciLanguageHelper
	{
		SciNetAttributeSection getAttributeSection(SciObject obj, bool create);
		/// <summary>1 by value, 2 ref, 3 out (see SciNetHelper_Fields).</summary>
		int getParameterPassingMode(SciExpression argument);
	}

	public partial interface SciCSharpHelper : SciNetHelper
	{
		SciExpression getConstructorInitializer(SciOperation constructor);
	}

	public partial interface SciNetAttributeSection : SciObject
	{
		SciNetAttributeEnumeration attributes();
	}

	public partial interface SciNetAttribute : SciObject
	{
		SciExpressionList getArgumentList();
		SciElement getAttributeClassRef();
	}
}
