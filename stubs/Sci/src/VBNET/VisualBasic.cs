// Stands in for the platform's source-code model of VB.NET projects: a project's .vb files read by
// Roslyn (Microsoft.CodeAnalysis.VisualBasic) into the same model as C# sources, and the modifiers of
// a member's declaration (Overloads, ReadOnly, WriteOnly, Default, WithEvents) read from its source
// and written into its source file; VB.NET code made from text (the code factory of "vbnet"), a
// declaration renamed (a type wherever the sources name it), removed and given its type, parameters
// and visibility in its source file, and a type's bases written into its Inherits and Implements.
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
			File.WriteAllText(path, text);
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
			string kind = container is SciClassImpl && ((INamedTypeSymbol)((SciClassImpl)container).symbol).TypeKind == TypeKind.Interface ? "Interface" : "Class", nl = System.Environment.NewLine;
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

	/// <summary>The statements of a VB.NET Sub, Function or accessor block, as its text gives them (the lines between its first and its End line).</summary>
	internal class SciVisualBasicBlockImpl : Elrevia.SCI.SciCodeBlock
	{
		private readonly SciProjectImpl project;
		private readonly MethodBlockBaseSyntax block;

		internal SciVisualBasicBlockImpl(SciProjectImpl project, MethodBlockBaseSyntax block)
		{
			this.project = project;
			this.block = block;
		}

		public string GetText() { return string.Concat(block.Statements.Select(s => s.ToFullString())); }
		/// <summary>The stand-in reads no VB.NET statements into the model.</summary>
		public System.Collections.IEnumerable Statements { get { return new object[0]; } }
		public Elrevia.SCI.SciProject Project { get { return project; } }
		public Elrevia.SCI.SciFile ContainingFile { get { return project.file(block.SyntaxTree); } }
		public Elrevia.SCI.SciTextPositions Positions { get { return new SciTextPositionsImpl(block.GetLocation()); } }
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
		/// both in the place of Overridable, Overrides in the place of Shadows too, NotOverridable, Shared,
		/// Shadows and Overridable, which a MustOverride or Overrides member does not take).
		/// </summary>
		internal void declareVisualBasic(string property, string value)
		{
			SyntaxNode node = syntax();
			string[] words = property == "$abstract" ? new[] { "MustInherit", "MustOverride" } : property == "Sealed" ? new[] { "NotInheritable", "NotOverridable" } : property == "Static" ? new[] { null, "Shared" } : property == "Override" ? new[] { null, "Overrides" } : property == "Virtual" ? new[] { null, "Overridable" } : property == "New" ? new[] { null, "Shadows" } : null;
			if (node == null || (value == null && words == null))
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
				if (asClause != null)
					changes.Add(new SciSourceWriter.Change(path, callable && makeSub ? TextSpan.FromBounds(asClause.GetFirstToken().GetPreviousToken().Span.End, asClause.Span.End) : asClause.Type.Span, callable && makeSub ? "" : value));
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
				&& !(property == "$abstract" && (statement is InterfaceStatementSyntax || statement.Parent is InterfaceBlockSyntax)) && !(property == "Virtual" && (modifiers.Any(SyntaxKind.MustOverrideKeyword) || modifiers.Any(SyntaxKind.OverridesKeyword))))
			{
				string word = words[statement is TypeStatementSyntax ? 0 : 1];
				SyntaxToken modifier = modifiers.FirstOrDefault(m => m.IsKind(SyntaxFacts.GetKeywordKind(word)));
				SyntaxToken overridable = property == "$abstract" || property == "Override" ? modifiers.FirstOrDefault(m => m.IsKind(SyntaxKind.OverridableKeyword) || (property == "Override" && m.IsKind(SyntaxKind.ShadowsKeyword))) : default(SyntaxToken);
				SyntaxNode body = node.Parent is MethodBlockBaseSyntax || node.Parent is PropertyBlockSyntax ? node.Parent : null;
				if (bool.TrueString.Equals(value) && modifier.RawKind == 0)
				{
					changes.Add(overridable.RawKind != 0 ? new SciSourceWriter.Change(path, overridable.Span, word) : modifiers.Count > 0 ? new SciSourceWriter.Change(path, new TextSpan(modifiers.Last().Span.End, 0), " " + word)
						: new SciSourceWriter.Change(path, new TextSpan(statement.ChildTokens().First().SpanStart, 0), word + " "));
					foreach (SyntaxToken other in property == "Override" ? modifiers.Where(m => m != overridable && (m.IsKind(SyntaxKind.OverridableKeyword) || m.IsKind(SyntaxKind.ShadowsKeyword))) : Enumerable.Empty<SyntaxToken>())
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
			else if (property == "Visibility")
			{
				if (!(statement is FieldDeclarationSyntax || statement is MethodBaseSyntax || statement is TypeStatementSyntax || statement is EnumStatementSyntax))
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

		/// <summary>
		/// The base taken into or out of a VB.NET type's declaration: a class's base class and an
		/// interface's base interfaces stand in its Inherits statement, the interfaces a class or
		/// structure implements in its Implements statement. A base is added to the statement there is,
		/// else on a statement of its own after the type's statement (an Implements after the Inherits),
		/// named as the type's namespace sees it, and each member of the class with the name and parameters
		/// of one the interface declares and no Implements clause gets one naming it; a base taken out takes
		/// its statement with it when it is the only type the statement names, and an interface taken out
		/// the names of its members from the class's members' Implements clauses (a clause naming no other with it).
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
				string ns = symbol.ContainingNamespace.ToDisplayString() + ".", baseNs = baseSymbol.ContainingNamespace.ToDisplayString() + ".";
				string name = baseSymbol.ContainingNamespace.IsGlobalNamespace || ns.StartsWith(baseNs) ? baseSymbol.Name : baseSymbol.ToDisplayString();
				SyntaxNode before = statements.Count > 0 ? statements.Last() : (SyntaxNode)block.Inherits.LastOrDefault() ?? block.BlockStatement;
				string text = statements.Count > 0 ? ", " + name : System.Environment.NewLine + block.EndBlockStatement.GetLeadingTrivia().ToString() + "    " + (implements ? "Implements " : "Inherits ") + name;
				List<SciSourceWriter.Change> changes = new List<SciSourceWriter.Change> { new SciSourceWriter.Change(path, new TextSpan(before.Span.End, 0), text) };
				foreach (ISymbol member in implements ? baseSymbol.GetMembers() : Enumerable.Empty<ISymbol>())
					foreach (ISymbol own in ((INamedTypeSymbol)symbol).GetMembers().Where(m => CaseInsensitiveComparison.Equals(m.Name, member.Name) && m.Kind == member.Kind && parameterTypes(m) == parameterTypes(member)))
						foreach (SyntaxNode d in own.DeclaringSyntaxReferences.Select(r => r.GetSyntax()).Select(n => n is MethodBlockBaseSyntax ? ((MethodBlockBaseSyntax)n).BlockStatement : n is PropertyBlockSyntax ? ((PropertyBlockSyntax)n).PropertyStatement : n is EventBlockSyntax ? ((EventBlockSyntax)n).EventStatement : n))
							if ((d is MethodStatementSyntax || d is PropertyStatementSyntax || d is EventStatementSyntax) && !d.ChildNodes().OfType<ImplementsClauseSyntax>().Any())
								changes.Add(new SciSourceWriter.Change(d.SyntaxTree.FilePath, new TextSpan(d.Span.End, 0), " Implements " + name + "." + member.Name));
				SciSourceWriter.Write(project, changes);
				return;
			}
			foreach (SyntaxNode statement in statements)
			{
				SeparatedSyntaxList<TypeSyntax> types = statement is InheritsStatementSyntax ? ((InheritsStatementSyntax)statement).Types : ((ImplementsStatementSyntax)statement).Types;
				int i = types.IndexOf(t => baseSymbol.Equals(project.semantic(block.SyntaxTree).GetTypeInfo(t).Type));
				if (i < 0)
					continue;
				TextSpan span = types.Count == 1 ? statement.FullSpan : i == 0 ? TextSpan.FromBounds(types[0].SpanStart, types[1].SpanStart) : TextSpan.FromBounds(types[i - 1].Span.End, types[i].Span.End);
				List<SciSourceWriter.Change> changes = new List<SciSourceWriter.Change> { new SciSourceWriter.Change(path, span, "") };
				if (implements)
					dropImplemented(((INamedTypeSymbol)symbol).GetMembers().SelectMany(m => m.DeclaringSyntaxReferences).SelectMany(r => r.GetSyntax().ChildNodes().OfType<ImplementsClauseSyntax>()), n => baseSymbol.Equals(project.semantic(n.SyntaxTree).GetTypeInfo(n.Left).Type), changes);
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
}
