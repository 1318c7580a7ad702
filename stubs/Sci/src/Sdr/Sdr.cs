// Stand-in for the parts of the platform's .NET source-code model (Elrevia.SCI) that the sequence
// diagram round trip (Elrevia.Together.Sdr) reads while tracing a method body: if/try/catch/foreach parts,
// method bodies, parameters and signatures, declared elements, base types, statement kinds and the
// language helper (constructor initializers, primitive types, presentable member names).
namespace Elrevia.SCI
{
	using System.Collections;

	public partial interface SciModel
	{
		SciLanguageHelper GetLanguageHelper(string language);
	}
	public partial interface SciElement
	{
		string Language { get; }
	}
	public partial interface SciMember
	{
		string Signature { get; }
	}
	public partial interface SciMethod
	{
		SciCodeBlock Body { get; set; }
		SciParameterList ParameterList { get; }
	}
	public partial interface SciParameterList
	{
		IEnumerable Parameters { get; }
	}
	public partial interface SciExpressionList
	{
		IEnumerable Expressions { get; }
	}
	public partial interface SciScope
	{
		IEnumerable DeclaredElements { get; }
	}
	public partial interface SciInheritance : SciReference
	{
	}
	public partial interface SciIfStatement
	{
		SciStatement ThenStatement { get; }
		SciStatement ElseStatement { get; }
	}
	public partial interface SciTryStatement
	{
		SciStatement TryBlock { get; }
	}
	public partial interface SciCatchBlockStatement
	{
		SciVariable Parameter { get; }
	}
	public partial interface SciForeachStatement
	{
		SciVariable Parameter { get; }
	}
	public partial interface SciLanguageHelper
	{
		/// <summary>The calls a constructor makes before its body (: base(...) or : this(...)); null for none.</summary>
		SciExpressionList GetConstructorInitializerList(SciMethod constructor);
		bool IsPrimitiveType(string typeText);
		string ConvertMemberSignatureToPresentableForm(string signature, SciClass containingClass);
		string ConvertMemberQualifiedNameToPresentableForm(string qualifiedName);
	}

	/// <summary>A statement kind held as a value; it converts to and from the kind numbers.</summary>
	public partial class SciStatementKind
	{
		private int value;

		public static implicit operator SciStatementKind(int kind) { return new SciStatementKind { value = kind }; }
		public static implicit operator int(SciStatementKind kind) { return kind.value; }
	}
}

namespace com.tormera.openapi.sci.model
{
	using System.Collections;
	using System.Linq;
	using com.tormera.openapi.sci;

	public partial class SciModelImpl
	{
		Elrevia.SCI.SciLanguageHelper Elrevia.SCI.SciModel.GetLanguageHelper(string language) { return getLanguageHelper(language) as Elrevia.SCI.SciLanguageHelper; }
	}

	public partial class SciElementImpl
	{
		/// <summary>The language of the element's project: "vbnet" in a VB.NET one.</summary>
		public string Language { get { return project.isVisualBasic() ? "vbnet" : getLanguage(); } }
		public string Signature { get { return getSignature(); } }
		IEnumerable Elrevia.SCI.SciScope.DeclaredElements { get { return SciExpression.list(declaredElements()); } }
	}

	public partial class SciFileImpl
	{
		IEnumerable Elrevia.SCI.SciScope.DeclaredElements { get { return SciExpression.list(declaredElements()); } }
	}

	public partial class SciNamespaceDeclarationImpl
	{
		IEnumerable Elrevia.SCI.SciScope.DeclaredElements { get { return SciExpression.list(declaredElements()); } }
	}

	public partial class SciOperationImpl
	{
		Elrevia.SCI.SciCodeBlock Elrevia.SCI.SciMethod.Body { get { return (project.isVisualBasic() ? SciVisualBasicCode.body(project, syntax()) : getCodeBlock()) as Elrevia.SCI.SciCodeBlock; } set { SciSourceEdit.SetBody(project, syntax(), value.GetText()); } }
		Elrevia.SCI.SciParameterList Elrevia.SCI.SciMethod.ParameterList { get { return getParameterList() as Elrevia.SCI.SciParameterList; } }
	}

	public partial class SciParameterListImpl : Elrevia.SCI.SciParameterList
	{
		IEnumerable Elrevia.SCI.SciParameterList.Parameters { get { return SciExpression.list(parameters()); } }
	}

	public partial class SciInheritanceImpl : Elrevia.SCI.SciInheritance
	{
	}

	public partial class SciIfStatementImpl
	{
		Elrevia.SCI.SciStatement Elrevia.SCI.SciIfStatement.ThenStatement { get { return getThenStatement() as Elrevia.SCI.SciStatement; } }
		Elrevia.SCI.SciStatement Elrevia.SCI.SciIfStatement.ElseStatement { get { return getElseStatement() as Elrevia.SCI.SciStatement; } }
	}

	public partial class SciTryStatementImpl
	{
		Elrevia.SCI.SciStatement Elrevia.SCI.SciTryStatement.TryBlock { get { return getTryBlock() as Elrevia.SCI.SciStatement; } }
	}

	public partial class SciCatchBlockStatementImpl
	{
		Elrevia.SCI.SciVariable Elrevia.SCI.SciCatchBlockStatement.Parameter { get { return getParameter() as Elrevia.SCI.SciVariable; } }
	}

	public partial class SciForeachStatementImpl
	{
		Elrevia.SCI.SciVariable Elrevia.SCI.SciForeachStatement.Parameter { get { return getParameter() as Elrevia.SCI.SciVariable; } }
	}

	/// <summary>The expressions of a list, in order.</summary>
	public partial class SciInitializerList : Elrevia.SCI.SciExpressionList
	{
		private readonly IList expressions;

		public SciInitializerList(IList expressions) { this.expressions = expressions; }

		public IEnumerable Expressions { get { return expressions; } }
	}

	public partial class SciCSharpHelperImpl : Elrevia.SCI.SciLanguageHelper
	{
		private static readonly string[] primitives = {
			"bool", "byte", "sbyte", "char", "short", "ushort", "int", "uint", "long", "ulong", "float", "double", "decimal",
			"System.Boolean", "System.Byte", "System.SByte", "System.Char", "System.Int16", "System.UInt16", "System.Int32",
			"System.UInt32", "System.Int64", "System.UInt64", "System.Single", "System.Double", "System.Decimal" };

		private static readonly string[][] keywords = {
			new[] { "System.Boolean", "bool" }, new[] { "System.Byte", "byte" }, new[] { "System.SByte", "sbyte" },
			new[] { "System.Char", "char" }, new[] { "System.Int16", "short" }, new[] { "System.UInt16", "ushort" },
			new[] { "System.Int32", "int" }, new[] { "System.UInt32", "uint" }, new[] { "System.Int64", "long" },
			new[] { "System.UInt64", "ulong" }, new[] { "System.Single", "float" }, new[] { "System.Double", "double" },
			new[] { "System.Decimal", "decimal" }, new[] { "System.String", "string" }, new[] { "System.Object", "object" } };

		Elrevia.SCI.SciExpressionList Elrevia.SCI.SciLanguageHelper.GetConstructorInitializerList(Elrevia.SCI.SciMethod constructor)
		{
			SciOperation operation = constructor as SciOperation;
			SciExpression initializer = operation == null ? null : getConstructorInitializer(operation);
			return initializer == null ? null : new SciInitializerList(new ArrayList { initializer });
		}

		bool Elrevia.SCI.SciLanguageHelper.IsPrimitiveType(string typeText)
		{
			return typeText != null && primitives.Contains(typeText.Trim());
		}

		/// <summary>"M(System.Int32,System.String)" reads "M(int, string)".</summary>
		string Elrevia.SCI.SciLanguageHelper.ConvertMemberSignatureToPresentableForm(string signature, Elrevia.SCI.SciClass containingClass)
		{
			if (signature == null)
				return null;
			int open = signature.IndexOf('(');
			if (open < 0 || !signature.EndsWith(")"))
				return signature;
			string parameters = signature.Substring(open + 1, signature.Length - open - 2);
			if (parameters.Length == 0)
				return signature;
			string[] types = parameters.Split(',');
			for (int i = 0; i < types.Length; i++)
			{
				string type = types[i].Trim();
				foreach (string[] keyword in keywords)
				{
					if (type.StartsWith(keyword[0]) && (type.Length == keyword[0].Length || "[&*".IndexOf(type[keyword[0].Length]) >= 0))
					{
						type = keyword[1] + type.Substring(keyword[0].Length);
						break;
					}
				}
				types[i] = type;
			}
			return signature.Substring(0, open + 1) + string.Join(", ", types) + ")";
		}

		string Elrevia.SCI.SciLanguageHelper.ConvertMemberQualifiedNameToPresentableForm(string qualifiedName)
		{
			return qualifiedName;
		}
	}
}

namespace com.tormera.openapi.sci.model
{
	using System.Collections;

	public partial class SciClassPartImpl
	{
		IEnumerable Elrevia.SCI.SciScope.DeclaredElements { get { return ((Elrevia.SCI.SciScope)clazz).DeclaredElements; } }
	}
}

namespace com.tormera.openapi.sci.model
{
	/// <summary>An expression list (a for loop's incrementors) reads as its expressions, comma separated.</summary>
	public partial class SciExpressionListStatementImpl
	{
		public override string getText()
		{
			return string.Join(", ", System.Linq.Enumerable.Select(list, e => e.ToString()));
		}
	}
}
