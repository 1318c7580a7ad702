/*
 * Turns a Boolean into text in two spellings: capitalized "True"/"False" for model property values
 * (setAbstract uses this form) and lowercase "true"/"false" otherwise.
 */
using System;
using System.Windows.Forms;

namespace Elrevia.Together.XMIExchange.elements {
  public class BooleanUtil {
    public BooleanUtil(){}
    // **************************************************************
    // Class methods
    // **************************************************************
    
    public static String toPropertyValue(Boolean value)
    {
        String result = value ? "True" : "False";
        return result;
    }

    public static String toString(Boolean value)
    {
        String result = value ? "true" : "false";
        return result;
    }
  } // end of BooleanUtil

} // end of namespace Elrevia.Together.XMIExchange.elements
