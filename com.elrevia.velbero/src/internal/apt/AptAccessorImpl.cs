/*
 * Method node for a property accessor, built with kind 309 and no constructor invocation. Its
 * modifiers come from the parent property, not from the accessor itself. A body passed to setBody
 * is kept in its own field, parented to the accessor, built, and returned in preference to the
 * base body.
 */
namespace com.elrevia.velbero.@internal.apt
{
	using AptAttribute = com.elrevia.velbero.apt.AptAttribute;
	using AptCompoundStatement = com.elrevia.velbero.apt.AptCompoundStatement;
	using AptConstructorInvocationExpression = com.elrevia.velbero.apt.AptConstructorInvocationExpression;
	using AptModifier = com.elrevia.velbero.apt.AptModifier;
	using AptPackage = com.elrevia.velbero.apt.AptPackage;
	using AptProperty = com.elrevia.velbero.apt.AptProperty;
	using AptStatement = com.elrevia.velbero.apt.AptStatement;
	using AptType = com.elrevia.velbero.apt.AptType;
	using AptVariable = com.elrevia.velbero.apt.AptVariable;

	public class AptAccessorImpl : AptMethodImpl
	{
		private AptCompoundStatement myDelegateBody;

		public AptAccessorImpl(AptSourceAccessor sourceAccessor, object ast, AptAttribute[] attributes, AptModifier[] modifiers, AptAttribute[] returnAttributes, AptType returnType, AptVariable[] parameters, AptClassReference[] exceptions):base(sourceAccessor, 309, ast, attributes, modifiers, returnAttributes, returnType, parameters, exceptions, (AptConstructorInvocationExpression) null)
		{
		}

		public override void cleanDeep()
		{
			base.cleanDeep();
			// After the base cleanup, the separately held body is dropped as well.
			if (myDelegateBody != null)
			{
				myDelegateBody = null;
			}

		}

		/// <summary>
		/// Assumes the parent is an AptProperty; any other parent makes this cast throw.
		/// </summary>
		public override int getModifiers()
		{
			return ((AptProperty) getParent()).getModifiers();
		}

		public override void setBody(AptCompoundStatement body)
		{
			myDelegateBody = body;
			// Only bodies implemented as AptObjectImpl get their parent set and tree built; other
			// body implementations are stored as they are.
			if (body is AptObjectImpl)
			{
				AptObjectImpl impl = (AptObjectImpl) body;
				impl.setParent(this);
				impl.buildTree();
			}
		}

		public override AptCompoundStatement getBody()
		{
			// A body set through setBody wins over the base body; once cleanDeep clears it,
			// getBody falls back to the base.
			if (myDelegateBody != null)
				return myDelegateBody;
			return base.getBody();
		}
	}
}
