/*
 * Defines a method node of kind ACCESSOR for property accessors, which keeps no modifiers of its
 * own and reports those of the property it belongs to.
 */
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt
{

    /// <summary>This variant of method is used to denote property
    /// accessors.</summary>

    public class AptAccessorImpl : AptMethodImpl
    {

        public AptAccessorImpl(object ast, AptAttribute[] attributes, 
			       AptModifier[] modifiers,
			       AptAttribute[] returnAttributes, 
			       AptType returnType,
			       AptVariable[] parameters, 
			       AptClassReference[] exceptions) 
	    : base(AptKind.ACCESSOR,ast,attributes,modifiers,returnAttributes,
		 returnType,parameters,exceptions,null)
        {
        }

	public override int getModifiers() 
	{
	    // The parent must already be set and be an AptProperty; otherwise the cast throws
	    // InvalidCastException, or a null parent throws NullReferenceException.
	    return ((AptDeclaration) (AptProperty) this.getParent()).getModifiers();
	}

    } // end of class AptAccessorImpl

}
