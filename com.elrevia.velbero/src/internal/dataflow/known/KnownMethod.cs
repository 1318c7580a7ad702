/*
 * Holds the catalogue facts for one library method and answers the dataflow engine's questions
 * about calls to it: whether it has a side effect, the value domain of its result and of each
 * parameter, and, when every argument is constant, the result of running the real method. The
 * constructor builds a domain from each type kind together with the XML's argN and maybenull data,
 * and records a runtime type code and a reflection class for each parameter. It then refines those
 * classes from the signature text. Finally it attaches itself to the method as audit data, so
 * constructing it is how a catalogue entry takes effect.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.core;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.tuples;
using com.elrevia.velbero.@internal.dataflow.values;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.@internal.dataflow.known
{
  public partial class KnownMethod : AptAuditData, IKnownMethod
  {
    private AptMethod 		method;
    private Boolean 			sideEffect;
    private Boolean 			interpretFromLibrary;
    /// <summary>
    /// Domain of the result; it stays null for floating-point, boolean and void results, because
    /// buildDomain records only operand data for those kinds.
    /// </summary>
    private AptValueDomain 		returnValue;
    private java.lang.reflect.Method theMetaMethod;
    private Boolean         isMetaMethodInited;
    /// <summary>
    /// Runtime type codes and reflection classes for the parameters, indexed by parameter position.
    /// </summary>
    private int[]           operandRTTypes;
    private java.lang.Class[] operandClasses;
    /// <summary>
    /// Domains for the parameters; an entry stays null when its parameter kind gets no domain.
    /// </summary>
    private AptValueDomain[] 	parameterValues;

    public KnownMethod ( AptMethod methodValue, Boolean sideEffectValue, Boolean interpretFromLibraryValue, XMLParser.Element el )
    {
      isMetaMethodInited = false;
      method = methodValue;
      sideEffect = sideEffectValue;
      interpretFromLibrary = interpretFromLibraryValue;
      // The return domain is built with index -1 before the parameter arrays exist; the shown
      // branches write to those arrays only for indexes 0 and above.
      buildDomain(-1, method.getReturnType(), el);
      method.setAuditData(this);
      AptVariable[] parms = method.getParameters();
      int count = parms.Length;
      operandRTTypes = new int[count];
      operandClasses = new java.lang.Class[count];
      parameterValues = new AptValueDomain[count];
      for (int ind = 0 ; ind < count ; ind++) 
      {
        // Each parameter reads its own child element, named arg0, arg1 and so on; a missing child
        // is passed as null and the defaults apply.
        buildDomain(ind, parms[ind].getType(), el.getFirstElement("arg" + ind)); //$NON-NLS-1$
      }

      String signature = el.getAttribute("signature"); //$NON-NLS-1$
      if (signature != null) 
      {
        int firstBracket = signature.IndexOf("("); //$NON-NLS-1$
        int lastBracket = signature.IndexOf(")"); //$NON-NLS-1$
        // An empty list "()" fails this test, so no classes are looked up. For "f(a, b[])" the
        // text between the brackets is "a, b[]", which gives the tokens "a" and "b[]".
        if (firstBracket > 0 && lastBracket > firstBracket + 1)
        {
          signature = signature.Substring(firstBracket + 1, lastBracket - firstBracket - 1);
          java.util.StringTokenizer tok = new java.util.StringTokenizer(signature, ","); //$NON-NLS-1$
          int i = 0;
          while (tok.hasMoreTokens()) 
          {
            String current = tok.nextToken().Trim();
            Boolean array = false;
            // A [ marks an array: the element name is resolved, and an empty array of that type is
            // created only to obtain its array class.
            if (current.IndexOf("[") > 0)  //$NON-NLS-1$
            {
              current = current.Substring(0, current.IndexOf("[")); //$NON-NLS-1$
              array = true;
            }
            try {
              // A name that cannot be resolved throws; the exception is swallowed and any class
              // set by buildDomain is kept. Either way i advances, so positions stay aligned with
              // the parameters.
              java.lang.Class cls = java.lang.Class.forName(current);
              if (cls != null) {
                if (array) {
                  operandClasses[i] = com.ms.vjsharp.lang.ObjectImpl.getClass(java.lang.reflect.Array.newInstance( cls, 0 ));
                } else {
                  operandClasses[i] = cls;
                }
              }
            } catch ( Exception ) {
            }
            i ++;
          }
        }
      }
    }

    private void buildObjectDomain ( int operandNo, AptType type, XMLParser.Element el )
    {
      // The default mask applies when there is no element or when maybenull is neither "yes" nor
      // "no".
      int mask = 12;
      if (el != null) 
      {
        String scope = el.getAttribute(KnownInfoLoader.MAYBE_NULL_ATTRIBUTE);
        if (scope.Equals("yes")) {
          mask = 13;
        } else if (scope.Equals("no"))  //$NON-NLS-1$
        {
          mask = 10;
        }
      }
      AptValueDomain domain;
      if (type.isArray())
      {
        // Array types also carry a default index domain, and nullable types get their own domain
        // kind. Everything else gets a plain object domain whose static and dynamic types are both
        // the declared type.
        domain = ObjectDomain.build(mask, type, type, IntegralDomain.defaultDomainForArrayIndex());
      }
      else if (type.isNullable()) 
      {
        domain = NullableDomain.buildDefault(mask, type);
      }
      else
      {
        domain = ObjectDomain.build(mask, type, type);
      }
      // Index -1 stands for the return value; any other index fills that parameter's slots.
      if (operandNo >= 0) 
      {
        operandRTTypes[operandNo] = domain.getValueType();
        parameterValues[operandNo] = domain;
      }
      else
      {
        returnValue = domain;
      }
    }

    private void buildDomain ( int operandNo, AptType type, XMLParser.Element el )
    {
      // Integral kinds get a ranged domain through buildIntegralDomain with the type's bounds; for
      // example, the 407 case passes int.MinValue and int.MaxValue. The next four kinds record
      // only a type code and a class, and only for parameters.
      switch(type.getKind())
      {
        case AptObject.BYTE_TYPE:
          buildIntegralDomain(operandNo, 1, java.lang.Byte.TYPE, sbyte.MinValue, sbyte.MaxValue, el);
          return;
        case AptObject.CHAR_TYPE:
          buildIntegralDomain(operandNo, 9, java.lang.Character.TYPE, 0, char.MaxValue, el);
          return;
        case AptObject.SHORT_TYPE:
          buildIntegralDomain(operandNo, 3, java.lang.Short.TYPE, short.MinValue, short.MaxValue, el);
          return;
        case AptObject.INT_TYPE:
          buildIntegralDomain(operandNo, 5, java.lang.Integer.TYPE, int.MinValue, int.MaxValue, el);
          return;
        case AptObject.LONG_TYPE:
          buildIntegralDomain(operandNo, 7, java.lang.Long.TYPE, long.MinValue, long.MaxValue, el);
          return;
        case AptObject.DOUBLE_TYPE:
          if (operandNo >= 0)
          {
            operandRTTypes[operandNo] = 11;
            operandClasses[operandNo] = java.lang.Double.TYPE;
          }
          return;
        case AptObject.FLOAT_TYPE:
          if (operandNo >= 0)
          {
            operandRTTypes[operandNo] = 10;
            operandClasses[operandNo] = java.lang.Float.TYPE;
          }
          return;
        case AptObject.BOOLEAN_TYPE:
          if (operandNo >= 0)
          {
            operandRTTypes[operandNo] = 13;
            operandClasses[operandNo] = java.lang.Boolean.TYPE;
          }
          return;
        case AptObject.VOID_TYPE:
          if (operandNo >= 0)
          {
            operandRTTypes[operandNo] = 17;
            operandClasses[operandNo] = java.lang.Void.TYPE;
          }
          return;
        case AptObject.POINTER_TYPE:
        case AptObject.CLASS_TYPE:
        case AptObject.INTERFACE_TYPE:
          buildObjectDomain(operandNo, type, el);
          return;
        // Array kinds get an object domain. For primitive element kinds the parameter class
        // becomes the matching primitive array class; other element kinds leave the class for the
        // signature parsing to fill.
        case AptObject.ARRAY_TYPE:
          buildObjectDomain(operandNo, type, el);
          if (operandNo >= 0)
          {
            int innerType = type.getElementType().getKind();
            switch(innerType)
            {
              case AptObject.BYTE_TYPE:
                operandClasses[operandNo] = com.ms.vjsharp.lang.ObjectImpl.getClass(new sbyte[0]);
                return;
              case AptObject.CHAR_TYPE:
                operandClasses[operandNo] = com.ms.vjsharp.lang.ObjectImpl.getClass(new char[0]);
                return;
              case AptObject.SHORT_TYPE:
                operandClasses[operandNo] = com.ms.vjsharp.lang.ObjectImpl.getClass(new short[0]);
                return;
              case AptObject.INT_TYPE:
                operandClasses[operandNo] = com.ms.vjsharp.lang.ObjectImpl.getClass(new int[0]);
                return;
              case AptObject.LONG_TYPE:
                operandClasses[operandNo] = com.ms.vjsharp.lang.ObjectImpl.getClass(new long[0]);
                return;
              case AptObject.DOUBLE_TYPE:
                operandClasses[operandNo] = com.ms.vjsharp.lang.ObjectImpl.getClass(new double[0]);
                return;
              case AptObject.FLOAT_TYPE:
                operandClasses[operandNo] = com.ms.vjsharp.lang.ObjectImpl.getClass(new float[0]);
                return;
              case AptObject.BOOLEAN_TYPE:
                operandClasses[operandNo] = com.ms.vjsharp.lang.ObjectImpl.getClass(new bool[0]);
                return;
            }
          }
          return;
      }
      // Reached only for kinds that no case handles; their slots stay empty and the kind is only
      // logged, in debug mode.
      if (ErrorLog.debug)
        ErrorLog.log(1, java.text.MessageFormat.format(Messages.getString("KnownMethod.Strange_character_in_signature___3") , new Object[]{type.ToString()})); //$NON-NLS-1$
    }

    /// <summary>
    /// try to call the library method when all arguments are constant.
    /// If that is not possible or yields <code>null</code>,
    /// the returnValue will be returned.
    /// </summary>
    public virtual AptValueDomain propagateValues ( ExprTuple t )
    {
      // Interpretation needs both a resolvable method and the interpret flag from the catalogue.
      if (getMetaMethod() != null && interpretFromLibrary)
      {
        IVal[] operands = t.operands();
        Boolean allConstant = true;
        int i;
        // The scan starts at index 1, so operand 0 is never required to be constant.
        for (i = 1; i < operands.Length; i++)
        {
          if (!operands[i].isConstant())
          {
            allConstant = false;
            break;
          }
        }
        if (allConstant)
        {
          // If invoke returns null, the catalogue's return domain is used instead.
          AptValueDomain res = invoke(t);
          if (res != null)
            return res;
        }
      }

      return getReturnValue(); //default case return type will be returned
    }

    /// <summary>
    /// Calls to known methods never narrow their operands.
    /// </summary>
    public virtual void constrain ( ExprTuple t, AptValueDomain value, ConstraintCollection coll )
    {
    }

    public virtual Boolean hasSideEffect ()
    {
      return sideEffect;
    }

    public virtual AptValueDomain getReturnValue ()
    {
      // Returns a shallow copy, so a caller that changes the returned domain's own fields does not
      // change the stored one; returns null when no return domain was built.
      return returnValue != null ? (AptValueDomain)returnValue.MemberwiseClone() : returnValue;
    }

    public virtual AptValueDomain getParameterValue ( int arg )
    {
      if (arg >= 0 && arg < parameterValues.Length)
      {
        // Returns the stored domain itself, not a copy; an index out of range gives null.
        return parameterValues[arg];
      }
      return null;
    }

    public virtual AptDeclaration getDeclaration ()
    {
      return method;
    }
  }
}
