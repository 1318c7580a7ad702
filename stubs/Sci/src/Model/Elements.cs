// Stand-in for the platform's source-code model: the elements (namespaces, classes, delegates,
// operations, accessors, properties, indexers, events, fields, parameters, locals) of a project,
// each standing for one Roslyn symbol; source and referenced framework symbols alike.
namespace com.tormera.openapi.sci.model
{
	using System.Collections;
	using System.Linq;
	using Microsoft.CodeAnalysis;
	using Microsoft.CodeAnalysis.CSharp;
	using Microsoft.CodeAnalysis.CSharp.Syntax;
	using com.tormera.openapi.sci;
	using com.tormera.openapi.sci.@enum;

	public partial class SciElementImpl : SciElement
	{
		internal readonly SciProjectImpl project;
		internal readonly ISymbol symbol;

		protected SciElementImpl(SciProjectImpl project, ISymbol symbol)
		{
			this.project = project;
			this.symbol = symbol;
		}

		internal static SciElement create(SciProjectImpl project, ISymbol symbol)
		{
			if (symbol is INamespaceSymbol)
			{
				return new SciNamespaceImpl(project, symbol);
			}
			if (symbol is INamedTypeSymbol)
			{
				return ((INamedTypeSymbol)symbol).TypeKind == TypeKind.Delegate ? new SciDelegateImpl(project, symbol) : new SciClassImpl(project, symbol);
			}
			if (symbol is IMethodSymbol)
			{
				// accessors, also those of explicitly implemented interface properties and events
				ISymbol owner = SciAccessorImpl.ownerOf((IMethodSymbol)symbol);
				if (owner is IPropertySymbol || owner is IEventSymbol)
				{
					return new SciAccessorImpl(project, symbol);
				}
				return new SciOperationImpl(project, symbol);
			}
			if (symbol is IPropertySymbol)
			{
				// VB.NET: a WithEvents variable is a field of the source; a Default property keeps its name.
				if (((IPropertySymbol)symbol).IsWithEvents)
				{
					return new SciFieldImpl(project, symbol);
				}
				return ((IPropertySymbol)symbol).IsIndexer && symbol.Language == LanguageNames.CSharp ? new SciIndexerImpl(project, symbol) : new SciCompoundMemberImpl(project, symbol);
			}
			if (symbol is IEventSymbol)
			{
				SyntaxReference r = symbol.DeclaringSyntaxReferences.FirstOrDefault();
				if (r != null && r.GetSyntax() is VariableDeclaratorSyntax)
				{
					return new SciFieldImpl(project, symbol);
				}
				return symbol.Language == LanguageNames.VisualBasic ? new SciVBEventImpl(project, symbol) : new SciCompoundMemberImpl(project, symbol);
			}
			if (symbol is IFieldSymbol)
			{
				return new SciFieldImpl(project, symbol);
			}
			if (symbol is IParameterSymbol)
			{
				return new SciParameterImpl(project, symbol);
			}
			if (symbol is ILocalSymbol)
			{
				return new SciLocalImpl(project, symbol);
			}
			return null;
		}

		internal SyntaxNode syntax()
		{
			SyntaxReference r = symbol.DeclaringSyntaxReferences.FirstOrDefault();
			return r == null ? null : r.GetSyntax();
		}

		protected IList elementsOf(System.Collections.Generic.IEnumerable<ISymbol> symbols)
		{
			ArrayList list = new ArrayList();
			foreach (ISymbol s in symbols)
			{
				if (s.IsImplicitlyDeclared && !(s is IMethodSymbol && ((IMethodSymbol)s).MethodKind == MethodKind.Constructor))
				{
					continue;
				}
				SciElement e = project.element(s);
				if (e != null)
				{
					list.Add(e);
				}
			}
			return list;
		}

		public virtual int getKind()
		{
			return 0;
		}

		public virtual bool hasProperty(int property)
		{
			switch (property)
			{
				case SciElement_Property.PUBLIC: return symbol.DeclaredAccessibility == Accessibility.Public;
				case SciElement_Property.PRIVATE: return symbol.DeclaredAccessibility == Accessibility.Private;
				case SciElement_Property.PROTECTED: return symbol.DeclaredAccessibility == Accessibility.Protected;
				case SciElement_Property.INTERNAL: return symbol.DeclaredAccessibility == Accessibility.Internal;
				case SciElement_Property.PROTECTED_INTERNAL: return symbol.DeclaredAccessibility == Accessibility.ProtectedOrInternal;
				case SciElement_Property.INSTANCE: return !symbol.IsStatic && !(symbol is ITypeSymbol) && !(symbol is INamespaceSymbol);
				case SciElement_Property.STATIC: return symbol.IsStatic;
				case SciElement_Property.FINAL: return (symbol is IFieldSymbol && ((IFieldSymbol)symbol).IsConst) || (symbol is INamedTypeSymbol && symbol.IsSealed);
				case SciElement_Property.ABSTRACT: return symbol.IsAbstract;
				case SciElement_Property.VIRTUAL: return symbol.IsVirtual;
				case SciElement_Property.CONST: return symbol is IFieldSymbol && ((IFieldSymbol)symbol).IsConst;
				case SciElement_Property.OVERRIDE: return symbol.IsOverride;
				case SciElement_Property.READONLY: return symbol is IFieldSymbol && ((IFieldSymbol)symbol).IsReadOnly;
				case SciElement_Property.SEALED: return symbol.IsSealed;
				case SciElement_Property.VOLATILE: return symbol is IFieldSymbol && ((IFieldSymbol)symbol).IsVolatile;
				case SciElement_Property.UNSAFE: return hasModifier(SyntaxKind.UnsafeKeyword);
				case SciElement_Property.EXPLICIT: return symbol is IMethodSymbol && symbol.Name == "op_Explicit";
				case SciElement_Property.IMPLICIT: return symbol is IMethodSymbol && symbol.Name == "op_Implicit";
				case SciElement_Property.EXTERN: return symbol.IsExtern;
				case SciElement_Property.NEW: return hasModifier(SyntaxKind.NewKeyword) || (declaration(syntax()) != null && modifiers(declaration(syntax())).Any(t => t.RawKind == (int)Microsoft.CodeAnalysis.VisualBasic.SyntaxKind.ShadowsKeyword));
			}
			return false;
		}

		private bool hasModifier(SyntaxKind modifier)
		{
			SyntaxNode n = syntax();
			MemberDeclarationSyntax m = (n is VariableDeclaratorSyntax ? n.Parent.Parent : n) as MemberDeclarationSyntax;
			return m != null && m.Modifiers.Any(modifier);
		}

		public virtual string getName()
		{
			return symbol.Name;
		}

		public virtual string getSignature()
		{
			return getName();
		}

		public virtual string getQualifiedName()
		{
			if (symbol is ILocalSymbol || symbol is IParameterSymbol)
			{
				return getName();
			}
			if (symbol.ContainingType != null)
			{
				return project.element(symbol.ContainingType).getQualifiedName() + "." + getName();
			}
			if (symbol.ContainingNamespace != null && !symbol.ContainingNamespace.IsGlobalNamespace)
			{
				return project.element(symbol.ContainingNamespace).getQualifiedName() + "." + getName();
			}
			return getName();
		}

		public virtual SciClass getContainingClass()
		{
			return (SciClass)project.element(symbol.ContainingType);
		}

		public virtual SciNamespace getContainingNamespace()
		{
			return (SciNamespace)project.element(symbol.ContainingNamespace);
		}

		public virtual string getText()
		{
			SyntaxNode s = syntax();
			return s != null ? s.ToString() : symbol.ToDisplayString();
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
			SyntaxNode s = syntax();
			return s == null ? null : new SciTextPositionsImpl(s.GetLocation());
		}

		public virtual SciFile getContainingFile()
		{
			SyntaxNode s = syntax();
			return s == null ? null : project.file(s.SyntaxTree);
		}

		public virtual SciScope getContainingScope()
		{
			SyntaxNode s = syntax();
			if (s != null && !(this is SciParameterImpl))
			{
				return project.scopeOf(s);
			}
			if (symbol.ContainingType != null)
			{
				return (SciScope)project.element(symbol.ContainingType);
			}
			return (SciScope)project.element(symbol.ContainingSymbol);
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

		public override string ToString()
		{
			return getQualifiedName();
		}
	}

	public partial class SciNamespaceImpl : SciElementImpl, SciNamespace
	{
		internal SciNamespaceImpl(SciProjectImpl project, ISymbol symbol) : base(project, symbol)
		{
		}

		private INamespaceSymbol ns
		{
			get { return (INamespaceSymbol)symbol; }
		}

		public override int getKind()
		{
			return SciElement_Kind.NAMESPACE;
		}

		public override string getQualifiedName()
		{
			return ns.IsGlobalNamespace ? "" : ns.ToDisplayString();
		}

		public virtual SciClassEnumeration classes()
		{
			// a namespace the sources declare holds their types, not those of the assemblies they reference
			return new SciList(elementsOf(ns.GetTypeMembers().Where(t => t.Locations.Any(l => l.IsInSource) || !ns.Locations.Any(l => l.IsInSource))));
		}

		public virtual SciNamespaceEnumeration namespaces()
		{
			return new SciList(elementsOf(ns.GetNamespaceMembers()));
		}

		internal override IList declared()
		{
			return elementsOf(ns.GetMembers());
		}

		public override SciScope getContainingScope()
		{
			return (SciScope)project.element(ns.ContainingNamespace);
		}

		public override SciFile getContainingFile()
		{
			return null;
		}

		public override SciTextPositions getPositions()
		{
			return null;
		}

		public override string getText()
		{
			return getQualifiedName();
		}
	}

	public partial class SciClassImpl : SciElementImpl, SciClass
	{
		internal SciClassImpl(SciProjectImpl project, ISymbol symbol) : base(project, symbol)
		{
		}

		internal INamedTypeSymbol type
		{
			get { return (INamedTypeSymbol)symbol; }
		}

		public override int getKind()
		{
			switch (type.TypeKind)
			{
				case TypeKind.Struct: return SciElement_Kind.STRUCT;
				case TypeKind.Interface: return SciElement_Kind.INTERFACE;
				case TypeKind.Enum: return SciElement_Kind.ENUM;
				case TypeKind.Delegate: return SciElement_Kind.DELEGATE;
				case TypeKind.Module: return Elrevia.SCI.SciElementKind.SOURCE_MODULE;
			}
			return SciElement_Kind.CLASS;
		}

		public override SciNamespace getContainingNamespace()
		{
			return (SciNamespace)project.element(type.ContainingNamespace);
		}

		public override SciScope getContainingScope()
		{
			SyntaxNode s = syntax();
			if (s != null)
			{
				return project.scopeOf(s);
			}
			if (type.ContainingType != null)
			{
				return (SciScope)project.element(type.ContainingType);
			}
			return (SciScope)project.element(type.ContainingNamespace);
		}

		public virtual SciClassEnumeration classes()
		{
			return new SciList(elementsOf(type.GetTypeMembers()));
		}

		public virtual SciAttributeEnumeration attributes()
		{
			return new SciList(elementsOf(type.GetMembers().Where(m => m is IFieldSymbol)));
		}

		public virtual SciOperationEnumeration operations()
		{
			return new SciList(elementsOf(type.GetMembers().Where(m => m is IMethodSymbol && project.element(m) is SciOperation)));
		}

		public virtual SciElementEnumeration members()
		{
			return new SciList(declared());
		}

		internal override IList declared()
		{
			return elementsOf(type.GetMembers().Where(m => !(m is IMethodSymbol) || project.element(m) is SciOperation));
		}

		public virtual SciInheritanceEnumeration inheritances()
		{
			ArrayList list = new ArrayList(((SciInheritanceListImpl)getExtendsList()).items);
			list.AddRange(((SciInheritanceListImpl)getImplementsList()).items);
			return new SciList(list);
		}

		public virtual SciInheritanceList getExtendsList()
		{
			ArrayList list = new ArrayList();
			if (type.TypeKind == TypeKind.Interface)
			{
				foreach (INamedTypeSymbol i in type.Interfaces)
				{
					list.Add(new SciInheritanceImpl(project, i, baseSyntax(i)));
				}
			}
			else if (type.BaseType != null)
			{
				list.Add(new SciInheritanceImpl(project, type.BaseType, baseSyntax(type.BaseType)));
			}
			return new SciInheritanceListImpl(this, list);
		}

		public virtual SciInheritanceList getImplementsList()
		{
			ArrayList list = new ArrayList();
			if (type.TypeKind != TypeKind.Interface)
			{
				foreach (INamedTypeSymbol i in type.Interfaces)
				{
					list.Add(new SciInheritanceImpl(project, i, baseSyntax(i)));
				}
			}
			return new SciInheritanceListImpl(this, list);
		}

		private SyntaxNode baseSyntax(INamedTypeSymbol baseType)
		{
			foreach (SyntaxReference r in type.DeclaringSyntaxReferences)
			{
				BaseTypeDeclarationSyntax d = r.GetSyntax() as BaseTypeDeclarationSyntax;
				// A VB.NET type's bases stand in its block's Inherits and Implements statements.
				Microsoft.CodeAnalysis.VisualBasic.Syntax.TypeBlockSyntax block = r.GetSyntax().Parent as Microsoft.CodeAnalysis.VisualBasic.Syntax.TypeBlockSyntax;
				System.Collections.Generic.IEnumerable<SyntaxNode> bases = d != null && d.BaseList != null ? d.BaseList.Types.Select(b => (SyntaxNode)b.Type)
					: block != null ? block.Inherits.SelectMany(s => s.Types).Concat(block.Implements.SelectMany(s => s.Types)) : Enumerable.Empty<SyntaxNode>();
				SemanticModel sm = project.semantic(r.SyntaxTree);
				foreach (SyntaxNode b in bases)
				{
					if (SymbolEqualityComparer.Default.Equals(sm.GetTypeInfo(b).Type, baseType))
					{
						return b;
					}
				}
			}
			return null;
		}
	}

	public partial class SciDelegateImpl : SciClassImpl, SciDelegate
	{
		internal SciDelegateImpl(SciProjectImpl project, ISymbol symbol) : base(project, symbol)
		{
		}

		public virtual SciParameterList getParameterList()
		{
			IMethodSymbol invoke = type.DelegateInvokeMethod;
			// VB.NET declares a delegate's parameters as implicitly declared ones of its Invoke
			return new SciParameterListImpl(this, invoke != null && project.isVisualBasic() ? invoke.Parameters.Select(p => project.element(p)).ToList() : elementsOf(invoke == null ? Enumerable.Empty<ISymbol>() : invoke.Parameters.Cast<ISymbol>()));
		}

		public virtual SciType getReturnType()
		{
			DelegateDeclarationSyntax d = syntax() as DelegateDeclarationSyntax;
			return project.type(type.DelegateInvokeMethod.ReturnType, d == null ? SciVisualBasicCode.typeSyntax(syntax()) : d.ReturnType);
		}

		public virtual SciCodeBlock getCodeBlock()
		{
			return null;
		}
	}

	public partial class SciOperationImpl : SciElementImpl, SciOperation
	{
		internal SciOperationImpl(SciProjectImpl project, ISymbol symbol) : base(project, symbol)
		{
		}

		internal IMethodSymbol method
		{
			get { return (IMethodSymbol)symbol; }
		}

		public override int getKind()
		{
			switch (method.MethodKind)
			{
				case MethodKind.Constructor:
				case MethodKind.StaticConstructor:
					return SciElement_Kind.CONSTRUCTOR;
				case MethodKind.Destructor:
					return SciElement_Kind.DESTRUCTOR;
			}
			return SciElement_Kind.OPERATION;
		}

		public override string getName()
		{
			if (method.MethodKind == MethodKind.Constructor || method.MethodKind == MethodKind.StaticConstructor)
			{
				return method.ContainingType.Name;
			}
			if (method.MethodKind == MethodKind.Destructor)
			{
				return "~" + method.ContainingType.Name;
			}
			return method.Name;
		}

		public virtual SciParameterList getParameterList()
		{
			return new SciParameterListImpl(this, elementsOf(method.Parameters.Cast<ISymbol>()));
		}

		/// <summary>The declared return type; for a constructor, the class it constructs.</summary>
		public virtual SciType getReturnType()
		{
			if (getKind() == SciElement_Kind.CONSTRUCTOR)
			{
				return project.type(method.ContainingType, null);
			}
			MethodDeclarationSyntax m = syntax() as MethodDeclarationSyntax;
			return project.type(method.ReturnType, m == null ? SciVisualBasicCode.typeSyntax(syntax()) : m.ReturnType);
		}

		public virtual SciCodeBlock getCodeBlock()
		{
			BaseMethodDeclarationSyntax m = syntax() as BaseMethodDeclarationSyntax;
			if (m == null)
			{
				return null;
			}
			return (SciCodeBlock)project.node((SyntaxNode)m.Body ?? m.ExpressionBody);
		}

		public override string getSignature()
		{
			return getName() + "(" + string.Join(",", method.Parameters.Select(p => p.Type.ToDisplayString(SciTypeImpl.CanonicalFormat))) + ")";
		}

		internal override IList declared()
		{
			return elementsOf(method.Parameters.Cast<ISymbol>());
		}
	}

	public partial class SciAccessorImpl : SciElementImpl, SciAccessor
	{
		private readonly ISymbol owner;

		internal SciAccessorImpl(SciProjectImpl project, ISymbol symbol) : base(project, symbol)
		{
			owner = ownerOf((IMethodSymbol)symbol);
		}

		/// <summary>The property or event the method is an accessor of (metadata names none for explicit interface implementations); null for other methods.</summary>
		internal static ISymbol ownerOf(IMethodSymbol m)
		{
			if (m.AssociatedSymbol != null || m.MethodKind != MethodKind.ExplicitInterfaceImplementation)
			{
				return m.AssociatedSymbol;
			}
			return m.ContainingType.GetMembers().FirstOrDefault(s => s is IPropertySymbol && (m.Equals(((IPropertySymbol)s).GetMethod) || m.Equals(((IPropertySymbol)s).SetMethod))
				|| s is IEventSymbol && (m.Equals(((IEventSymbol)s).AddMethod) || m.Equals(((IEventSymbol)s).RemoveMethod)));
		}

		private IMethodSymbol method
		{
			get { return (IMethodSymbol)symbol; }
		}

		public override int getKind()
		{
			IPropertySymbol property = owner as IPropertySymbol;
			if (property != null)
			{
				return method.Equals(property.GetMethod) ? SciElement_Kind.GETTER : SciElement_Kind.SETTER;
			}
			return method.Equals(((IEventSymbol)owner).AddMethod) ? SciElement_Kind.ADDER : SciElement_Kind.REMOVER;
		}

		public virtual SciCompoundMember getContainingMember()
		{
			return (SciCompoundMember)project.element(owner);
		}

		/// <summary>The implicit value parameter of a set, add or remove accessor; null for a getter.</summary>
		public virtual SciParameter getParameter()
		{
			if (getKind() == SciElement_Kind.GETTER || method.Parameters.Length == 0)
			{
				return null;
			}
			return (SciParameter)project.element(method.Parameters[method.Parameters.Length - 1]);
		}

		public virtual SciCodeBlock getCodeBlock()
		{
			AccessorDeclarationSyntax a = syntax() as AccessorDeclarationSyntax;
			if (a == null)
			{
				return null;
			}
			return (SciCodeBlock)project.node((SyntaxNode)a.Body ?? a.ExpressionBody);
		}

		public override SciScope getContainingScope()
		{
			return (SciScope)project.element(owner);
		}
	}

	public partial class SciCompoundMemberImpl : SciElementImpl, SciCompoundMember
	{
		internal SciCompoundMemberImpl(SciProjectImpl project, ISymbol symbol) : base(project, symbol)
		{
		}

		public override int getKind()
		{
			if (symbol is IEventSymbol)
			{
				return SciElement_Kind.EVENT;
			}
			return ((IPropertySymbol)symbol).IsIndexer ? SciElement_Kind.INDEXER : SciElement_Kind.COMPOUND_MEMBER;
		}

		public virtual SciType getType()
		{
			BasePropertyDeclarationSyntax d = syntax() as BasePropertyDeclarationSyntax;
			ITypeSymbol t = symbol is IEventSymbol ? ((IEventSymbol)symbol).Type : ((IPropertySymbol)symbol).Type;
			return project.type(t, d == null ? SciVisualBasicCode.typeSyntax(syntax()) : d.Type);
		}

		public virtual SciAccessorEnumeration accessors()
		{
			ArrayList list = new ArrayList();
			ISymbol[] methods = symbol is IEventSymbol
				? new ISymbol[] { ((IEventSymbol)symbol).AddMethod, ((IEventSymbol)symbol).RemoveMethod }
				: new ISymbol[] { ((IPropertySymbol)symbol).GetMethod, ((IPropertySymbol)symbol).SetMethod };
			foreach (ISymbol m in methods)
			{
				if (m != null)
				{
					list.Add(project.element(m));
				}
			}
			return new SciList(list);
		}
	}

	/// <summary>A VB.NET event: a method-like member whose return type is the event's type and whose parameters are those it declares.</summary>
	public partial class SciVBEventImpl : SciCompoundMemberImpl, Elrevia.SCI.SciMethod
	{
		internal SciVBEventImpl(SciProjectImpl project, ISymbol symbol) : base(project, symbol)
		{
		}

		Elrevia.SCI.SciType Elrevia.SCI.SciMethod.ReturnType { get { return new SciVBEventTypeImpl(this); } }
		Elrevia.SCI.SciCodeBlock Elrevia.SCI.SciMethod.Body { get { return null; } set { throw new System.NotSupportedException(); } }

		Elrevia.SCI.SciParameterList Elrevia.SCI.SciMethod.ParameterList
		{
			get
			{
				INamedTypeSymbol type = ((IEventSymbol)symbol).Type as INamedTypeSymbol;
				return new SciParameterListImpl(this, elementsOf(type != null && type.IsImplicitlyDeclared && type.DelegateInvokeMethod != null ? type.DelegateInvokeMethod.Parameters.Cast<ISymbol>() : Enumerable.Empty<ISymbol>()));
			}
		}
	}

	/// <summary>The type of a VB.NET event: its text set is written into the event's declaration.</summary>
	internal class SciVBEventTypeImpl : SciTypeImpl, Elrevia.SCI.SciType
	{
		private readonly SciVBEventImpl owner;

		internal SciVBEventTypeImpl(SciVBEventImpl owner) : base(owner.project, ((IEventSymbol)owner.symbol).Type, null, false)
		{
			this.owner = owner;
		}

		bool Elrevia.SCI.SciType.CanSetText(string text) { return true; }
		void Elrevia.SCI.SciType.SetText(string text) { ((Elrevia.SCI.SciElement)owner).Declare("TypeName", text); }
	}

	public partial class SciIndexerImpl : SciCompoundMemberImpl, SciOperation
	{
		internal SciIndexerImpl(SciProjectImpl project, ISymbol symbol) : base(project, symbol)
		{
		}

		public override string getName()
		{
			return "this";
		}

		public override string getSignature()
		{
			return "this[" + string.Join(",", ((IPropertySymbol)symbol).Parameters.Select(p => p.Type.ToDisplayString(SciTypeImpl.CanonicalFormat))) + "]";
		}

		public virtual SciParameterList getParameterList()
		{
			return new SciParameterListImpl(this, elementsOf(((IPropertySymbol)symbol).Parameters.Cast<ISymbol>()));
		}

		public virtual SciType getReturnType()
		{
			return getType();
		}

		public virtual SciCodeBlock getCodeBlock()
		{
			return null;
		}

		internal override IList declared()
		{
			return elementsOf(((IPropertySymbol)symbol).Parameters.Cast<ISymbol>());
		}
	}

	public partial class SciVariableImpl : SciElementImpl, SciVariable
	{
		internal SciVariableImpl(SciProjectImpl project, ISymbol symbol) : base(project, symbol)
		{
		}

		internal ITypeSymbol variableType()
		{
			if (symbol is IFieldSymbol) return ((IFieldSymbol)symbol).Type;
			if (symbol is IParameterSymbol) return ((IParameterSymbol)symbol).Type;
			if (symbol is ILocalSymbol) return ((ILocalSymbol)symbol).Type;
			if (symbol is IEventSymbol) return ((IEventSymbol)symbol).Type;
			return null;
		}

		internal SyntaxNode typeSyntax()
		{
			SyntaxNode s = syntax();
			if (s is ParameterSyntax) return ((ParameterSyntax)s).Type;
			if (s is VariableDeclaratorSyntax && s.Parent is VariableDeclarationSyntax) return ((VariableDeclarationSyntax)s.Parent).Type;
			if (s is SingleVariableDesignationSyntax && s.Parent is DeclarationExpressionSyntax) return ((DeclarationExpressionSyntax)s.Parent).Type;
			if (s is ForEachStatementSyntax) return ((ForEachStatementSyntax)s).Type;
			if (s is CatchDeclarationSyntax) return ((CatchDeclarationSyntax)s).Type;
			return SciVisualBasicCode.typeSyntax(s);
		}

		public virtual SciType getType()
		{
			return project.type(variableType(), typeSyntax());
		}

		public virtual SciExpression getInitialValue()
		{
			SyntaxNode s = syntax();
			EqualsValueClauseSyntax init = null;
			if (s is VariableDeclaratorSyntax) init = ((VariableDeclaratorSyntax)s).Initializer;
			else if (s is ParameterSyntax) init = ((ParameterSyntax)s).Default;
			else if (s is EnumMemberDeclarationSyntax) init = ((EnumMemberDeclarationSyntax)s).EqualsValue;
			else if (project.isVisualBasic()) return SciVisualBasicCode.initialValue(project, s);
			return init == null ? null : (SciExpression)project.node(init.Value);
		}

		public override string getText()
		{
			// An enum value's text is its declaration, its value as written, where that names no other value.
			EnumMemberDeclarationSyntax e = syntax() as EnumMemberDeclarationSyntax;
			return e == null || e.EqualsValue != null && e.EqualsValue.Value.DescendantNodesAndSelf().OfType<IdentifierNameSyntax>().Any() ? symbol.Name : e.ToString();
		}
	}

	public partial class SciFieldImpl : SciVariableImpl, SciAttribute
	{
		internal SciFieldImpl(SciProjectImpl project, ISymbol symbol) : base(project, symbol)
		{
		}

		public override int getKind()
		{
			return symbol is IEventSymbol ? SciElement_Kind.EVENT : SciElement_Kind.ATTRIBUTE;
		}

		public override bool hasProperty(int property)
		{
			// Enum constants are constant, static members of their enum.
			if (symbol.ContainingType != null && symbol.ContainingType.TypeKind == TypeKind.Enum
				&& (property == SciElement_Property.CONST || property == SciElement_Property.FINAL))
			{
				return true;
			}
			return base.hasProperty(property);
		}
	}

	public partial class SciParameterImpl : SciVariableImpl, SciParameter
	{
		internal SciParameterImpl(SciProjectImpl project, ISymbol symbol) : base(project, symbol)
		{
		}

		private IParameterSymbol parameter
		{
			get { return (IParameterSymbol)symbol; }
		}

		public override int getKind()
		{
			return SciElement_Kind.PARAMETER;
		}

		public override bool hasProperty(int property)
		{
			switch (property)
			{
				case SciElement_Property.OUT: return parameter.RefKind == RefKind.Out;
				case SciElement_Property.REF: return parameter.RefKind == RefKind.Ref;
				case SciElement_Property.THIS: return parameter.Ordinal == 0 && parameter.ContainingSymbol is IMethodSymbol && ((IMethodSymbol)parameter.ContainingSymbol).IsExtensionMethod;
				case SciElement_Property.PARAMS: return parameter.IsParams;
			}
			return base.hasProperty(property);
		}

		public virtual SciElement getOwner()
		{
			IMethodSymbol m = parameter.ContainingSymbol as IMethodSymbol;
			if (m != null && m.MethodKind == MethodKind.DelegateInvoke)
			{
				return project.element(m.ContainingType);
			}
			return project.element(parameter.ContainingSymbol);
		}

		public override SciScope getContainingScope()
		{
			return getOwner();
		}
	}

	public partial class SciLocalImpl : SciVariableImpl
	{
		internal SciLocalImpl(SciProjectImpl project, ISymbol symbol) : base(project, symbol)
		{
		}

		public override int getKind()
		{
			return SciElement_Kind.LOCAL_VARIABLE;
		}

		public override bool hasProperty(int property)
		{
			if (property == SciElement_Property.CONST || property == SciElement_Property.FINAL)
			{
				return ((ILocalSymbol)symbol).IsConst;
			}
			return false;
		}

		// A VB.NET Catch variable (or a function's value) has no declaring syntax: it stands where its name is written.
		public override SciTextPositions getPositions()
		{
			return syntax() == null ? new SciTextPositionsImpl(symbol.Locations[0]) : base.getPositions();
		}

		public override SciFile getContainingFile()
		{
			return syntax() == null ? project.file(symbol.Locations[0].SourceTree) : base.getContainingFile();
		}
	}

	public partial class SciParameterListImpl : SciParameterList
	{
		private readonly SciElementImpl owner;
		private readonly IList items;

		internal SciParameterListImpl(SciElementImpl owner, IList items)
		{
			this.owner = owner;
			this.items = items;
		}

		public virtual SciParameterEnumeration parameters()
		{
			return new SciList(items);
		}

		public virtual string getText() { return "(" + string.Join(", ", items.Cast<SciElement>().Select(p => p.getName())) + ")"; }
		public virtual string getLanguage() { return "csharp"; }
		public virtual SciProject getProject() { return owner.getProject(); }
		public virtual SciTextPositions getPositions() { return null; }
		public virtual SciFile getContainingFile() { return owner.getContainingFile(); }
		public virtual SciScope getContainingScope() { return owner; }
	}

	public partial class SciInheritanceListImpl : SciInheritanceList
	{
		private readonly SciClassImpl owner;
		internal readonly IList items;

		internal SciInheritanceListImpl(SciClassImpl owner, IList items)
		{
			this.owner = owner;
			this.items = items;
		}

		public virtual SciInheritanceEnumeration inheritances()
		{
			return new SciList(items);
		}

		public virtual string getText() { return string.Join(", ", items.Cast<SciReference>().Select(i => i.getReferenceText())); }
		public virtual string getLanguage() { return "csharp"; }
		public virtual SciProject getProject() { return owner.getProject(); }
		public virtual SciTextPositions getPositions() { return null; }
		public virtual SciFile getContainingFile() { return owner.getContainingFile(); }
		public virtual SciScope getContainingScope() { return owner; }
	}
}
