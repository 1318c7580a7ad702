/*
 * Holds a mutable reference to an apt object and orders such holders by the position of that
 * object.
 */
namespace com.elrevia.velbero.@internal.dataflow.tuples;

using System;
using com.elrevia.velbero.apt;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.util;

/**
 * ReferenceToApt
 */
public class ReferenceToApt
{
    /** The apt object. */
    private AptObject astObject;

    [JavaFlags(17)]
    public AptObject getAptObject()
    {
        return astObject;
    }

    [JavaFlags(17)]
    public void setAptObject(AptObject ast)
    {
        this.astObject = ast;
    }

    [JavaFlags(4)]
    public ReferenceToApt(AptObject astObjectValue)
    {
        astObject = astObjectValue;
    }

    /**
     * @exclude
     */
    public virtual int compareTo(Object o)
    {
        // With no object, or an object without a position, the comparison reports equal (0)
        // against anything.
        if ((this.astObject == null) || this.astObject.getPosition() == null)
        {
            return 0;
        }
        // Compares the object's position with o itself, which is passed along unchanged.
        return Utilities.callCompareTo((java.lang.Comparable)this.astObject.getPosition(), o);
    }

}
