/*
 * A using statement node that pairs the acquired resources with the body statement. Its statement
 * kind is always USING_STATEMENT.
 */
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt
{

	public class AptUsingStatementImpl : AptStatementImpl, AptUsingStatement {
	    private AptObject resources;
	    private AptStatement body;

	    public AptUsingStatementImpl(AptSourceAccessor sourceAccessor, object ast,
	     AptObject resources, AptStatement body)
	      : base(sourceAccessor, Statement.USING_STATEMENT, ast) {
	        this.resources = resources;
	        this.body = body;
	    }

	    public virtual AptObject getAcquiredResources() {
	        return resources;
	    }

	    public virtual AptStatement getBody() {
	        return body;
	    }

	    public override void visit(AptVisitor visitor) {
	        visitor.visitUsingStatement(this);
	    }

	    /// <summary>
	    /// Visits the resources before the body, following the order in which the statement
	    /// acquires and then uses them.
	    /// </summary>
	    public override void visitChildren(AptVisitor visitor) {
	        visitor.visit(resources);
	        visitor.visit((AptObject) body);
	    }
	}
}
