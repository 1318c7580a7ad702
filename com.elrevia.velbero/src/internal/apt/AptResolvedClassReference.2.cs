using System;

namespace com.elrevia.velbero.@internal.apt
{
	/// <summary> An <tt>AptResolvedClassReference</tt> represents a reference
	/// to a class declaration.</summary>
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/internal/apt/AptClassReference;")]
	public class AptResolvedClassReference : AptClassReference
	{
		/// <summary>
		/// Every lookup delegates to this declaration, so a null class makes getQualifiedName
		/// throw.
		/// </summary>
		private com.elrevia.velbero.apt.AptClass cls;
		
		/// <summary> Constructs an <tt>AptResolvedClassReference</tt> object.
		/// 
		/// </summary>
		/// <param name="cls"> the class declaration.
		/// </param>
		public AptResolvedClassReference(com.elrevia.velbero.apt.AptClass cls)
		{
			this.cls = cls;
		}
		
		public virtual com.elrevia.velbero.apt.AptClass getClassDeclaration()
		{
			return cls;
		}
		
		/// <summary>
		/// Returns the same object as getClassDeclaration, typed as the general declaration.
		/// </summary>
		public virtual com.elrevia.velbero.apt.AptDeclaration getDeclaration()
		{
			return cls;
		}
		
		public virtual System.String getQualifiedName()
		{
			return cls.getQualifiedName();
		}
	}
}
