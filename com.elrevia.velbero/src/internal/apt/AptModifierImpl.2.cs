namespace com.elrevia.velbero.@internal.apt
{
	using java = com.ms.vjsharp;
	using apt=com.elrevia.velbero.apt;
	using internal1=com.elrevia.velbero.@internal;

	/// <remarks>
    /// A modifier<para>
    /// <b>Parents:</b> class:AptObjectImpl, interface:AptObject</para><para>
    /// <b>Children:</b> None</para>
	/// </remarks>
	public class AptModifierImpl : AptObjectImpl, apt.AptModifier
	{
	  public override void  visit(apt.AptVisitor visitor)
	  {
		visitor.visitModifier(this);
	  }

	  /// <summary>Gets the modifier.</summary>
	  /// <returns> The ModifierConstant of this modifier.</returns>
	  public virtual int getModifier()
	  {
		return modifier;
	  }

      /// <summary>
      /// The kind is always MODIFIER; the caller supplies only the modifier constant.
      /// </summary>
      public AptModifierImpl(int modifier, object ast) : base(apt.AptKind.MODIFIER, ast) { this.modifier = modifier; }

      private int modifier;
	}
}
