/*
 * Program-tree node interfaces that the implementations and the rules name: an assignment (a
 * binary expression whose left operand is the destination), an address-of expression (an access
 * to its base), an empty statement and an unnamed class body.
 */
namespace com.elrevia.velbero.apt
{
	public interface AptAssignmentExpression : AptBinaryExpression
	{
	}

	public interface AptAddressOfExpression : AptAccessExpression
	{
	}

	public interface AptEmptyStatement : AptStatement
	{
	}

	public interface AptClassPart : AptDeclaration
	{
	}
}
