// Stand-in for the platform's source-code model: type references, inheritance references, files,
// namespace declarations and using/alias directives, over Roslyn syntax and symbols.
namespace com.tormera.openapi.sci.model
{
	using System.Collections;
	using System.Linq;
	using Microsoft.CodeAnalysis;
	using Microsoft.CodeAnalysis.CSharp.Syntax;
	using com.tormera.openapi.sci;
	using com.tormera.openapi.sci.@enum;

	/// <summary>A reference to a type: the type a variable, member or expression has, as written (when written) and as meant.</summary>
	public partial class SciTypeImpl : SciType
	{
		internal readonly SciProjectImpl project;
		internal readonly ITypeSymbol type;
		private readonly SyntaxNode syntax;
		private readonly bool nullType;

		internal static readonly SymbolDisplayFormat CanonicalFormat = new SymbolDisplayFormat(
			globalNamespaceStyle: SymbolDisplayGlobalNamespaceStyle.Omitted,
			typeQualificationStyle: SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces,
			genericsOptions: SymbolDisplayGenericsOptions.IncludeTypeParameters);

		/// <summary>A VB.NET type as VB writes it, a multi-dimensional array's rank too ("Double(,)").</summary>
		internal static readonly SymbolDisplayFormat VisualBasicFormat = SymbolDisplayFormat.VisualBasicErrorMessageFormat
			.RemoveMiscellaneousOptions(SymbolDisplayMiscellaneousOptions.UseAsterisksInMultiDimensionalArrays);

		internal SciTypeImpl(SciProjectImpl project, ITypeSymbol type, SyntaxNode syntax, bool nullType)
		{
			this.project = project;
			this.type = type;
			this.syntax = syntax;
			this.nullType = nullType;
		}

		internal static ITypeSymbol symbolOf(SciType t)
		{
			if (t is SciTypeImpl)
			{
				return ((SciTypeImpl)t).type;
			}
			if (t is SciTypeExprImpl)
			{
				return ((SciTypeExprImpl)t).typeSymbol();
			}
			SciElementImpl e = t == null ? null : t.getReferencedElement() as SciElementImpl;
			return e == null ? null : e.symbol as ITypeSymbol;
		}

		internal static ITypeSymbol elementTypeOf(ITypeSymbol t)
		{
			while (t is IArrayTypeSymbol || t is IPointerTypeSymbol)
			{
				t = t is IArrayTypeSymbol ? ((IArrayTypeSymbol)t).ElementType : ((IPointerTypeSymbol)t).PointedAtType;
			}
			return t;
		}

		/// <summary>The class (for arrays: of the innermost element type) the type names; null for the null type and type parameters.</summary>
		public virtual SciElement getReferencedElement()
		{
			ITypeSymbol t = elementTypeOf(type);
			return t is INamedTypeSymbol ? project.element(t) : null;
		}

		public virtual string getReferenceText()
		{
			return getText();
		}

		public virtual string getText()
		{
			if (nullType)
			{
				return "null";
			}
			return syntax != null ? syntax.ToString() : (type == null ? null : type.ToDisplayString(type.Language == LanguageNames.VisualBasic ? VisualBasicFormat : null));
		}

		/// <summary>The fully qualified CLR name, with C# generic and rank suffixes ("System.Int32", "System.Int32[,]").</summary>
		public virtual string getCanonicalText()
		{
			return type == null ? (nullType ? "null" : null) : type.ToDisplayString(CanonicalFormat);
		}

		public virtual bool isVoid()
		{
			return type != null && type.SpecialType == SpecialType.System_Void;
		}

		public virtual bool isNull()
		{
			return nullType;
		}

		public virtual bool isArray()
		{
			return type is IArrayTypeSymbol;
		}

		public virtual string getLanguage()
		{
			return "csharp";
		}

		public virtual SciProject getProject()
		{
			return project;
		}

		public virtual SciTextPositions getPositions()
		{
			return syntax == null ? null : new SciTextPositionsImpl(syntax.GetLocation());
		}

		public virtual SciFile getContainingFile()
		{
			return syntax == null ? null : project.file(syntax.SyntaxTree);
		}

		public virtual SciScope getContainingScope()
		{
			return syntax == null ? null : project.scopeOf(syntax);
		}

		public override string ToString()
		{
			return getCanonicalText();
		}
	}

	public partial class SciInheritanceImpl : SciTypeImpl, SciInheritance
	{
		internal SciInheritanceImpl(SciProjectImpl project, ITypeSymbol type, SyntaxNode syntax) : base(project, type, syntax, false)
		{
		}
	}

	public partial class SciFileImpl : SciFile
	{
		internal readonly SciProjectImpl project;
		internal readonly SyntaxTree tree;

		internal SciFileImpl(SciProjectImpl project, SyntaxTree tree)
		{
			this.project = project;
			this.tree = tree;
		}

		public virtual string getName()
		{
			return System.IO.Path.GetFileName(tree.FilePath);
		}

		public virtual string getQualifiedName()
		{
			return tree.FilePath;
		}

		/// <summary>The types declared in the file, at any namespace depth (nested types excluded).</summary>
		public virtual SciClassEnumeration classes()
		{
			ArrayList list = new ArrayList();
			foreach (SyntaxNode n in tree.GetRoot().DescendantNodes(d => d is CompilationUnitSyntax || d is BaseNamespaceDeclarationSyntax))
			{
				if ((n is BaseTypeDeclarationSyntax || n is DelegateDeclarationSyntax) && !(n.Parent is BaseTypeDeclarationSyntax))
				{
					SciElement e = project.declared(n);
					if (e != null && !list.Contains(e))
					{
						list.Add(e);
					}
				}
			}
			return new SciList(list);
		}

		public virtual SciObjectEnumeration objects()
		{
			return new SciList(SciNamespaceDeclarationImpl.contents(project, tree.GetRoot()));
		}

		private ArrayList commentList;

		/// <summary>One SciComment for each comment of the file, in text order.</summary>
		public virtual SciObjectEnumeration comments()
		{
			if (commentList == null)
			{
				commentList = new ArrayList(tree.GetRoot().DescendantTrivia().Where(SciCSharpHelperImpl.isComment).Select(t => new SciCommentImpl(project, tree, new[] { t })).ToList());
			}
			return new SciList(commentList);
		}

		public virtual SciElementEnumeration declaredElements()
		{
			return new SciList(SciNamespaceDeclarationImpl.contents(project, tree.GetRoot()).Cast<object>().Where(o => o is SciElement).ToList());
		}

		public virtual string getText()
		{
			return tree.GetText().ToString();
		}

		public virtual string getLanguage()
		{
			return "csharp";
		}

		public virtual SciProject getProject()
		{
			return project;
		}

		public virtual SciTextPositions getPositions()
		{
			return new SciTextPositionsImpl(tree.GetRoot().GetLocation());
		}

		public virtual SciFile getContainingFile()
		{
			return this;
		}

		public virtual SciScope getContainingScope()
		{
			return null;
		}

		public override string ToString()
		{
			return getQualifiedName();
		}
	}

	public partial class SciNamespaceDeclarationImpl : SciNamespaceDeclaration
	{
		internal readonly SciProjectImpl project;
		internal readonly BaseNamespaceDeclarationSyntax syntax;

		internal SciNamespaceDeclarationImpl(SciProjectImpl project, BaseNamespaceDeclarationSyntax syntax)
		{
			this.project = project;
			this.syntax = syntax;
		}

		/// <summary>Directives, then nested namespace declarations and the types declared, of a file or a namespace declaration.</summary>
		internal static IList contents(SciProjectImpl project, SyntaxNode container)
		{
			ArrayList list = new ArrayList();
			SyntaxList<UsingDirectiveSyntax> usings = container is CompilationUnitSyntax
				? ((CompilationUnitSyntax)container).Usings : ((BaseNamespaceDeclarationSyntax)container).Usings;
			SyntaxList<MemberDeclarationSyntax> members = container is CompilationUnitSyntax
				? ((CompilationUnitSyntax)container).Members : ((BaseNamespaceDeclarationSyntax)container).Members;
			foreach (UsingDirectiveSyntax u in usings)
			{
				list.Add(project.node(u));
			}
			foreach (MemberDeclarationSyntax m in members)
			{
				object o = m is BaseNamespaceDeclarationSyntax ? project.node(m) : (object)project.declared(m);
				if (o != null)
				{
					list.Add(o);
				}
			}
			return list;
		}

		public virtual SciNamespace getNamespace()
		{
			return (SciNamespace)project.declared(syntax);
		}

		public virtual SciObjectEnumeration objects()
		{
			return new SciList(contents(project, syntax));
		}

		public virtual SciElementEnumeration declaredElements()
		{
			return new SciList(contents(project, syntax).Cast<object>().Where(o => o is SciElement).ToList());
		}

		public virtual string getText()
		{
			return syntax.ToString();
		}

		public virtual string getLanguage()
		{
			return "csharp";
		}

		public virtual SciProject getProject()
		{
			return project;
		}

		public virtual SciTextPositions getPositions()
		{
			return new SciTextPositionsImpl(syntax.GetLocation());
		}

		public virtual SciFile getContainingFile()
		{
			return project.file(syntax.SyntaxTree);
		}

		public virtual SciScope getContainingScope()
		{
			return project.scopeOf(syntax);
		}
	}

	/// <summary>A using directive (a namespace) or a using alias directive (a namespace or a type).</summary>
	public partial class SciDirectiveImpl : SciUsingDirective, SciAliasDirective
	{
		internal readonly SciProjectImpl project;
		internal readonly UsingDirectiveSyntax syntax;

		internal SciDirectiveImpl(SciProjectImpl project, UsingDirectiveSyntax syntax)
		{
			this.project = project;
			this.syntax = syntax;
		}

		public virtual int getKind()
		{
			return syntax.Alias != null ? SciCSharpElement.ALIAS_DIRECTIVE : SciCSharpElement.USING_DIRECTIVE;
		}

		public virtual string getName()
		{
			return syntax.Alias != null ? syntax.Alias.Name.Identifier.ValueText : syntax.Name.ToString();
		}

		public virtual SciElement getReferencedElement()
		{
			return project.element(project.semantic(syntax.SyntaxTree).GetSymbolInfo(syntax.Name).Symbol);
		}

		public virtual string getReferenceText()
		{
			return syntax.Name.ToString();
		}

		public virtual string getText()
		{
			return syntax.ToString();
		}

		public virtual string getLanguage()
		{
			return "csharp";
		}

		public virtual SciProject getProject()
		{
			return project;
		}

		public virtual SciTextPositions getPositions()
		{
			return new SciTextPositionsImpl(syntax.GetLocation());
		}

		public virtual SciFile getContainingFile()
		{
			return project.file(syntax.SyntaxTree);
		}

		public virtual SciScope getContainingScope()
		{
			return project.scopeOf(syntax);
		}
	}

	public partial class SciElementImpl
	{
		/// <summary>
		/// Adds the using directives (VB.NET Imports), one a line, that a file lacks, each once, after its last one,
		/// else at its top: each file that declares the element as the sources it was read from had it and
		/// has not changed since, and for a type each file that named it there; the project's sources
		/// are then read again; a type's name qualified (Town.Goat) asks for none.
		/// </summary>
		void Elrevia.SCI.SciElement.Import(string usings)
		{
			System.Collections.Generic.List<SciSourceWriter.Change> changes = new System.Collections.Generic.List<SciSourceWriter.Change>();
			System.Collections.Generic.IEnumerable<SyntaxTree> declaring = symbol.DeclaringSyntaxReferences.Select(r => r.SyntaxTree).Where(t => System.IO.File.Exists(t.FilePath) && System.IO.File.ReadAllText(t.FilePath) == t.GetText().ToString());
			foreach (string path in declaring.Select(t => t.FilePath).Concat(TypeNames(symbol.Name).Where(c => !(symbol is INamedTypeSymbol) || !qualified(nameAt(c))).Select(c => c.Path)).Distinct().Where(System.IO.File.Exists))
			{
				string text = System.IO.File.ReadAllText(path), nl = System.Environment.NewLine;
				SyntaxNode root = project.isVisualBasic() ? Microsoft.CodeAnalysis.VisualBasic.VisualBasicSyntaxTree.ParseText(text).GetRoot() : Microsoft.CodeAnalysis.CSharp.CSharpSyntaxTree.ParseText(text).GetRoot();
				SyntaxNode[] directives = root.DescendantNodes(n => !(n is MemberDeclarationSyntax) || n is BaseNamespaceDeclarationSyntax).Where(n => n is UsingDirectiveSyntax || n is Microsoft.CodeAnalysis.VisualBasic.Syntax.ImportsStatementSyntax || n is Microsoft.CodeAnalysis.VisualBasic.Syntax.OptionStatementSyntax).ToArray();
				string lacking = string.Concat(usings.Split('\n').Select(u => u.Trim()).Distinct().Where(u => u.Length > 0 && !directives.Any(d => d.ToString() == u)).Select(u => u + nl));
				SyntaxNode last = root.ChildNodes().LastOrDefault(directives.Contains);
				if (lacking.Length > 0)
					changes.Add(new SciSourceWriter.Change(path, new Microsoft.CodeAnalysis.Text.TextSpan(last == null ? 0 : last.FullSpan.End, 0), last == null ? lacking + nl : lacking));
			}
			foreach (SciProjectImpl current in SciExpression.list(SciModelAccess.getModel().projects()))
				if (current.getName() == project.getName() && changes.Count > 0)
					SciSourceWriter.Write(current, changes);
		}

		/// <summary>The name a search of the sources as read found (TypeNames).</summary>
		private SyntaxNode nameAt(SciSourceWriter.Change found)
		{
			return project.compilation.SyntaxTrees.First(t => t.FilePath == found.Path).GetRoot().FindToken(found.Span.Start).Parent;
		}

		/// <summary>Whether the name is qualified (a namespace's, a type's or an alias's name before it).</summary>
		private static bool qualified(SyntaxNode name)
		{
			return (name.Parent is NameSyntax || name.Parent is MemberAccessExpressionSyntax || name.Parent is Microsoft.CodeAnalysis.VisualBasic.Syntax.NameSyntax || name.Parent is Microsoft.CodeAnalysis.VisualBasic.Syntax.MemberAccessExpressionSyntax) && name.Parent.ChildNodes().Last() == name;
		}
	}
}

namespace Elrevia.SCI
{
	public partial interface SciElement
	{
		/// <summary>Adds the using directives (Imports) given, one a line, to the files that declare the element, or name it where it is a type, and lack them.</summary>
		void Import(string usings);
	}
}
