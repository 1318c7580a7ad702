/*
 * Wraps an already resolved class so it can stand where a class reference is expected. The class,
 * the declaration and the qualified name all come from the one object given at construction.
 */
using System;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/internal/apt/AptClassReference;")]
	public class AptResolvedClassReference:com.elrevia.velbero.@internal.apt.AptClassReference
	{
		private com.elrevia.velbero.apt.AptClass cls;

		public AptResolvedClassReference(com.elrevia.velbero.apt.AptClass cls)
		{
			this.cls = cls;
		}
		public virtual com.elrevia.velbero.apt.AptClass getClassDeclaration()
		{
			return cls;
		}

		public virtual com.elrevia.velbero.apt.AptDeclaration getDeclaration()
		{
			return cls;
		}

		public virtual System.String getQualifiedName()
		{
			return cls.getQualifiedName();
		}

		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(0x408005)]
		public virtual System.Object MemberwiseClone()
		{
			// Calls the runtime's clone hook first, then takes the shallow memberwise copy, so the
			// copy refers to the same wrapped class object.
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[JavaFlags(0x408001)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
