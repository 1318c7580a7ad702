using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.dataflow.tuples;
using com.elrevia.velbero.@internal.dataflow.values;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.@internal.dataflow.known
{
  public partial class KnownMethod
  {
    /// <summary>
    /// Builds the integral domain of the result (index -1) or of a parameter from the type's
    /// bounds, narrowed by the element's minvalue and maxvalue when it gives them.
    /// </summary>
    private void buildIntegralDomain ( int operandNo, int valueType, java.lang.Class cls, long min, long max, XMLParser.Element el )
    {
      long low = min, high = max;
      if (el != null)
      {
        low = bound(el.getAttribute(KnownInfoLoader.MIN_VALUE_ATTRIBUTE), min);
        high = bound(el.getAttribute(KnownInfoLoader.MAX_VALUE_ATTRIBUTE), max);
      }
      AptValueDomain domain = IntegralDomain.build(valueType, low, high, 0L, 0L, 0);
      if (operandNo >= 0)
      {
        operandRTTypes[operandNo] = valueType;
        operandClasses[operandNo] = cls;
        parameterValues[operandNo] = domain;
      }
      else
      {
        returnValue = domain;
      }
    }

    private static long bound ( String text, long defaultValue )
    {
      if (text == null || text.Length == 0)
        return defaultValue;
      try
      {
        return java.lang.Long.parseLong(text.Trim());
      }
      catch (java.lang.NumberFormatException)
      {
        return defaultValue;
      }
    }

    /// <summary>
    /// The library method itself, looked up once by the declaring class's qualified name and the
    /// parameter classes; null when it cannot be found.
    /// </summary>
    private java.lang.reflect.Method getMetaMethod ()
    {
      if (!isMetaMethodInited)
      {
        isMetaMethodInited = true;
        try
        {
          AptClass owner = method.getDeclaringClass();
          if (owner != null && Array.IndexOf(operandClasses, null) < 0)
            theMetaMethod = java.lang.Class.forName(owner.getQualifiedName()).getMethod(method.getName(), operandClasses);
        }
        catch (Exception)
        {
          theMetaMethod = null;
        }
      }
      return theMetaMethod;
    }

    /// <summary>
    /// Runs a static library method on the call's constant arguments and gives the constant
    /// result; null when the method is not static, an argument or the result is of a kind that
    /// cannot be carried over, or the call throws.
    /// </summary>
    private AptValueDomain invoke ( ExprTuple t )
    {
      if (!method.isStatic())
        return null;
      IVal[] operands = t.operands();
      int count = operandRTTypes.Length;
      if (operands.Length - 1 != count)
        return null;
      Object[] args = new Object[count];
      for (int i = 0; i < count; i++)
      {
        args[i] = toObject(t.operandValue(i + 1), operandRTTypes[i]);
        if (args[i] == null)
          return null;
      }
      Object result;
      try
      {
        result = getMetaMethod().invoke(null, args);
      }
      catch (Exception)
      {
        return null;
      }
      if (result is bool)
        return (bool) result ? BooleanConstant.forTrue() : BooleanConstant.forFalse();
      if (returnValue is IntegralDomain && (result is sbyte || result is short || result is int || result is long || result is char))
      {
        long v = Convert.ToInt64(result);
        return IntegralDomain.build(returnValue.getValueType(), v, v, ~v, v, 0);
      }
      return null;
    }

    private static Object toObject ( AptValueDomain value, int valueType )
    {
      if (value is AptBooleanConstant)
        return ((AptBooleanConstant) value).getValue();
      if (!(value is AptIntegralDomain) || !value.isConstant())
        return null;
      long v = ((AptIntegralDomain) value).getLowValue();
      switch (valueType)
      {
        case AptDomainType_Fields.I1: return (sbyte) v;
        case AptDomainType_Fields.I2: return (short) v;
        case AptDomainType_Fields.CHAR: return (char) v;
        case AptDomainType_Fields.I4: return (int) v;
        case AptDomainType_Fields.I8: return v;
        default: return null;
      }
    }
  }
}
