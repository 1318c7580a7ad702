/*
 * Marks a variable as an enum constant while passing every constructor argument, including the
 * caller-chosen kind, unchanged to AptVariableImpl.
 */
using System;
namespace com.elrevia.velbero.@internal.apt
{
	using com.elrevia.velbero.apt;
	public class AptEnumConstantImpl : AptVariableImpl
	{
		public AptEnumConstantImpl(AptSourceAccessor sourceAccessor, int kind, System.Object ast, AptAttribute[] attributes, AptModifier[] modifiers, AptType type, AptExpression initValue, AptExpression initializer) : base(sourceAccessor, kind, ast, attributes, modifiers, type, initValue, initializer)
		{
		}
	}
}
