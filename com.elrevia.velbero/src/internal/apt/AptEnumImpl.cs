/*
 * Represents an enum as a class declaration built with kind 307, whose constants are read from the
 * class's ordinary field list.
 */
using System;
namespace com.elrevia.velbero.@internal.apt
{
	using com.elrevia.velbero.apt;
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptEnum;")]
	public class AptEnumImpl : AptClassImpl, com.elrevia.velbero.apt.AptEnum
	{
		/// <summary>
		/// Every field of the enum counts as a constant; no filtering is done here.
		/// </summary>
		public virtual AptVariable[] getConstants()
		{
			return this.getFields();
		}
		public AptEnumImpl(AptSourceAccessor sourceAccessor, System.Object ast, AptAttribute[] attributes, AptModifier[] modifiers, AptClassReference superclass, AptClassReference[] bases) : base(sourceAccessor, 307, ast, attributes, modifiers, superclass, bases)
		{
		}
	}
}
