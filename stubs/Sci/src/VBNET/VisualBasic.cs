// Stands in for the platform's source-code model of VB.NET projects: a project's .vb files read by
// Roslyn (Microsoft.CodeAnalysis.VisualBasic) into the same model as C# sources, and the modifiers of
// a member's declaration (Overloads, ReadOnly, WriteOnly, Default, WithEvents) read from its source
// and written into its source file; VB.NET code made from text (the code factory of "vbnet"), a
// declaration renamed (a type wherever the sources name it), removed and given its type, parameters
// and visibility in its source file, a type's bases written into its Inherits and Implements, a member's Implements clause read and written (the VB.NET language helper), and the
// statements and expressions of a method's body.
namespace com.tormera.openapi.sci
{
	using System.IO;
	using System.Linq;
	using com.tormera.openapi.sci.model;

	public static partial class SciModelAccess
	{
		/// <summary>Loads every .vb file under the folder (bin and obj left out) as one VB.NET project and makes it the current model.</summary>
		public static SciModel openVisualBasicFolder(string folder)
		{
			return openFolder(folder, "*.vb", openVisualBasicFiles);
		}

		internal static SciModel openVisualBasicFiles(string projectName, string[] paths)
		{
			SciModelImpl m = new SciModelImpl();
			m.addProject(new SciProjectImpl(m, projectName, paths.Select(p => Microsoft.CodeAnalysis.VisualBasic.VisualBasicSyntaxTree.ParseText(File.ReadAllText(p), path: Path.GetFullPath(p))).ToList()));
			model = m;
			return m;
		}
	}
}

namespace com.tormera.openapi.sci.model
{
	using System.Collections;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using Microsoft.CodeAnalysis;
	using Microsoft.CodeAnalysis.VisualBasic;
	using Microsoft.CodeAnalysis.VisualBasic.Syntax;
	using com.tormera.openapi.sci;
	using com.tormera.openapi.sci.@enum;

	public partial class SciProjectImpl
	{
		/// <summary>A VB.NET project of the parsed files, against the framework assemblies a C# project gets.</summary>
		internal SciProjectImpl(SciModelImpl model, string name, List<SyntaxTree> visualBasicTrees)
		{
			this.model = model;
			this.name = name;
			compilation = VisualBasicCompilation.Create(name, visualBasicTrees, FrameworkReferences(), new VisualBasicCompilationOptions(OutputKind.DynamicallyLinkedLibrary));
			foreach (SyntaxTree t in visualBasicTrees)
			{
				addFile(new SciVisualBasicFileImpl(this, t));
			}
		}

		/// <summary>The scope of a VB.NET node (a local's, a lambda's) in a method's or accessor's block: that method or accessor; none outside one.</summary>
		internal SciScope visualBasicScopeOf(SyntaxNode n)
		{
			MethodBlockBaseSyntax block = n.Ancestors().OfType<MethodBlockBaseSyntax>().FirstOrDefault(b => b.BlockStatement != n);
			return block == null ? null : declared(block.BlockStatement) as SciScope;
		}

		/// <summary>Whether the project's sources are VB.NET.</summary>
		internal bool isVisualBasic()
		{
			return compilation is VisualBasicCompilation;
		}
	}

	/// <summary>A .vb source file: its types are the classes, modules, structures, interfaces, enums and delegates it declares.</summary>
	internal class SciVisualBasicFileImpl : SciFileImpl
	{
		internal SciVisualBasicFileImpl(SciProjectImpl project, SyntaxTree tree) : base(project, tree)
		{
		}

		public override SciClassEnumeration classes()
		{
			ArrayList list = new ArrayList();
			foreach (SyntaxNode n in tree.GetRoot().DescendantNodes(d => d is CompilationUnitSyntax || d is NamespaceBlockSyntax))
			{
				SciElement e = n is TypeBlockSyntax || n is EnumBlockSyntax || n is DelegateStatementSyntax ? project.declared(n) : null;
				if (e != null && !list.Contains(e))
				{
					list.Add(e);
				}
			}
			return new SciList(list);
		}

		/// <summary>The namespace blocks and types the file declares at its top.</summary>
		public override SciObjectEnumeration objects()
		{
			return new SciList(SciVisualBasicNamespaceDeclarationImpl.contents(project, tree.GetRoot()));
		}
	}

	/// <summary>A VB.NET Namespace block: the namespace it declares, the namespace blocks and types it holds.</summary>
	internal partial class SciVisualBasicNamespaceDeclarationImpl : SciNamespaceDeclaration
	{
		private readonly SciProjectImpl project;
		private readonly NamespaceBlockSyntax block;

		internal SciVisualBasicNamespaceDeclarationImpl(SciProjectImpl project, NamespaceBlockSyntax block)
		{
			this.project = project;
			this.block = block;
		}

		internal static IList contents(SciProjectImpl project, SyntaxNode container)
		{
			ArrayList list = new ArrayList();
			foreach (SyntaxNode n in container.ChildNodes())
			{
				object o = n is NamespaceBlockSyntax ? new SciVisualBasicNamespaceDeclarationImpl(project, (NamespaceBlockSyntax)n)
					: n is TypeBlockSyntax || n is EnumBlockSyntax || n is DelegateStatementSyntax ? (object)project.declared(n) : null;
				if (o != null)
				{
					list.Add(o);
				}
			}
			return list;
		}

		public virtual SciNamespace getNamespace() { return (SciNamespace)project.declared(block.NamespaceStatement); }
		public virtual SciObjectEnumeration objects() { return new SciList(contents(project, block)); }
		public virtual SciElementEnumeration declaredElements() { return new SciList(contents(project, block).Cast<object>().Where(o => o is SciElement).ToList()); }
		public virtual string getText() { return block.ToString(); }
		public virtual string getLanguage() { return "vbnet"; }
		public virtual SciProject getProject() { return project; }
		public virtual SciTextPositions getPositions() { return new SciTextPositionsImpl(block.GetLocation()); }
		public virtual SciFile getContainingFile() { return project.file(block.SyntaxTree); }
		public virtual SciScope getContainingScope() { return null; }
	}

	public partial class SciElementImpl
	{
		private static SyntaxKind keywordOf(Elrevia.SCI.SciProperty property)
		{
			switch (property)
			{
				case Elrevia.SCI.SciProperty.OVERLOADS: return SyntaxKind.OverloadsKeyword;
				case Elrevia.SCI.SciProperty.READ_ONLY: return SyntaxKind.ReadOnlyKeyword;
				case Elrevia.SCI.SciProperty.WRITE_ONLY: return SyntaxKind.WriteOnlyKeyword;
				case Elrevia.SCI.SciProperty.PARAMETRIZED_PROPERTY: return SyntaxKind.DefaultKeyword;
				case Elrevia.SCI.SciProperty.WithEvents: return SyntaxKind.WithEventsKeyword;
			}
			return SyntaxKind.None;
		}

		/// <summary>The statement that carries the modifiers of a VB.NET member (field, method, property, event); null for anything else.</summary>
		private static SyntaxNode declaration(SyntaxNode n)
		{
			if (n is ModifiedIdentifierSyntax && n.Parent is VariableDeclaratorSyntax)
				n = n.Parent.Parent;
			if (n is MethodBlockBaseSyntax)
				n = ((MethodBlockBaseSyntax)n).BlockStatement;
			if (n is PropertyBlockSyntax)
				n = ((PropertyBlockSyntax)n).PropertyStatement;
			return n is MethodBaseSyntax || n is FieldDeclarationSyntax ? n : null;
		}

		private static SyntaxTokenList modifiers(SyntaxNode declaration)
		{
			return declaration is FieldDeclarationSyntax ? ((FieldDeclarationSyntax)declaration).Modifiers : ((MethodBaseSyntax)declaration).Modifiers;
		}

		/// <summary>Whether the member's declaration spells the modifier; null where the modifier is no keyword of the declaration.</summary>
		internal bool? hasKeyword(Elrevia.SCI.SciProperty property)
		{
			SyntaxNode d = declaration(syntax());
			SyntaxKind keyword = keywordOf(property);
			if (d == null || keyword == SyntaxKind.None)
			{
				return null;
			}
			return modifiers(d).Any(keyword);
		}

		/// <summary>
		/// Adds the modifier's keyword after the declaration's modifiers, or takes it out, in the source
		/// file as it is now (the declaration found again by its place), and reads the project again.
		/// A property made ReadOnly loses its Set, one made WriteOnly its Get, and one that is no longer
		/// either gets the one it lacks, empty, as VB.NET requires. False where the modifier is no
		/// keyword of the declaration.
		/// </summary>
		internal bool writeKeyword(Elrevia.SCI.SciProperty property, bool value)
		{
			bool? has = hasKeyword(property);
			if (has == null || has == value)
			{
				return has != null;
			}
			SyntaxNode d = declaration(syntax());
			string path = d.SyntaxTree.FilePath;
			string text = File.ReadAllText(path);
			SyntaxNode current = SciSourceEdit.FindAgain(d, text);
			PropertyBlockSyntax block = current.Parent as PropertyBlockSyntax;
			if (block != null && (property == Elrevia.SCI.SciProperty.READ_ONLY || property == Elrevia.SCI.SciProperty.WRITE_ONLY))
			{
				string accessor = property == Elrevia.SCI.SciProperty.READ_ONLY ? "Set" : "Get", indent = block.EndPropertyStatement.GetLeadingTrivia().ToString() + "    ";
				AccessorBlockSyntax spelled = block.Accessors.FirstOrDefault(a => a.IsKind(accessor == "Set" ? SyntaxKind.SetAccessorBlock : SyntaxKind.GetAccessorBlock));
				if (value && spelled != null)
					text = text.Remove(spelled.FullSpan.Start, spelled.FullSpan.Length);
				else if (!value && spelled == null)
					text = text.Insert(block.EndPropertyStatement.FullSpan.Start, indent + accessor + System.Environment.NewLine + indent + "End " + accessor + System.Environment.NewLine);
			}
			SyntaxTokenList tokens = modifiers(current);
			SyntaxKind keyword = keywordOf(property);
			if (value && tokens.Count > 0)
			{
				text = text.Insert(tokens.Last().Span.End, " " + SyntaxFacts.GetText(keyword));
			}
			else if (value)
			{
				text = text.Insert(current.ChildTokens().First().SpanStart, SyntaxFacts.GetText(keyword) + " ");
			}
			else
			{
				SyntaxToken token = tokens.First(t => t.IsKind(keyword));
				text = text.Remove(token.SpanStart, token.FullSpan.End - token.SpanStart);
			}
			SciSourceWriter.WriteText(path, text);
			SciModelAccess.reopen(project);
			return true;
		}
	}
}

namespace com.tormera.openapi.sci.model
{
	using System.Collections.Generic;
	using System.Linq;
	using Microsoft.CodeAnalysis;
	using Microsoft.CodeAnalysis.Text;
	using Microsoft.CodeAnalysis.VisualBasic;
	using Microsoft.CodeAnalysis.VisualBasic.Syntax;

	/// <summary>
	/// Makes VB.NET code from text: the text is parsed on its own (a member inside a class, or an
	/// interface for an interface's member, of its own), outside the open model.
	/// </summary>
	internal class SciVisualBasicTextFactory : Elrevia.SCI.SciGenericFactory
	{
		private static SciProjectImpl Parse(string text)
		{
			return new SciProjectImpl(new SciModelImpl(), "template", new List<SyntaxTree> { VisualBasicSyntaxTree.ParseText(text) });
		}

		public Elrevia.SCI.SciClass NewClass(string text)
		{
			java.util.Enumeration files = Parse(text).files();
			while (files.hasMoreElements())
				for (java.util.Enumeration classes = ((SciFile)files.nextElement()).classes(); classes.hasMoreElements(); )
					return classes.nextElement() as Elrevia.SCI.SciClass;
			return null;
		}

		public Elrevia.SCI.SciMember NewMember(string text, Elrevia.SCI.SciClass container)
		{
			TypeKind containerKind = container is SciClassImpl ? ((INamedTypeSymbol)((SciClassImpl)container).symbol).TypeKind : TypeKind.Class;
			string kind = containerKind == TypeKind.Interface ? "Interface" : containerKind == TypeKind.Enum ? "Enum" : "Class", nl = System.Environment.NewLine;
			Elrevia.SCI.SciClass holder = ((Elrevia.SCI.SciProject)Parse(kind + " SciTextMember" + nl + text + nl + "End " + kind)).FindClass("SciTextMember");
			if (holder != null)
				foreach (object member in holder.Members)
					if (member is Elrevia.SCI.SciMember && ((Elrevia.SCI.SciElement)member).Positions != null)
						return (Elrevia.SCI.SciMember)member;
			return null;
		}

		/// <summary>The text as the statements of a Sub of its own; no accessor is made from VB.NET text.</summary>
		public Elrevia.SCI.SciCodeBlock NewCodeBlock(string text)
		{
			string nl = System.Environment.NewLine;
			SciProjectImpl holder = Parse("Class SciTextBlock" + nl + "Sub SciTextBlock()" + nl + text.TrimEnd() + nl + "End Sub" + nl + "End Class");
			MethodBlockBaseSyntax block = holder.compilation.SyntaxTrees.Single().GetRoot().DescendantNodes().OfType<MethodBlockBaseSyntax>().FirstOrDefault();
			return block == null || block.ContainsDiagnostics ? null : new SciVisualBasicBlockImpl(holder, block);
		}

		public Elrevia.SCI.SciAccessor NewAccessor(string text)
		{
			return null;
		}
	}

	public partial class SciAccessorImpl
	{
		/// <summary>A VB.NET accessor's text is its block, from Get (Set, AddHandler, ...) to its End line, as a C# accessor's is its declaration with its body.</summary>
		public override string getText()
		{
			SyntaxNode s = syntax();
			return s != null && s.Parent is AccessorBlockSyntax ? s.Parent.ToString() : base.getText();
		}
	}

	public partial class SciElementImpl
	{
		/// <summary>
		/// The element's whole declaration: in VB.NET the block of a type, method, property, event or
		/// namespace, and a field's declaration where it declares the field alone; else its syntax.
		/// </summary>
		internal SyntaxNode block()
		{
			return blockOf(syntax());
		}

		private static SyntaxNode blockOf(SyntaxNode n)
		{
			if (n is ModifiedIdentifierSyntax && n.Parent is VariableDeclaratorSyntax && ((VariableDeclaratorSyntax)n.Parent).Names.Count == 1 && ((FieldDeclarationSyntax)n.Parent.Parent).Declarators.Count == 1)
				return n.Parent.Parent;
			return n != null && n.Parent != null && n.Parent.ChildNodes().First() == n && (n.Parent is TypeBlockSyntax || n.Parent is EnumBlockSyntax || n.Parent is MethodBlockBaseSyntax || n.Parent is PropertyBlockSyntax || n.Parent is EventBlockSyntax || n.Parent is NamespaceBlockSyntax) ? n.Parent : n;
		}

		/// <summary>The VB.NET name of the declaration: a type's, member's or field's identifier, of a namespace the part of its name that stands for it; none of a constructor.</summary>
		private SyntaxToken? nameToken(SyntaxNode n)
		{
			if (n is NamespaceStatementSyntax)
			{
				int outer = n.Parent.Ancestors().OfType<NamespaceBlockSyntax>().Sum(a => a.NamespaceStatement.Name.DescendantNodesAndSelf().OfType<IdentifierNameSyntax>().Count());
				return ((NamespaceStatementSyntax)n).Name.DescendantNodesAndSelf().OfType<IdentifierNameSyntax>().ElementAt(symbol.ToDisplayString().Split('.').Length - outer - 1).Identifier;
			}
			if (n is TypeStatementSyntax) return ((TypeStatementSyntax)n).Identifier;
			if (n is EnumStatementSyntax) return ((EnumStatementSyntax)n).Identifier;
			if (n is DelegateStatementSyntax) return ((DelegateStatementSyntax)n).Identifier;
			if (n is MethodStatementSyntax) return ((MethodStatementSyntax)n).Identifier;
			if (n is PropertyStatementSyntax) return ((PropertyStatementSyntax)n).Identifier;
			if (n is EventStatementSyntax) return ((EventStatementSyntax)n).Identifier;
			if (n is ModifiedIdentifierSyntax) return ((ModifiedIdentifierSyntax)n).Identifier;
			if (n is EnumMemberDeclarationSyntax) return ((EnumMemberDeclarationSyntax)n).Identifier;
			return null;
		}

		/// <summary>A VB.NET declaration's name where it is declared (each part of a Partial type), to be renamed as a C# one is.</summary>
		internal List<SciSourceWriter.Change> renameVisualBasic(string name)
		{
			List<SciSourceWriter.Change> changes = new List<SciSourceWriter.Change>();
			foreach (SyntaxReference r in symbol.DeclaringSyntaxReferences)
			{
				SyntaxToken? token = nameToken(r.GetSyntax());
				if (token != null)
					changes.Add(new SciSourceWriter.Change(token.Value.SyntaxTree.FilePath, token.Value.Span, name));
			}
			return changes;
		}

		/// <summary>A VB.NET declaration taken out of its file, with its block (spanOf); an interface's member also out of the Implements clauses naming it (a clause naming no other with it).</summary>
		internal void removeVisualBasic()
		{
			List<SciSourceWriter.Change> changes = new List<SciSourceWriter.Change>();
			foreach (SyntaxReference r in symbol.DeclaringSyntaxReferences)
			{
				SyntaxNode node = blockOf(r.GetSyntax());
				changes.Add(new SciSourceWriter.Change(node.SyntaxTree.FilePath, spanOf(node), ""));
			}
			if (symbol.ContainingType != null && symbol.ContainingType.TypeKind == TypeKind.Interface)
				dropImplemented(project.compilation.SyntaxTrees.SelectMany(t => t.GetRoot().DescendantNodes().OfType<ImplementsClauseSyntax>()), n => symbol.Equals(project.semantic(n.SyntaxTree).GetSymbolInfo(n).Symbol?.OriginalDefinition), changes);
			SciSourceWriter.Write(project, changes);
		}

		/// <summary>The names the clauses implement that are dropped, out of them: a clause naming none else with them goes with its Implements.</summary>
		internal static void dropImplemented(IEnumerable<ImplementsClauseSyntax> clauses, System.Func<QualifiedNameSyntax, bool> dropped, List<SciSourceWriter.Change> changes)
		{
			foreach (ImplementsClauseSyntax clause in clauses)
			{
				List<QualifiedNameSyntax> kept = clause.InterfaceMembers.Where(n => !dropped(n)).ToList();
				if (kept.Count < clause.InterfaceMembers.Count)
					changes.Add(new SciSourceWriter.Change(clause.SyntaxTree.FilePath, TextSpan.FromBounds(clause.GetFirstToken().GetPreviousToken().Span.End, clause.Span.End), kept.Count == 0 ? "" : " Implements " + string.Join(", ", kept)));
			}
		}

		/// <summary>The text a VB.NET declaration (its block) is moved as: a field among others in a declaration of its own, a member without its Implements clause.</summary>
		internal static string movedText(SyntaxNode node)
		{
			VariableDeclaratorSyntax declarator = node is ModifiedIdentifierSyntax ? (VariableDeclaratorSyntax)node.Parent : null;
			if (declarator != null)
				node = ((FieldDeclarationSyntax)declarator.Parent).WithDeclarators(SyntaxFactory.SingletonSeparatedList(declarator.WithNames(SyntaxFactory.SingletonSeparatedList(((ModifiedIdentifierSyntax)node).WithTrailingTrivia(declarator.Names.Last().GetTrailingTrivia())))));
			return node is TypeBlockSyntax ? node.ToFullString() : node.RemoveNodes(node.DescendantNodes().OfType<ImplementsClauseSyntax>(), SyntaxRemoveOptions.KeepEndOfLine).ToFullString();
		}

		private static readonly string[] s_visibilities = { "public", "Public", "private", "Private", "protected", "Protected", "internal", "Friend", "protected internal", "Protected Friend" };

		/// <summary>
		/// A VB.NET declaration takes what the model sets, as a C# one does: its type (the As clause, of a
		/// property its Set's value too; of a method or delegate, "Void" makes it a Sub and any other type
		/// a Function, as "$issubroutine" does), its parameters and its visibility (Public, Private,
		/// Protected, Friend, Protected Friend) and its modifiers as VB.NET spells them (of a type MustInherit
		/// and NotInheritable; of a member MustOverride, which takes the body and its End with it, Overrides,
		/// both in the place of Overridable, Overrides in the place of Shadows too, NotOverridable, Shared (of
		/// a Sub New in the place of its visibility, which a Shared Sub New does not take),
		/// Shadows and Overridable, which a MustOverride or Overrides member does not take; of a field Const,
		/// in the place of Shared, which a Const does not take, and ReadOnly), and of a type its bases as written
		/// (ExtendsText its Inherits statement, ImplementsText its Implements statement; none where empty).
		/// </summary>
		internal void declareVisualBasic(string property, string value)
		{
			SyntaxNode node = syntax();
			string[] words = property == "$abstract" ? new[] { "MustInherit", "MustOverride" } : property == "Sealed" ? new[] { "NotInheritable", "NotOverridable" } : property == "Static" ? new[] { null, "Shared" } : property == "Override" ? new[] { null, "Overrides" } : property == "Virtual" ? new[] { null, "Overridable" } : property == "New" ? new[] { null, "Shadows" }
				: property == "Const" ? new[] { null, "Const" } : property == "ReadOnlyModifier" ? new[] { null, "ReadOnly" } : null;
			if (node == null || (value == null && words == null && property != "ExtendsText" && property != "ImplementsText"))
				return;
			string path = node.SyntaxTree.FilePath;
			List<SciSourceWriter.Change> changes = new List<SciSourceWriter.Change>();
			MethodBaseSyntax method = node as MethodBaseSyntax;
			SyntaxNode statement = node is ModifiedIdentifierSyntax ? node.Parent.Parent : node;
			SyntaxTokenList modifiers = statement is FieldDeclarationSyntax ? ((FieldDeclarationSyntax)statement).Modifiers : statement is MethodBaseSyntax ? ((MethodBaseSyntax)statement).Modifiers
				: statement is TypeStatementSyntax ? ((TypeStatementSyntax)statement).Modifiers : statement is EnumStatementSyntax ? ((EnumStatementSyntax)statement).Modifiers : default(SyntaxTokenList);
			if (property == "$issubroutine")
			{
				bool sub = method != null && method.DeclarationKeyword.IsKind(SyntaxKind.SubKeyword);
				property = "TypeName";
				value = bool.TrueString.Equals(value) ? "Void" : sub ? "Integer" : null;
			}
			if (property == "TypeName" && value != null)
			{
				bool makeSub = value.Equals("void", System.StringComparison.OrdinalIgnoreCase);
				SimpleAsClauseSyntax asClause = node is ModifiedIdentifierSyntax ? ((VariableDeclaratorSyntax)node.Parent).AsClause as SimpleAsClauseSyntax
					: node is MethodStatementSyntax ? ((MethodStatementSyntax)node).AsClause : node is DelegateStatementSyntax ? ((DelegateStatementSyntax)node).AsClause
					: node is PropertyStatementSyntax ? ((PropertyStatementSyntax)node).AsClause as SimpleAsClauseSyntax : node is EventStatementSyntax ? ((EventStatementSyntax)node).AsClause : null;
				bool callable = node is MethodStatementSyntax || node is DelegateStatementSyntax;
				SyntaxToken keyword = callable ? method.DeclarationKeyword : default(SyntaxToken);
				if (callable && makeSub != keyword.IsKind(SyntaxKind.SubKeyword))
				{
					changes.Add(new SciSourceWriter.Change(path, keyword.Span, makeSub ? "Sub" : "Function"));
					MethodBlockSyntax methodBlock = node.Parent as MethodBlockSyntax;
					if (methodBlock != null)
						changes.Add(new SciSourceWriter.Change(path, methodBlock.EndBlockStatement.BlockKeyword.Span, makeSub ? "Sub" : "Function"));
				}
				// What of a type VB.NET does not read (C#'s List<int>, int[]) stands skipped after it, and goes with it.
				int typeEnd = asClause == null ? 0 : asClause.GetTrailingTrivia().Where(t => t.IsKind(SyntaxKind.SkippedTokensTrivia)).Select(t => t.Span.End).DefaultIfEmpty(asClause.Span.End).Max();
				if (asClause != null)
					changes.Add(new SciSourceWriter.Change(path, TextSpan.FromBounds(callable && makeSub ? asClause.GetFirstToken().GetPreviousToken().Span.End : asClause.Type.SpanStart, typeEnd), callable && makeSub ? "" : value));
				else if (!makeSub && (node is ModifiedIdentifierSyntax || node is PropertyStatementSyntax || callable))
				{
					SyntaxNode list = node is ModifiedIdentifierSyntax ? null : method.ParameterList;
					int end = list != null ? list.Span.End : node is ModifiedIdentifierSyntax ? node.Span.End : nameToken(node).Value.Span.End;
					changes.Add(new SciSourceWriter.Change(path, new TextSpan(end, 0), " As " + value));
				}
				PropertyBlockSyntax propertyBlock = node.Parent as PropertyBlockSyntax;
				foreach (AccessorBlockSyntax accessor in propertyBlock == null ? Enumerable.Empty<AccessorBlockSyntax>() : propertyBlock.Accessors)
					if (accessor.IsKind(SyntaxKind.SetAccessorBlock) && accessor.AccessorStatement.ParameterList != null && accessor.AccessorStatement.ParameterList.Parameters.Count == 1 && accessor.AccessorStatement.ParameterList.Parameters[0].AsClause != null)
						changes.Add(new SciSourceWriter.Change(path, accessor.AccessorStatement.ParameterList.Parameters[0].AsClause.Type.Span, value));
			}
			else if (property == "Params" && method != null)
			{
				if (method.ParameterList != null)
					changes.Add(new SciSourceWriter.Change(path, TextSpan.FromBounds(method.ParameterList.OpenParenToken.Span.End, method.ParameterList.CloseParenToken.SpanStart), value));
				else if (nameToken(node) != null)
					changes.Add(new SciSourceWriter.Change(path, new TextSpan(nameToken(node).Value.Span.End, 0), "(" + value + ")"));
			}
			else if (words != null && words[statement is TypeStatementSyntax ? 0 : 1] != null && (statement is FieldDeclarationSyntax || statement is MethodBaseSyntax || statement is TypeStatementSyntax)
				&& !(property == "$abstract" && (statement is InterfaceStatementSyntax || statement.Parent is InterfaceBlockSyntax)) && !(property == "Virtual" && (modifiers.Any(SyntaxKind.MustOverrideKeyword) || modifiers.Any(SyntaxKind.OverridesKeyword))) && !(property == "Static" && modifiers.Any(SyntaxKind.ConstKeyword)))
			{
				string word = words[statement is TypeStatementSyntax ? 0 : 1];
				SyntaxToken modifier = modifiers.FirstOrDefault(m => m.IsKind(SyntaxFacts.GetKeywordKind(word)));
				// A Const, which is Shared already, takes the place of Shared; Shared, the place of a Sub New's access modifiers.
				bool constructor = property == "Static" && statement is SubNewStatementSyntax;
				SyntaxToken overridable = property == "$abstract" || property == "Override" ? modifiers.FirstOrDefault(m => m.IsKind(SyntaxKind.OverridableKeyword) || (property == "Override" && m.IsKind(SyntaxKind.ShadowsKeyword)))
					: property == "Const" ? modifiers.FirstOrDefault(m => m.IsKind(SyntaxKind.SharedKeyword)) : constructor ? modifiers.FirstOrDefault(m => SyntaxFacts.IsAccessibilityModifier(m.Kind())) : default(SyntaxToken);
				SyntaxNode body = node.Parent is MethodBlockBaseSyntax || node.Parent is PropertyBlockSyntax ? node.Parent : null;
				if (bool.TrueString.Equals(value) && modifier.RawKind == 0)
				{
					changes.Add(overridable.RawKind != 0 ? new SciSourceWriter.Change(path, overridable.Span, word) : modifiers.Count > 0 ? new SciSourceWriter.Change(path, new TextSpan(modifiers.Last().Span.End, 0), " " + word)
						: new SciSourceWriter.Change(path, new TextSpan(statement.ChildTokens().First().SpanStart, 0), word + " "));
					foreach (SyntaxToken other in property == "Override" ? modifiers.Where(m => m != overridable && (m.IsKind(SyntaxKind.OverridableKeyword) || m.IsKind(SyntaxKind.ShadowsKeyword)))
						: constructor ? modifiers.Where(m => m != overridable && SyntaxFacts.IsAccessibilityModifier(m.Kind())) : Enumerable.Empty<SyntaxToken>())
						changes.Add(new SciSourceWriter.Change(path, TextSpan.FromBounds(other.SpanStart, other.GetNextToken().SpanStart), ""));
					if (property == "$abstract" && body != null)
						changes.Add(new SciSourceWriter.Change(path, TextSpan.FromBounds(node.Span.End, body.Span.End), ""));
				}
				else if (!bool.TrueString.Equals(value) && modifier.RawKind != 0)
				{
					changes.Add(new SciSourceWriter.Change(path, TextSpan.FromBounds(modifier.SpanStart, modifier.GetNextToken().SpanStart), ""));
					if (property == "$abstract" && body == null && node is MethodStatementSyntax)
						changes.Add(new SciSourceWriter.Change(path, new TextSpan(node.Span.End, 0), System.Environment.NewLine + node.GetLeadingTrivia().LastOrDefault(t => t.IsKind(SyntaxKind.WhitespaceTrivia)).ToString() + "End " + method.DeclarationKeyword.Text));
				}
			}
			else if ((property == "ExtendsText" || property == "ImplementsText") && node.Parent is TypeBlockSyntax)
			{
				TypeBlockSyntax block = (TypeBlockSyntax)node.Parent;
				List<SyntaxNode> statements = property == "ExtendsText" ? block.Inherits.Cast<SyntaxNode>().ToList() : block.Implements.Cast<SyntaxNode>().ToList();
				string text = string.IsNullOrEmpty(value) ? "" : (property == "ExtendsText" ? "Inherits " : "Implements ") + value;
				for (int i = 0; i < statements.Count; i++)
					changes.Add(new SciSourceWriter.Change(path, i == 0 && text.Length > 0 ? statements[i].Span : statements[i].FullSpan, i == 0 ? text : ""));
				if (statements.Count == 0 && text.Length > 0)
					changes.Add(SciClassImpl.newBaseStatement(block, text));
			}
			else if (property == "Visibility")
			{
				if (!(statement is FieldDeclarationSyntax || statement is MethodBaseSyntax || statement is TypeStatementSyntax || statement is EnumStatementSyntax) || statement is SubNewStatementSyntax && modifiers.Any(SyntaxKind.SharedKeyword))
					return;
				foreach (SyntaxToken modifier in modifiers)
					if (modifier.IsKind(SyntaxKind.PublicKeyword) || modifier.IsKind(SyntaxKind.PrivateKeyword) || modifier.IsKind(SyntaxKind.ProtectedKeyword) || modifier.IsKind(SyntaxKind.FriendKeyword))
						changes.Add(new SciSourceWriter.Change(path, TextSpan.FromBounds(modifier.SpanStart, modifier.GetNextToken().SpanStart), ""));
				int i = System.Array.IndexOf(s_visibilities, value);
				SyntaxToken first = modifiers.Count > 0 ? modifiers.First() : statement.ChildTokens().First();
				changes.Add(new SciSourceWriter.Change(path, new TextSpan(first.SpanStart, 0), (i < 0 ? value : s_visibilities[i | 1]) + " "));
			}
			if (changes.Count > 0)
				SciSourceWriter.Write(project, changes);
		}
	}

	public partial class SciClassImpl
	{
		/// <summary>The modifiers and types of a method's or property's parameters.</summary>
		private static string parameterTypes(ISymbol member)
		{
			IEnumerable<IParameterSymbol> parameters = member is IMethodSymbol ? ((IMethodSymbol)member).Parameters : member is IPropertySymbol ? ((IPropertySymbol)member).Parameters : Enumerable.Empty<IParameterSymbol>();
			return string.Join(",", parameters.Select(p => p.RefKind + " " + p.Type.ToDisplayString()));
		}

		/// <summary>An Inherits or Implements statement written as a line of its own after the type's Inherits statements, or its opening line.</summary>
		internal static SciSourceWriter.Change newBaseStatement(TypeBlockSyntax block, string statement)
		{
			return new SciSourceWriter.Change(block.SyntaxTree.FilePath, new TextSpan(((SyntaxNode)block.Inherits.LastOrDefault() ?? block.BlockStatement).Span.End, 0), System.Environment.NewLine + block.EndBlockStatement.GetLeadingTrivia().ToString() + "    " + statement);
		}

		/// <summary>
		/// The base taken into or out of a VB.NET type's declaration: a class's base class and an
		/// interface's base interfaces stand in its Inherits statement, the interfaces a class or
		/// structure implements in its Implements statement. A base is added to the statement there is,
		/// else on a statement of its own after the type's statement (an Implements after the Inherits),
		/// named as the type's namespace sees it, and each member of the class with the name and parameters
		/// of one the interface declares or inherits and no Implements clause gets one naming it (through the interface); a base taken out takes
		/// its statement with it when it is the only type the statement names, and an interface taken out
		/// the names of its members (named through it or through an interface inheriting them) from the Implements clauses of the members of the class and of the types that implemented it
		/// only through the type (a clause naming no other with it).
		/// </summary>
		internal void inheritVisualBasic(SciElementImpl type, bool inherits)
		{
			TypeBlockSyntax block = syntax() == null ? null : syntax().Parent as TypeBlockSyntax;
			INamedTypeSymbol baseSymbol = type.symbol as INamedTypeSymbol;
			if (block == null || baseSymbol == null)
				return;
			string path = block.SyntaxTree.FilePath;
			bool implements = baseSymbol.TypeKind == TypeKind.Interface && ((INamedTypeSymbol)symbol).TypeKind != TypeKind.Interface;
			List<SyntaxNode> statements = implements ? block.Implements.Cast<SyntaxNode>().ToList() : block.Inherits.Cast<SyntaxNode>().ToList();
			if (inherits)
			{
				string name = baseName(baseSymbol);
				List<SciSourceWriter.Change> changes = new List<SciSourceWriter.Change> { statements.Count > 0 ? new SciSourceWriter.Change(path, new TextSpan(statements.Last().Span.End, 0), ", " + name) : newBaseStatement(block, (implements ? "Implements " : "Inherits ") + name) };
				foreach (ISymbol member in implements ? baseSymbol.GetMembers().Concat(baseSymbol.AllInterfaces.SelectMany(i => i.GetMembers())) : Enumerable.Empty<ISymbol>())
					foreach (ISymbol own in ((INamedTypeSymbol)symbol).GetMembers().Where(m => CaseInsensitiveComparison.Equals(m.Name, member.Name) && m.Kind == member.Kind && parameterTypes(m) == parameterTypes(member)))
						foreach (SyntaxNode d in own.DeclaringSyntaxReferences.Select(r => r.GetSyntax()).Select(n => n is MethodBlockBaseSyntax ? ((MethodBlockBaseSyntax)n).BlockStatement : n is PropertyBlockSyntax ? ((PropertyBlockSyntax)n).PropertyStatement : n is EventBlockSyntax ? ((EventBlockSyntax)n).EventStatement : n))
							if ((d is MethodStatementSyntax || d is PropertyStatementSyntax || d is EventStatementSyntax) && !d.ChildNodes().OfType<ImplementsClauseSyntax>().Any() && !changes.Any(c => c.Path == d.SyntaxTree.FilePath && c.Span.Start == d.Span.End))
								changes.Add(new SciSourceWriter.Change(d.SyntaxTree.FilePath, new TextSpan(d.Span.End, 0), " Implements " + name + "." + member.Name));
				SciSourceWriter.Write(project, changes);
				return;
			}
			foreach (SyntaxNode statement in statements)
			{
				SeparatedSyntaxList<TypeSyntax> types = statement is InheritsStatementSyntax ? ((InheritsStatementSyntax)statement).Types : ((ImplementsStatementSyntax)statement).Types;
				int i = types.IndexOf(t => baseSymbol.Equals(project.semantic(block.SyntaxTree).GetTypeInfo(t).Type?.OriginalDefinition));
				if (i < 0)
					continue;
				TextSpan span = types.Count == 1 ? statement.FullSpan : i == 0 ? TextSpan.FromBounds(types[0].SpanStart, types[1].SpanStart) : TextSpan.FromBounds(types[i - 1].Span.End, types[i].Span.End);
				List<SciSourceWriter.Change> changes = new List<SciSourceWriter.Change> { new SciSourceWriter.Change(path, span, "") };
				if (baseSymbol.TypeKind == TypeKind.Interface)
					dropImplemented(leaving(baseSymbol).SelectMany(t => t.GetMembers()).SelectMany(m => m.DeclaringSyntaxReferences).SelectMany(r => r.GetSyntax().ChildNodes().OfType<ImplementsClauseSyntax>()), n => baseSymbol.Equals(project.semantic(n.SyntaxTree).GetTypeInfo(n.Left).Type?.OriginalDefinition) || baseSymbol.Equals(project.semantic(n.SyntaxTree).GetSymbolInfo(n).Symbol?.ContainingType?.OriginalDefinition), changes);
				SciSourceWriter.Write(project, changes);
				return;
			}
		}
	}

	public partial class SciParameterImpl
	{
		/// <summary>A VB.NET delegate's parameter, to which Roslyn gives no declaring syntax, stands where the delegate's statement declares it.</summary>
		public override SciTextPositions getPositions()
		{
			Location at = symbol.Locations.FirstOrDefault();
			if (syntax() != null || !project.isVisualBasic() || at == null || !at.IsInSource)
				return base.getPositions();
			SyntaxNode name = at.SourceTree.GetRoot().FindNode(at.SourceSpan);
			return new SciTextPositionsImpl((name.FirstAncestorOrSelf<ParameterSyntax>() ?? name).GetLocation());
		}
	}

	/// <summary>The helper is the VB.NET one too: it reads and writes a member's Implements clause, and answers no Handles clause.</summary>
	public partial class SciCSharpHelperImpl : Elrevia.SCI.SciVBNetHelper
	{
		Elrevia.SCI.SciInterfaceMemeberList Elrevia.SCI.SciVBNetHelper.GetInterfaceMemberList(Elrevia.SCI.SciMember member)
		{
			SciElementImpl e = member as SciElementImpl;
			return e == null || !e.project.isVisualBasic() ? null : new SciVisualBasicImplementsImpl(e);
		}

		Elrevia.SCI.SciEventList Elrevia.SCI.SciVBNetHelper.GetEventList(Elrevia.SCI.SciMethod method) { return null; }
	}

	/// <summary>The Implements clause of a VB.NET method, property or event: the interface members it names, as written ("IFeed.Eat, IClean.Wash"), written in its place.</summary>
	internal class SciVisualBasicImplementsImpl : Elrevia.SCI.SciInterfaceMemeberList
	{
		private readonly SciElementImpl member;

		internal SciVisualBasicImplementsImpl(SciElementImpl member)
		{
			this.member = member;
		}

		private ImplementsClauseSyntax clause { get { return member.syntax() == null ? null : member.syntax().ChildNodes().OfType<ImplementsClauseSyntax>().FirstOrDefault(); } }

		public string GetText() { return clause == null ? null : string.Join(", ", clause.InterfaceMembers.Select(m => m.ToString())); }

		public bool CanSetText(string text) { return member.syntax() is MethodStatementSyntax || member.syntax() is PropertyStatementSyntax || member.syntax() is EventStatementSyntax; }

		public void SetText(string text)
		{
			SyntaxNode statement = member.syntax();
			string written = string.IsNullOrEmpty(text) ? "" : " Implements " + text;
			if (clause != null || written.Length > 0)
				SciSourceWriter.Write(member.project, new List<SciSourceWriter.Change> { new SciSourceWriter.Change(statement.SyntaxTree.FilePath, clause == null ? new TextSpan(statement.Span.End, 0) : TextSpan.FromBounds(clause.GetFirstToken().GetPreviousToken().Span.End, clause.Span.End), written) });
		}
	}
}

namespace com.tormera.openapi.sci.model
{
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using Microsoft.CodeAnalysis;
	using Microsoft.CodeAnalysis.VisualBasic;
	using Microsoft.CodeAnalysis.VisualBasic.Syntax;
	using com.tormera.openapi.sci;
	using com.tormera.openapi.sci.@enum;

	public partial class SciProjectImpl
	{
		private readonly Dictionary<SyntaxNode, object> visualBasicNodes = new Dictionary<SyntaxNode, object>();

		/// <summary>The one model object standing for a VB.NET syntax node: a method's block, a statement or an expression.</summary>
		internal object visualBasicNode(SyntaxNode n)
		{
			object o;
			if (n == null)
				return null;
			if (!visualBasicNodes.TryGetValue(n, out o))
			{
				o = SciVisualBasicCode.create(this, n);
				visualBasicNodes[n] = o;
			}
			return o;
		}
	}

	/// <summary>
	/// The code of VB.NET method bodies as the model's statements and expressions, of the kinds the C#
	/// ones have: a Sub's or Function's statements, calls (a method named without parentheses too) with
	/// their function and arguments, New with the call of its constructor, assignments, declarations
	/// with their initial values, If (ElseIf as an if in the else part), For (its header read as
	/// "i As Integer = 0;i &lt;= n;i += 1"), For Each, While and Do loops, Select Case, Try and Using blocks.
	/// </summary>
	internal static class SciVisualBasicCode
	{
		/// <summary>The code block of a method's or accessor's declaration; null for one without a body.</summary>
		internal static SciCodeBlock body(SciProjectImpl project, SyntaxNode declaration)
		{
			MethodBlockBaseSyntax block = declaration as MethodBlockBaseSyntax ?? (declaration == null ? null : declaration.Parent as MethodBlockBaseSyntax);
			return block == null || (declaration != block && block.BlockStatement != declaration) ? null : (SciCodeBlock)project.visualBasicNode(block);
		}

		/// <summary>The value a local, field or parameter is declared with (As New too).</summary>
		internal static SciExpression initialValue(SciProjectImpl project, SyntaxNode declaration)
		{
			VariableDeclaratorSyntax declarator = declaration is ModifiedIdentifierSyntax ? declaration.Parent as VariableDeclaratorSyntax : null;
			ParameterSyntax parameter = declaration as ParameterSyntax;
			SyntaxNode value = declarator != null && declarator.AsClause is AsNewClauseSyntax ? ((AsNewClauseSyntax)declarator.AsClause).NewExpression
				: declarator != null && declarator.Initializer != null ? declarator.Initializer.Value
				: parameter != null && parameter.Default != null ? parameter.Default.Value : null;
			return (SciExpression)project.visualBasicNode(value);
		}

		/// <summary>
		/// The type a field, local, parameter, method, delegate or property is declared with, as written in its As
		/// clause (As New too); null for one with none, or with the array or nullable on its name.
		/// </summary>
		internal static SyntaxNode typeSyntax(SyntaxNode declaration)
		{
			ModifiedIdentifierSyntax name = declaration as ModifiedIdentifierSyntax ?? (declaration is ParameterSyntax ? ((ParameterSyntax)declaration).Identifier : null);
			AsClauseSyntax asClause = declaration is ModifiedIdentifierSyntax && declaration.Parent is VariableDeclaratorSyntax ? ((VariableDeclaratorSyntax)declaration.Parent).AsClause
				: declaration is ParameterSyntax ? ((ParameterSyntax)declaration).AsClause
				: declaration is MethodStatementSyntax ? ((MethodStatementSyntax)declaration).AsClause : declaration is DelegateStatementSyntax ? ((DelegateStatementSyntax)declaration).AsClause
				: declaration is DeclareStatementSyntax ? ((DeclareStatementSyntax)declaration).AsClause : declaration is PropertyStatementSyntax ? ((PropertyStatementSyntax)declaration).AsClause : null;
			if (name != null && (name.ArrayBounds != null || name.ArrayRankSpecifiers.Count > 0 || name.Nullable.RawKind != 0))
				return null;
			return asClause is SimpleAsClauseSyntax ? ((SimpleAsClauseSyntax)asClause).Type : asClause is AsNewClauseSyntax && ((AsNewClauseSyntax)asClause).NewExpression is ObjectCreationExpressionSyntax ? ((ObjectCreationExpressionSyntax)((AsNewClauseSyntax)asClause).NewExpression).Type : null;
		}

		internal static object create(SciProjectImpl project, SyntaxNode n)
		{
			if (n is MethodBlockBaseSyntax)
				return new SciVisualBasicBlockImpl(project, (MethodBlockBaseSyntax)n);
			if (n is ElseIfBlockSyntax)
				return new SciVisualBasicIfImpl(project, n);
			if (n is CatchBlockSyntax)
				return new SciVisualBasicCatchImpl(project, (CatchBlockSyntax)n);
			if (n is StatementSyntax)
				return statement(project, (StatementSyntax)n);
			if (n is ExpressionSyntax)
				return expression(project, (ExpressionSyntax)n);
			return null;
		}

		private static object statement(SciProjectImpl project, StatementSyntax s)
		{
			switch (s.Kind())
			{
				case SyntaxKind.MultiLineIfBlock:
				case SyntaxKind.SingleLineIfStatement: return new SciVisualBasicIfImpl(project, s);
				case SyntaxKind.ForBlock: return new SciVisualBasicLoopImpl(project, s, SciStatement_Kind.FOR);
				case SyntaxKind.WhileBlock:
				case SyntaxKind.SimpleDoLoopBlock:
				case SyntaxKind.DoWhileLoopBlock:
				case SyntaxKind.DoUntilLoopBlock: return new SciVisualBasicLoopImpl(project, s, SciStatement_Kind.WHILE);
				case SyntaxKind.DoLoopWhileBlock:
				case SyntaxKind.DoLoopUntilBlock: return new SciVisualBasicLoopImpl(project, s, SciStatement_Kind.DO);
				case SyntaxKind.ForEachBlock: return new SciVisualBasicForeachImpl(project, (ForEachBlockSyntax)s);
				case SyntaxKind.SelectBlock: return new SciVisualBasicSelectImpl(project, (SelectBlockSyntax)s);
				case SyntaxKind.TryBlock: return new SciVisualBasicTryImpl(project, (TryBlockSyntax)s);
				case SyntaxKind.UsingBlock: return new SciVisualBasicParametrizedImpl(project, s, SciStatement_Kind.USING);
				case SyntaxKind.SyncLockBlock: return new SciVisualBasicParametrizedImpl(project, s, SciStatement_Kind.LOCK);
				case SyntaxKind.WithBlock: return new SciVisualBasicBlockImpl(project, s, ((WithBlockSyntax)s).Statements, null);
				case SyntaxKind.ReturnStatement: return new SciVisualBasicReturnImpl(project, s, ((ReturnStatementSyntax)s).Expression);
				case SyntaxKind.ExitSubStatement:
				case SyntaxKind.ExitFunctionStatement:
				case SyntaxKind.ExitPropertyStatement: return new SciVisualBasicReturnImpl(project, s, null);
				case SyntaxKind.ExitForStatement:
				case SyntaxKind.ExitDoStatement:
				case SyntaxKind.ExitWhileStatement:
				case SyntaxKind.ExitSelectStatement: return new SciVisualBasicStatementImpl(project, s, SciStatement_Kind.BREAK);
				case SyntaxKind.ContinueForStatement:
				case SyntaxKind.ContinueDoStatement:
				case SyntaxKind.ContinueWhileStatement: return new SciVisualBasicStatementImpl(project, s, SciStatement_Kind.CONTINUE);
				case SyntaxKind.GoToStatement: return new SciVisualBasicStatementImpl(project, s, SciStatement_Kind.GOTO);
				case SyntaxKind.ThrowStatement: return new SciVisualBasicExpressionStatementImpl(project, s, SciStatement_Kind.THROW, node(project, ((ThrowStatementSyntax)s).Expression));
				case SyntaxKind.LocalDeclarationStatement: return new SciVisualBasicDeclarationImpl(project, s, ((LocalDeclarationStatementSyntax)s).Declarators.SelectMany(d => d.Names), null);
				case SyntaxKind.ExpressionStatement: return new SciVisualBasicExpressionStatementImpl(project, s, SciStatement_Kind.EXPRESSION, node(project, ((ExpressionStatementSyntax)s).Expression));
				case SyntaxKind.CallStatement: return new SciVisualBasicExpressionStatementImpl(project, s, SciStatement_Kind.EXPRESSION, node(project, ((CallStatementSyntax)s).Invocation));
			}
			if (s is AssignmentStatementSyntax)
				return new SciVisualBasicExpressionStatementImpl(project, s, SciStatement_Kind.EXPRESSION, new SciVisualBasicAssignImpl(project, (AssignmentStatementSyntax)s));
			return new SciVisualBasicStatementImpl(project, s, SciStatement_Kind.EMPTY);
		}

		internal static SciExpression node(SciProjectImpl project, SyntaxNode n)
		{
			return (SciExpression)project.visualBasicNode(n);
		}

		internal static IList nodes(SciProjectImpl project, params SyntaxNode[] list)
		{
			return new ArrayList(list.Where(n => n != null).Select(n => node(project, n)).ToList());
		}

		/// <summary>The expressions of a call's or creation's arguments (an omitted one left out).</summary>
		internal static IList arguments(SciProjectImpl project, ArgumentListSyntax list)
		{
			return list == null ? new ArrayList() : new ArrayList(list.Arguments.OfType<SimpleArgumentSyntax>().Select(a => node(project, a.Expression)).ToList());
		}

		/// <summary>A name or member access that calls the method it names: one named without parentheses, neither invoked, nor named after a dot, nor given to AddressOf.</summary>
		private static bool calls(SciProjectImpl project, ExpressionSyntax e)
		{
			SyntaxNode p = e.Parent;
			if ((p is InvocationExpressionSyntax && ((InvocationExpressionSyntax)p).Expression == e) || (p is MemberAccessExpressionSyntax && ((MemberAccessExpressionSyntax)p).Name == e)
				|| p.IsKind(SyntaxKind.AddressOfExpression) || p is NameOfExpressionSyntax)
				return false;
			IMethodSymbol m = project.semantic(e.SyntaxTree).GetSymbolInfo(e).Symbol as IMethodSymbol;
			return m != null && m.MethodKind == MethodKind.Ordinary;
		}

		private static object expression(SciProjectImpl project, ExpressionSyntax e)
		{
			switch (e.Kind())
			{
				case SyntaxKind.ParenthesizedExpression:
					return new SciVisualBasicExprImpl(project, e, SciExpression.EXPRESSION_PARENTHESIZED, nodes(project, ((ParenthesizedExpressionSyntax)e).Expression), null);
				case SyntaxKind.NumericLiteralExpression:
				case SyntaxKind.StringLiteralExpression:
				case SyntaxKind.CharacterLiteralExpression:
				case SyntaxKind.TrueLiteralExpression:
				case SyntaxKind.FalseLiteralExpression:
				case SyntaxKind.NothingLiteralExpression:
				case SyntaxKind.DateLiteralExpression:
				case SyntaxKind.InterpolatedStringExpression:
					return new SciVisualBasicConstantImpl(project, e);
				case SyntaxKind.IdentifierName:
				case SyntaxKind.GenericName:
				case SyntaxKind.MeExpression:
				case SyntaxKind.MyBaseExpression:
				case SyntaxKind.MyClassExpression:
					return calls(project, e) ? new SciVisualBasicCallImpl(project, e, new SciVisualBasicRefImpl(project, e, null, null), null) : (object)new SciVisualBasicRefImpl(project, e, null, null);
				case SyntaxKind.SimpleMemberAccessExpression:
					return calls(project, e) ? new SciVisualBasicCallImpl(project, e, new SciVisualBasicMemberAccessImpl(project, (MemberAccessExpressionSyntax)e), null) : (object)new SciVisualBasicMemberAccessImpl(project, (MemberAccessExpressionSyntax)e);
				case SyntaxKind.InvocationExpression:
				{
					InvocationExpressionSyntax i = (InvocationExpressionSyntax)e;
					ISymbol target = project.semantic(e.SyntaxTree).GetSymbolInfo(e).Symbol;
					if (target is IMethodSymbol || target == null && i.Expression != null && !(project.semantic(e.SyntaxTree).GetTypeInfo(i.Expression).Type is IArrayTypeSymbol))
						return new SciVisualBasicCallImpl(project, e, i.Expression == null ? null : node(project, i.Expression), i.ArgumentList);
					IList ops = nodes(project, i.Expression);
					foreach (object a in arguments(project, i.ArgumentList))
						ops.Add(a);
					return new SciVisualBasicExprImpl(project, e, SciExpression.EXPRESSION_ELEMENT_ACCESS, ops, null);
				}
				case SyntaxKind.ObjectCreationExpression:
					return new SciVisualBasicNewImpl(project, (ObjectCreationExpressionSyntax)e);
				case SyntaxKind.ArrayCreationExpression:
					return new SciVisualBasicExprImpl(project, e, SciExpression.EXPRESSION_ARRAY_CREATION, nodes(project, ((ArrayCreationExpressionSyntax)e).Initializer), null);
				case SyntaxKind.CollectionInitializer:
					return new SciVisualBasicExprImpl(project, e, SciExpression.EXPRESSION_ARRAY_INITIALIZER, nodes(project, ((CollectionInitializerSyntax)e).Initializers.ToArray()), null);
				case SyntaxKind.TernaryConditionalExpression:
				{
					TernaryConditionalExpressionSyntax c = (TernaryConditionalExpressionSyntax)e;
					return new SciVisualBasicExprImpl(project, e, SciExpression.EXPRESSION_CONDITIONAL, nodes(project, c.Condition, c.WhenTrue, c.WhenFalse), null);
				}
				case SyntaxKind.BinaryConditionalExpression:
				{
					BinaryConditionalExpressionSyntax c = (BinaryConditionalExpressionSyntax)e;
					return new SciVisualBasicExprImpl(project, e, SciExpression.EXPRESSION_CONDITIONAL, nodes(project, c.FirstExpression, c.SecondExpression), null);
				}
				case SyntaxKind.CTypeExpression:
				case SyntaxKind.DirectCastExpression:
					return new SciVisualBasicCastImpl(project, e, SciExpression.EXPRESSION_CAST, ((CastExpressionSyntax)e).Expression);
				case SyntaxKind.TryCastExpression:
					return new SciVisualBasicCastImpl(project, e, SciExpression.EXPRESSION_AS, ((CastExpressionSyntax)e).Expression);
				case SyntaxKind.PredefinedCastExpression:
					return new SciVisualBasicCastImpl(project, e, SciExpression.EXPRESSION_CAST, ((PredefinedCastExpressionSyntax)e).Expression);
				case SyntaxKind.GetTypeExpression:
					return new SciVisualBasicExprImpl(project, e, SciExpression.EXPRESSION_TYPEOF, null, null);
				case SyntaxKind.TypeOfIsExpression:
				case SyntaxKind.TypeOfIsNotExpression:
					return new SciVisualBasicExprImpl(project, e, SciExpression.EXPRESSION_TYPECOMPATIBLE, nodes(project, ((TypeOfExpressionSyntax)e).Expression), null);
			}
			if (e is BinaryExpressionSyntax)
				return new SciVisualBasicExprImpl(project, e, binaryKind(e.Kind()), nodes(project, ((BinaryExpressionSyntax)e).Left, ((BinaryExpressionSyntax)e).Right), null);
			if (e is UnaryExpressionSyntax)
			{
				SyntaxKind k = e.Kind();
				int kind = k == SyntaxKind.NotExpression ? SciExpression.EXPRESSION_LOGICAL_NOT : k == SyntaxKind.UnaryMinusExpression ? SciExpression.EXPRESSION_NEGATE
					: k == SyntaxKind.UnaryPlusExpression ? SciExpression.EXPRESSION_UNARY_PLUS : k == SyntaxKind.AddressOfExpression ? SciExpression.EXPRESSION_ADDRESS_OF : 0;
				return new SciVisualBasicExprImpl(project, e, kind, k == SyntaxKind.AddressOfExpression ? null : nodes(project, ((UnaryExpressionSyntax)e).Operand), null);
			}
			return new SciVisualBasicExprImpl(project, e, 0, null, null);
		}

		private static int binaryKind(SyntaxKind k)
		{
			switch (k)
			{
				case SyntaxKind.OrElseExpression: return SciExpression.EXPRESSION_CONDITIONAL_OR;
				case SyntaxKind.AndAlsoExpression: return SciExpression.EXPRESSION_CONDITIONAL_AND;
				case SyntaxKind.OrExpression: return SciExpression.EXPRESSION_OR;
				case SyntaxKind.AndExpression: return SciExpression.EXPRESSION_AND;
				case SyntaxKind.ExclusiveOrExpression: return SciExpression.EXPRESSION_EXCLUSIVE_OR;
				case SyntaxKind.EqualsExpression:
				case SyntaxKind.IsExpression: return SciExpression.EXPRESSION_EQUAL;
				case SyntaxKind.NotEqualsExpression:
				case SyntaxKind.IsNotExpression: return SciExpression.EXPRESSION_NOTEQUAL;
				case SyntaxKind.GreaterThanExpression: return SciExpression.EXPRESSION_RELATIONALGREATER;
				case SyntaxKind.LessThanExpression: return SciExpression.EXPRESSION_RELATIONALLESS;
				case SyntaxKind.GreaterThanOrEqualExpression: return SciExpression.EXPRESSION_RELATIONALGREATEROREQUAL;
				case SyntaxKind.LessThanOrEqualExpression: return SciExpression.EXPRESSION_RELATIONALLESSOREQUAL;
				case SyntaxKind.LeftShiftExpression: return SciExpression.EXPRESSION_LEFT_SHIFT;
				case SyntaxKind.RightShiftExpression: return SciExpression.EXPRESSION_RIGHT_SHIFT;
				case SyntaxKind.AddExpression:
				case SyntaxKind.ConcatenateExpression: return SciExpression.EXPRESSION_PLUS;
				case SyntaxKind.SubtractExpression: return SciExpression.EXPRESSION_MINUS;
				case SyntaxKind.DivideExpression:
				case SyntaxKind.IntegerDivideExpression: return SciExpression.EXPRESSION_DIVIDE;
				case SyntaxKind.MultiplyExpression: return SciExpression.EXPRESSION_MULTIPLY;
				case SyntaxKind.ModuloExpression: return SciExpression.EXPRESSION_REMAINDER;
			}
			return 0;
		}

		/// <summary>The assignment kind of a VB.NET assignment statement (=, +=, -=, ...).</summary>
		internal static int assignKind(SyntaxKind k)
		{
			switch (k)
			{
				case SyntaxKind.AddAssignmentStatement:
				case SyntaxKind.ConcatenateAssignmentStatement: return SciExpression.EXPRESSION_PLUS_ASSIGN;
				case SyntaxKind.SubtractAssignmentStatement: return SciExpression.EXPRESSION_MINUS_ASSIGN;
				case SyntaxKind.MultiplyAssignmentStatement: return SciExpression.EXPRESSION_MULTIPLY_ASSIGN;
				case SyntaxKind.DivideAssignmentStatement:
				case SyntaxKind.IntegerDivideAssignmentStatement: return SciExpression.EXPRESSION_DIVIDE_ASSIGN;
				case SyntaxKind.LeftShiftAssignmentStatement: return SciExpression.EXPRESSION_LEFT_SHIFT_ASSIGN;
				case SyntaxKind.RightShiftAssignmentStatement: return SciExpression.EXPRESSION_RIGHT_SHIFT_ASSIGN;
			}
			return SciExpression.EXPRESSION_ASSIGNMENT;
		}
	}

	/// <summary>A VB.NET statement: its kind and its text, as written or as given (a statement of a kind the model reads no parts of is this alone).</summary>
	internal class SciVisualBasicStatementImpl : SciStatementImpl
	{
		private readonly string text;

		internal SciVisualBasicStatementImpl(SciProjectImpl project, SyntaxNode syntax, int kind) : this(project, syntax, kind, null)
		{
		}

		internal SciVisualBasicStatementImpl(SciProjectImpl project, SyntaxNode syntax, int kind, string text) : base(project, syntax, kind)
		{
			this.text = text;
		}

		protected SciVisualBasicBlockImpl block(SyntaxNode owner, SyntaxList<StatementSyntax> statements)
		{
			return new SciVisualBasicBlockImpl(project, owner, statements, this);
		}

		public override string getText() { return text ?? base.getText(); }
		public override string getLanguage() { return "vbnet"; }
		public override SciScope getContainingScope() { return null; }
	}

	/// <summary>
	/// The statements of a VB.NET Sub, Function or accessor block (its text the lines between its first and
	/// its End line), or those a statement holds (an If's Then or Else part, a loop's body, a Catch's ...).
	/// </summary>
	internal class SciVisualBasicBlockImpl : SciVisualBasicStatementImpl, SciCodeBlock, SciCompoundStatement, Elrevia.SCI.SciCodeBlock, Elrevia.SCI.SciCompoundStatement
	{
		private readonly SyntaxList<StatementSyntax> statementSyntax;
		private readonly SciObject owner;
		private IList statementList;

		internal SciVisualBasicBlockImpl(SciProjectImpl project, MethodBlockBaseSyntax block) : this(project, block, block.Statements, null)
		{
		}

		internal SciVisualBasicBlockImpl(SciProjectImpl project, SyntaxNode syntax, SyntaxList<StatementSyntax> statements, SciObject owner) : base(project, syntax, SciStatement_Kind.BLOCK)
		{
			this.statementSyntax = statements;
			this.owner = owner;
		}

		internal virtual IList items()
		{
			return new ArrayList(statementSyntax.Select(s => project.visualBasicNode(s)).ToList());
		}

		public virtual SciObject getOwner()
		{
			return owner ?? (syntax is MethodBlockBaseSyntax ? project.declared(((MethodBlockBaseSyntax)syntax).BlockStatement) : null);
		}

		public virtual SciStatementEnumeration statements()
		{
			return new SciList(statementList ?? (statementList = items()));
		}

		public virtual SciCodeBlock getCodeBlock() { return this; }
		public override string getText() { return string.Concat(statementSyntax.Select(s => s.ToFullString())); }
		System.Collections.IEnumerable Elrevia.SCI.SciCodeBlock.Statements { get { return SciExpression.list(statements()); } }
		Elrevia.SCI.SciCodeBlock Elrevia.SCI.SciCompoundStatement.CodeBlock { get { return this; } }
	}

	/// <summary>If ... Then ... (ElseIf ...) (Else ...) End If, a one-line If, and an ElseIf with the parts after it as its else part.</summary>
	internal class SciVisualBasicIfImpl : SciVisualBasicStatementImpl, Elrevia.SCI.SciIfStatement
	{
		private readonly SciStatement thenPart, elsePart;

		internal SciVisualBasicIfImpl(SciProjectImpl project, SyntaxNode syntax) : base(project, syntax, SciStatement_Kind.IF)
		{
			if (syntax is SingleLineIfStatementSyntax)
			{
				SingleLineIfStatementSyntax s = (SingleLineIfStatementSyntax)syntax;
				thenPart = block(s, s.Statements);
				elsePart = s.ElseClause == null ? null : block(s.ElseClause, s.ElseClause.Statements);
				return;
			}
			MultiLineIfBlockSyntax whole = (MultiLineIfBlockSyntax)(syntax is MultiLineIfBlockSyntax ? syntax : syntax.Parent);
			int next = syntax is ElseIfBlockSyntax ? whole.ElseIfBlocks.IndexOf((ElseIfBlockSyntax)syntax) + 1 : 0;
			thenPart = syntax is ElseIfBlockSyntax ? block(syntax, ((ElseIfBlockSyntax)syntax).Statements) : block(whole.IfStatement, whole.Statements);
			elsePart = next < whole.ElseIfBlocks.Count ? (SciStatement)project.visualBasicNode(whole.ElseIfBlocks[next])
				: whole.ElseBlock == null ? null : block(whole.ElseBlock, whole.ElseBlock.Statements);
		}

		private ExpressionSyntax condition
		{
			get
			{
				return syntax is SingleLineIfStatementSyntax ? ((SingleLineIfStatementSyntax)syntax).Condition
					: syntax is ElseIfBlockSyntax ? ((ElseIfBlockSyntax)syntax).ElseIfStatement.Condition : ((MultiLineIfBlockSyntax)syntax).IfStatement.Condition;
			}
		}

		Elrevia.SCI.SciExpression Elrevia.SCI.SciIfStatement.Condition { get { return SciVisualBasicCode.node(project, condition); } }
		Elrevia.SCI.SciStatement Elrevia.SCI.SciIfStatement.ThenStatement { get { return (Elrevia.SCI.SciStatement)thenPart; } }
		Elrevia.SCI.SciStatement Elrevia.SCI.SciIfStatement.ElseStatement { get { return (Elrevia.SCI.SciStatement)elsePart; } }
	}

	/// <summary>
	/// For (kind FOR: the control variable and its start as the initialization, "i &lt;= end" (">=" for a negative
	/// step) as the condition, "i += step" as the iteration), While and Do loops (kind WHILE, DO where the condition
	/// follows Loop; an Until condition reads as Not (...)).
	/// </summary>
	internal class SciVisualBasicLoopImpl : SciVisualBasicStatementImpl, Elrevia.SCI.SciLoopStatement
	{
		private readonly SciStatement initialization, iteration, body;
		private readonly SciExpression condition;

		internal SciVisualBasicLoopImpl(SciProjectImpl project, StatementSyntax syntax, int kind) : base(project, syntax, kind)
		{
			ForBlockSyntax f = syntax as ForBlockSyntax;
			if (f != null)
			{
				ForStatementSyntax header = f.ForStatement;
				VariableDeclaratorSyntax declared = header.ControlVariable as VariableDeclaratorSyntax;
				string variable = declared != null ? declared.Names[0].Identifier.ValueText : header.ControlVariable.ToString();
				string start = syntax.SyntaxTree.GetText().ToString(Microsoft.CodeAnalysis.Text.TextSpan.FromBounds(header.ControlVariable.SpanStart, header.FromValue.Span.End));
				bool down = header.StepClause != null && header.StepClause.StepValue.IsKind(SyntaxKind.UnaryMinusExpression);
				initialization = new SciVisualBasicExpressionListImpl(project, header, SciVisualBasicCode.nodes(project, header.FromValue), start);
				condition = new SciVisualBasicExprImpl(project, header.ToValue, down ? SciExpression.EXPRESSION_RELATIONALGREATEROREQUAL : SciExpression.EXPRESSION_RELATIONALLESSOREQUAL,
					SciVisualBasicCode.nodes(project, header.ToValue), variable + (down ? " >= " : " <= ") + header.ToValue);
				iteration = new SciVisualBasicExpressionListImpl(project, header, SciVisualBasicCode.nodes(project, header.StepClause == null ? null : header.StepClause.StepValue),
					variable + " += " + (header.StepClause == null ? "1" : header.StepClause.StepValue.ToString()));
				body = block(header, f.Statements);
				return;
			}
			if (syntax is WhileBlockSyntax)
			{
				condition = SciVisualBasicCode.node(project, ((WhileBlockSyntax)syntax).WhileStatement.Condition);
				body = block(((WhileBlockSyntax)syntax).WhileStatement, ((WhileBlockSyntax)syntax).Statements);
				return;
			}
			DoLoopBlockSyntax d = (DoLoopBlockSyntax)syntax;
			WhileOrUntilClauseSyntax clause = d.DoStatement.WhileOrUntilClause ?? d.LoopStatement.WhileOrUntilClause;
			if (clause != null)
				condition = clause.IsKind(SyntaxKind.WhileClause) ? SciVisualBasicCode.node(project, clause.Condition)
					: new SciVisualBasicExprImpl(project, clause.Condition, SciExpression.EXPRESSION_LOGICAL_NOT, SciVisualBasicCode.nodes(project, clause.Condition), "Not (" + clause.Condition + ")");
			body = block(d.DoStatement, d.Statements);
		}

		Elrevia.SCI.SciStatement Elrevia.SCI.SciLoopStatement.Initialization { get { return (Elrevia.SCI.SciStatement)initialization; } }
		Elrevia.SCI.SciExpression Elrevia.SCI.SciLoopStatement.RepeatCondition { get { return condition; } }
		Elrevia.SCI.SciStatement Elrevia.SCI.SciLoopStatement.Iteration { get { return (Elrevia.SCI.SciStatement)iteration; } }
		Elrevia.SCI.SciStatement Elrevia.SCI.SciLoopStatement.BodyStatement { get { return (Elrevia.SCI.SciStatement)body; } }
	}

	/// <summary>For Each: its control variable (the local it declares or names), the collection and the body.</summary>
	internal class SciVisualBasicForeachImpl : SciVisualBasicStatementImpl, Elrevia.SCI.SciForeachStatement
	{
		private readonly ForEachBlockSyntax loop;
		private readonly SciStatement body;

		internal SciVisualBasicForeachImpl(SciProjectImpl project, ForEachBlockSyntax loop) : base(project, loop, SciStatement_Kind.FOREACH)
		{
			this.loop = loop;
			body = block(loop.ForEachStatement, loop.Statements);
		}

		Elrevia.SCI.SciVariable Elrevia.SCI.SciForeachStatement.Parameter
		{
			get
			{
				SyntaxNode variable = loop.ForEachStatement.ControlVariable;
				SemanticModel semantic = project.semantic(loop.SyntaxTree);
				ISymbol local = variable is VariableDeclaratorSyntax ? semantic.GetDeclaredSymbol(((VariableDeclaratorSyntax)variable).Names[0]) : semantic.GetSymbolInfo(variable).Symbol;
				return project.element(local) as Elrevia.SCI.SciVariable;
			}
		}

		Elrevia.SCI.SciExpression Elrevia.SCI.SciForeachStatement.Expression { get { return SciVisualBasicCode.node(project, loop.ForEachStatement.Expression); } }
		Elrevia.SCI.SciStatement Elrevia.SCI.SciForeachStatement.BodyStatement { get { return (Elrevia.SCI.SciStatement)body; } }
	}

	/// <summary>Select Case: its expression, and as its block each Case's clauses (Case Else the default) followed by its statements.</summary>
	internal class SciVisualBasicSelectImpl : SciVisualBasicStatementImpl, Elrevia.SCI.SciSwitchStatement
	{
		private readonly SelectBlockSyntax select;
		private readonly SciVisualBasicBlockImpl cases;

		private class Cases : SciVisualBasicBlockImpl
		{
			private readonly SelectBlockSyntax select;

			internal Cases(SciProjectImpl project, SelectBlockSyntax select, SciObject owner) : base(project, select, default(SyntaxList<StatementSyntax>), owner)
			{
				this.select = select;
			}

			internal override IList items()
			{
				ArrayList list = new ArrayList();
				foreach (CaseBlockSyntax c in select.CaseBlocks)
				{
					foreach (CaseClauseSyntax clause in c.CaseStatement.Cases)
						list.Add(clause is ElseCaseClauseSyntax ? new SciVisualBasicStatementImpl(project, clause, SciStatement_Kind.DEFAULT) : new SciVisualBasicCaseImpl(project, clause));
					list.AddRange(c.Statements.Select(s => project.visualBasicNode(s)).ToList());
				}
				return list;
			}

			public override string getText() { return string.Concat(select.CaseBlocks.Select(c => c.ToFullString())); }
		}

		internal SciVisualBasicSelectImpl(SciProjectImpl project, SelectBlockSyntax select) : base(project, select, SciStatement_Kind.SWITCH)
		{
			this.select = select;
			cases = new Cases(project, select, this);
		}

		Elrevia.SCI.SciExpression Elrevia.SCI.SciSwitchStatement.Expression { get { return SciVisualBasicCode.node(project, select.SelectStatement.Expression); } }
		Elrevia.SCI.SciCodeBlock Elrevia.SCI.SciCompoundStatement.CodeBlock { get { return cases; } }
	}

	/// <summary>A clause of a Case (kind CASE: its value, "Is &gt; 5" or "1 To 5").</summary>
	internal class SciVisualBasicCaseImpl : SciVisualBasicStatementImpl, Elrevia.SCI.SciCaseStatement
	{
		internal SciVisualBasicCaseImpl(SciProjectImpl project, CaseClauseSyntax clause) : base(project, clause, SciStatement_Kind.CASE)
		{
		}

		Elrevia.SCI.SciExpression Elrevia.SCI.SciCaseStatement.Expression
		{
			get
			{
				if (syntax is SimpleCaseClauseSyntax)
					return SciVisualBasicCode.node(project, ((SimpleCaseClauseSyntax)syntax).Value);
				if (syntax is RelationalCaseClauseSyntax)
					return new SciVisualBasicExprImpl(project, syntax, 0, SciVisualBasicCode.nodes(project, ((RelationalCaseClauseSyntax)syntax).Value), syntax.ToString());
				if (syntax is RangeCaseClauseSyntax)
					return new SciVisualBasicExprImpl(project, syntax, 0, SciVisualBasicCode.nodes(project, ((RangeCaseClauseSyntax)syntax).LowerBound, ((RangeCaseClauseSyntax)syntax).UpperBound), syntax.ToString());
				return null;
			}
		}
	}

	/// <summary>Try: its block, its Catch blocks and its Finally block.</summary>
	internal class SciVisualBasicTryImpl : SciVisualBasicStatementImpl, Elrevia.SCI.SciTryStatement
	{
		private readonly TryBlockSyntax tryBlock;
		private readonly SciStatement guarded, finallyPart;

		internal SciVisualBasicTryImpl(SciProjectImpl project, TryBlockSyntax tryBlock) : base(project, tryBlock, SciStatement_Kind.TRY)
		{
			this.tryBlock = tryBlock;
			guarded = block(tryBlock.TryStatement, tryBlock.Statements);
			finallyPart = tryBlock.FinallyBlock == null ? null : block(tryBlock.FinallyBlock, tryBlock.FinallyBlock.Statements);
		}

		Elrevia.SCI.SciStatement Elrevia.SCI.SciTryStatement.TryBlock { get { return (Elrevia.SCI.SciStatement)guarded; } }
		System.Collections.IEnumerable Elrevia.SCI.SciTryStatement.CatchBlocks { get { return tryBlock.CatchBlocks.Select(c => project.visualBasicNode(c)).ToList(); } }
		Elrevia.SCI.SciStatement Elrevia.SCI.SciTryStatement.FinallyBlock { get { return (Elrevia.SCI.SciStatement)finallyPart; } }
	}

	/// <summary>Catch: the variable it names and its statements.</summary>
	internal class SciVisualBasicCatchImpl : SciVisualBasicStatementImpl, Elrevia.SCI.SciCatchBlockStatement
	{
		private readonly CatchBlockSyntax catchBlock;
		private readonly SciVisualBasicBlockImpl statements;

		internal SciVisualBasicCatchImpl(SciProjectImpl project, CatchBlockSyntax catchBlock) : base(project, catchBlock, SciStatement_Kind.CATCH)
		{
			this.catchBlock = catchBlock;
			statements = block(catchBlock.CatchStatement, catchBlock.Statements);
		}

		Elrevia.SCI.SciCodeBlock Elrevia.SCI.SciCompoundStatement.CodeBlock { get { return statements; } }

		Elrevia.SCI.SciVariable Elrevia.SCI.SciCatchBlockStatement.Parameter
		{
			get
			{
				IdentifierNameSyntax name = catchBlock.CatchStatement.IdentifierName;
				return name == null ? null : project.element(project.semantic(name.SyntaxTree).GetSymbolInfo(name).Symbol) as Elrevia.SCI.SciVariable;
			}
		}
	}

	/// <summary>Using (its variables or its expression) and SyncLock (its expression), each with its statements.</summary>
	internal class SciVisualBasicParametrizedImpl : SciVisualBasicStatementImpl, Elrevia.SCI.SciParametrizedStatement
	{
		private readonly SciObject parameter;
		private readonly SciStatement body;

		internal SciVisualBasicParametrizedImpl(SciProjectImpl project, StatementSyntax syntax, int kind) : base(project, syntax, kind)
		{
			UsingBlockSyntax u = syntax as UsingBlockSyntax;
			if (u != null)
			{
				parameter = u.UsingStatement.Expression != null ? (SciObject)SciVisualBasicCode.node(project, u.UsingStatement.Expression)
					: new SciVisualBasicDeclarationImpl(project, u.UsingStatement, u.UsingStatement.Variables.SelectMany(d => d.Names), u.UsingStatement.Variables.ToString());
				body = block(u.UsingStatement, u.Statements);
				return;
			}
			SyncLockBlockSyntax l = (SyncLockBlockSyntax)syntax;
			parameter = SciVisualBasicCode.node(project, l.SyncLockStatement.Expression);
			body = block(l.SyncLockStatement, l.Statements);
		}

		Elrevia.SCI.SciObject Elrevia.SCI.SciParametrizedStatement.ParameterObject { get { return (Elrevia.SCI.SciObject)parameter; } }
		Elrevia.SCI.SciStatement Elrevia.SCI.SciParametrizedStatement.BodyStatement { get { return (Elrevia.SCI.SciStatement)body; } }
	}

	/// <summary>Return (its value), and Exit Sub, Function or Property (none).</summary>
	internal class SciVisualBasicReturnImpl : SciVisualBasicStatementImpl, Elrevia.SCI.SciReturnStatement
	{
		private readonly ExpressionSyntax value;

		internal SciVisualBasicReturnImpl(SciProjectImpl project, StatementSyntax syntax, ExpressionSyntax value) : base(project, syntax, SciStatement_Kind.RETURN)
		{
			this.value = value;
		}

		Elrevia.SCI.SciExpression Elrevia.SCI.SciReturnStatement.ReturnExpression { get { return SciVisualBasicCode.node(project, value); } }
	}

	/// <summary>A statement of one expression: a call (Call too), an assignment, or Throw (its value the thrown one).</summary>
	internal class SciVisualBasicExpressionStatementImpl : SciVisualBasicStatementImpl, Elrevia.SCI.SciExpressionStatement, Elrevia.SCI.SciThrowStatement
	{
		private readonly SciExpression value;

		internal SciVisualBasicExpressionStatementImpl(SciProjectImpl project, StatementSyntax syntax, int kind, SciExpression value) : base(project, syntax, kind)
		{
			this.value = value;
		}

		Elrevia.SCI.SciExpression Elrevia.SCI.SciExpressionStatement.Expression { get { return value; } }
		Elrevia.SCI.SciExpression Elrevia.SCI.SciThrowStatement.Expression { get { return value; } }
	}

	/// <summary>Expressions one after another, read as the text given (a For loop's start and step).</summary>
	internal class SciVisualBasicExpressionListImpl : SciVisualBasicStatementImpl, Elrevia.SCI.SciExpressionListStatement
	{
		private readonly IList list;

		internal SciVisualBasicExpressionListImpl(SciProjectImpl project, SyntaxNode syntax, IList list, string text) : base(project, syntax, SciStatement_Kind.EXPRESSION_LIST, text)
		{
			this.list = list;
		}

		System.Collections.IEnumerable Elrevia.SCI.SciExpressionListStatement.Expressions { get { return list; } }
	}

	/// <summary>Dim (Const, Static) and the variables of a Using: the locals declared, each with its initial value.</summary>
	internal class SciVisualBasicDeclarationImpl : SciVisualBasicStatementImpl, Elrevia.SCI.SciDeclarationStatement
	{
		private readonly List<ModifiedIdentifierSyntax> names;

		internal SciVisualBasicDeclarationImpl(SciProjectImpl project, SyntaxNode syntax, IEnumerable<ModifiedIdentifierSyntax> names, string text) : base(project, syntax, SciStatement_Kind.DECLARATION, text)
		{
			this.names = names.ToList();
		}

		System.Collections.IEnumerable Elrevia.SCI.SciDeclarationStatement.Elements { get { return names.Select(n => project.declared(n)).Where(e => e != null).ToList(); } }
	}

	/// <summary>Shared behaviour of the VB.NET expression objects.</summary>
	internal class SciVisualBasicExprCore
	{
		internal readonly SciProjectImpl project;
		internal readonly SyntaxNode syntax;
		internal readonly int kind;

		internal SciVisualBasicExprCore(SciProjectImpl project, SyntaxNode syntax, int kind)
		{
			this.project = project;
			this.syntax = syntax;
			this.kind = kind;
		}

		internal SemanticModel semantic { get { return project.semantic(syntax.SyntaxTree); } }

		internal SciType type()
		{
			ITypeSymbol t = syntax is ExpressionSyntax ? semantic.GetTypeInfo(syntax).Type : null;
			return t == null ? null : project.type(t, null);
		}

		internal ISymbol symbol()
		{
			SymbolInfo info = semantic.GetSymbolInfo(syntax);
			return info.Symbol ?? info.CandidateSymbols.FirstOrDefault();
		}

		internal SciTextPositions positions() { return new SciTextPositionsImpl(syntax.GetLocation()); }
		internal SciFile file() { return project.file(syntax.SyntaxTree); }
	}

	/// <summary>A VB.NET expression with a kind and its operands (its text as written, or as given).</summary>
	internal class SciVisualBasicExprImpl : SciExpression
	{
		private readonly SciVisualBasicExprCore core;
		private readonly IList operandList;
		private readonly string text;

		internal SciVisualBasicExprImpl(SciProjectImpl project, SyntaxNode syntax, int kind, IList operandList, string text)
		{
			core = new SciVisualBasicExprCore(project, syntax, kind);
			this.operandList = operandList ?? new ArrayList();
			this.text = text;
		}

		public override int getKind() { return core.kind; }
		public override SciType getType() { return text == null ? core.type() : null; }
		public override SciExpressionEnumeration operands() { return new SciList(operandList); }
		public override SciExpression getParent() { return null; }
		public override string getText() { return text ?? core.syntax.ToString(); }
		public override string getLanguage() { return "vbnet"; }
		public override SciProject getProject() { return core.project; }
		public override SciTextPositions getPositions() { return core.positions(); }
		public override SciFile getContainingFile() { return core.file(); }
		public override SciScope getContainingScope() { return null; }
		public override string ToString() { return getText(); }
	}

	/// <summary>A name, Me, MyBase or MyClass (kind EXPRESSION_REFERENCE), or the constructor a New calls, read as the type.</summary>
	internal class SciVisualBasicRefImpl : SciReferenceExpression, Elrevia.SCI.SciReferenceExpression
	{
		private readonly SciVisualBasicExprCore core;
		private readonly string text;
		private readonly ISymbol target;

		internal SciVisualBasicRefImpl(SciProjectImpl project, SyntaxNode syntax, string text, ISymbol target)
		{
			core = new SciVisualBasicExprCore(project, syntax, EXPRESSION_REFERENCE);
			this.text = text;
			this.target = target;
		}

		public override SciElement getReferencedElement()
		{
			if (target != null)
				return core.project.element(target);
			if (core.syntax is MeExpressionSyntax || core.syntax is MyBaseExpressionSyntax || core.syntax is MyClassExpressionSyntax)
				return core.project.element(core.semantic.GetTypeInfo(core.syntax).Type);
			return core.project.element(core.symbol());
		}

		public override string getReferenceText() { return text ?? (core.syntax is GenericNameSyntax ? ((GenericNameSyntax)core.syntax).Identifier.ValueText : core.syntax.ToString()); }
		public override int getKind() { return core.kind; }
		public override SciType getType() { return target is IMethodSymbol || core.symbol() is IMethodSymbol ? null : core.type(); }
		public override SciExpressionEnumeration operands() { return new SciList(null); }
		public override SciExpression getParent() { return null; }
		public override string getText() { return text ?? core.syntax.ToString(); }
		public override string getLanguage() { return "vbnet"; }
		public override SciProject getProject() { return core.project; }
		public override SciTextPositions getPositions() { return core.positions(); }
		public override SciFile getContainingFile() { return core.file(); }
		public override SciScope getContainingScope() { return null; }
		public override string ToString() { return getText(); }
		Elrevia.SCI.SciElement Elrevia.SCI.SciReference.ReferencedElement { get { return (Elrevia.SCI.SciElement)getReferencedElement(); } set { throw new System.NotSupportedException(); } }
		bool Elrevia.SCI.SciReference.CanSetReferencedElement(Elrevia.SCI.SciElement element) { return false; }
	}

	/// <summary>a.b (kind EXPRESSION_MEMBER_ACCESS); a member of a With block's object (.b) is one of that object.</summary>
	internal class SciVisualBasicMemberAccessImpl : SciMemberAccessExpression, Elrevia.SCI.SciMemberAccessExpression
	{
		private readonly SciVisualBasicExprCore core;
		private readonly MemberAccessExpressionSyntax access;

		internal SciVisualBasicMemberAccessImpl(SciProjectImpl project, MemberAccessExpressionSyntax access)
		{
			core = new SciVisualBasicExprCore(project, access, EXPRESSION_MEMBER_ACCESS);
			this.access = access;
		}

		public override SciExpression getObjectExpression()
		{
			WithBlockSyntax with = access.Expression == null ? access.FirstAncestorOrSelf<WithBlockSyntax>() : null;
			return SciVisualBasicCode.node(core.project, access.Expression ?? (with == null ? null : with.WithStatement.Expression));
		}

		public override SciExpression getMemberExpression() { return SciVisualBasicCode.node(core.project, access.Name); }
		public override SciElement getReferencedElement() { return core.project.element(core.symbol()); }
		public override string getReferenceText() { return access.ToString(); }
		public override int getKind() { return core.kind; }
		public override SciType getType() { return core.symbol() is IMethodSymbol ? null : core.type(); }
		public override SciExpressionEnumeration operands() { return new SciList(new ArrayList { getObjectExpression(), getMemberExpression() }); }
		public override SciExpression getParent() { return null; }
		public override string getText() { return access.ToString(); }
		public override string getLanguage() { return "vbnet"; }
		public override SciProject getProject() { return core.project; }
		public override SciTextPositions getPositions() { return core.positions(); }
		public override SciFile getContainingFile() { return core.file(); }
		public override SciScope getContainingScope() { return null; }
		public override string ToString() { return getText(); }
		Elrevia.SCI.SciExpression Elrevia.SCI.SciMemberAccessExpression.ObjectExpression { get { return getObjectExpression(); } }
		Elrevia.SCI.SciExpression Elrevia.SCI.SciMemberAccessExpression.MemberExpression { get { return getMemberExpression(); } }
	}

	/// <summary>A call (kind EXPRESSION_INVOKE): operands are the function, then the arguments.</summary>
	internal class SciVisualBasicCallImpl : SciFunctionCallExpression, Elrevia.SCI.SciFunctionCallExpression
	{
		private readonly SciVisualBasicExprCore core;
		private readonly SciExpression function;
		private readonly ArgumentListSyntax arguments;

		internal SciVisualBasicCallImpl(SciProjectImpl project, SyntaxNode syntax, SciExpression function, ArgumentListSyntax arguments)
		{
			core = new SciVisualBasicExprCore(project, syntax, EXPRESSION_INVOKE);
			this.function = function;
			this.arguments = arguments;
		}

		public override SciExpression getFunction() { return function; }
		public override SciExpressionList getParameterList() { return new SciExpressionListImpl(core.project, core.syntax, SciVisualBasicCode.arguments(core.project, arguments)); }
		public override SciObject getOwner() { return null; }
		public override int getKind() { return core.kind; }
		public override SciType getType() { return core.syntax is ObjectCreationExpressionSyntax ? null : core.type(); }

		public override SciExpressionEnumeration operands()
		{
			ArrayList list = new ArrayList { function };
			list.AddRange(SciVisualBasicCode.arguments(core.project, arguments));
			return new SciList(list);
		}

		public override SciExpression getParent() { return null; }
		public override string getText() { return core.syntax.ToString(); }
		public override string getLanguage() { return "vbnet"; }
		public override SciProject getProject() { return core.project; }
		public override SciTextPositions getPositions() { return core.positions(); }
		public override SciFile getContainingFile() { return core.file(); }
		public override SciScope getContainingScope() { return null; }
		public override string ToString() { return getText(); }
	}

	/// <summary>New T(...) (kind EXPRESSION_NEW_OBJECT): one operand, the call of T's constructor, whose function refers to the constructor and reads as T.</summary>
	internal class SciVisualBasicNewImpl : SciNewExpression, Elrevia.SCI.SciNewExpression
	{
		private readonly SciVisualBasicExprCore core;
		private readonly ObjectCreationExpressionSyntax creation;
		private SciExpression call;

		internal SciVisualBasicNewImpl(SciProjectImpl project, ObjectCreationExpressionSyntax creation)
		{
			core = new SciVisualBasicExprCore(project, creation, EXPRESSION_NEW_OBJECT);
			this.creation = creation;
		}

		private SciExpression constructorCall()
		{
			if (call == null)
			{
				ISymbol created = core.semantic.GetTypeInfo(creation).Type;
				string name = creation.Type is GenericNameSyntax ? ((GenericNameSyntax)creation.Type).Identifier.ValueText : creation.Type.ToString();
				call = new SciVisualBasicCallImpl(core.project, creation, new SciVisualBasicRefImpl(core.project, creation.Type, name, core.symbol() ?? created), creation.ArgumentList);
			}
			return call;
		}

		public override int getKind() { return core.kind; }
		public override SciType getType() { return core.type(); }
		public override SciExpressionEnumeration operands() { return new SciList(new ArrayList { constructorCall() }); }
		public override SciExpression getParent() { return null; }
		public override string getText() { return creation.ToString(); }
		public override string getLanguage() { return "vbnet"; }
		public override SciProject getProject() { return core.project; }
		public override SciTextPositions getPositions() { return core.positions(); }
		public override SciFile getContainingFile() { return core.file(); }
		public override SciScope getContainingScope() { return null; }
		public override string ToString() { return getText(); }
		Elrevia.SCI.SciType Elrevia.SCI.SciNewExpression.Type { get { return getType() as Elrevia.SCI.SciType; } }
	}

	/// <summary>A literal (kind EXPRESSION_LITERAL); its value is the constant's .NET value.</summary>
	internal class SciVisualBasicConstantImpl : SciConstantExpression, Elrevia.SCI.SciConstantExpression
	{
		private readonly SciVisualBasicExprCore core;

		internal SciVisualBasicConstantImpl(SciProjectImpl project, SyntaxNode syntax)
		{
			core = new SciVisualBasicExprCore(project, syntax, EXPRESSION_LITERAL);
		}

		public override object getValue()
		{
			Optional<object> v = core.semantic.GetConstantValue(core.syntax);
			return v.HasValue ? v.Value : null;
		}

		public override int getKind() { return core.kind; }
		public override SciType getType() { return core.type(); }
		public override SciExpressionEnumeration operands() { return new SciList(null); }
		public override SciExpression getParent() { return null; }
		public override string getText() { return core.syntax.ToString(); }
		public override string getLanguage() { return "vbnet"; }
		public override SciProject getProject() { return core.project; }
		public override SciTextPositions getPositions() { return core.positions(); }
		public override SciFile getContainingFile() { return core.file(); }
		public override SciScope getContainingScope() { return null; }
		public override string ToString() { return getText(); }
	}

	/// <summary>An assignment statement's =, +=, -= ... (kinds EXPRESSION_*ASSIGN*): operands are the target, then the value.</summary>
	internal class SciVisualBasicAssignImpl : SciAssignmentExpression, Elrevia.SCI.SciAssignmentExpression
	{
		private readonly SciVisualBasicExprCore core;
		private readonly AssignmentStatementSyntax assignment;

		internal SciVisualBasicAssignImpl(SciProjectImpl project, AssignmentStatementSyntax assignment)
		{
			core = new SciVisualBasicExprCore(project, assignment, SciVisualBasicCode.assignKind(assignment.Kind()));
			this.assignment = assignment;
		}

		public override SciExpression getLValue() { return SciVisualBasicCode.node(core.project, assignment.Left); }
		public override SciExpression getRValue() { return SciVisualBasicCode.node(core.project, assignment.Right); }
		public override int getKind() { return core.kind; }
		public override SciType getType() { return getLValue().getType(); }
		public override SciExpressionEnumeration operands() { return new SciList(new ArrayList { getLValue(), getRValue() }); }
		public override SciExpression getParent() { return null; }
		public override string getText() { return assignment.ToString(); }
		public override string getLanguage() { return "vbnet"; }
		public override SciProject getProject() { return core.project; }
		public override SciTextPositions getPositions() { return core.positions(); }
		public override SciFile getContainingFile() { return core.file(); }
		public override SciScope getContainingScope() { return null; }
		public override string ToString() { return getText(); }
		Elrevia.SCI.SciExpression Elrevia.SCI.SciAssignmentExpression.LValue { get { return getLValue(); } }
		Elrevia.SCI.SciExpression Elrevia.SCI.SciAssignmentExpression.RValue { get { return getRValue(); } }
	}

	/// <summary>CType, DirectCast, CInt ... (kind EXPRESSION_CAST) and TryCast (kind EXPRESSION_AS): the operand is the value cast.</summary>
	internal class SciVisualBasicCastImpl : SciTypeCastExpression, Elrevia.SCI.SciTypeCastExpression
	{
		private readonly SciVisualBasicExprCore core;
		private readonly ExpressionSyntax operand;

		internal SciVisualBasicCastImpl(SciProjectImpl project, SyntaxNode syntax, int kind, ExpressionSyntax operand)
		{
			core = new SciVisualBasicExprCore(project, syntax, kind);
			this.operand = operand;
		}

		public override SciExpression getCastTo() { return null; }
		public override int getKind() { return core.kind; }
		public override SciType getType() { return core.type(); }
		public override SciExpressionEnumeration operands() { return new SciList(SciVisualBasicCode.nodes(core.project, operand)); }
		public override SciExpression getParent() { return null; }
		public override string getText() { return core.syntax.ToString(); }
		public override string getLanguage() { return "vbnet"; }
		public override SciProject getProject() { return core.project; }
		public override SciTextPositions getPositions() { return core.positions(); }
		public override SciFile getContainingFile() { return core.file(); }
		public override SciScope getContainingScope() { return null; }
		public override string ToString() { return getText(); }
		Elrevia.SCI.SciExpression Elrevia.SCI.SciTypeCastExpression.CastWhat { get { return SciVisualBasicCode.node(core.project, operand); } }
	}
}
