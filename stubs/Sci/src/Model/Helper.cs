// Stand-in for the platform's C# language helper: comments around an object (in VB.NET sources too), attribute sections,
// argument passing modes and constructor initializers, read from Roslyn syntax.
namespace com.tormera.openapi.sci.model
{
	using System.Collections;
	using System.Linq;
	using System.Text;
	using Microsoft.CodeAnalysis;
	using Microsoft.CodeAnalysis.CSharp;
	using Microsoft.CodeAnalysis.CSharp.Syntax;
	using com.tormera.openapi.sci;
	using com.tormera.openapi.sci.@enum;

	public partial class SciCSharpHelperImpl : SciCSharpHelper
	{
		internal static SyntaxNode syntaxOf(SciObject obj)
		{
			if (obj is SciElementImpl) return ((SciElementImpl)obj).syntax();
			if (obj is SciStatementImpl) return ((SciStatementImpl)obj).syntax;
			if (obj is SciExprImpl) return ((SciExprImpl)obj).core.syntax;
			if (obj is SciRefImpl) return ((SciRefImpl)obj).core.syntax;
			if (obj is SciMemberAccessImpl) return ((SciMemberAccessImpl)obj).core.syntax;
			if (obj is SciCallImpl) return ((SciCallImpl)obj).core.syntax;
			if (obj is SciNewImpl) return ((SciNewImpl)obj).core.syntax;
			if (obj is SciConstantImpl) return ((SciConstantImpl)obj).core.syntax;
			if (obj is SciAssignImpl) return ((SciAssignImpl)obj).core.syntax;
			if (obj is SciCastImpl) return ((SciCastImpl)obj).core.syntax;
			if (obj is SciTypeExprImpl) return ((SciTypeExprImpl)obj).core.syntax;
			if (obj is SciNamespaceDeclarationImpl) return ((SciNamespaceDeclarationImpl)obj).syntax;
			if (obj is SciDirectiveImpl) return ((SciDirectiveImpl)obj).syntax;
			return null;
		}

		internal static bool isComment(SyntaxTrivia t)
		{
			return t.IsKind(SyntaxKind.SingleLineCommentTrivia) || t.IsKind(SyntaxKind.MultiLineCommentTrivia)
				|| t.IsKind(SyntaxKind.SingleLineDocumentationCommentTrivia) || t.IsKind(SyntaxKind.MultiLineDocumentationCommentTrivia)
				|| t.Language == LanguageNames.VisualBasic && (t.RawKind == (int)Microsoft.CodeAnalysis.VisualBasic.SyntaxKind.CommentTrivia || t.RawKind == (int)Microsoft.CodeAnalysis.VisualBasic.SyntaxKind.DocumentationCommentTrivia);
		}

		private static bool isDocComment(SyntaxTrivia t)
		{
			return t.IsKind(SyntaxKind.SingleLineDocumentationCommentTrivia) || t.IsKind(SyntaxKind.MultiLineDocumentationCommentTrivia)
				|| t.Language == LanguageNames.VisualBasic && t.RawKind == (int)Microsoft.CodeAnalysis.VisualBasic.SyntaxKind.DocumentationCommentTrivia;
		}

		/// <summary>Whether the file's first token begins a type (a class, struct, interface, enum, delegate; in VB.NET a module too).</summary>
		private static bool opensWithType(SyntaxNode root)
		{
			SyntaxNode first = root.GetFirstToken().Parent;
			return first != null && first.AncestorsAndSelf().Any(a => a is BaseTypeDeclarationSyntax || a is DelegateDeclarationSyntax
				|| a is Microsoft.CodeAnalysis.VisualBasic.Syntax.TypeBlockSyntax || a is Microsoft.CodeAnalysis.VisualBasic.Syntax.EnumBlockSyntax || a is Microsoft.CodeAnalysis.VisualBasic.Syntax.DelegateStatementSyntax);
		}

		/// <summary>The comments just before the object's syntax (leading; for each variable of a field or field-like event,
		/// those before its declaration; where a doc comment stands last, that doc comment alone), or those of its file's comment list that
		/// start after it on the line where it ends (trailing, also past a closing ';'); of a file, those it starts with (but the doc comment
		/// of a type it opens with); null when there are none.</summary>
		public virtual SciComment getComment(SciObject obj, bool before)
		{
			SyntaxNode n = obj is SciFileImpl ? ((SciFileImpl)obj).tree.GetRoot() : syntaxOf(obj);
			if (n == null)
			{
				return null;
			}
			SyntaxTrivia[] comments;
			if (before || n.Parent == null)
			{
				if (n is VariableDeclaratorSyntax && n.Parent.Parent is BaseFieldDeclarationSyntax || n is Microsoft.CodeAnalysis.VisualBasic.Syntax.ModifiedIdentifierSyntax && n.Parent.Parent is Microsoft.CodeAnalysis.VisualBasic.Syntax.FieldDeclarationSyntax)
				{
					n = n.Parent.Parent;
				}
				comments = n.GetLeadingTrivia().Where(isComment).ToArray();
				int doc = comments.Length;
				while (doc > 0 && isDocComment(comments[doc - 1]))
				{
					doc--;
				}
				if (n.Parent != null && doc < comments.Length)
				{
					comments = comments.Skip(doc).ToArray();
				}
				else if (n.Parent == null && opensWithType(n))
				{
					comments = comments.Take(doc).ToArray();
				}
			}
			else
			{
				int lineEnd = n.SyntaxTree.GetText().Lines.GetLineFromPosition(n.Span.End).End;
				ArrayList after = new ArrayList();
				SciFileImpl file = ((SciProjectImpl)obj.getProject()).file(n.SyntaxTree);
				for (SciObjectEnumeration e = file == null ? new SciList(null) : file.comments(); e.hasMoreElements(); )
				{
					SciCommentImpl c = (SciCommentImpl)e.nextSciObject();
					if (c.start >= n.Span.End && c.start <= lineEnd)
					{
						after.AddRange(c.comments);
					}
				}
				comments = after.Cast<SyntaxTrivia>().ToArray();
			}
			if (comments.Length == 0)
			{
				return null;
			}
			return new SciCommentImpl((SciProjectImpl)obj.getProject(), n.SyntaxTree, comments);
		}

		public virtual SciNetAttributeSection getAttributeSection(SciObject obj, bool create)
		{
			MemberDeclarationSyntax m = syntaxOf(obj) as MemberDeclarationSyntax;
			if (m == null && obj is SciElementImpl)
			{
				SyntaxNode s = ((SciElementImpl)obj).syntax();
				m = s == null ? null : s.Parent?.Parent as MemberDeclarationSyntax;
			}
			if (m == null || m.AttributeLists.Count == 0)
			{
				return null;
			}
			return new SciNetAttributeSectionImpl((SciProjectImpl)obj.getProject(), m);
		}

		public virtual int getParameterPassingMode(SciExpression argument)
		{
			SyntaxNode n = syntaxOf(argument);
			ArgumentSyntax a = n == null ? null : n.Parent as ArgumentSyntax;
			if (a == null)
			{
				return SciNetHelper_Fields.PASS_BY_VALUE;
			}
			if (a.RefKindKeyword.IsKind(SyntaxKind.RefKeyword))
			{
				return SciNetHelper_Fields.PASS_BY_REF;
			}
			if (a.RefKindKeyword.IsKind(SyntaxKind.OutKeyword))
			{
				return SciNetHelper_Fields.PASS_OUT;
			}
			return SciNetHelper_Fields.PASS_BY_VALUE;
		}

		/// <summary>The call of : base(...) or : this(...) a constructor starts with; null when it has none.</summary>
		public virtual SciExpression getConstructorInitializer(SciOperation constructor)
		{
			ConstructorDeclarationSyntax c = ((SciElementImpl)constructor).syntax() as ConstructorDeclarationSyntax;
			if (c == null || c.Initializer == null)
			{
				return null;
			}
			return (SciExpression)((SciProjectImpl)constructor.getProject()).node(c.Initializer);
		}
	}

	public partial class SciCommentImpl : SciComment
	{
		private readonly SciProjectImpl project;
		private readonly SyntaxTree tree;
		internal readonly SyntaxTrivia[] comments;

		internal int start { get { return comments[0].SpanStart; } }

		internal SciCommentImpl(SciProjectImpl project, SyntaxTree tree, SyntaxTrivia[] comments)
		{
			this.project = project;
			this.tree = tree;
			this.comments = comments;
		}

		public virtual string getText()
		{
			return string.Join("\n", comments.Select(c => c.ToFullString().TrimEnd()));
		}

		/// <summary>The comment text without its markers (//, ///, /* */; VB.NET's ', ''') and leading blanks or stars of each line.</summary>
		public virtual string getContent()
		{
			StringBuilder sb = new StringBuilder();
			foreach (string raw in getText().Split('\n'))
			{
				string line = raw.Trim();
				if (line.StartsWith("///") || line.StartsWith("'''")) line = line.Substring(3);
				else if (line.StartsWith("'")) line = line.Substring(1);
				else if (line.StartsWith("//")) line = line.Substring(2);
				if (line.StartsWith("/*")) line = line.Substring(2);
				if (line.EndsWith("*/")) line = line.Substring(0, line.Length - 2);
				line = line.TrimStart('*').Trim();
				if (sb.Length > 0) sb.Append('\n');
				sb.Append(line);
			}
			return sb.ToString().Trim();
		}

		public virtual string getLanguage() { return "csharp"; }
		public virtual SciProject getProject() { return project; }
		public virtual SciTextPositions getPositions() { return new SciTextPositionsImpl(Location.Create(tree, Microsoft.CodeAnalysis.Text.TextSpan.FromBounds(comments[0].SpanStart, comments[comments.Length - 1].Span.End))); }
		public virtual SciFile getContainingFile() { return project.file(tree); }
		public virtual SciScope getContainingScope() { return null; }
	}

	public partial class SciNetAttributeSectionImpl : SciNetAttributeSection
	{
		private readonly SciProjectImpl project;
		private readonly MemberDeclarationSyntax member;

		internal SciNetAttributeSectionImpl(SciProjectImpl project, MemberDeclarationSyntax member)
		{
			this.project = project;
			this.member = member;
		}

		public virtual SciNetAttributeEnumeration attributes()
		{
			ArrayList list = new ArrayList();
			foreach (AttributeListSyntax l in member.AttributeLists)
			{
				foreach (AttributeSyntax a in l.Attributes)
				{
					list.Add(new SciNetAttributeImpl(project, a));
				}
			}
			return new SciList(list);
		}

		public virtual string getText() { return string.Join("", member.AttributeLists.Select(l => l.ToString())); }
		public virtual string getLanguage() { return "csharp"; }
		public virtual SciProject getProject() { return project; }
		public virtual SciTextPositions getPositions() { return new SciTextPositionsImpl(member.AttributeLists[0].GetLocation()); }
		public virtual SciFile getContainingFile() { return project.file(member.SyntaxTree); }
		public virtual SciScope getContainingScope() { return project.scopeOf(member); }
	}

	public partial class SciNetAttributeImpl : SciNetAttribute
	{
		private readonly SciProjectImpl project;
		private readonly AttributeSyntax attribute;

		internal SciNetAttributeImpl(SciProjectImpl project, AttributeSyntax attribute)
		{
			this.project = project;
			this.attribute = attribute;
		}

		public virtual SciExpressionList getArgumentList()
		{
			if (attribute.ArgumentList == null)
			{
				return null;
			}
			IList list = new ArrayList(attribute.ArgumentList.Arguments.Select(a => project.node(a.Expression)).ToList());
			return new SciExpressionListImpl(project, attribute.ArgumentList, list);
		}

		/// <summary>The attribute's class.</summary>
		public virtual SciElement getAttributeClassRef()
		{
			ISymbol ctor = project.semantic(attribute.SyntaxTree).GetSymbolInfo(attribute).Symbol;
			return ctor == null ? null : project.element(ctor.ContainingType);
		}

		public virtual string getText() { return attribute.ToString(); }
		public virtual string getLanguage() { return "csharp"; }
		public virtual SciProject getProject() { return project; }
		public virtual SciTextPositions getPositions() { return new SciTextPositionsImpl(attribute.GetLocation()); }
		public virtual SciFile getContainingFile() { return project.file(attribute.SyntaxTree); }
		public virtual SciScope getContainingScope() { return project.scopeOf(attribute); }
	}
}
