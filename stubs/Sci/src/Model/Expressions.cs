// Stand-in for the platform's source-code model: expressions over Roslyn syntax, with their kinds,
// operands, types (from the semantic model) and referenced elements.
namespace com.tormera.openapi.sci.model
{
	using System.Collections;
	using System.Linq;
	using Microsoft.CodeAnalysis;
	using Microsoft.CodeAnalysis.CSharp;
	using Microsoft.CodeAnalysis.CSharp.Syntax;
	using com.tormera.openapi.sci;
	using com.tormera.openapi.sci.@enum;

	/// <summary>Shared behaviour of every expression object.</summary>
	internal partial class SciExprCore
	{
		internal readonly SciProjectImpl project;
		internal readonly SyntaxNode syntax;
		internal readonly int kind;

		internal SciExprCore(SciProjectImpl project, SyntaxNode syntax, int kind)
		{
			this.project = project;
			this.syntax = syntax;
			this.kind = kind;
		}

		internal SemanticModel semantic
		{
			get { return project.semantic(syntax.SyntaxTree); }
		}

		internal SciType type()
		{
			if (syntax.IsKind(SyntaxKind.NullLiteralExpression))
			{
				return new SciTypeImpl(project, null, null, true);
			}
			// A switch expression's arm (its value and the later arms') has the switch expression's type.
			TypeInfo info = semantic.GetTypeInfo(syntax is SwitchExpressionArmSyntax ? syntax.Parent : syntax);
			// An initializer's type is the array it initializes (int[] a = {1, 2}), which the compiler gives as its converted type.
			ITypeSymbol t = info.Type ?? (syntax.IsKind(SyntaxKind.ArrayInitializerExpression) ? info.ConvertedType : null);
			// A numeric literal's type reads as the literal ("0"), as the conversion of 0 to an enum needs.
			return t == null ? null : project.type(t, syntax.IsKind(SyntaxKind.NumericLiteralExpression) ? syntax : null);
		}

		internal ISymbol symbol()
		{
			SymbolInfo info = semantic.GetSymbolInfo(syntax);
			return info.Symbol ?? info.CandidateSymbols.FirstOrDefault();
		}

		internal SciExpression parent()
		{
			for (SyntaxNode p = syntax.Parent; p != null; p = p.Parent)
			{
				if (p is BaseObjectCreationExpressionSyntax && syntax.Parent is ArgumentSyntax)
				{
					return ((SciNewImpl)project.node(p)).call();
				}
				if (p is ExpressionSyntax || p is ConstructorInitializerSyntax)
				{
					return project.node(p) as SciExpression;
				}
				if (!(p is ArgumentSyntax) && !(p is BaseArgumentListSyntax) && !(p is EqualsValueClauseSyntax && p.Parent is ParameterSyntax))
				{
					return null;
				}
			}
			return null;
		}

		internal SciTextPositions positions()
		{
			return new SciTextPositionsImpl(syntax.GetLocation());
		}

		internal SciFile file()
		{
			return project.file(syntax.SyntaxTree);
		}

		internal SciScope scope()
		{
			return project.scopeOf(syntax);
		}
	}

	/// <summary>An expression with a kind and an ordered list of operands.</summary>
	public partial class SciExprImpl : SciExpression
	{
		internal readonly SciExprCore core;
		private readonly IList operandList;

		internal SciExprImpl(SciProjectImpl project, SyntaxNode syntax, int kind, IList operandList)
		{
			this.core = new SciExprCore(project, syntax, kind);
			this.operandList = operandList ?? new ArrayList();
		}

		private static bool isTypePosition(ExpressionSyntax e)
		{
			SyntaxNode p = e.Parent;
			if (!(e is TypeSyntax))
			{
				return false;
			}
			if (e is PredefinedTypeSyntax || e is ArrayTypeSyntax || e is QualifiedNameSyntax || e is NullableTypeSyntax || e is PointerTypeSyntax)
			{
				return true;
			}
			return (p is CastExpressionSyntax && ((CastExpressionSyntax)p).Type == e) || p is TypeOfExpressionSyntax || p is SizeOfExpressionSyntax
				|| p is DefaultExpressionSyntax || (p is BinaryExpressionSyntax && ((BinaryExpressionSyntax)p).Right == e
					&& (p.IsKind(SyntaxKind.AsExpression) || p.IsKind(SyntaxKind.IsExpression)))
				|| p is ArrayTypeSyntax || p is TypeArgumentListSyntax || p is VariableDeclarationSyntax;
		}

		internal static object create(SciProjectImpl project, ExpressionSyntax e)
		{
			if (e.Parent is ObjectCreationExpressionSyntax && ((ObjectCreationExpressionSyntax)e.Parent).Type == e)
			{
				return ((SciFunctionCallExpression)((SciNewImpl)project.node(e.Parent)).call()).getFunction();
			}
			if (isTypePosition(e))
			{
				return new SciTypeExprImpl(project, e, null);
			}
			switch (e.Kind())
			{
				case SyntaxKind.ParenthesizedExpression:
					return new SciExprImpl(project, e, EXPRESSION_PARENTHESIZED, nodes(project, ((ParenthesizedExpressionSyntax)e).Expression));
				case SyntaxKind.NumericLiteralExpression:
				case SyntaxKind.StringLiteralExpression:
				case SyntaxKind.CharacterLiteralExpression:
				case SyntaxKind.TrueLiteralExpression:
				case SyntaxKind.FalseLiteralExpression:
				case SyntaxKind.NullLiteralExpression:
				case SyntaxKind.InterpolatedStringExpression:
					return new SciConstantImpl(project, e);
				case SyntaxKind.IdentifierName:
				case SyntaxKind.GenericName:
				case SyntaxKind.ThisExpression:
				case SyntaxKind.BaseExpression:
					return new SciRefImpl(project, e);
				case SyntaxKind.SimpleMemberAccessExpression:
					return new SciMemberAccessImpl(project, (MemberAccessExpressionSyntax)e);
				case SyntaxKind.PointerMemberAccessExpression:
					// p->b is (*p).b.
					return new SciMemberAccessImpl(project, e, new SciExprImpl(project, ((MemberAccessExpressionSyntax)e).Expression, EXPRESSION_DEREFERENCE,
						nodes(project, ((MemberAccessExpressionSyntax)e).Expression)), null);
				case SyntaxKind.InvocationExpression:
					return new SciCallImpl(project, e, EXPRESSION_INVOKE, ((InvocationExpressionSyntax)e).Expression, ((InvocationExpressionSyntax)e).ArgumentList, null, null);
				case SyntaxKind.ObjectCreationExpression:
				case SyntaxKind.ImplicitObjectCreationExpression:
					return new SciNewImpl(project, e, EXPRESSION_NEW_OBJECT);
				case SyntaxKind.ArrayCreationExpression:
				case SyntaxKind.ImplicitArrayCreationExpression:
					return new SciNewImpl(project, e, EXPRESSION_ARRAY_CREATION);
				case SyntaxKind.ElementAccessExpression:
				{
					ElementAccessExpressionSyntax a = (ElementAccessExpressionSyntax)e;
					IList ops = nodes(project, a.Expression);
					foreach (ArgumentSyntax arg in a.ArgumentList.Arguments)
					{
						ops.Add(project.node(arg.Expression));
					}
					return new SciExprImpl(project, e, EXPRESSION_ELEMENT_ACCESS, ops);
				}
				case SyntaxKind.ConditionalExpression:
				{
					ConditionalExpressionSyntax c = (ConditionalExpressionSyntax)e;
					return new SciExprImpl(project, e, EXPRESSION_CONDITIONAL, nodes(project, c.Condition, c.WhenTrue, c.WhenFalse));
				}
				case SyntaxKind.AsExpression:
				{
					BinaryExpressionSyntax b = (BinaryExpressionSyntax)e;
					return new SciCastImpl(project, e, EXPRESSION_AS, b.Right, b.Left);
				}
				case SyntaxKind.CastExpression:
				{
					CastExpressionSyntax c = (CastExpressionSyntax)e;
					return new SciCastImpl(project, e, EXPRESSION_CAST, c.Type, c.Expression);
				}
				case SyntaxKind.TypeOfExpression:
					return new SciExprImpl(project, e, EXPRESSION_TYPEOF, nodes(project, ((TypeOfExpressionSyntax)e).Type));
				case SyntaxKind.SizeOfExpression:
					return new SciExprImpl(project, e, EXPRESSION_SIZEOF, nodes(project, ((SizeOfExpressionSyntax)e).Type));
				case SyntaxKind.CheckedExpression:
					return new SciExprImpl(project, e, EXPRESSION_CHECKED, nodes(project, ((CheckedExpressionSyntax)e).Expression));
				case SyntaxKind.UncheckedExpression:
					return new SciExprImpl(project, e, EXPRESSION_UNCHECKED, nodes(project, ((CheckedExpressionSyntax)e).Expression));
				case SyntaxKind.ArrayInitializerExpression:
					return new SciExprImpl(project, e, EXPRESSION_ARRAY_INITIALIZER, new ArrayList(((InitializerExpressionSyntax)e).Expressions.Select(x => project.node(x)).ToList()));
				case SyntaxKind.AwaitExpression:
				{
					// await x reads x and has the value of a call on x whose method is not known (its result type).
					SciExpression function = new SciMemberAccessImpl(project, e, (SciExpression)project.node(((AwaitExpressionSyntax)e).Expression), new SciRefImpl(project, e, "await", null));
					return new SciCallImpl(project, e, EXPRESSION_INVOKE, null, null, function, null);
				}
				case SyntaxKind.IsPatternExpression:
					return test(project, (IsPatternExpressionSyntax)e);
				case SyntaxKind.SwitchExpression:
					// x switch { P => a, _ => b } reads x, and is x, a or b, as a ?? b is a or b (kind 0, two operands).
					if (((SwitchExpressionSyntax)e).Arms.Count > 0)
					{
						return new SciExprImpl(project, e, 0, new ArrayList { project.node(((SwitchExpressionSyntax)e).GoverningExpression), arms(project, (SwitchExpressionSyntax)e, 0) });
					}
					break;
				case SyntaxKind.ConditionalAccessExpression:
				{
					// a?.b is a or b, as a ?? b is (kind 0, two operands).
					ConditionalAccessExpressionSyntax c = (ConditionalAccessExpressionSyntax)e;
					return new SciExprImpl(project, e, 0, nodes(project, c.Expression, c.WhenNotNull));
				}
				case SyntaxKind.MemberBindingExpression:
				{
					// .b in a?.b is a.b, a's value unknown there (a is read before it, see ConditionalAccessExpression).
					SyntaxNode p = e.Parent;
					while (!(p is ConditionalAccessExpressionSyntax) || !((ConditionalAccessExpressionSyntax)p).WhenNotNull.Span.Contains(e.Span))
					{
						p = p.Parent;
					}
					return new SciMemberAccessImpl(project, e, new SciExprImpl(project, ((ConditionalAccessExpressionSyntax)p).Expression, 0, null), (SciExpression)project.node(((MemberBindingExpressionSyntax)e).Name));
				}
			}
			if (e is AssignmentExpressionSyntax)
			{
				return new SciAssignImpl(project, (AssignmentExpressionSyntax)e);
			}
			if (e is BinaryExpressionSyntax)
			{
				BinaryExpressionSyntax b = (BinaryExpressionSyntax)e;
				return new SciExprImpl(project, e, binaryKind(e.Kind()), nodes(project, b.Left, b.Right));
			}
			if (e is PrefixUnaryExpressionSyntax)
			{
				return new SciExprImpl(project, e, unaryKind(e.Kind()), nodes(project, ((PrefixUnaryExpressionSyntax)e).Operand));
			}
			if (e is PostfixUnaryExpressionSyntax)
			{
				int k = e.IsKind(SyntaxKind.PostIncrementExpression) ? EXPRESSION_POST_INCREMENT : e.IsKind(SyntaxKind.PostDecrementExpression) ? EXPRESSION_POST_DECREMENT : 0;
				return new SciExprImpl(project, e, k, nodes(project, ((PostfixUnaryExpressionSyntax)e).Operand));
			}
			return new SciExprImpl(project, e, 0, null);
		}

		/// <summary>
		/// x is P as a test of x: x instanceof T for a pattern naming a type T, x == c for a constant pattern,
		/// of unknown value (kind 0) for any other pattern.
		/// </summary>
		private static SciExpression test(SciProjectImpl project, IsPatternExpressionSyntax e)
		{
			PatternSyntax p = e.Pattern;
			TypeSyntax t = p is DeclarationPatternSyntax ? ((DeclarationPatternSyntax)p).Type : p is TypePatternSyntax ? ((TypePatternSyntax)p).Type
				: p is RecursivePatternSyntax ? ((RecursivePatternSyntax)p).Type : null;
			if (t != null)
			{
				return new SciExprImpl(project, e, EXPRESSION_TYPECOMPATIBLE, new ArrayList { project.node(e.Expression), new SciTypeExprImpl(project, t, null) });
			}
			if (p is ConstantPatternSyntax)
			{
				return new SciExprImpl(project, e, EXPRESSION_EQUAL, nodes(project, e.Expression, ((ConstantPatternSyntax)p).Expression));
			}
			return new SciExprImpl(project, e, 0, null);
		}

		/// <summary>The arms' values from the i-th on: a or b ... (kind 0, two operands), each arm a value.</summary>
		private static object arms(SciProjectImpl project, SwitchExpressionSyntax s, int i)
		{
			SwitchExpressionArmSyntax arm = s.Arms[i];
			return i == s.Arms.Count - 1 ? project.node(arm.Expression) : new SciExprImpl(project, arm, 0, new ArrayList { project.node(arm.Expression), arms(project, s, i + 1) });
		}

		internal static IList nodes(SciProjectImpl project, params SyntaxNode[] list)
		{
			ArrayList result = new ArrayList();
			foreach (SyntaxNode n in list)
			{
				result.Add(project.node(n));
			}
			return result;
		}

		private static int binaryKind(SyntaxKind k)
		{
			switch (k)
			{
				case SyntaxKind.LogicalOrExpression: return EXPRESSION_CONDITIONAL_OR;
				case SyntaxKind.LogicalAndExpression: return EXPRESSION_CONDITIONAL_AND;
				case SyntaxKind.BitwiseOrExpression: return EXPRESSION_OR;
				case SyntaxKind.BitwiseAndExpression: return EXPRESSION_AND;
				case SyntaxKind.ExclusiveOrExpression: return EXPRESSION_EXCLUSIVE_OR;
				case SyntaxKind.EqualsExpression: return EXPRESSION_EQUAL;
				case SyntaxKind.NotEqualsExpression: return EXPRESSION_NOTEQUAL;
				case SyntaxKind.GreaterThanExpression: return EXPRESSION_RELATIONALGREATER;
				case SyntaxKind.LessThanExpression: return EXPRESSION_RELATIONALLESS;
				case SyntaxKind.GreaterThanOrEqualExpression: return EXPRESSION_RELATIONALGREATEROREQUAL;
				case SyntaxKind.LessThanOrEqualExpression: return EXPRESSION_RELATIONALLESSOREQUAL;
				case SyntaxKind.IsExpression: return EXPRESSION_TYPECOMPATIBLE;
				case SyntaxKind.LeftShiftExpression: return EXPRESSION_LEFT_SHIFT;
				case SyntaxKind.RightShiftExpression: return EXPRESSION_RIGHT_SHIFT;
				case SyntaxKind.AddExpression: return EXPRESSION_PLUS;
				case SyntaxKind.SubtractExpression: return EXPRESSION_MINUS;
				case SyntaxKind.DivideExpression: return EXPRESSION_DIVIDE;
				case SyntaxKind.MultiplyExpression: return EXPRESSION_MULTIPLY;
				case SyntaxKind.ModuloExpression: return EXPRESSION_REMAINDER;
			}
			return 0;
		}

		private static int unaryKind(SyntaxKind k)
		{
			switch (k)
			{
				case SyntaxKind.UnaryPlusExpression: return EXPRESSION_UNARY_PLUS;
				case SyntaxKind.UnaryMinusExpression: return EXPRESSION_NEGATE;
				case SyntaxKind.LogicalNotExpression: return EXPRESSION_LOGICAL_NOT;
				case SyntaxKind.BitwiseNotExpression: return EXPRESSION_COMPLEMENT;
				case SyntaxKind.PreIncrementExpression: return EXPRESSION_PRE_INCREMENT;
				case SyntaxKind.PreDecrementExpression: return EXPRESSION_PRE_DECREMENT;
				case SyntaxKind.AddressOfExpression: return EXPRESSION_ADDRESS_OF;
				case SyntaxKind.PointerIndirectionExpression: return EXPRESSION_DEREFERENCE;
			}
			return 0;
		}

		public override int getKind() { return core.kind; }
		public override SciType getType() { return core.type(); }
		public override SciExpressionEnumeration operands() { return new SciList(operandList); }
		public override SciExpression getParent() { return core.parent(); }
		public override string getText() { return core.syntax.ToString(); }
		public override string getLanguage() { return "csharp"; }
		public override SciProject getProject() { return core.project; }
		public override SciTextPositions getPositions() { return core.positions(); }
		public override SciFile getContainingFile() { return core.file(); }
		public override SciScope getContainingScope() { return core.scope(); }
		public override string ToString() { return getText(); }
	}

	/// <summary>A simple name, this or base (kind EXPRESSION_REFERENCE), or a reference a construct implies (the constructor a creation or an initializer calls).</summary>
	public partial class SciRefImpl : SciReferenceExpression
	{
		internal readonly SciExprCore core;
		private readonly string text;
		private readonly ISymbol target;
		internal SciExpression call;

		internal SciRefImpl(SciProjectImpl project, SyntaxNode syntax) : this(project, syntax, null, null)
		{
		}

		internal SciRefImpl(SciProjectImpl project, SyntaxNode syntax, string text, ISymbol target)
		{
			this.core = new SciExprCore(project, syntax, EXPRESSION_REFERENCE);
			this.text = text;
			this.target = target;
		}

		public override SciElement getReferencedElement()
		{
			if (target != null)
			{
				return core.project.element(target);
			}
			if (core.syntax.IsKind(SyntaxKind.ThisExpression) || core.syntax.IsKind(SyntaxKind.BaseExpression))
			{
				return core.project.element(core.semantic.GetTypeInfo(core.syntax).Type);
			}
			return core.project.element(core.symbol());
		}

		public override string getReferenceText()
		{
			if (text != null)
			{
				return text;
			}
			return core.syntax is GenericNameSyntax ? ((GenericNameSyntax)core.syntax).Identifier.ValueText : core.syntax.ToString();
		}

		public override int getKind() { return core.kind; }
		public override SciType getType() { return target is IMethodSymbol ? null : core.type(); }
		public override SciExpressionEnumeration operands() { return new SciList(null); }
		public override SciExpression getParent() { return call ?? core.parent(); }
		public override string getText() { return text ?? core.syntax.ToString(); }
		public override string getLanguage() { return "csharp"; }
		public override SciProject getProject() { return core.project; }
		public override SciTextPositions getPositions() { return core.positions(); }
		public override SciFile getContainingFile() { return core.file(); }
		public override SciScope getContainingScope() { return core.scope(); }
		public override string ToString() { return getText(); }
	}

	/// <summary>A type written where an expression stands (kind EXPRESSION_ASSIGNED_TYPE): its type is the type named.</summary>
	public partial class SciTypeExprImpl : SciTypeExpression
	{
		internal readonly SciExprCore core;
		private readonly ITypeSymbol named;

		internal SciTypeExprImpl(SciProjectImpl project, SyntaxNode syntax, ITypeSymbol named)
		{
			this.core = new SciExprCore(project, syntax, EXPRESSION_ASSIGNED_TYPE);
			this.named = named;
		}

		internal ITypeSymbol typeSymbol()
		{
			return named ?? core.semantic.GetTypeInfo(core.syntax).Type;
		}

		private SciTypeImpl typeRef()
		{
			return new SciTypeImpl(core.project, typeSymbol(), named == null ? core.syntax : null, false);
		}

		public override SciElement getReferencedElement() { return typeRef().getReferencedElement(); }
		public override string getReferenceText() { return typeRef().getText(); }
		public override bool isNull() { return false; }
		public override bool isVoid() { return typeRef().isVoid(); }
		public override bool isArray() { return typeSymbol() is IArrayTypeSymbol; }
		public override string getCanonicalText() { return typeRef().getCanonicalText(); }
		public override int getKind() { return core.kind; }
		public override SciType getType() { return typeSymbol() == null ? null : typeRef(); }
		public override SciExpressionEnumeration operands() { return new SciList(null); }
		public override SciExpression getParent() { return core.parent(); }
		public override string getText() { return typeRef().getText(); }
		public override string getLanguage() { return "csharp"; }
		public override SciProject getProject() { return core.project; }
		public override SciTextPositions getPositions() { return core.positions(); }
		public override SciFile getContainingFile() { return core.file(); }
		public override SciScope getContainingScope() { return core.scope(); }
		public override string ToString() { return getText(); }
	}

	/// <summary>a.b (kind EXPRESSION_MEMBER_ACCESS); as a reference its text is the whole dotted name and it refers to the member.</summary>
	public partial class SciMemberAccessImpl : SciMemberAccessExpression
	{
		internal readonly SciExprCore core;
		private readonly ExpressionSyntax access;
		private readonly SciExpression target;
		private readonly SciExpression member;

		internal SciMemberAccessImpl(SciProjectImpl project, MemberAccessExpressionSyntax access) : this(project, access, null, null)
		{
		}

		/// <summary>
		/// Also .b in a?.b (a MemberBindingExpressionSyntax), target standing for a, not null there, of unknown value
		/// (kind 0), and the function of await x, its target x.
		/// </summary>
		internal SciMemberAccessImpl(SciProjectImpl project, ExpressionSyntax access, SciExpression target, SciExpression member)
		{
			this.core = new SciExprCore(project, access, EXPRESSION_MEMBER_ACCESS);
			this.access = access;
			this.target = target;
			this.member = member;
		}

		public override SciExpression getObjectExpression() { return target ?? (SciExpression)core.project.node(((MemberAccessExpressionSyntax)access).Expression); }
		public override SciExpression getMemberExpression() { return member ?? (SciExpression)core.project.node(((MemberAccessExpressionSyntax)access).Name); }
		public override SciElement getReferencedElement() { return core.project.element(core.symbol()); }
		public override string getReferenceText() { return access.ToString(); }
		public override int getKind() { return core.kind; }
		public override SciType getType() { return core.type(); }
		public override SciExpressionEnumeration operands() { return new SciList(new ArrayList { getObjectExpression(), getMemberExpression() }); }
		public override SciExpression getParent() { return core.parent(); }
		public override string getText() { return access.ToString(); }
		public override string getLanguage() { return "csharp"; }
		public override SciProject getProject() { return core.project; }
		public override SciTextPositions getPositions() { return core.positions(); }
		public override SciFile getContainingFile() { return core.file(); }
		public override SciScope getContainingScope() { return core.scope(); }
		public override string ToString() { return getText(); }
	}

	/// <summary>A call (kind EXPRESSION_INVOKE): operands are the function, then the arguments.</summary>
	public partial class SciCallImpl : SciFunctionCallExpression
	{
		internal readonly SciExprCore core;
		private readonly SyntaxNode function;
		private readonly BaseArgumentListSyntax arguments;
		private readonly SciExpression functionRef;
		private readonly SciExpression parentExpr;

		internal SciCallImpl(SciProjectImpl project, SyntaxNode syntax, int kind, SyntaxNode function, BaseArgumentListSyntax arguments,
			SciExpression functionRef, SciExpression parentExpr)
		{
			this.core = new SciExprCore(project, syntax, kind);
			this.function = function;
			this.arguments = arguments;
			this.functionRef = functionRef;
			this.parentExpr = parentExpr;
		}

		/// <summary>The call a constructor initializer (: base(...) or : this(...)) makes.</summary>
		internal static SciCallImpl constructorInitializer(SciProjectImpl project, ConstructorInitializerSyntax init)
		{
			ISymbol ctor = project.semantic(init.SyntaxTree).GetSymbolInfo(init).Symbol;
			SciRefImpl target = new SciRefImpl(project, init, init.ThisOrBaseKeyword.ValueText, ctor);
			target.call = new SciCallImpl(project, init, EXPRESSION_INVOKE, null, init.ArgumentList, target, null);
			return (SciCallImpl)target.call;
		}

		public override SciExpression getFunction()
		{
			return functionRef ?? (SciExpression)core.project.node(function);
		}

		public override SciExpressionList getParameterList()
		{
			return new SciExpressionListImpl(core.project, core.syntax, arguments);
		}

		public override SciObject getOwner()
		{
			if (core.syntax is ConstructorInitializerSyntax)
			{
				return core.project.declared(core.syntax.Parent);
			}
			return (SciObject)getParent() ?? core.scope();
		}

		public override int getKind() { return core.kind; }
		public override SciType getType() { return core.syntax is ConstructorInitializerSyntax ? null : core.type(); }

		public override SciExpressionEnumeration operands()
		{
			ArrayList list = new ArrayList { getFunction() };
			list.AddRange(((SciExpressionListImpl)getParameterList()).items());
			return new SciList(list);
		}

		public override SciExpression getParent() { return parentExpr ?? (core.syntax is ConstructorInitializerSyntax ? null : core.parent()); }
		public override string getText() { return core.syntax.ToString(); }
		public override string getLanguage() { return "csharp"; }
		public override SciProject getProject() { return core.project; }
		public override SciTextPositions getPositions() { return core.positions(); }
		public override SciFile getContainingFile() { return core.file(); }
		public override SciScope getContainingScope() { return core.scope(); }
		public override string ToString() { return getText(); }
	}

	/// <summary>
	/// new T(...) (kind EXPRESSION_NEW_OBJECT): one operand, the call of T's constructor, whose function refers to the
	/// constructor and reads as T. new T[n, m] { ... } (kind EXPRESSION_ARRAY_CREATION): the element type, one
	/// EXPRESSION_ARRAY_RANK operand per rank (its operands the sizes, EXPRESSION_OMITTED_DIMENSION where left out),
	/// then the initializer, if any.
	/// </summary>
	public partial class SciNewImpl : SciNewExpression
	{
		internal readonly SciExprCore core;
		private IList operandList;

		internal SciNewImpl(SciProjectImpl project, SyntaxNode syntax, int kind)
		{
			this.core = new SciExprCore(project, syntax, kind);
		}

		private IList build()
		{
			SciProjectImpl project = core.project;
			ArrayList list = new ArrayList();
			if (core.kind == EXPRESSION_NEW_OBJECT)
			{
				BaseObjectCreationExpressionSyntax n = (BaseObjectCreationExpressionSyntax)core.syntax;
				ITypeSymbol created = core.semantic.GetTypeInfo(n).Type;
				SyntaxNode typeSyntax = n is ObjectCreationExpressionSyntax ? (SyntaxNode)((ObjectCreationExpressionSyntax)n).Type : n;
				string name = n is ObjectCreationExpressionSyntax ? withoutTypeArguments(typeSyntax.ToString()) : (created == null ? "" : created.Name);
				ISymbol ctor = core.symbol();
				SciRefImpl target = new SciRefImpl(project, typeSyntax, name, (ISymbol)ctor ?? created);
				target.call = new SciCallImpl(project, n, EXPRESSION_INVOKE, null, n.ArgumentList, target, this);
				list.Add(target.call);
				return list;
			}
			InitializerExpressionSyntax init;
			if (core.syntax is ArrayCreationExpressionSyntax)
			{
				ArrayCreationExpressionSyntax a = (ArrayCreationExpressionSyntax)core.syntax;
				list.Add(project.node(a.Type.ElementType));
				foreach (ArrayRankSpecifierSyntax rank in a.Type.RankSpecifiers)
				{
					ArrayList sizes = new ArrayList();
					foreach (ExpressionSyntax size in rank.Sizes)
					{
						sizes.Add(size is OmittedArraySizeExpressionSyntax ? new SciExprImpl(project, size, EXPRESSION_OMITTED_DIMENSION, null) : project.node(size));
					}
					list.Add(new SciExprImpl(project, rank, EXPRESSION_ARRAY_RANK, sizes));
				}
				init = a.Initializer;
			}
			else
			{
				ImplicitArrayCreationExpressionSyntax a = (ImplicitArrayCreationExpressionSyntax)core.syntax;
				IArrayTypeSymbol t = core.semantic.GetTypeInfo(a).Type as IArrayTypeSymbol;
				list.Add(new SciTypeExprImpl(project, a, t == null ? null : t.ElementType));
				ArrayList sizes = new ArrayList();
				for (int i = 0; i < a.Commas.Count + 1; i++)
				{
					sizes.Add(new SciExprImpl(project, a, EXPRESSION_OMITTED_DIMENSION, null));
				}
				list.Add(new SciExprImpl(project, a, EXPRESSION_ARRAY_RANK, sizes));
				init = a.Initializer;
			}
			if (init != null)
			{
				list.Add(project.node(init));
			}
			return list;
		}

		/// <summary>"N.List&lt;int&gt;" reads "N.List": the type is named as its class is.</summary>
		private static string withoutTypeArguments(string name)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			int depth = 0;
			foreach (char c in name)
			{
				if (c == '<') depth++;
				else if (c == '>') depth--;
				else if (depth == 0 && !char.IsWhiteSpace(c)) sb.Append(c);
			}
			return sb.ToString();
		}

		internal SciExpression call()
		{
			operands();
			return core.kind == EXPRESSION_NEW_OBJECT ? (SciExpression)operandList[0] : this;
		}

		public override int getKind() { return core.kind; }
		public override SciType getType() { return core.type(); }

		public override SciExpressionEnumeration operands()
		{
			if (operandList == null)
			{
				operandList = build();
			}
			return new SciList(operandList);
		}

		public override SciExpression getParent() { return core.parent(); }
		public override string getText() { return core.syntax.ToString(); }
		public override string getLanguage() { return "csharp"; }
		public override SciProject getProject() { return core.project; }
		public override SciTextPositions getPositions() { return core.positions(); }
		public override SciFile getContainingFile() { return core.file(); }
		public override SciScope getContainingScope() { return core.scope(); }
		public override string ToString() { return getText(); }
	}

	/// <summary>A literal (kind EXPRESSION_LITERAL); its value is the boxed .NET value (int, long, uint, ulong, float, double, decimal, char, bool, string) or null.</summary>
	public partial class SciConstantImpl : SciConstantExpression
	{
		internal readonly SciExprCore core;

		internal SciConstantImpl(SciProjectImpl project, SyntaxNode syntax)
		{
			this.core = new SciExprCore(project, syntax, EXPRESSION_LITERAL);
		}

		public override object getValue()
		{
			LiteralExpressionSyntax l = core.syntax as LiteralExpressionSyntax;
			if (l != null)
			{
				return l.Token.Value;
			}
			Optional<object> v = core.semantic.GetConstantValue(core.syntax);
			return v.HasValue ? v.Value : null;
		}

		public override int getKind() { return core.kind; }
		public override SciType getType() { return core.type(); }
		public override SciExpressionEnumeration operands() { return new SciList(null); }
		public override SciExpression getParent() { return core.parent(); }
		public override string getText() { return core.syntax.ToString(); }
		public override string getLanguage() { return "csharp"; }
		public override SciProject getProject() { return core.project; }
		public override SciTextPositions getPositions() { return core.positions(); }
		public override SciFile getContainingFile() { return core.file(); }
		public override SciScope getContainingScope() { return core.scope(); }
		public override string ToString() { return getText(); }
	}

	/// <summary>=, +=, -= ... (kinds EXPRESSION_*ASSIGN*): operands are the target, then the value.</summary>
	public partial class SciAssignImpl : SciAssignmentExpression
	{
		internal readonly SciExprCore core;
		private readonly AssignmentExpressionSyntax assignment;

		internal SciAssignImpl(SciProjectImpl project, AssignmentExpressionSyntax assignment)
		{
			this.core = new SciExprCore(project, assignment, assignKind(assignment.Kind()));
			this.assignment = assignment;
		}

		private static int assignKind(SyntaxKind k)
		{
			switch (k)
			{
				case SyntaxKind.AddAssignmentExpression: return EXPRESSION_PLUS_ASSIGN;
				case SyntaxKind.SubtractAssignmentExpression: return EXPRESSION_MINUS_ASSIGN;
				case SyntaxKind.MultiplyAssignmentExpression: return EXPRESSION_MULTIPLY_ASSIGN;
				case SyntaxKind.DivideAssignmentExpression: return EXPRESSION_DIVIDE_ASSIGN;
				case SyntaxKind.ModuloAssignmentExpression: return EXPRESSION_REMAINDER_ASSIGN;
				case SyntaxKind.LeftShiftAssignmentExpression: return EXPRESSION_LEFT_SHIFT_ASSIGN;
				case SyntaxKind.RightShiftAssignmentExpression: return EXPRESSION_RIGHT_SHIFT_ASSIGN;
				case SyntaxKind.AndAssignmentExpression: return EXPRESSION_AND_ASSIGN;
				case SyntaxKind.OrAssignmentExpression: return EXPRESSION_OR_ASSIGN;
				case SyntaxKind.ExclusiveOrAssignmentExpression: return EXPRESSION_EXCLUSIVE_OR_ASSIGN;
			}
			return EXPRESSION_ASSIGNMENT;
		}

		public override SciExpression getLValue() { return (SciExpression)core.project.node(assignment.Left); }
		public override SciExpression getRValue() { return (SciExpression)core.project.node(assignment.Right); }
		public override int getKind() { return core.kind; }
		public override SciType getType() { return core.type(); }
		public override SciExpressionEnumeration operands() { return new SciList(new ArrayList { getLValue(), getRValue() }); }
		public override SciExpression getParent() { return core.parent(); }
		public override string getText() { return core.syntax.ToString(); }
		public override string getLanguage() { return "csharp"; }
		public override SciProject getProject() { return core.project; }
		public override SciTextPositions getPositions() { return core.positions(); }
		public override SciFile getContainingFile() { return core.file(); }
		public override SciScope getContainingScope() { return core.scope(); }
		public override string ToString() { return getText(); }
	}

	/// <summary>(T)x and x as T (kinds EXPRESSION_CAST, EXPRESSION_AS): operands are the target type, then the operand.</summary>
	public partial class SciCastImpl : SciTypeCastExpression
	{
		internal readonly SciExprCore core;
		private readonly SyntaxNode target;
		private readonly SyntaxNode operand;

		internal SciCastImpl(SciProjectImpl project, SyntaxNode syntax, int kind, SyntaxNode target, SyntaxNode operand)
		{
			this.core = new SciExprCore(project, syntax, kind);
			this.target = target;
			this.operand = operand;
		}

		public override SciExpression getCastTo() { return (SciExpression)core.project.node(target); }
		public override int getKind() { return core.kind; }
		public override SciType getType() { return core.type(); }
		public override SciExpressionEnumeration operands() { return new SciList(new ArrayList { getCastTo(), core.project.node(operand) }); }
		public override SciExpression getParent() { return core.parent(); }
		public override string getText() { return core.syntax.ToString(); }
		public override string getLanguage() { return "csharp"; }
		public override SciProject getProject() { return core.project; }
		public override SciTextPositions getPositions() { return core.positions(); }
		public override SciFile getContainingFile() { return core.file(); }
		public override SciScope getContainingScope() { return core.scope(); }
		public override string ToString() { return getText(); }
	}

	/// <summary>The arguments of a call, a creation, an indexer access or an attribute.</summary>
	public partial class SciExpressionListImpl : SciExpressionList
	{
		private readonly SciProjectImpl project;
		private readonly SyntaxNode syntax;
		private readonly IList expressionList;

		internal SciExpressionListImpl(SciProjectImpl project, SyntaxNode syntax, BaseArgumentListSyntax arguments)
		{
			this.project = project;
			this.syntax = syntax;
			ArrayList list = new ArrayList();
			if (arguments != null)
			{
				foreach (ArgumentSyntax a in arguments.Arguments)
				{
					list.Add(project.node(a.Expression));
				}
			}
			this.expressionList = list;
		}

		internal SciExpressionListImpl(SciProjectImpl project, SyntaxNode syntax, IList expressions)
		{
			this.project = project;
			this.syntax = syntax;
			this.expressionList = expressions;
		}

		internal IList items()
		{
			return expressionList;
		}

		public virtual SciExpressionEnumeration expressions() { return new SciList(expressionList); }
		public virtual string getText() { return string.Join(", ", expressionList.Cast<SciExpression>().Select(e => e.getText())); }
		public virtual string getLanguage() { return "csharp"; }
		public virtual SciProject getProject() { return project; }
		public virtual SciTextPositions getPositions() { return new SciTextPositionsImpl(syntax.GetLocation()); }
		public virtual SciFile getContainingFile() { return project.file(syntax.SyntaxTree); }
		public virtual SciScope getContainingScope() { return project.scopeOf(syntax); }
	}
}
