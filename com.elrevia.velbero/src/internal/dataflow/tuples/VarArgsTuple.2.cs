using System;
using com.ms.vjsharp.cor;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.values;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	
/**
 * This class represents an abstraction for all the tuples that need to keep extra
 * information about called declarations to analyze the destinations of control flow.
 * @version	$Revision:   1.46  $
 */
public abstract class VarArgsTuple:ExprTuple {
  
  /// <summary>
  /// This is shared by all instances and returned when there is no callee. Its zero length means
  /// nothing can be written into it.
  /// </summary>
  private static readonly AptDeclaration[] noDeclarations = new AptDeclaration[0];
  

  /*
   * Abstract methods to be overriden by children
   */
  public abstract override int getCode();

  public abstract override String mnemo();

  /**
   * Sets the specified operand to the specified value.
   * @param operandNumber The number of the operand to set.
   * @param value The value to be set for the specified operand.
   */
  [JavaFlags(17)]
  public void  setOperand(int operandNumber, IVal value) {
    // The operand is replaced in place. The recorded operand value for that slot is not updated
    // until the next updateOperandValue.
    operandArray[operandNumber] = value;
  }

  /* Interesting bits */

  /**
   * Returns the declaration referenced by the expression from which this tuple was built.
   * @return The referenced declaration.
   */
  public virtual AptDeclaration getCalledDeclaration() {
    AptObject associatedObject = getAptObject();
    // The associated object must be an AptExpression, or the cast throws. This matters because the
    // second constructor accepts any AptObject.
    return ((AptExpression)associatedObject).getReferencedDeclaration();
  }

  /**
   * Convenience method for some analyses.
   * @return An Apt pointer to the simple method called.
   */
  public virtual AptDeclaration[] getCalledDeclarations() {
    // The referenced declaration must be a method, or the cast throws.
    AptMethod calleeMethod = (AptMethod)getCalledDeclaration();

    if ((object)calleeMethod == (object)(null))
      return noDeclarations;
    else
      {
	AptMethod[] overriderList = calleeMethod.getOverriders();
	// The called method always comes first, followed by its overriders. With 2 overriders the
	// result has length 3.
	if (overriderList.Length > 0)
	  {
	    AptDeclaration[] retVal = new AptDeclaration[overriderList.Length + 1];
	    retVal[0] = calleeMethod;
	    System.Array.Copy(overriderList, 0, retVal, 1, overriderList.Length);
	    return retVal;
	  }
	else
	  {
	    AptDeclaration[] retVal = new AptDeclaration[1];
	    retVal[0] = calleeMethod;
	    return retVal;
	  }
      }
  }

  /** Sets up the operands by simply storing the array of operands
   * into the operands field of <CODE>Tuple</CODE>
   *   @param operands The array of operands.
   *   @param prevTuple The tuple that immediately precedes this tuple.
   *   @param associatedObject The parse tree node associated with this tuple.
   */
  [JavaFlags(4)]
  public VarArgsTuple(IVal[] operands, ITuple prevTuple, AptExpression associatedObject):base(prevTuple, associatedObject)
	{
	  // The caller's array is stored as is, so setOperand writes into that same array.
	  operandArray = operands;
	}
  
  /** Basically equivalent to setup_operands, except backEnd_type is set here as well
   * @param backEndTypeValue The backEnd type.
   * @param operands The array of operands.
   * @param prevTuple The tuple that immediately precedes this tuple.
   * @param associatedObject The astObject associated with this tuple.
   */
  [JavaFlags(4)]
  public VarArgsTuple(IVal[] operands, int backEndTypeValue, ITuple prevTuple, AptObject associatedObject):base(backEndTypeValue, prevTuple, associatedObject)
	{
	  operandArray = operands;
	}
} // end VarArgsTuple
} // end namespace
