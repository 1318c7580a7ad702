/*
 * A default visitor for the Apt tree, where each typed visit method forwards to the method for its
 * more general kind. For example, visitAssignmentExpression goes to visitBinaryExpression, then
 * visitExpression, then visit(AptObject), which does nothing. A subclass overrides the level it
 * cares about and still gets every more specific kind whose own method it leaves alone. The array
 * helpers return at once on a null array and dispatch the elements in index order. Null elements
 * pass through unchecked and end in the empty visit.
 */
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
namespace com.elrevia.velbero.apt
{
	public class AptVisitor
	{
		#region Methods

		#region Implementation of AptVisitor

		public virtual void visit( AptObject _object )
		{

		}

		/// <summary>
		/// A null array counts as empty. Each element goes through visitExpression, so overrides of
		/// that method see the elements.
		/// </summary>
		public virtual void visitExpressions( AptExpression[] exprs )
		{
			if ( exprs == null )
				return;
			for ( int i = 0; i < exprs.Length; i++ )
				visitExpression( exprs[ i ] );
		}

		/// <summary>
		/// Same pattern as visitExpressions, but routed through visitDeclaration.
		/// </summary>
		public virtual void visitDeclarations( AptDeclaration[] decls )
		{
			if ( decls == null )
				return;
			for ( int i = 0; i < decls.Length; i++ )
				visitDeclaration( decls[ i ] );
		}

		public virtual void visitStatements( AptStatement[] stmts )
		{
			if ( stmts == null )
				return;
			for ( int i = 0; i < stmts.Length; i++ )
				visitStatement( stmts[ i ] );
		}

		/// <summary>
		/// Calls visit(AptObject) for each element, not the typed methods, so elements skip
		/// overrides such as visitDeclaration or visitExpression.
		/// </summary>
		public virtual void visit( AptObject[] arr )
		{
			if ( arr == null )
				return;
			for ( int i = 0; i < arr.Length; i++ )
				visit( arr[ i ] );
		}
		#endregion

		#region Implementation of AptVisitor

		/// <summary>
		/// Root of the expression chain: overriding it catches every expression kind whose typed
		/// method isn't overridden.
		/// </summary>
		public virtual void visitExpression( AptExpression expr )
		{
			visit( expr );
		}

		/// <summary>
		/// Root of the statement chain, reached by every statement kind, including loops through
		/// visitLoopStatement.
		/// </summary>
		public virtual void visitStatement( AptStatement stmt )
		{
			visit( stmt );
		}

		public virtual void visitSelfExpression( AptSelfExpression expr )
		{
			visitExpression( expr );

		}

		public virtual void visitCastExpression( AptCastExpression x )
		{
			visitExpression( x );

		}

		/// <summary>
		/// Array access counts as an access expression, so it reaches visitExpression one level
		/// later.
		/// </summary>
		public virtual void visitArrayAccessExpression( AptArrayAccessExpression x )
		{
			visitAccessExpression( x );

		}

		public virtual void visitArrayCreationExpression( AptArrayCreationExpression x )
		{
			visitExpression( x );

		}

		public virtual void visitArrayInitializerExpression( AptArrayInitializerExpression x )
		{
			visitExpression( x );

		}

		public virtual void visitAssertStatement( AptAssertStatement x )
		{
			visitStatement( x );

		}

		/// <summary>
		/// Assignment is handled as a binary expression, so overriding visitBinaryExpression also
		/// covers assignments.
		/// </summary>
		public virtual void visitAssignmentExpression( AptAssignmentExpression x )
		{
			visitBinaryExpression( x );

		}

		/// <summary>
		/// Attributes, case labels, catch clauses, imports, labels, modifiers, switch groups and
		/// types go straight to visit and skip all three category chains.
		/// </summary>
		public virtual void visitAttribute( AptAttribute x )
		{
			visit( x );

		}

		public virtual void visitBinaryExpression( AptBinaryExpression x )
		{
			visitExpression( x );

		}

		public virtual void visitBranchStatement( AptBranchStatement x )
		{
			visitStatement( x );

		}

		public virtual void visitCaseLabel( AptCaseLabel x )
		{
			visit( x );

		}

		public virtual void visitCatchClause( AptCatchClause x )
		{
			visit( x );

		}

		public virtual void visitClass( AptClass x )
		{
			visitDeclaration( x );

		}

		public virtual void visitCompilationUnit( AptCompilationUnit x )
		{
			visitDeclaration( x );

		}

		public virtual void visitCompoundStatement( AptCompoundStatement x )
		{
			visitStatement( x );

		}

		public virtual void visitConditionalExpression( AptConditionalExpression x )
		{
			visitExpression( x );

		}

		/// <summary>
		/// Constructor invocation is a method call, which is an access expression, so it passes
		/// three levels before visitExpression.
		/// </summary>
		public virtual void visitConstructorInvocationExpression( AptConstructorInvocationExpression x )
		{
			visitMethodCallExpression( x );

		}

		/// <summary>
		/// Classes, compilation units, enums, methods, models, packages, properties and variables
		/// all arrive here.
		/// </summary>
		public virtual void visitDeclaration( AptDeclaration x )
		{
			visit( x );

		}

		/// <summary>
		/// Goes to visitStatement, not visitDeclaration, so declaration overrides never see
		/// declaration statements.
		/// </summary>
		public virtual void visitDeclarationStatement( AptDeclarationStatement x )
		{
			visitStatement( x );

		}

		public virtual void visitEnum( AptEnum x )
		{
			visitDeclaration( x );

		}

		public virtual void visitExpressionStatement( AptExpressionStatement x )
		{
			visitStatement( x );

		}

		public virtual void visitAccessExpression( AptAccessExpression x )
		{
			visitExpression( x );

		}

		/// <summary>
		/// Overriding visitLoopStatement also covers foreach statements.
		/// </summary>
		public virtual void visitForeachStatement( AptForeachStatement x )
		{
			visitLoopStatement( x );

		}

		public virtual void visitIfStatement( AptIfStatement x )
		{
			visitStatement( x );

		}

		public virtual void visitEmptyStatement( AptEmptyStatement x )
		{
			visitStatement( x );

		}

		public virtual void visitImport( AptImport x )
		{
			visit( x );

		}

		public virtual void visitInstanceofExpression( AptInstanceofExpression x )
		{
			visitExpression( x );

		}

		public virtual void visitLabel( AptLabel x )
		{
			visit( x );

		}

		public virtual void visitLiteralExpression( AptLiteralExpression x )
		{
			visitExpression( x );

		}

		public virtual void visitLoopStatement( AptLoopStatement x )
		{
			visitStatement( x );

		}

		public virtual void visitMethod( AptMethod x )
		{
			visitDeclaration( x );

		}

		/// <summary>
		/// Method calls count as access expressions, so object creation and constructor invocation
		/// reach visitAccessExpression through here.
		/// </summary>
		public virtual void visitMethodCallExpression( AptMethodCallExpression x )
		{
			visitAccessExpression( x );

		}

		public virtual void visitModel( AptModel x )
		{
			visitDeclaration( x );

		}

		public virtual void visitModifier( AptModifier x )
		{
			visit( x );

		}

		public virtual void visitObjectCreationExpression( AptObjectCreationExpression x )
		{
			visitMethodCallExpression( x );

		}

		public virtual void visitPackage( AptPackage x )
		{
			visitDeclaration( x );

		}

		public virtual void visitProperty( AptProperty x )
		{
			visitDeclaration( x );

		}

		public virtual void visitReturnStatement( AptReturnStatement x )
		{
			visitStatement( x );

		}

		public virtual void visitSwitchGroup( AptSwitchGroup x )
		{
			visit( x );

		}

		public virtual void visitSwitchStatement( AptSwitchStatement x )
		{
			visitStatement( x );

		}

		public virtual void visitSynchronizedStatement( AptSynchronizedStatement x )
		{
			visitStatement( x );

		}

		public virtual void visitThrowStatement( AptThrowStatement x )
		{
			visitStatement( x );

		}

		public virtual void visitTryStatement( AptTryStatement x )
		{
			visitStatement( x );

		}

		public virtual void visitType( AptType x )
		{
			visit( x );

		}

		public virtual void visitUnaryExpression( AptUnaryExpression x )
		{
			visitExpression( x );

		}

		public virtual void visitUsingStatement( AptUsingStatement x )
		{
			visitStatement( x );

		}

		public virtual void visitVariable( AptVariable x )
		{
			visitDeclaration( x );

		}

		public virtual void visitVariableAccessExpression( AptVariableAccessExpression x )
		{
			visitAccessExpression( x );

		}

		/// <summary>
		/// Fixed for this class and read by no visit method here; subclasses can override it.
		/// </summary>
		public virtual int getSupportedLanguages()
		{
			return 3;
		}

		[ JavaFlags( 4227073 ) ]
		public override string ToString()
		{
			return ObjectImpl.jloToString( this );
		}

		[ JavaFlags( 4227076 ) ]
		[ JavaThrownExceptions( "1;java/lang/CloneNotSupportedException;" ) ]
		public virtual object MemberwiseClone()
		{
			// The helper's result is discarded; callers get the shallow copy from
			// base.MemberwiseClone.
			ObjectImpl.clone( this );
			return base.MemberwiseClone();
		}
		#endregion

		#endregion
	}
}
