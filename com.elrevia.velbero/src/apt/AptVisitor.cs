/*
 * Defines a visitor whose typed visit methods fall back, step by step, to more general ones until
 * they reach visit(AptObject), which does nothing in the base. Each expression kind ends in
 * visitExpression, each statement kind in visitStatement and each declaration kind in
 * visitDeclaration. Attributes, labels, imports, modifiers, types, case labels, catch clauses and
 * switch groups go straight to visit. A subclass overrides the level it cares about, and every
 * more specific kind that is not overridden is routed there. The array helpers skip a null array
 * and feed each element, nulls included, to the matching single-item method.
 */
using System;
using System.Diagnostics;
namespace com.elrevia.velbero.apt
{
	/// <summary> 
	/// 
	/// AST Visitor. This object allows to perform visitor pattern over a AST tree.
	/// 
	/// </summary>
    public class AptVisitor
    {
        /// <summary> 
        /// Visit existing object.
        /// </summary>
        /// <param name="object">Object to be visited.</param>
        public virtual void visit(AptObject @object)
        {
        }

        /// <summary> 
        /// Visit an array of existing expressions.
        /// </summary>
        /// <param name="exprs">Expressions to be visited.</param>
        public virtual void visitExpressions(AptExpression[] exprs)
        {
            // A null array means there is nothing to visit; elements are passed on as they are, so
            // a null entry reaches visitExpression and, in the base, ends in the empty visit.
            if (exprs == null)
            {
                return ;
            }
            for (int a = 0; a < exprs.Length;a++)
            {
                visitExpression(exprs[a]);
            }
        }

        /// <summary> 
        /// Visit an array of existing declarations.
        /// </summary>
        /// <param name="decls">Declarations to be visited.</param>
        public virtual void visitDeclarations(AptDeclaration[] decls)
        {
            // Same pattern as visitExpressions: a null array is a no-op and each entry goes to
            // visitDeclaration, so an override of visitDeclaration sees every element.
            if (decls == null)
            {
                return ;
            }
            for (int a = 0; a < decls.Length;a++)
            {
                visitDeclaration(decls[a]);
            }
        }

        /// <summary> 
        /// Visit an array of existing statements.
        /// </summary>
        /// <param name="stmts">Statements to be visited.</param>
        public virtual void visitStatements(AptStatement[] stmts)
        {
            // A null array ends the call; entries go to visitStatement in index order, from 0 to
            // Length - 1.
            if (stmts == null)
            {
                return ;
            }
            for (int a = 0; a < stmts.Length;a++)
            {
                visitStatement(stmts[a]);
            }
        }

        /// <summary> 
        /// Visit an array of existing AST objects.
        /// </summary>
        /// <param name="arr">AST objects to be visited.</param>
        public virtual void visit(AptObject[] arr)
        {
            // Calls the virtual visit(AptObject) for each entry, so a subclass override of that
            // method, such as the recursive walker's, handles every element.
            if (arr == null)
            {
                return ;
            }
            for (int a = 0; a < arr.Length;a++)
            {
                visit(arr[a]);
            }
        }

        /// <summary> 
        /// Visit existing expression.
        /// </summary>
        /// <param name="expr">Expression to be visited.</param>
        public virtual void visitExpression(AptExpression expr)
        {
            // Root of the expression chain: every expression kind that is not overridden arrives
            // here before visit(AptObject).
            visit(expr);
        }

        /// <summary> 
        /// Visit existing statement.
        /// </summary>
        /// <param name="stmt">Statement to be visited.</param>
        public virtual void visitStatement(AptStatement stmt)
        {
            // Root of the statement chain; overriding this catches all statement kinds, loops and
            // foreach included, unless a more specific method is overridden.
            visit(stmt);
        }

        /// <summary> 
        /// Visit self-expression.
        /// </summary>
        /// <param name="expr">Expression that should be visited.</param>
        public virtual void visitSelfExpression(AptSelfExpression expr)
        {
            // Self-expressions take the plain expression path, so an override of visitExpression
            // receives them too.
            visitExpression(expr);
        }

        /// <summary> 
        /// Visit cast expression.
        /// </summary>
        /// <param name="x">Cast expression that should be visited.</param>
        public virtual void visitCastExpression(AptCastExpression x)
        {
            // Cast expressions go directly to the expression root.
            visitExpression(x);
        }

        /// <summary> 
        /// Visit array access expression.
        /// </summary>
        /// <param name="x">Array access expression that should be visited.</param>
        public virtual void visitArrayAccessExpression(AptArrayAccessExpression x)
        {
            // Array access is treated as an access expression, so it passes visitAccessExpression
            // and then visitExpression.
            visitAccessExpression(x);
        }

        /// <summary> 
        /// Visit indirect expression.
        /// </summary>
        /// <param name="x">Indirect expression that should be visited.</param>
        public virtual void visitIndirectExpression(AptIndirectExpression x)
        {
            // Indirect expressions follow the same access path: visitAccessExpression, then
            // visitExpression, then visit.
            visitAccessExpression(x);
        }

        /// <summary> 
        /// Visit array creation expression.
        /// </summary>
        /// <param name="x">Array creation expression that should be visited.</param>
        public virtual void visitArrayCreationExpression(AptArrayCreationExpression x)
        {
            // Array creation is a plain expression here, not a method call, so it skips
            // visitMethodCallExpression.
            visitExpression(x);
        }

        /// <summary> 
        /// Visit array initializer expression.
        /// </summary>
        /// <param name="x">Array initializer expresion that should be visited.</param>
        public virtual void visitArrayInitializerExpression(AptArrayInitializerExpression x)
        {
            // Array initializers take the plain expression path too.
            visitExpression(x);
        }

        /// <summary> 
        /// Visit range expression.
        /// </summary>
        /// <param name="x">Range expression that should be visited.</param>
        public virtual void visitRangeExpression(AptRangeExpression x)
        {
            // Range expressions go straight to the expression root.
            visitExpression(x);
        }

        /// <summary> 
        /// Visit assert statement.
        /// </summary>
        /// <param name="x">Assert statement that should be visited.</param>
        public virtual void visitAssertStatement(AptAssertStatement x)
        {
            // Assert statements take the generic statement path.
            visitStatement(x);
        }

        /// <summary> 
        /// Visit assignment expression.
        /// </summary>
        /// <param name="x">Assignment expression that should be visited.</param>
        public virtual void visitAssignmentExpression(AptAssignmentExpression x)
        {
            // Assignment is handled as a binary expression, so an override of
            // visitBinaryExpression also sees assignments; the full path is visitBinaryExpression,
            // visitExpression, visit.
            visitBinaryExpression(x);
        }

        /// <summary> 
        /// Visit attribute.
        /// </summary>
        /// <param name="x">Attribute that should be visited.</param>
        public virtual void visitAttribute(AptAttribute x)
        {
            // Attributes are neither expressions nor declarations here and go straight to visit.
            visit(x);
        }

        /// <summary> 
        /// Visit binary expression.
        /// </summary>
        /// <param name="x">Binary expression that should be visited.</param>
        public virtual void visitBinaryExpression(AptBinaryExpression x)
        {
            // Second step for binary expressions and assignments, leading on to visitExpression.
            visitExpression(x);
        }

        /// <summary> 
        /// Visit branch statement.
        /// </summary>
        /// <param name="x">Branch statement that should be visited.</param>
        public virtual void visitBranchStatement(AptBranchStatement x)
        {
            visitStatement(x);
        }

        /// <summary> 
        /// Visit case label.
        /// </summary>
        /// <param name="x">Case label that should be visited.</param>
        public virtual void visitCaseLabel(AptCaseLabel x)
        {
            // Case labels bypass the statement chain and go straight to visit.
            visit(x);
        }

        /// <summary> 
        /// Visit catch clause.
        /// </summary>
        /// <param name="x">Catch clause that should be visited.</param>
        public virtual void visitCatchClause(AptCatchClause x)
        {
            // Catch clauses are not statements here either and reach visit directly.
            visit(x);
        }

        /// <summary> 
        /// Visit class declaration.
        /// </summary>
        /// <param name="x">Class declaration that should be visited.</param>
        public virtual void visitClass(AptClass x)
        {
            // Class declarations join the declaration chain, so visitDeclaration sees them unless
            // this method is overridden.
            visitDeclaration(x);
        }

        /// <summary> 
        /// Visit compilation unit declaration.
        /// </summary>
        /// <param name="x">Compilation unit declaration that should be visited.</param>
        public virtual void visitCompilationUnit(AptCompilationUnit x)
        {
            // A compilation unit counts as a declaration, so visitDeclaration sees whole files as
            // well as their members.
            visitDeclaration(x);
        }

        /// <summary> 
        /// Visit compound statement.
        /// </summary>
        /// <param name="x">Compound statement that should be visited.</param>
        public virtual void visitCompoundStatement(AptCompoundStatement x)
        {
            // Blocks are statements; the statements inside them are not visited from here.
            visitStatement(x);
        }

        /// <summary> 
        /// Visit conditional expression.
        /// </summary>
        /// <param name="x">Conditional expression that should be visited.</param>
        public virtual void visitConditionalExpression(AptConditionalExpression x)
        {
            // The conditional expression as a whole goes to the expression root; its parts are not
            // visited here.
            visitExpression(x);
        }

        /// <summary> 
        /// Visit constructor invocation expression.
        /// </summary>
        /// <param name="x">Constructor invocation expression that should be visited.</param>
        public virtual void visitConstructorInvocationExpression(AptConstructorInvocationExpression x)
        {
            // Longest chain in this class: a constructor invocation passes
            // visitMethodCallExpression, visitAccessExpression and visitExpression before visit,
            // four steps in all.
            visitMethodCallExpression(x);
        }

        /// <summary> 
        /// Visit declaration.
        /// </summary>
        /// <param name="x">Declaration that should be visited.</param>
        public virtual void visitDeclaration(AptDeclaration x)
        {
            // Root of the declaration chain for classes, compilation units, enums, methods,
            // models, packages, properties and variables.
            visit(x);
        }

        /// <summary> 
        /// Visit declaration statement.
        /// </summary>
        /// <param name="x">Declaration statement that should be visited.</param>
        public virtual void visitDeclarationStatement(AptDeclarationStatement x)
        {
            // A declaration statement is a statement, not a declaration, so it takes
            // visitStatement and never reaches visitDeclaration.
            visitStatement(x);
        }

        /// <summary> 
        /// Visit enumeration declaration.
        /// </summary>
        /// <param name="x">Enumeration declaration that should be visited.</param>
        public virtual void visitEnum(AptEnum x)
        {
            // Enums join the declaration chain like classes.
            visitDeclaration(x);
        }

        /// <summary> 
        /// Visit expression statement.
        /// </summary>
        /// <param name="x">Expression statement that should be visited.</param>
        public virtual void visitExpressionStatement(AptExpressionStatement x)
        {
            // An expression statement is routed as a statement; the expression it holds is not
            // passed to visitExpression by this method.
            visitStatement(x);
        }

        /// <summary> 
        /// Visit qualified expression.
        /// </summary>
        /// <param name="x">Qualified expression that should be visited.</param>
        public virtual void visitAccessExpression(AptAccessExpression x)
        {
            // Shared step for array access, indirect, method call and variable access expressions,
            // and, through method call, for constructor invocation and object creation.
            visitExpression(x);
        }

        /// <summary> 
        /// Visit foreach statement.
        /// </summary>
        /// <param name="x">foreach statement that should be visited.</param>
        public virtual void visitForeachStatement(AptForeachStatement x)
        {
            // foreach is a loop, so it passes visitLoopStatement and then visitStatement.
            visitLoopStatement(x);
        }

        /// <summary> 
        /// Visit if statement.
        /// </summary>
        /// <param name="x">If statement that should be visited.</param>
        public virtual void visitIfStatement(AptIfStatement x)
        {
            // If statements take the generic statement path; neither branch is visited here.
            visitStatement(x);
        }

        /// <summary> 
        /// Visit empty statement.
        /// </summary>
        /// <param name="x">Empty statement.</param>
        public virtual void visitEmptyStatement(AptEmptyStatement x)
        {
            // Empty statements are not skipped; they reach visitStatement like any other
            // statement.
            visitStatement(x);
        }

        /// <summary> 
        /// Visit import object.
        /// </summary>
        /// <param name="x">Import object that should be visited.</param>
        public virtual void visitImport(AptImport x)
        {
            visit(x);
        }

        /// <summary> 
        /// Visit instanceof expression.
        /// </summary>
        /// <param name="x">Instanceof expression that should be visited.</param>
        public virtual void visitInstanceofExpression(AptInstanceofExpression x)
        {
            // instanceof tests are plain expressions here.
            visitExpression(x);
        }

        /// <summary> 
        /// Visit label.
        /// </summary>
        /// <param name="x">Label that should be visited.</param>
        public virtual void visitLabel(AptLabel x)
        {
            // Labels go straight to visit and never reach visitStatement.
            visit(x);
        }

        /// <summary> 
        /// Visit literal expression.
        /// </summary>
        /// <param name="x">Literal expression that should be visited.</param>
        public virtual void visitLiteralExpression(AptLiteralExpression x)
        {
            // Literals end at visitExpression like other plain expressions.
            visitExpression(x);
        }

        /// <summary> 
        /// Visit loop statement.
        /// </summary>
        /// <param name="x">Loop statement that should be visited.</param>
        public virtual void visitLoopStatement(AptLoopStatement x)
        {
            // Shared step for loop kinds; foreach arrives here before visitStatement.
            visitStatement(x);
        }

        /// <summary> 
        /// Visit method.
        /// </summary>
        /// <param name="x">Method that should be visited.</param>
        public virtual void visitMethod(AptMethod x)
        {
            // Methods join the declaration chain alongside classes and variables.
            visitDeclaration(x);
        }

        /// <summary> 
        /// Visit method call expression.
        /// </summary>
        /// <param name="x">Method call expression that should be visited.</param>
        public virtual void visitMethodCallExpression(AptMethodCallExpression x)
        {
            // Method calls count as access expressions, so visitAccessExpression sees calls,
            // constructor invocations and object creations alike.
            visitAccessExpression(x);
        }

        /// <summary> 
        /// Visit model.
        /// </summary>
        /// <param name="x">Model that should be visited.</param>
        public virtual void visitModel(AptModel x)
        {
            // Even the model root is handled as a declaration.
            visitDeclaration(x);
        }

        /// <summary> 
        /// Visit modifier.
        /// </summary>
        /// <param name="x">Modifier that should be visited.</param>
        public virtual void visitModifier(AptModifier x)
        {
            // Modifiers bypass every chain and reach visit directly.
            visit(x);
        }

        /// <summary> 
        /// Visit object creation expression.
        /// </summary>
        /// <param name="x">Object creation expression that should be visited.</param>
        public virtual void visitObjectCreationExpression(AptObjectCreationExpression x)
        {
            // Object creation is treated like a constructor call: it passes
            // visitMethodCallExpression first.
            visitMethodCallExpression(x);
        }

        /// <summary> 
        /// Visit package.
        /// </summary>
        /// <param name="x">Package that should be visited.</param>
        public virtual void visitPackage(AptPackage x)
        {
            visitDeclaration(x);
        }

        /// <summary> 
        /// Visit property.
        /// </summary>
        /// <param name="x">Property that should be visited.</param>
        public virtual void visitProperty(AptProperty x)
        {
            visitDeclaration(x);
        }

        /// <summary> 
        /// Visit return statement.
        /// </summary>
        /// <param name="x">Return statement that should be visited.</param>
        public virtual void visitReturnStatement(AptReturnStatement x)
        {
            // Return, throw and the other jump statements each go straight to visitStatement; none
            // of them passes visitBranchStatement.
            visitStatement(x);
        }

        /// <summary> 
        /// Visit switch group.
        /// </summary>
        /// <param name="x">Switch group that should be visited.</param>
        public virtual void visitSwitchGroup(AptSwitchGroup x)
        {
            // A switch group is not a statement here; only the enclosing switch statement goes
            // through visitStatement.
            visit(x);
        }

        /// <summary> 
        /// Visit switch statement.
        /// </summary>
        /// <param name="x">Switch statement that should be visited.</param>
        public virtual void visitSwitchStatement(AptSwitchStatement x)
        {
            // The switch statement itself takes the statement path; its groups and case labels
            // each go straight to visit.
            visitStatement(x);
        }

        /// <summary> 
        /// Visit synchronized statement.
        /// </summary>
        /// <param name="x">Synchronized statement that should be visited.</param>
        public virtual void visitSynchronizedStatement(AptSynchronizedStatement x)
        {
            visitStatement(x);
        }

        /// <summary> 
        /// Visit with statement.
        /// </summary>
        /// <param name="x">With statement that should be visited.</param>
        public virtual void visitWithStatement(AptWithStatement x)
        {
            visitStatement(x);
        }

        /// <summary> 
        /// Visit throw statement.
        /// </summary>
        /// <param name="x">Throw statement that should be visited.</param>
        public virtual void visitThrowStatement(AptThrowStatement x)
        {
            visitStatement(x);
        }

        /// <summary> 
        /// Visit try statement.
        /// </summary>
        /// <param name="x">Try statement that should be visited.</param>
        public virtual void visitTryStatement(AptTryStatement x)
        {
            // Try statements take the statement path; catch clauses have their own method that
            // goes straight to visit.
            visitStatement(x);
        }

        /// <summary> 
        /// Visit type.
        /// </summary>
        /// <param name="x">Type that should be visited.</param>
        public virtual void visitType(AptType x)
        {
            visit(x);
        }

        /// <summary> 
        /// Visit unary expression.
        /// </summary>
        /// <param name="x">Unary expression that should be visited.</param>
        public virtual void visitUnaryExpression(AptUnaryExpression x)
        {
            // Unary expressions go directly to the expression root.
            visitExpression(x);
        }

        /// <summary> 
        /// Visit using statement.
        /// </summary>
        /// <param name="x">Using statement that should be visited.</param>
        public virtual void visitUsingStatement(AptUsingStatement x)
        {
            visitStatement(x);
        }

        /// <summary> 
        /// Visit variable.
        /// </summary>
        /// <param name="x">Variable that should be visited.</param>
        public virtual void visitVariable(AptVariable x)
        {
            // Variables take the declaration chain, ending in visitDeclaration and then visit.
            visitDeclaration(x);
        }

        /// <summary> 
        /// Visit variable access expression.
        /// </summary>
        /// <param name="x">Variable access expression that should be visited.</param>
        public virtual void visitVariableAccessExpression(AptVariableAccessExpression x)
        {
            // Variable access expressions take the access path on to visitExpression.
            visitAccessExpression(x);
        }

        /// <summary> 
        /// Get supported languages. This methods returns supported languages encoded
        /// in <code>int</code> as union of bits. Each language corresponds to a bit in
        /// return value. Specific languages can be tested by bit-masks.
        /// </summary>
        /// <returns>Encoded supported languages.</returns>
        public virtual int getSupportedLanguages()
        {
            // 55 is 1 + 2 + 4 + 16 + 32. LanguageConverter maps those bits to java, csharp, vbnet,
            // delphi and cpp, so the base visitor claims all five and bit 8 stays clear. AuditRule
            // overrides this with the mask set in setContext.
            return 55;
        }
    }
}
