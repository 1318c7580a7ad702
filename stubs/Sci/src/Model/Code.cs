// Stand-in for the platform's source-code model: code blocks and statements over Roslyn syntax,
// and the factory that gives each syntax node its one model object.
namespace com.tormera.openapi.sci.model
{
	using System.Collections;
	using System.Linq;
	using Microsoft.CodeAnalysis;
	using Microsoft.CodeAnalysis.CSharp;
	using Microsoft.CodeAnalysis.CSharp.Syntax;
	using com.tormera.openapi.sci;
	using com.tormera.openapi.sci.@enum;

	internal static partial class SciCodeFactory
	{
		internal static object create(SciProjectImpl project, SyntaxNode n)
		{
			if (n is BaseNamespaceDeclarationSyntax)
			{
				return new SciNamespaceDeclarationImpl(project, (BaseNamespaceDeclarationSyntax)n);
			}
			if (n is UsingDirectiveSyntax)
			{
				return new SciDirectiveImpl(project, (UsingDirectiveSyntax)n);
			}
			if (n is BlockSyntax || n is ArrowExpressionClauseSyntax)
			{
				return new SciBlockImpl(project, n);
			}
			if (n is CatchClauseSyntax)
			{
				return new SciCatchBlockStatementImpl(project, n);
			}
			if (n is StatementSyntax)
			{
				return statement(project, (StatementSyntax)n);
			}
			if (n is ConstructorInitializerSyntax)
			{
				return SciCallImpl.constructorInitializer(project, (ConstructorInitializerSyntax)n);
			}
			if (n is ExpressionSyntax)
			{
				return SciExprImpl.create(project, (ExpressionSyntax)n);
			}
			return null;
		}

		private static object statement(SciProjectImpl project, StatementSyntax s)
		{
			switch (s.Kind())
			{
				case SyntaxKind.IfStatement: return new SciIfStatementImpl(project, s);
				case SyntaxKind.ForStatement: return new SciLoopStatementImpl(project, s, SciStatement_Kind.FOR);
				case SyntaxKind.WhileStatement: return new SciLoopStatementImpl(project, s, SciStatement_Kind.WHILE);
				case SyntaxKind.DoStatement: return new SciLoopStatementImpl(project, s, SciStatement_Kind.DO);
				case SyntaxKind.ForEachStatement:
				case SyntaxKind.ForEachVariableStatement: return new SciForeachStatementImpl(project, s);
				case SyntaxKind.SwitchStatement: return new SciSwitchStatementImpl(project, s);
				case SyntaxKind.BreakStatement:
				case SyntaxKind.YieldBreakStatement: return new SciFlowChangeStatementImpl(project, s, SciStatement_Kind.BREAK);
				case SyntaxKind.ContinueStatement: return new SciFlowChangeStatementImpl(project, s, SciStatement_Kind.CONTINUE);
				case SyntaxKind.GotoStatement:
				case SyntaxKind.GotoCaseStatement:
				case SyntaxKind.GotoDefaultStatement: return new SciFlowChangeStatementImpl(project, s, SciStatement_Kind.GOTO);
				case SyntaxKind.ReturnStatement:
				case SyntaxKind.YieldReturnStatement: return new SciReturnStatementImpl(project, s);
				case SyntaxKind.LocalDeclarationStatement: return new SciDeclarationStatementImpl(project, s, ((LocalDeclarationStatementSyntax)s).Declaration);
				case SyntaxKind.ExpressionStatement: return new SciExpressionStatementImpl(project, s, SciStatement_Kind.EXPRESSION);
				case SyntaxKind.TryStatement: return new SciTryStatementImpl(project, s);
				case SyntaxKind.ThrowStatement: return new SciExpressionStatementImpl(project, s, SciStatement_Kind.THROW);
				case SyntaxKind.LockStatement: return new SciParametrizedStatementImpl(project, s, SciStatement_Kind.LOCK);
				case SyntaxKind.UsingStatement: return new SciParametrizedStatementImpl(project, s, SciStatement_Kind.USING);
				case SyntaxKind.FixedStatement: return new SciParametrizedStatementImpl(project, s, SciStatement_Kind.FIXED);
				case SyntaxKind.CheckedStatement: return new SciParametrizedCompoundStatementImpl(project, s, SciStatement_Kind.CHECKED);
				case SyntaxKind.UncheckedStatement: return new SciParametrizedCompoundStatementImpl(project, s, SciStatement_Kind.UNCHECKED);
				case SyntaxKind.UnsafeStatement: return new SciParametrizedCompoundStatementImpl(project, s, SciStatement_Kind.UNSAFE);
				case SyntaxKind.LabeledStatement: return project.node(((LabeledStatementSyntax)s).Statement);
			}
			return new SciStatementImpl(project, s, SciStatement_Kind.EMPTY);
		}

		internal static IList statements(SciProjectImpl project, System.Collections.Generic.IEnumerable<StatementSyntax> list)
		{
			ArrayList result = new ArrayList();
			foreach (StatementSyntax s in list)
			{
				result.Add(project.node(s));
			}
			return result;
		}

		/// <summary>Locals a declaration declares.</summary>
		internal static IList locals(SciProjectImpl project, VariableDeclarationSyntax declaration)
		{
			ArrayList result = new ArrayList();
			if (declaration != null)
			{
				foreach (VariableDeclaratorSyntax v in declaration.Variables)
				{
					SciElement e = project.declared(v);
					if (e != null)
					{
						result.Add(e);
					}
				}
			}
			return result;
		}
	}

	/// <summary>Common part of code blocks and statements.</summary>
	public partial class SciStatementImpl : SciStatement
	{
		internal readonly SciProjectImpl project;
		internal readonly SyntaxNode syntax;
		private readonly int kind;

		internal SciStatementImpl(SciProjectImpl project, SyntaxNode syntax, int kind)
		{
			this.project = project;
			this.syntax = syntax;
			this.kind = kind;
		}

		protected SciExpression expr(SyntaxNode n)
		{
			return n == null ? null : (SciExpression)project.node(n);
		}

		protected SciStatement stmt(SyntaxNode n)
		{
			return n == null ? null : (SciStatement)project.node(n);
		}

		public virtual int getKind()
		{
			return kind;
		}

		public virtual SciObjectEnumeration objects()
		{
			return new SciList(declared());
		}

		public virtual SciElementEnumeration declaredElements()
		{
			return new SciList(declared());
		}

		internal virtual IList declared()
		{
			return new ArrayList();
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

		public override string ToString()
		{
			return getText();
		}
	}

	/// <summary>A block: the body of a function or accessor (an expression body counts as a block of one statement), or a block statement.</summary>
	public partial class SciBlockImpl : SciStatementImpl, SciCodeBlock, SciCompoundStatement
	{
		private IList statementList;

		internal SciBlockImpl(SciProjectImpl project, SyntaxNode syntax) : base(project, syntax, SciStatement_Kind.BLOCK)
		{
		}

		public virtual SciObject getOwner()
		{
			SyntaxNode p = syntax.Parent;
			if (p is BaseMethodDeclarationSyntax || p is AccessorDeclarationSyntax)
			{
				return project.declared(p);
			}
			if (p is PropertyDeclarationSyntax || p is IndexerDeclarationSyntax)
			{
				return project.element(((IPropertySymbol)project.semantic(p.SyntaxTree).GetDeclaredSymbol(p)).GetMethod);
			}
			if (p is CatchClauseSyntax || p is StatementSyntax)
			{
				return (SciObject)project.node(p);
			}
			return null;
		}

		public virtual SciStatementEnumeration statements()
		{
			if (statementList == null)
			{
				if (syntax is BlockSyntax)
				{
					statementList = SciCodeFactory.statements(project, ((BlockSyntax)syntax).Statements);
				}
				else
				{
					statementList = new ArrayList { new SciArrowStatementImpl(project, ((ArrowExpressionClauseSyntax)syntax).Expression, this) };
				}
			}
			return new SciList(statementList);
		}

		public virtual SciCodeBlock getCodeBlock()
		{
			return this;
		}

		internal override IList declared()
		{
			ArrayList result = new ArrayList();
			if (syntax is BlockSyntax)
			{
				foreach (StatementSyntax s in ((BlockSyntax)syntax).Statements)
				{
					StatementSyntax inner = s is LabeledStatementSyntax ? ((LabeledStatementSyntax)s).Statement : s;
					if (inner is LocalDeclarationStatementSyntax)
					{
						result.AddRange(SciCodeFactory.locals(project, ((LocalDeclarationStatementSyntax)inner).Declaration));
					}
				}
			}
			return result;
		}

		public override SciScope getContainingScope()
		{
			SciObject owner = getOwner();
			return owner is SciElement ? (SciScope)owner : project.scopeOf(syntax);
		}
	}

	/// <summary>The one statement of an expression body: a return, or an expression statement where nothing is returned.</summary>
	public partial class SciArrowStatementImpl : SciStatementImpl, SciReturnStatement, SciExpressionStatement
	{
		private readonly SciBlockImpl block;

		internal SciArrowStatementImpl(SciProjectImpl project, ExpressionSyntax expression, SciBlockImpl block) : base(project, expression, 0)
		{
			this.block = block;
		}

		public override int getKind()
		{
			IMethodSymbol m = null;
			SciObject owner = block.getOwner();
			if (owner is SciElementImpl)
			{
				m = ((SciElementImpl)owner).symbol as IMethodSymbol;
			}
			return m == null || m.ReturnsVoid ? SciStatement_Kind.EXPRESSION : SciStatement_Kind.RETURN;
		}

		public virtual SciExpression getReturnExpression()
		{
			return expr(syntax);
		}

		public virtual SciExpression getExpression()
		{
			return expr(syntax);
		}

		public override SciScope getContainingScope()
		{
			return block;
		}
	}

	public partial class SciIfStatementImpl : SciStatementImpl, SciIfStatement
	{
		internal SciIfStatementImpl(SciProjectImpl project, SyntaxNode syntax) : base(project, syntax, SciStatement_Kind.IF)
		{
		}

		private IfStatementSyntax s { get { return (IfStatementSyntax)syntax; } }

		public virtual SciExpression getCondition() { return expr(s.Condition); }
		public virtual SciStatement getThenStatement() { return stmt(s.Statement); }
		public virtual SciStatement getElseStatement() { return s.Else == null ? null : stmt(s.Else.Statement); }
	}

	public partial class SciLoopStatementImpl : SciStatementImpl, SciLoopStatement
	{
		private SciStatement initialization;
		private SciStatement iteration;

		internal SciLoopStatementImpl(SciProjectImpl project, SyntaxNode syntax, int kind) : base(project, syntax, kind)
		{
		}

		public virtual SciStatement getInitialization()
		{
			ForStatementSyntax f = syntax as ForStatementSyntax;
			if (f == null || initialization != null)
			{
				return initialization;
			}
			if (f.Declaration != null)
			{
				initialization = new SciDeclarationStatementImpl(project, f.Declaration, f.Declaration);
			}
			else if (f.Initializers.Count > 0)
			{
				initialization = new SciExpressionListStatementImpl(project, syntax, f.Initializers);
			}
			return initialization;
		}

		public virtual SciExpression getRepeatCondition()
		{
			if (syntax is ForStatementSyntax) return expr(((ForStatementSyntax)syntax).Condition);
			if (syntax is WhileStatementSyntax) return expr(((WhileStatementSyntax)syntax).Condition);
			return expr(((DoStatementSyntax)syntax).Condition);
		}

		public virtual SciStatement getIteration()
		{
			ForStatementSyntax f = syntax as ForStatementSyntax;
			if (f != null && iteration == null)
			{
				iteration = new SciExpressionListStatementImpl(project, syntax, f.Incrementors);
			}
			return iteration;
		}

		public virtual SciStatement getBodyStatement()
		{
			if (syntax is ForStatementSyntax) return stmt(((ForStatementSyntax)syntax).Statement);
			if (syntax is WhileStatementSyntax) return stmt(((WhileStatementSyntax)syntax).Statement);
			return stmt(((DoStatementSyntax)syntax).Statement);
		}

		internal override IList declared()
		{
			ForStatementSyntax f = syntax as ForStatementSyntax;
			return f == null ? new ArrayList() : SciCodeFactory.locals(project, f.Declaration);
		}
	}

	public partial class SciForeachStatementImpl : SciStatementImpl, SciForeachStatement
	{
		internal SciForeachStatementImpl(SciProjectImpl project, SyntaxNode syntax) : base(project, syntax, SciStatement_Kind.FOREACH)
		{
		}

		public virtual SciVariable getParameter()
		{
			return syntax is ForEachStatementSyntax ? (SciVariable)project.declared(syntax) : null;
		}

		public virtual SciExpression getExpression() { return expr(((CommonForEachStatementSyntax)syntax).Expression); }
		public virtual SciStatement getBodyStatement() { return stmt(((CommonForEachStatementSyntax)syntax).Statement); }

		internal override IList declared()
		{
			SciVariable v = getParameter();
			return v == null ? new ArrayList() : new ArrayList { v };
		}
	}

	public partial class SciSwitchStatementImpl : SciStatementImpl, SciSwitchStatement
	{
		private SciSwitchBlockImpl block;

		internal SciSwitchStatementImpl(SciProjectImpl project, SyntaxNode syntax) : base(project, syntax, SciStatement_Kind.SWITCH)
		{
		}

		public virtual SciExpression getExpression()
		{
			return expr(((SwitchStatementSyntax)syntax).Expression);
		}

		/// <summary>The sections as one block: each section's case and default labels, then its statements.</summary>
		public virtual SciCodeBlock getCodeBlock()
		{
			if (block == null)
			{
				block = new SciSwitchBlockImpl(project, this);
			}
			return block;
		}

		internal override IList declared()
		{
			ArrayList result = new ArrayList();
			foreach (SwitchSectionSyntax section in ((SwitchStatementSyntax)syntax).Sections)
			{
				foreach (StatementSyntax s in section.Statements)
				{
					if (s is LocalDeclarationStatementSyntax)
					{
						result.AddRange(SciCodeFactory.locals(project, ((LocalDeclarationStatementSyntax)s).Declaration));
					}
				}
			}
			return result;
		}
	}

	public partial class SciSwitchBlockImpl : SciStatementImpl, SciCodeBlock
	{
		private readonly SciSwitchStatementImpl owner;
		private IList statementList;

		internal SciSwitchBlockImpl(SciProjectImpl project, SciSwitchStatementImpl owner) : base(project, owner.syntax, SciStatement_Kind.BLOCK)
		{
			this.owner = owner;
		}

		public virtual SciObject getOwner()
		{
			return owner;
		}

		public virtual SciStatementEnumeration statements()
		{
			if (statementList == null)
			{
				ArrayList list = new ArrayList();
				foreach (SwitchSectionSyntax section in ((SwitchStatementSyntax)syntax).Sections)
				{
					foreach (SwitchLabelSyntax label in section.Labels)
					{
						list.Add(label is DefaultSwitchLabelSyntax ? new SciStatementImpl(project, label, SciStatement_Kind.DEFAULT) : new SciCaseStatementImpl(project, label));
					}
					list.AddRange(SciCodeFactory.statements(project, section.Statements));
				}
				statementList = list;
			}
			return new SciList(statementList);
		}

		public override SciScope getContainingScope()
		{
			return owner;
		}
	}

	public partial class SciCaseStatementImpl : SciStatementImpl, SciCaseStatement
	{
		internal SciCaseStatementImpl(SciProjectImpl project, SwitchLabelSyntax syntax)
			: base(project, syntax, SciStatement_Kind.CASE)
		{
		}

		/// <summary>The case's value: a pattern label's constant (case 1 when f:), a value not known (kind 0) for any other pattern.</summary>
		public virtual SciExpression getExpression()
		{
			CaseSwitchLabelSyntax c = syntax as CaseSwitchLabelSyntax;
			PatternSyntax p = c == null ? ((CasePatternSwitchLabelSyntax)syntax).Pattern : null;
			return c != null ? expr(c.Value) : p is ConstantPatternSyntax ? expr(((ConstantPatternSyntax)p).Expression) : new SciExprImpl(project, p, 0, null);
		}
	}

	public partial class SciFlowChangeStatementImpl : SciStatementImpl, SciFlowChangeStatement
	{
		internal SciFlowChangeStatementImpl(SciProjectImpl project, SyntaxNode syntax, int kind) : base(project, syntax, kind)
		{
		}

		/// <summary>break and continue: the loop or switch left; goto: the labelled statement, or the switch for goto case/default.</summary>
		public virtual SciStatement getTargetStatement()
		{
			if (syntax.IsKind(SyntaxKind.GotoStatement))
			{
				string label = ((GotoStatementSyntax)syntax).Expression.ToString();
				SyntaxNode member = syntax.Ancestors().FirstOrDefault(a => a is MemberDeclarationSyntax || a is AccessorDeclarationSyntax);
				LabeledStatementSyntax target = member == null ? null : member.DescendantNodes().OfType<LabeledStatementSyntax>().FirstOrDefault(l => l.Identifier.ValueText == label);
				return target == null ? null : stmt(target.Statement);
			}
			foreach (SyntaxNode a in syntax.Ancestors())
			{
				if (a is ForStatementSyntax || a is WhileStatementSyntax || a is DoStatementSyntax || a is CommonForEachStatementSyntax
					|| (a is SwitchStatementSyntax && !syntax.IsKind(SyntaxKind.ContinueStatement)))
				{
					return stmt(a);
				}
				if (a is MemberDeclarationSyntax || a is AnonymousFunctionExpressionSyntax)
				{
					break;
				}
			}
			return null;
		}
	}

	public partial class SciReturnStatementImpl : SciStatementImpl, SciReturnStatement
	{
		internal SciReturnStatementImpl(SciProjectImpl project, SyntaxNode syntax) : base(project, syntax, SciStatement_Kind.RETURN)
		{
		}

		public virtual SciExpression getReturnExpression()
		{
			return syntax is ReturnStatementSyntax ? expr(((ReturnStatementSyntax)syntax).Expression) : expr(((YieldStatementSyntax)syntax).Expression);
		}
	}

	public partial class SciDeclarationStatementImpl : SciStatementImpl, SciDeclarationStatement
	{
		private readonly VariableDeclarationSyntax declaration;

		internal SciDeclarationStatementImpl(SciProjectImpl project, SyntaxNode syntax, VariableDeclarationSyntax declaration)
			: base(project, syntax, SciStatement_Kind.DECLARATION)
		{
			this.declaration = declaration;
		}

		public virtual SciElementEnumeration elements()
		{
			return new SciList(SciCodeFactory.locals(project, declaration));
		}
	}

	/// <summary>An expression statement, or a throw statement (its expression is the thrown value).</summary>
	public partial class SciExpressionStatementImpl : SciStatementImpl, SciExpressionStatement, SciThrowStatement
	{
		internal SciExpressionStatementImpl(SciProjectImpl project, SyntaxNode syntax, int kind) : base(project, syntax, kind)
		{
		}

		public virtual SciExpression getExpression()
		{
			return syntax is ExpressionStatementSyntax ? expr(((ExpressionStatementSyntax)syntax).Expression) : expr(((ThrowStatementSyntax)syntax).Expression);
		}
	}

	public partial class SciExpressionListStatementImpl : SciStatementImpl, SciExpressionListStatement
	{
		private readonly SeparatedSyntaxList<ExpressionSyntax> list;

		internal SciExpressionListStatementImpl(SciProjectImpl project, SyntaxNode syntax, SeparatedSyntaxList<ExpressionSyntax> list)
			: base(project, syntax, SciStatement_Kind.EXPRESSION_LIST)
		{
			this.list = list;
		}

		public virtual SciExpressionEnumeration expressions()
		{
			return new SciList(list.Select(e => project.node(e)).ToList());
		}
	}

	public partial class SciTryStatementImpl : SciStatementImpl, SciTryStatement
	{
		internal SciTryStatementImpl(SciProjectImpl project, SyntaxNode syntax) : base(project, syntax, SciStatement_Kind.TRY)
		{
		}

		private TryStatementSyntax s { get { return (TryStatementSyntax)syntax; } }

		public virtual SciStatement getTryBlock() { return stmt(s.Block); }
		public virtual SciStatementEnumeration catchBlocks() { return new SciList(s.Catches.Select(c => project.node(c)).ToList()); }
		public virtual SciStatement getFinallyBlock() { return s.Finally == null ? null : stmt(s.Finally.Block); }
	}

	public partial class SciCatchBlockStatementImpl : SciStatementImpl, SciCatchBlockStatement
	{
		internal SciCatchBlockStatementImpl(SciProjectImpl project, SyntaxNode syntax) : base(project, syntax, SciStatement_Kind.CATCH)
		{
		}

		public virtual SciCodeBlock getCodeBlock()
		{
			return (SciCodeBlock)project.node(((CatchClauseSyntax)syntax).Block);
		}

		public virtual SciVariable getParameter()
		{
			CatchDeclarationSyntax d = ((CatchClauseSyntax)syntax).Declaration;
			return d == null ? null : (SciVariable)project.declared(d);
		}

		internal override IList declared()
		{
			SciVariable v = getParameter();
			return v == null ? new ArrayList() : new ArrayList { v };
		}
	}

	/// <summary>lock (an expression), using and fixed (a declaration or an expression), each with a body.</summary>
	public partial class SciParametrizedStatementImpl : SciStatementImpl, SciParametrizedStatement
	{
		private SciObject parameter;

		internal SciParametrizedStatementImpl(SciProjectImpl project, SyntaxNode syntax, int kind) : base(project, syntax, kind)
		{
		}

		public virtual SciObject getParameterObject()
		{
			if (parameter == null)
			{
				if (syntax is LockStatementSyntax)
				{
					parameter = expr(((LockStatementSyntax)syntax).Expression);
				}
				else
				{
					VariableDeclarationSyntax d = syntax is UsingStatementSyntax ? ((UsingStatementSyntax)syntax).Declaration : ((FixedStatementSyntax)syntax).Declaration;
					parameter = d != null ? new SciDeclarationStatementImpl(project, d, d) : (SciObject)expr(((UsingStatementSyntax)syntax).Expression);
				}
			}
			return parameter;
		}

		public virtual SciStatement getBodyStatement()
		{
			if (syntax is LockStatementSyntax) return stmt(((LockStatementSyntax)syntax).Statement);
			if (syntax is UsingStatementSyntax) return stmt(((UsingStatementSyntax)syntax).Statement);
			return stmt(((FixedStatementSyntax)syntax).Statement);
		}

		internal override IList declared()
		{
			if (syntax is UsingStatementSyntax) return SciCodeFactory.locals(project, ((UsingStatementSyntax)syntax).Declaration);
			if (syntax is FixedStatementSyntax) return SciCodeFactory.locals(project, ((FixedStatementSyntax)syntax).Declaration);
			return new ArrayList();
		}
	}

	/// <summary>checked, unchecked and unsafe blocks.</summary>
	public partial class SciParametrizedCompoundStatementImpl : SciStatementImpl, SciParametrizedCompoundStatement
	{
		internal SciParametrizedCompoundStatementImpl(SciProjectImpl project, SyntaxNode syntax, int kind) : base(project, syntax, kind)
		{
		}

		public virtual SciCodeBlock getCodeBlock()
		{
			BlockSyntax b = syntax is CheckedStatementSyntax ? ((CheckedStatementSyntax)syntax).Block : ((UnsafeStatementSyntax)syntax).Block;
			return (SciCodeBlock)project.node(b);
		}
	}
}

namespace com.tormera.openapi.sci.model
{
	using System.Collections.Generic;
	using System.Linq;
	using Microsoft.CodeAnalysis;
	using Microsoft.CodeAnalysis.CSharp.Syntax;
	using Microsoft.CodeAnalysis.Text;

	public partial class SciElementImpl
	{
		void Elrevia.SCI.SciElement.Rename(string name)
		{
			ISymbol root = named();
			if (!root.Equals(symbol)) { ((Elrevia.SCI.SciElement)project.element(root)).Rename(name); return; }
			// A keyword is written as a name escaped: [Set] in VB.NET, @event in C#.
			string written = project.isVisualBasic() ? Microsoft.CodeAnalysis.VisualBasic.SyntaxFacts.IsReservedKeyword(Microsoft.CodeAnalysis.VisualBasic.SyntaxFacts.GetKeywordKind(name)) ? "[" + name + "]" : name
				: Microsoft.CodeAnalysis.CSharp.SyntaxFacts.GetKeywordKind(name) != Microsoft.CodeAnalysis.CSharp.SyntaxKind.None ? "@" + name : name;
			List<ISymbol> chain = ((Elrevia.SCI.SciElement)this).Implementers().Select(m => ((SciElementImpl)m).symbol).Prepend(symbol).ToList();
			List<SciSourceWriter.Change> changes = project.isVisualBasic() ? chain.SelectMany(s => ((SciElementImpl)project.element(s)).renameVisualBasic(written)).ToList() : new List<SciSourceWriter.Change>();
			foreach (SyntaxReference r in project.isVisualBasic() ? Enumerable.Empty<SyntaxReference>() : chain.SelectMany(s => s.DeclaringSyntaxReferences))
				foreach (SyntaxToken token in SciSourceWriter.NameTokens(r.GetSyntax(), symbol))
					changes.Add(new SciSourceWriter.Change(token.SyntaxTree.FilePath, token.Span, written));
			changes.AddRange(chain.SelectMany(s => ((SciElementImpl)project.element(s)).TypeNames(written)).Where(c => !changes.Any(d => d.Path == c.Path && d.Span == c.Span)).ToList());
			string file = symbol is INamedTypeSymbol && symbol.DeclaringSyntaxReferences.Length == 1 ? symbol.DeclaringSyntaxReferences[0].SyntaxTree.FilePath : null;
			string carried = file == null ? null : System.IO.Path.Combine(System.IO.Path.GetDirectoryName(file), name + System.IO.Path.GetExtension(file));
			SciSourceWriter.Write(project, changes);
			if (file != null && SciModelAccess.Made.Contains(file) && System.Text.RegularExpressions.Regex.IsMatch(System.IO.Path.GetFileNameWithoutExtension(file), "^" + symbol.Name + "[0-9]*$") && !System.IO.File.Exists(carried))
				SciSourceWriter.Write(project, new[] { new SciSourceWriter.Change(file, new TextSpan(0, System.IO.File.ReadAllText(file).Length), ""), new SciSourceWriter.Change(carried, new TextSpan(0, 0), System.IO.File.ReadAllText(file)) });
		}

		/// <summary>
		/// What implements a C# interface's member: the members of its name, kind and signature of the classes and
		/// structs of the sources implementing the interface (directly or through a base), and its explicit implementations.
		/// </summary>
		private IEnumerable<ISymbol> implementers()
		{
			INamedTypeSymbol face = symbol is INamedTypeSymbol ? null : symbol.ContainingType;
			if (face == null || face.TypeKind != TypeKind.Interface)
				yield break;
			foreach (INamedTypeSymbol type in project.compilation.GetSymbolsWithName(n => true, SymbolFilter.Type).OfType<INamedTypeSymbol>().Where(t => t.TypeKind == TypeKind.Class || t.TypeKind == TypeKind.Struct))
				foreach (ISymbol implemented in type.AllInterfaces.Where(i => face.Equals(i.OriginalDefinition)).SelectMany(i => i.GetMembers(symbol.Name)).Where(m => symbol.Equals(m.OriginalDefinition)))
					foreach (ISymbol member in type.GetMembers().Where(m => m.Kind == symbol.Kind && (m.Name == symbol.Name && parameters(m) == parameters(implemented) || explicitly(m).Contains(implemented))))
						yield return member;
		}

		/// <summary>The members of the sources' classes and structs overriding the member, directly or through another override.</summary>
		private IEnumerable<ISymbol> overriders()
		{
			foreach (INamedTypeSymbol type in symbol is INamedTypeSymbol || symbol.ContainingType == null ? Enumerable.Empty<INamedTypeSymbol>() : project.compilation.GetSymbolsWithName(n => true, SymbolFilter.Type).OfType<INamedTypeSymbol>())
				foreach (ISymbol member in type.GetMembers().Where(m => m.Kind == symbol.Kind && m.IsOverride))
					for (ISymbol overridden = member; overridden != null; overridden = overriddenBy(overridden))
						if (overridden != member && symbol.Equals(overridden.OriginalDefinition))
						{
							yield return member;
							break;
						}
		}

		/// <summary>The member an override overrides; null for any other.</summary>
		private static ISymbol overriddenBy(ISymbol member)
		{
			return member is IMethodSymbol ? ((IMethodSymbol)member).OverriddenMethod : member is IPropertySymbol ? ((IPropertySymbol)member).OverriddenProperty : member is IEventSymbol ? (ISymbol)((IEventSymbol)member).OverriddenEvent : null;
		}

		/// <summary>Whose name the member bears: an override its base member's, the member it overrides (through other overrides) furthest up that the sources declare; any other its own.</summary>
		private ISymbol named()
		{
			ISymbol root = symbol;
			for (ISymbol overridden = overriddenBy(root); overridden != null && overridden.DeclaringSyntaxReferences.Length > 0; overridden = overriddenBy(root))
				root = overridden.OriginalDefinition;
			return root;
		}

		Elrevia.SCI.SciElement[] Elrevia.SCI.SciElement.Implementers()
		{
			ISymbol root = named();
			if (!root.Equals(symbol))
			{
				Elrevia.SCI.SciElement top = (Elrevia.SCI.SciElement)project.element(root);
				return top.Implementers().Where(m => !symbol.Equals(((SciElementImpl)m).symbol)).Prepend(top).ToArray();
			}
			return (project.isVisualBasic() ? overriders() : implementers().SelectMany(m => ((Elrevia.SCI.SciElement)project.element(m)).Implementers().Select(e => ((SciElementImpl)e).symbol).Prepend(m)).Concat(overriders()).Distinct()).Select(m => (Elrevia.SCI.SciElement)project.element(m)).ToArray();
		}

		/// <summary>The member's parameter types, as written.</summary>
		private static string parameters(ISymbol member)
		{
			IEnumerable<IParameterSymbol> list = member is IMethodSymbol ? ((IMethodSymbol)member).Parameters : member is IPropertySymbol ? ((IPropertySymbol)member).Parameters : Enumerable.Empty<IParameterSymbol>();
			return string.Join(",", list.Select(p => p.RefKind + " " + p.Type.ToDisplayString()));
		}

		/// <summary>The interface members the member implements explicitly.</summary>
		internal static IEnumerable<ISymbol> explicitly(ISymbol member)
		{
			return member is IMethodSymbol ? ((IMethodSymbol)member).ExplicitInterfaceImplementations.Cast<ISymbol>() : member is IPropertySymbol ? ((IPropertySymbol)member).ExplicitInterfaceImplementations.Cast<ISymbol>()
				: member is IEventSymbol ? ((IEventSymbol)member).ExplicitInterfaceImplementations.Cast<ISymbol>() : Enumerable.Empty<ISymbol>();
		}

		/// <summary>
		/// A type's or namespace's name where the project's sources name it (base lists, Inherits and Implements,
		/// using and Imports directives and aliases' targets, member and local types, As clauses, New, qualified names,
		/// type arguments, attributes and doc comments' crefs; in VB.NET in any case, as VB.NET reads names; an alias keeps its own
		/// name), so the types deriving from it or implementing it still do and the project still compiles;
		/// a VB.NET interface's member's name where an Implements clause names it, a member's where a doc comment names it.
		/// </summary>
		internal IEnumerable<SciSourceWriter.Change> TypeNames(string name)
		{
			bool member = !(symbol is INamedTypeSymbol || symbol is INamespaceSymbol);
			foreach (SyntaxTree tree in project.compilation.SyntaxTrees)
				foreach (SyntaxNode n in tree.GetRoot().DescendantNodes(descendIntoTrivia: true))
				{
					SyntaxToken identifier = n is SimpleNameSyntax ? ((SimpleNameSyntax)n).Identifier
						: n is Microsoft.CodeAnalysis.VisualBasic.Syntax.SimpleNameSyntax ? ((Microsoft.CodeAnalysis.VisualBasic.Syntax.SimpleNameSyntax)n).Identifier : default(SyntaxToken);
					bool named = writes(identifier.ValueText, symbol.Name);
					// An attribute's name names its type's constructor, and may leave out the type's Attribute suffix ([Tag] for TagAttribute), as its new name then does.
					bool shortened = !named && !member && writes(identifier.ValueText + "Attribute", symbol.Name);
					// A member's name only in a doc comment or a VB.NET Implements clause.
					bool place = !member || n.IsPartOfStructuredTrivia() || n.Parent is Microsoft.CodeAnalysis.VisualBasic.Syntax.QualifiedNameSyntax && n.Parent.Parent is Microsoft.CodeAnalysis.VisualBasic.Syntax.ImplementsClauseSyntax;
					ISymbol found = identifier.RawKind != 0 && (named || shortened) && place ? project.semantic(tree).GetSymbolInfo(n).Symbol?.OriginalDefinition : null;
					found = !member && found is IMethodSymbol && ((IMethodSymbol)found).MethodKind == MethodKind.Constructor ? found.ContainingType : found;
					if (found != null && project.semantic(tree).GetAliasInfo(n) == null && symbol.Equals(found))
						yield return new SciSourceWriter.Change(tree.FilePath, identifier.Span, shortened && name.Length > 9 && writes(name.Substring(name.Length - 9), "Attribute") ? name.Substring(0, name.Length - 9) : name);
				}
		}

		/// <summary>Whether a name as written is the name given: in VB.NET in any case, as VB.NET reads names.</summary>
		private bool writes(string written, string name)
		{
			return project.isVisualBasic() ? CaseInsensitiveComparison.Equals(written, name) : written == name;
		}

		/// <summary>
		/// A field alone in its declaration takes the declaration with it, an enum's value or a field beside others the comma beside it; a namespace goes with each
		/// declaration naming it; a C# interface's member with its explicit implementations.
		/// </summary>
		void Elrevia.SCI.SciElement.Remove()
		{
			if (project.isVisualBasic()) { removeVisualBasic(); return; }
			List<SciSourceWriter.Change> changes = new List<SciSourceWriter.Change>();
			foreach (SyntaxReference r in symbol.DeclaringSyntaxReferences.Concat(implementers().Where(m => explicitly(m).Any()).SelectMany(m => m.DeclaringSyntaxReferences)))
			{
				SyntaxNode node = r.GetSyntax();
				if (node is VariableDeclaratorSyntax && ((VariableDeclarationSyntax)node.Parent).Variables.Count == 1)
					node = node.Parent.Parent;
				node = node is NameSyntax ? node.FirstAncestorOrSelf<BaseNamespaceDeclarationSyntax>() : node;
				changes.Add(new SciSourceWriter.Change(node.SyntaxTree.FilePath, spanOf(node), ""));
			}
			SciSourceWriter.Write(project, changes);
		}

		/// <summary>
		/// A type moved out of the namespace or type of the name given into another, or into a type: where the sources still name it qualified by the namespace
		/// or type it left (its names found as its rename finds them, TypeNames; Goat.IFeed), they name it qualified by its own (by its new containing type's,
		/// Zoo.Dog.IFeed); a type moved into a type is named by its containing type's name where the sources name it alone and no longer find it
		/// (Dog.IFeed, or Zoo.Dog.IFeed where Dog names no such type), and the project is read again.
		/// </summary>
		void Elrevia.SCI.SciElement.Requalify(string left)
		{
			SciElementImpl old = (project.findNamespace(left) ?? (object)project.findClass(left)) as SciElementImpl;
			string space = symbol.ContainingNamespace.IsGlobalNamespace ? "" : symbol.ContainingNamespace.ToDisplayString() + ".";
			string qualifier = symbol.ContainingType == null ? space : symbol.ContainingType.ToDisplayString() + ".";
			List<SciSourceWriter.Change> changes = new List<SciSourceWriter.Change>();
			foreach (SyntaxTree tree in symbol.ContainingType == null ? Enumerable.Empty<SyntaxTree>() : project.compilation.SyntaxTrees)
			{
				SemanticModel sm = project.semantic(tree);
				foreach (SyntaxNode n in tree.GetRoot().DescendantNodes().Where(n => (n is SimpleNameSyntax || n is Microsoft.CodeAnalysis.VisualBasic.Syntax.SimpleNameSyntax) && !qualified(n)))
				{
					string written = n is SimpleNameSyntax ? ((SimpleNameSyntax)n).Identifier.ValueText : ((Microsoft.CodeAnalysis.VisualBasic.Syntax.SimpleNameSyntax)n).Identifier.ValueText;
					// The containing type's name alone where it names that type there, else its qualified name.
					if ((writes(written, symbol.Name) || writes(written + "Attribute", symbol.Name)) && sm.GetSymbolInfo(n).Symbol == null)
						changes.Add(new SciSourceWriter.Change(tree.FilePath, new TextSpan(n.SpanStart, 0), sm.LookupNamespacesAndTypes(n.SpanStart, null, symbol.ContainingType.Name).Contains(symbol.ContainingType, SymbolEqualityComparer.Default) ? qualifier.Substring(space.Length) : qualifier));
				}
			}
			foreach (SciSourceWriter.Change c in old == null || old.symbol is INamespaceSymbol && ((INamespaceSymbol)old.symbol).IsGlobalNamespace ? Enumerable.Empty<SciSourceWriter.Change>() : old.TypeNames(old.symbol.Name))
			{
				SyntaxNode name = nameAt(c);
				name = SciElementImpl.qualified(name) ? name.Parent : name;
				SyntaxNode qualified = name.Parent, right = qualified == null ? null : qualified.ChildNodes().Last();
				SyntaxToken identifier = right is SimpleNameSyntax ? ((SimpleNameSyntax)right).Identifier : right is Microsoft.CodeAnalysis.VisualBasic.Syntax.SimpleNameSyntax ? ((Microsoft.CodeAnalysis.VisualBasic.Syntax.SimpleNameSyntax)right).Identifier : default(SyntaxToken);
				// An attribute's name may leave out its type's Attribute suffix ([Farm.Tag] for Farm.TagAttribute).
				bool named = writes(identifier.ValueText, symbol.Name) || writes(identifier.ValueText + "Attribute", symbol.Name);
				// A global:: (VB.NET Global.) before the namespace's name stays.
				SyntaxToken global = name.GetFirstToken();
				int start = global.IsKind(Microsoft.CodeAnalysis.CSharp.SyntaxKind.GlobalKeyword) || global.IsKind(Microsoft.CodeAnalysis.VisualBasic.SyntaxKind.GlobalKeyword) ? global.GetNextToken().Span.End : name.SpanStart;
				if (named && right != name && qualified.ChildNodes().First() == name && project.semantic(name.SyntaxTree).GetSymbolInfo(qualified).Symbol == null)
					changes.Add(new SciSourceWriter.Change(c.Path, TextSpan.FromBounds(start, right.SpanStart), qualifier));
			}
			if (changes.Count > 0)
				SciSourceWriter.Write(project, changes);
		}

		/// <summary>
		/// What a declaration (a VB.NET one's block) takes out of its file: its own; an enum's value, a C# field
		/// beside others, or a VB.NET field's name among others (its declarator where that names it alone) with
		/// the comma beside it.
		/// </summary>
		internal static TextSpan spanOf(SyntaxNode node)
		{
			Microsoft.CodeAnalysis.VisualBasic.Syntax.ModifiedIdentifierSyntax name = node as Microsoft.CodeAnalysis.VisualBasic.Syntax.ModifiedIdentifierSyntax;
			bool alone = name != null && ((Microsoft.CodeAnalysis.VisualBasic.Syntax.VariableDeclaratorSyntax)node.Parent).Names.Count == 1;
			SyntaxNodeOrTokenList values = node is EnumMemberDeclarationSyntax ? ((EnumDeclarationSyntax)node.Parent).Members.GetWithSeparators() : node is VariableDeclaratorSyntax ? ((VariableDeclarationSyntax)node.Parent).Variables.GetWithSeparators()
				: name == null ? default(SyntaxNodeOrTokenList) : alone ? ((Microsoft.CodeAnalysis.VisualBasic.Syntax.FieldDeclarationSyntax)node.Parent.Parent).Declarators.GetWithSeparators() : ((Microsoft.CodeAnalysis.VisualBasic.Syntax.VariableDeclaratorSyntax)node.Parent).Names.GetWithSeparators();
			node = alone ? node.Parent : node;
			int i = values.IndexOf(node);
			return i >= 0 && i + 1 < values.Count ? TextSpan.FromBounds(name == null ? node.FullSpan.Start : node.SpanStart, values[i + 1].FullSpan.End) : i > 0 ? TextSpan.FromBounds(values[i - 1].SpanStart, node.Span.End) : node.FullSpan;
		}
	}

	public partial class SciElementImpl
	{
		void Elrevia.SCI.SciElement.Declare(string property, string value)
		{
			if (project.isVisualBasic()) { declareVisualBasic(property, value); return; }
			SyntaxNode node = syntax();
			node = node is VariableDeclaratorSyntax ? node.Parent.Parent : node;
			MemberDeclarationSyntax member = node as MemberDeclarationSyntax;
			List<SciSourceWriter.Change> changes = new List<SciSourceWriter.Change>();
			string path = node == null ? null : node.SyntaxTree.FilePath;
			MethodDeclarationSyntax method = node as MethodDeclarationSyntax;
			// Where a modifier goes: after the others, but before "partial", which must stand last.
			SyntaxToken next = member == null ? default(SyntaxToken) : member.Modifiers.Count > 0 ? (member.Modifiers.Last().IsKind(Microsoft.CodeAnalysis.CSharp.SyntaxKind.PartialKeyword) ? member.Modifiers.Last() : member.Modifiers.Last().GetNextToken()) : member.AttributeLists.Count > 0 ? member.AttributeLists.Last().GetLastToken().GetNextToken() : member.GetFirstToken();
			bool flag = property == "Override" || property == "Static" || property == "Sealed" || property == "New" || property == "Virtual" || property == "Const" || property == "ReadOnlyModifier";
			string word = property == "Const" ? "const" : property == "ReadOnlyModifier" ? "readonly" : property.ToLowerInvariant();
			if (property == "TypeName")
			{
				SyntaxNode type = node is MethodDeclarationSyntax ? ((MethodDeclarationSyntax)node).ReturnType : node is BasePropertyDeclarationSyntax ? ((BasePropertyDeclarationSyntax)node).Type
					: node is BaseFieldDeclarationSyntax ? ((BaseFieldDeclarationSyntax)node).Declaration.Type : node is DelegateDeclarationSyntax ? ((DelegateDeclarationSyntax)node).ReturnType : null;
				if (type != null)
					changes.Add(new SciSourceWriter.Change(path, type.Span, value));
				if (method != null && method.Body != null && method.Body.Statements.Count == 0 && value != "void")
					changes.Add(new SciSourceWriter.Change(path, TextSpan.FromBounds(method.Body.OpenBraceToken.Span.End, method.Body.CloseBraceToken.SpanStart), SciSourceWriter.Throws(method.Body.OpenBraceToken)));
			}
			else if ((property == "ExtendsText" || property == "ImplementsText") && node is TypeDeclarationSyntax)
			{
				TypeDeclarationSyntax d = (TypeDeclarationSyntax)node;
				SciClass type = (SciClass)this;
				string bases = string.Join(", ", new string[] { property == "ExtendsText" ? value : SciSourceWriter.Written(type.getExtendsList()), property == "ImplementsText" ? value : SciSourceWriter.Written(type.getImplementsList()) }.Where(b => !string.IsNullOrEmpty(b)));
				int end = d.TypeParameterList != null ? d.TypeParameterList.Span.End : d.Identifier.Span.End;
				changes.Add(new SciSourceWriter.Change(path, d.BaseList == null ? new TextSpan(end, 0) : TextSpan.FromBounds(end, d.BaseList.Span.End), bases.Length == 0 ? "" : " : " + bases));
			}
			else if (property == "$abstract" && member != null && !(node is InterfaceDeclarationSyntax) && !(node.Parent is InterfaceDeclarationSyntax))
			{
				SyntaxToken modifier = member.Modifiers.FirstOrDefault(m => m.IsKind(Microsoft.CodeAnalysis.CSharp.SyntaxKind.AbstractKeyword));
				bool abstracts = bool.TrueString.Equals(value);
				IEnumerable<AccessorDeclarationSyntax> accessors = node is BasePropertyDeclarationSyntax && ((BasePropertyDeclarationSyntax)node).AccessorList != null ? ((BasePropertyDeclarationSyntax)node).AccessorList.Accessors : Enumerable.Empty<AccessorDeclarationSyntax>();
				ArrowExpressionClauseSyntax arrow = node is PropertyDeclarationSyntax ? ((PropertyDeclarationSyntax)node).ExpressionBody : node is IndexerDeclarationSyntax ? ((IndexerDeclarationSyntax)node).ExpressionBody : null;
				if (abstracts && modifier.RawKind == 0)
				{
					SyntaxToken virtualModifier = member.Modifiers.FirstOrDefault(m => m.IsKind(Microsoft.CodeAnalysis.CSharp.SyntaxKind.VirtualKeyword));
					changes.Add(new SciSourceWriter.Change(path, virtualModifier.RawKind == 0 ? new TextSpan(next.SpanStart, 0) : virtualModifier.Span, virtualModifier.RawKind == 0 ? "abstract " : "abstract"));
					if (method != null && (method.Body != null || method.ExpressionBody != null))
						changes.Add(new SciSourceWriter.Change(path, TextSpan.FromBounds(((SyntaxNode)method.Body ?? method.ExpressionBody).GetFirstToken().GetPreviousToken().Span.End, method.Span.End), ";"));
					foreach (AccessorDeclarationSyntax accessor in accessors.Where(a => a.Body != null || a.ExpressionBody != null))
						changes.Add(new SciSourceWriter.Change(path, TextSpan.FromBounds(accessor.Keyword.Span.End, accessor.Span.End), ";"));
					if (arrow != null)
						changes.Add(new SciSourceWriter.Change(path, TextSpan.FromBounds(arrow.GetFirstToken().GetPreviousToken().Span.End, node.Span.End), " { get; }"));
				}
				else if (!abstracts && modifier.RawKind != 0)
				{
					changes.Add(new SciSourceWriter.Change(path, TextSpan.FromBounds(modifier.SpanStart, modifier.GetNextToken().SpanStart), ""));
					if (method != null && method.Body == null && method.ExpressionBody == null)
						changes.Add(new SciSourceWriter.Change(path, method.SemicolonToken.Span, " {" + (method.ReturnType.ToString() == "void" ? "" : SciSourceWriter.Throws(method.SemicolonToken)) + "}"));
					foreach (AccessorDeclarationSyntax accessor in node is PropertyDeclarationSyntax && accessors.Any(a => a.Keyword.Text == "get") ? Enumerable.Empty<AccessorDeclarationSyntax>() : accessors.Where(a => a.Body == null && a.ExpressionBody == null))
						changes.Add(new SciSourceWriter.Change(path, accessor.SemicolonToken.Span, accessor.Keyword.Text == "get" ? " { throw new System.NotImplementedException(); }" : " { }"));
				}
			}
			else if (flag && member != null && !(property == "Virtual" && member.Modifiers.Any(m => m.IsKind(Microsoft.CodeAnalysis.CSharp.SyntaxKind.AbstractKeyword) || m.IsKind(Microsoft.CodeAnalysis.CSharp.SyntaxKind.OverrideKeyword)))
				&& !(property == "Static" && member.Modifiers.Any(m => m.IsKind(Microsoft.CodeAnalysis.CSharp.SyntaxKind.ConstKeyword))))
			{
				SyntaxToken modifier = member.Modifiers.FirstOrDefault(m => m.Text == word);
				// A const, which is static already, takes the place of static; static, the place of a constructor's access modifiers.
				bool constructor = property == "Static" && node is ConstructorDeclarationSyntax;
				SyntaxToken virtualModifier = property == "Override" ? member.Modifiers.FirstOrDefault(m => m.IsKind(Microsoft.CodeAnalysis.CSharp.SyntaxKind.VirtualKeyword) || m.IsKind(Microsoft.CodeAnalysis.CSharp.SyntaxKind.NewKeyword))
					: property == "Const" ? member.Modifiers.FirstOrDefault(m => m.IsKind(Microsoft.CodeAnalysis.CSharp.SyntaxKind.StaticKeyword)) : constructor ? member.Modifiers.FirstOrDefault(m => Microsoft.CodeAnalysis.CSharp.SyntaxFacts.IsAccessibilityModifier((Microsoft.CodeAnalysis.CSharp.SyntaxKind)m.RawKind)) : default(SyntaxToken);
				if (bool.TrueString.Equals(value) && modifier.RawKind == 0)
				{
					changes.Add(new SciSourceWriter.Change(path, virtualModifier.RawKind == 0 ? new TextSpan(next.SpanStart, 0) : virtualModifier.Span, word + (virtualModifier.RawKind == 0 ? " " : "")));
					foreach (SyntaxToken other in property == "Override" ? member.Modifiers.Where(m => m != virtualModifier && (m.IsKind(Microsoft.CodeAnalysis.CSharp.SyntaxKind.VirtualKeyword) || m.IsKind(Microsoft.CodeAnalysis.CSharp.SyntaxKind.NewKeyword)))
						: constructor ? member.Modifiers.Where(m => m != virtualModifier && Microsoft.CodeAnalysis.CSharp.SyntaxFacts.IsAccessibilityModifier((Microsoft.CodeAnalysis.CSharp.SyntaxKind)m.RawKind)) : Enumerable.Empty<SyntaxToken>())
						changes.Add(new SciSourceWriter.Change(path, TextSpan.FromBounds(other.SpanStart, other.GetNextToken().SpanStart), ""));
				}
				else if (!bool.TrueString.Equals(value) && modifier.RawKind != 0)
					changes.Add(new SciSourceWriter.Change(path, TextSpan.FromBounds(modifier.SpanStart, modifier.GetNextToken().SpanStart), ""));
			}
			else if (property == "$constructorInitializer" && node is ConstructorDeclarationSyntax)
			{
				ConstructorDeclarationSyntax constructor = (ConstructorDeclarationSyntax)node;
				changes.Add(new SciSourceWriter.Change(path, TextSpan.FromBounds(constructor.ParameterList.Span.End, constructor.Initializer == null ? constructor.ParameterList.Span.End : constructor.Initializer.Span.End), string.IsNullOrEmpty(value) ? "" : " : " + value));
			}
			else if (property == "Params")
			{
				BaseParameterListSyntax list = node is BaseMethodDeclarationSyntax ? ((BaseMethodDeclarationSyntax)node).ParameterList : node is IndexerDeclarationSyntax ? ((IndexerDeclarationSyntax)node).ParameterList
					: node is DelegateDeclarationSyntax ? ((DelegateDeclarationSyntax)node).ParameterList : null;
				if (list != null)
					changes.Add(new SciSourceWriter.Change(path, TextSpan.FromBounds(list.GetFirstToken().Span.End, list.GetLastToken().SpanStart), value));
			}
			else if (property == "Visibility" && member != null && !(node is ConstructorDeclarationSyntax && member.Modifiers.Any(m => m.IsKind(Microsoft.CodeAnalysis.CSharp.SyntaxKind.StaticKeyword))))
			{
				foreach (SyntaxToken modifier in member.Modifiers)
					if (System.Array.IndexOf(new string[] { "public", "private", "protected", "internal" }, modifier.Text) >= 0)
						changes.Add(new SciSourceWriter.Change(path, TextSpan.FromBounds(modifier.SpanStart, modifier.GetNextToken().SpanStart), ""));
				SyntaxToken first = member.AttributeLists.Count > 0 ? member.AttributeLists.Last().GetLastToken().GetNextToken() : member.GetFirstToken();
				changes.Add(new SciSourceWriter.Change(path, new TextSpan(first.SpanStart, 0), value + " "));
			}
			if ((value != null || property == "ExtendsText" || property == "ImplementsText" || property == "$abstract" || property == "$constructorInitializer" || flag) && changes.Count > 0)
				SciSourceWriter.Write(project, changes);
		}
	}

	/// <summary>The text of a field declared alone is its whole declaration (as pasted into a class).</summary>
	public partial class SciFieldImpl : Elrevia.SCI.SciObject
	{
		string Elrevia.SCI.SciObject.GetText()
		{
			SyntaxNode declarator = syntax();
			return declarator != null && declarator.Parent is VariableDeclarationSyntax && ((VariableDeclarationSyntax)declarator.Parent).Variables.Count == 1 ? declarator.Parent.Parent.ToString() : getText();
		}
	}

	public partial class SciClassImpl
	{
		/// <summary>A base as the class's namespace sees it: plainly (a nested one after its containing type's name) where its namespace holds the class's, else by its qualified name.</summary>
		internal string baseName(ISymbol baseSymbol)
		{
			string ns = symbol.ContainingNamespace.ToDisplayString() + ".", baseNs = baseSymbol.ContainingNamespace.ToDisplayString() + ".";
			return baseSymbol.ContainingNamespace.IsGlobalNamespace || ns.StartsWith(baseNs) ? baseSymbol.ToDisplayString(new SymbolDisplayFormat(typeQualificationStyle: SymbolDisplayTypeQualificationStyle.NameAndContainingTypes)) : baseSymbol.ToDisplayString();
		}

		/// <summary>
		/// The type is named as the class's namespace sees it (baseName);
		/// an interface taken out takes with it the explicit implementations of its members of the class and of the types that implemented it only through the class.
		/// </summary>
		void Elrevia.SCI.SciClass.Inherit(Elrevia.SCI.SciClass type, bool inherits)
		{
			if (project.isVisualBasic()) { inheritVisualBasic((SciElementImpl)type, inherits); return; }
			TypeDeclarationSyntax d = syntax() as TypeDeclarationSyntax;
			ISymbol baseSymbol = ((SciElementImpl)type).symbol;
			if (d == null)
				return;
			string name = baseName(baseSymbol);
			SeparatedSyntaxList<BaseTypeSyntax> types = d.BaseList == null ? default(SeparatedSyntaxList<BaseTypeSyntax>) : d.BaseList.Types;
			int end = d.TypeParameterList != null ? d.TypeParameterList.Span.End : d.Identifier.Span.End;
			TextSpan span;
			if (inherits)
				span = types.Count == 0 ? new TextSpan(end, 0) : ((INamedTypeSymbol)baseSymbol).TypeKind == TypeKind.Class ? new TextSpan(types[0].SpanStart, 0) : new TextSpan(types.Last().Span.End, 0);
			else
			{
				int i = types.IndexOf(t => baseSymbol.Equals(project.semantic(d.SyntaxTree).GetTypeInfo(t.Type).Type?.OriginalDefinition));
				if (i < 0)
					return;
				span = types.Count == 1 ? TextSpan.FromBounds(end, d.BaseList.Span.End) : i == 0 ? TextSpan.FromBounds(types[0].SpanStart, types[1].SpanStart) : TextSpan.FromBounds(types[i - 1].Span.End, types[i].Span.End);
			}
			string text = !inherits ? "" : types.Count == 0 ? " : " + name : span.Start == types[0].SpanStart ? name + ", " : ", " + name;
			IEnumerable<SyntaxNode> explicitImplementations = inherits ? Enumerable.Empty<SyntaxNode>() : leaving(baseSymbol).SelectMany(t => t.GetMembers()).Where(m => !(m is IMethodSymbol && ((IMethodSymbol)m).AssociatedSymbol != null) && explicitly(m).Any(i => baseSymbol.Equals(i.ContainingType.OriginalDefinition)))
				.SelectMany(m => m.DeclaringSyntaxReferences).Select(r => r.GetSyntax());
			SciSourceWriter.Write(project, explicitImplementations.Select(n => new SciSourceWriter.Change(n.SyntaxTree.FilePath, spanOf(n), "")).Prepend(new SciSourceWriter.Change(d.SyntaxTree.FilePath, span, text)));
		}

		/// <summary>The sources' types whose own interfaces no longer reach the interface given once the class's link to it goes (the class, and those that reached it only through it, among them; a base class implementing it does not count, as for an explicit implementation).</summary>
		internal IEnumerable<INamedTypeSymbol> leaving(ISymbol baseSymbol)
		{
			System.Func<ITypeSymbol, bool> reaches = null;
			reaches = t => baseSymbol.Equals(t.OriginalDefinition) || t.Interfaces.Any(b => !(symbol.Equals(t.OriginalDefinition) && baseSymbol.Equals(b.OriginalDefinition)) && reaches(b));
			return project.compilation.GetSymbolsWithName(n => true, SymbolFilter.Type).OfType<INamedTypeSymbol>().Where(t => !reaches(t));
		}
	}

	public partial class SciNamespaceImpl
	{
		Elrevia.SCI.SciNamespace Elrevia.SCI.SciNamespace.AddNamespace(string name)
		{
			string qualified = getQualifiedName().Length == 0 ? name : getQualifiedName() + "." + name, nl = System.Environment.NewLine;
			string path = NewFile(Folder(), name);
			SciSourceWriter.Write(project, new[] { new SciSourceWriter.Change(path, new TextSpan(0, 0), NamespaceDeclaration(qualified, "")) });
			foreach (SciProjectImpl reopened in SciExpression.list(SciModelAccess.getModel().projects()))
				if (reopened.getName() == project.getName())
					return (Elrevia.SCI.SciNamespace)reopened.findNamespace(qualified);
			return null;
		}
	}

	/// <summary>Writes changes of declarations into their source files and reads the project's sources again.</summary>
	internal static class SciSourceWriter
	{
		internal class Change
		{
			internal readonly string Path;
			internal readonly TextSpan Span;
			internal readonly string Text;

			internal Change(string path, TextSpan span, string text)
			{
				Path = path; Span = span; Text = text;
			}
		}

		/// <summary>
		/// The name of a declaration: a type's with its constructors' and destructor's; of a namespace
		/// the part of the declaration's name that stands for it; none of a constructor or destructor.
		/// </summary>
		internal static IEnumerable<SyntaxToken> NameTokens(SyntaxNode node, ISymbol symbol)
		{
			BaseNamespaceDeclarationSyntax ns = node as BaseNamespaceDeclarationSyntax;
			if (ns != null || node is NameSyntax)
			{
				ns = ns ?? node.FirstAncestorOrSelf<BaseNamespaceDeclarationSyntax>();
				int outer = ns.Ancestors().OfType<BaseNamespaceDeclarationSyntax>().Sum(a => a.Name.DescendantNodesAndSelf().OfType<IdentifierNameSyntax>().Count());
				return new[] { ns.Name.DescendantNodesAndSelf().OfType<IdentifierNameSyntax>().ElementAt(symbol.ToDisplayString().Split('.').Length - outer - 1).Identifier };
			}
			List<SyntaxToken> tokens = new List<SyntaxToken>();
			if (node is BaseTypeDeclarationSyntax)
			{
				tokens.Add(((BaseTypeDeclarationSyntax)node).Identifier);
				foreach (SyntaxNode member in node.ChildNodes())
					if (member is ConstructorDeclarationSyntax || member is DestructorDeclarationSyntax)
						tokens.Add(member is ConstructorDeclarationSyntax ? ((ConstructorDeclarationSyntax)member).Identifier : ((DestructorDeclarationSyntax)member).Identifier);
			}
			else if (node is DelegateDeclarationSyntax) tokens.Add(((DelegateDeclarationSyntax)node).Identifier);
			else if (node is MethodDeclarationSyntax) tokens.Add(((MethodDeclarationSyntax)node).Identifier);
			else if (node is PropertyDeclarationSyntax) tokens.Add(((PropertyDeclarationSyntax)node).Identifier);
			else if (node is EventDeclarationSyntax) tokens.Add(((EventDeclarationSyntax)node).Identifier);
			else if (node is VariableDeclaratorSyntax) tokens.Add(((VariableDeclaratorSyntax)node).Identifier);
			else if (node is EnumMemberDeclarationSyntax) tokens.Add(((EnumMemberDeclarationSyntax)node).Identifier);
			return tokens;
		}

		/// <summary>The bases of the list as written, joined by ", ".</summary>
		internal static string Written(SciInheritanceList list)
		{
			List<string> written = new List<string>();
			for (java.util.Enumeration e = list.inheritances(); e.hasMoreElements(); )
			{
				SciReference reference = (SciReference)e.nextElement();
				if (reference.getPositions() != null)
					written.Add(reference.getReferenceText());
			}
			return string.Join(", ", written);
		}

		/// <summary>A body's statement for a value it must return: it throws, on a line of its own within the braces after the token.</summary>
		internal static string Throws(SyntaxToken brace)
		{
			string text = brace.SyntaxTree.GetText().ToString(), nl = System.Environment.NewLine;
			int line = text.LastIndexOf('\n', System.Math.Max(brace.SpanStart - 1, 0)) + 1;
			string indentation = new string(text.Substring(line, brace.SpanStart - line).TakeWhile(char.IsWhiteSpace).ToArray());
			return nl + indentation + "\tthrow new System.NotImplementedException();" + nl + indentation;
		}

		/// <summary>
		/// Each file's changes are made from its end backwards (at one place in the order given); a file not there yet is made, one left
		/// blank goes, as does one a type left (Left). The project's sources are then read again, with the new files.
		/// </summary>
		internal static void Write(SciProjectImpl project, IEnumerable<Change> changes)
		{
			List<string> created = new List<string>();
			List<string[]> changed = new List<string[]>();
			foreach (IGrouping<string, Change> file in changes.GroupBy(c => c.Path))
			{
				bool exists = System.IO.File.Exists(file.Key);
				string text = exists ? System.IO.File.ReadAllText(file.Key) : "", before = text;
				foreach (Change c in file.OrderByDescending(c => c.Span.Start))
					text = text.Substring(0, c.Span.Start) + c.Text + text.Substring(c.Span.End);
				if (!exists)
					created.Add(file.Key);
				if (text.Trim().Length == 0)
					System.IO.File.Delete(file.Key);
				else
					WriteText(file.Key, text);
				if (exists && text.Trim().Length > 0)
					changed.Add(new[] { file.Key, before, text });
			}
			foreach (string[] file in changed)
				if (Left(project, file[0], file[1], file[2], created))
					System.IO.File.Delete(file[0]);
			SciModelAccess.reopen(project, created.ToArray());
		}

		/// <summary>Writes the text into the file, its lines ending as the file's first line ends (CRLF or LF), a new file's or one of one line as written, in the file's encoding.</summary>
		internal static void WriteText(string path, string text)
		{
			string before = System.IO.File.Exists(path) ? System.IO.File.ReadAllText(path) : "";
			int end = before.IndexOf('\n');
			System.IO.File.WriteAllText(path, end < 0 ? text : System.Text.RegularExpressions.Regex.Replace(text, "\r?\n", end > 0 && before[end - 1] == '\r' ? "\r\n" : "\n"), EncodingOf(path));
		}

		/// <summary>The file's encoding: UTF-8, with its byte order mark where the file begins with one (a new file's without).</summary>
		internal static System.Text.Encoding EncodingOf(string path)
		{
			return new System.Text.UTF8Encoding(System.IO.File.Exists(path) && System.IO.File.ReadAllBytes(path).Take(3).SequenceEqual(new byte[] { 0xEF, 0xBB, 0xBF }));
		}

		/// <summary>
		/// Whether a file that held more than usings (Imports) and namespaces before a change holds no more after it, and only
		/// namespaces that another file of the project (or one made) declares: it then goes, as a file left blank does; a
		/// namespace no other file declares keeps its file, and its package.
		/// </summary>
		internal static bool Left(SciProjectImpl project, string path, string before, string after, IEnumerable<string> made)
		{
			IEnumerable<string> left = Namespaces(after, project.isVisualBasic());
			if (left == null || Namespaces(before, project.isVisualBasic()) != null)
				return false;
			List<string> others = SciExpression.list(project.files()).Cast<Elrevia.SCI.SciFile>().Select(f => f.FileName).Concat(made).Where(f => f != path && System.IO.File.Exists(f))
				.SelectMany(f => Namespaces(System.IO.File.ReadAllText(f), project.isVisualBasic(), true)).ToList();
			return left.All(n => others.Any(o => o == n || o.StartsWith(n + ".")));
		}

		/// <summary>
		/// The qualified names of the namespaces a file's text declares (VB.NET's in lower case); null where it holds more than
		/// usings (Imports, options) and namespaces, unless any is asked for.
		/// </summary>
		private static IEnumerable<string> Namespaces(string text, bool vb, bool any = false)
		{
			SyntaxNode root = vb ? Microsoft.CodeAnalysis.VisualBasic.VisualBasicSyntaxTree.ParseText(text).GetRoot() : Microsoft.CodeAnalysis.CSharp.CSharpSyntaxTree.ParseText(text).GetRoot();
			List<SyntaxNode> nodes = root.DescendantNodes(n => !(n is UsingDirectiveSyntax || n is NameSyntax || n is Microsoft.CodeAnalysis.VisualBasic.Syntax.ImportsStatementSyntax || n is Microsoft.CodeAnalysis.VisualBasic.Syntax.OptionStatementSyntax || n is Microsoft.CodeAnalysis.VisualBasic.Syntax.NameSyntax)).ToList();
			if (!any && (root.ContainsDiagnostics || nodes.Any(n => !(n is UsingDirectiveSyntax || n is NameSyntax || n is BaseNamespaceDeclarationSyntax || n is Microsoft.CodeAnalysis.VisualBasic.Syntax.ImportsStatementSyntax || n is Microsoft.CodeAnalysis.VisualBasic.Syntax.OptionStatementSyntax
				|| n is Microsoft.CodeAnalysis.VisualBasic.Syntax.NameSyntax || n is Microsoft.CodeAnalysis.VisualBasic.Syntax.NamespaceBlockSyntax || n is Microsoft.CodeAnalysis.VisualBasic.Syntax.NamespaceStatementSyntax || n is Microsoft.CodeAnalysis.VisualBasic.Syntax.EndBlockStatementSyntax))))
				return null;
			return nodes.Where(n => n is BaseNamespaceDeclarationSyntax || n is Microsoft.CodeAnalysis.VisualBasic.Syntax.NamespaceBlockSyntax).Select(n => string.Join(".", n.AncestorsAndSelf().Reverse().Select(a => a is BaseNamespaceDeclarationSyntax ? ((BaseNamespaceDeclarationSyntax)a).Name.ToString()
				: a is Microsoft.CodeAnalysis.VisualBasic.Syntax.NamespaceBlockSyntax ? ((Microsoft.CodeAnalysis.VisualBasic.Syntax.NamespaceBlockSyntax)a).NamespaceStatement.Name.ToString().ToLowerInvariant() : null).Where(a => a != null))).ToList();
		}
	}
}

namespace Elrevia.SCI
{
	public partial interface SciElement
	{
		/// <summary>The members a rename renames with the member and that take its name: those overriding it, and those implementing a C# interface's member (with an override among them, those of the member whose name it bears and that member), its explicit implementations (named by the interface, "Pets.IFeed.Eat") too; an override's, those of the member whose name it bears and that member.</summary>
		SciElement[] Implementers();

		/// <summary>A type moved out of the namespace or type of the name given into another, or into a type: the sources naming it qualified by that namespace or type name it qualified by its own (by its containing type's), and alone by its containing type's name.</summary>
		void Requalify(string left);
	}
}

namespace com.tormera.openapi.sci
{
	using System.Collections.Generic;

	public static partial class SciModelAccess
	{
		/// <summary>
		/// Raised, once a project's sources have been read again, for each of its files that changed:
		/// with the file as the sources had it ("ContentChanged", "Removed") or as they have it now ("Added").
		/// </summary>
		public static event System.Action<Elrevia.SCI.SciFile, string> FileChanged;

		/// <summary>The files the sources gained after they were first read: made for a new declaration (a type's is named after it).</summary>
		internal static readonly HashSet<string> Made = new HashSet<string>();

		internal static void TellChanges(com.tormera.openapi.sci.model.SciProjectImpl old, Elrevia.SCI.SciModel reopened)
		{
			HashSet<string> before = new HashSet<string>();
			foreach (Elrevia.SCI.SciFile file in SciExpression.list(old.files()))
			{
				before.Add(file.FileName);
				if (FileChanged != null && !System.IO.File.Exists(file.FileName))
					FileChanged(file, "Removed");
				else if (FileChanged != null && System.IO.File.ReadAllText(file.FileName) != file.GetText())
					FileChanged(file, "ContentChanged");
			}
			foreach (com.tormera.openapi.sci.model.SciProjectImpl p in SciExpression.list(((SciModel)reopened).projects()))
				if (p.getName() == old.getName())
					foreach (Elrevia.SCI.SciFile file in SciExpression.list(p.files()))
						if (!before.Contains(file.FileName))
						{
							Made.Add(file.FileName);
							if (FileChanged != null)
								FileChanged(file, "Added");
						}
		}
	}
}
