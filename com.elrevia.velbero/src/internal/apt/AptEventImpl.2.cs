/*
 * Represents an event as a variable declaration of the given type, passing null for the variable
 * base's two remaining arguments. It also holds the event's add and remove accessor methods, each
 * stored as given and returned by its own getter.
 */
using com.elrevia.velbero.apt;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptEvent;")]
	public class AptEventImpl : AptVariableImpl, AptEvent
	{
		private AptMethod addMethod;
		private AptMethod removeMethod;

		public AptEventImpl(System.Object ast, AptAttribute[] attributes, AptModifier[] modifiers, AptType type, AptMethod addMethod, AptMethod removeMethod)
			: base(AptKind.Event, ast, attributes, modifiers, type, null, null)
		{
			this.addMethod = addMethod;
			this.removeMethod = removeMethod;
		}

		public virtual AptMethod getAddMethod()
		{
			return addMethod;
		}

		public virtual AptMethod getRemoveMethod()
		{
			return removeMethod;
		}
	}
}
