/*
 * Static helpers shared by the audit rules. They classify methods (main entry points, accessors,
 * serialization hooks, polymorphism, inner methods) and declarations by visibility scope. They
 * also test data-flow value domains for constant null, zero, one, true or false, unwrapping
 * nullable domains first.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;

namespace com.elrevia.velbero.audit.plugin
{
public class Util
{
	private  Util()
	{
	}

	public static bool isDefaultConstructor(AptMethod method)
	{
		// Any constructor with an empty parameter list counts, whether declared or not.
		return method.isConstructor() && method.getParameters().Length == 0;
	}

	/**
	 * This method checks, if the given method is a main method.
	 **/
   public static bool isMainMethod(AptMethod method) {
		// Each language has its own rule. In Java the method must be public and return plain void
		// with the exact signature. MC accepts Main with or without a string array. COBOL accepts
		// Main(). NAT accepts only a free function named main with no declaring class.
		if(!method.isStatic())
			return false;
      string methodSignature = method.getSignature();
      if (methodSignature == null)
          return false;
      switch (method.getLanguage()) {
      case AptObject.JAVA_LANGUAGE:
        if(!method.isPublic())
          return false;

        AptType returnType = method.getReturnType();
        if(returnType.getNumberOfArrayDimensions() > 0 
                || (AptObject.VOID_TYPE != returnType.getKind()))
          return false;

		return "main(java.lang.String[])".Equals(methodSignature);
		
      case AptObject.CSHARP_LANGUAGE:
        return "Main(System.String[])".Equals(methodSignature)
            || "Main()".Equals(methodSignature);

      case AptObject.VBNET_LANGUAGE:
        return "Main()".Equals(methodSignature);
      
      case AptObject.CPP_LANGUAGE:
		AptClass fnClass = method.getDeclaringClass();
		if(fnClass != null)
			return false;
		
        return "main".Equals(method.getName());
      
      default:
          return false;	
       }
   }
     
	
	public static bool isNull(AptValueDomain val)
	{
		// True only for a constant object domain that cannot be non-null.
		return val.isConstant() && val is AptObjectDomain
			&& !((AptObjectDomain)val).mayBeNonNull();
	}

	public static bool isNull(AptObject apt)
	{
		// Casts are unwrapped recursively, so `(Foo)(Bar)null` gives true; a cast with no operand
		// gives false.
		if(apt is AptCastExpression)
		{
			AptCastExpression cast = (AptCastExpression)apt;
			if ( cast.getOperand() != null) {
				return isNull((AptObject)cast.getOperand());
			} else {
				return false;
			}
		}
		return apt.getKind()==AptObject.NULL_LITERAL_EXPRESSION;
	}

	public static bool hasFullInfo(AptDeclaration m)
	{
		// True when the top scope is a class and the member is private, when the top scope is a
		// package and the member is neither public nor protected, or always when the top scope is
		// the model.
		AptDeclaration topScope = ((AptObject)m).getTopScope();
		if((topScope is AptClass && m.isPrivate())
			|| (topScope is AptPackage && !m.isPublic() && !m.isProtected())
			|| topScope is AptModel)
			return true;
		else
			return false;
	}

	public static bool isPolymorpic(AptMethod method)
	{
        if ((method.getLanguage() == AptObject.CSHARP_LANGUAGE)
            || (method.getLanguage() == AptObject.MSIL_LANGUAGE)
            || (method.getLanguage() == AptObject.VBNET_LANGUAGE)
            || (method.getLanguage() == AptObject.CPP_LANGUAGE)) 
			return method.isVirtual();
		else if(method.getLanguage() == AptObject.JAVA_LANGUAGE)
		{
			// For Java, a method counts when it is virtual or overrides at least one method.
			if( method.isVirtual() || method.getOverridden().Length > 0)
				return true;
			else
				return false;
		}
		else
		{
			if( method.isStatic() )
				return false;
			else if( !hasFullInfo(method) || method.getOverridden().Length > 0
				|| method.getOverriders().Length > 0)
				return true;
			else
				return false;
		}
	}

	public static bool isZero(AptValueDomain val)
	{
		// A nullable domain is unwrapped to its value domain. Only a constant domain qualifies,
		// and its high value is compared, so a constant integral domain with high value 0 gives
		// true while a range such as 0 to 5 is not constant and gives false.
		if(val is AptNullableDomain)
			val = ((AptNullableDomain)val).getValueDomain();
		if(val != null && val.isConstant())
		{
			if(val is AptIntegralDomain)
				return ((AptIntegralDomain)val).getHighValue() == 0;
			else if(val is AptFloatingPointDomain)
				return ((AptFloatingPointDomain)val).getHighValue() == 0.0d;
		}
		return false;
	}

	public static bool isOne(AptValueDomain val)
	{
		if(val is AptNullableDomain)
			val = ((AptNullableDomain)val).getValueDomain();
		if(val != null && val.isConstant())
		{
			if(val is AptIntegralDomain)
				return ((AptIntegralDomain)val).getHighValue() == 1L;
			else if(val is AptFloatingPointDomain)
				return ((AptFloatingPointDomain)val).getHighValue() == 1.0d;
		}
		return false;		
	}

	public static bool isTrue(AptValueDomain val)
	{
		const bool TRUE = true;
		if(val is AptNullableDomain)
			val = ((AptNullableDomain)val).getValueDomain();
		if(val != null && val.isConstant() && val is AptBooleanDomain)
			return ((AptBooleanDomain)val).mayBeFalse() ^ TRUE;
		return false;
	}

	public static bool isFalse(AptValueDomain val)
	{
		const bool TRUE = true;
		if(val is AptNullableDomain)
			val = ((AptNullableDomain)val).getValueDomain();
		if(val != null && val.isConstant() && val is AptBooleanDomain)
			return ((AptBooleanDomain)val).mayBeTrue() ^ TRUE;
		return false;					
	}

    /// <summary>
    /// Returns the variable when the body is exactly one return statement whose expression refers
    /// to a variable declared in the method's own class; in every other case it returns null.
    /// </summary>
    public static AptVariable isAccessorMethod(AptMethod method) {
        if (method == null)
            return null;
        AptCompoundStatement body = method.getBody();
        if (body == null)
            return null;
        AptStatement[] stats = body.getStatements();
        if (stats.Length != 1)
            return null;
        if (stats[0].getKind() != AptObject.RETURN_STATEMENT)
            return null;
        AptExpression expr = ((AptReturnStatement)stats[0]).getReturnExpression();
        if (expr == null)
            return null;
        AptDeclaration decl = expr.getReferencedDeclaration();
        if (decl is AptVariable 
            && ((AptObject)decl).getDeclaringClass() == method.getDeclaringClass())
            return (AptVariable)decl;
        return null;
    }

    public static AptExpression getReturnExpression(AptMethod method) {
        AptCompoundStatement body = method.getBody();
        // Constructors and methods without a body give null.
        if (body == null || method.isConstructor())
            return null;
        AptStatement[] stats = body.getStatements();
        if (stats.Length == 1 && stats[0] is AptReturnStatement) {
            return ((AptReturnStatement)stats[0]).getReturnExpression();
        } else if (method.getLanguage() == AptObject.CSHARP_LANGUAGE) {
            int resultIndex = -1;
            if (stats.Length == 3 
                    && stats[0] is AptDeclarationStatement) {
                resultIndex = 1;
            } else if (stats.Length == 4 
                    && stats[0] is AptDeclarationStatement 
                    && stats[1] is AptDeclarationStatement) {
                resultIndex = 2;
            }
            if (resultIndex > 0 
                && stats[resultIndex] is AptExpressionStatement 
                && ((AptExpressionStatement)stats[resultIndex])
                        .getExpression().getKind() == AptObject.ASSIGNMENT_EXPRESSION
                && stats[resultIndex+1] is AptReturnStatement) {
                AptAssignmentExpression assign 
                    = (AptAssignmentExpression)((AptExpressionStatement)
                        stats[resultIndex]).getExpression();
                AptDeclaration resultVar = 
                    ((AptBinaryExpression)assign).getLeftOperand()
                            .getReferencedDeclaration();
                if (resultVar != null) {
					// The assigned variable must be named result, ignoring case. The return
					// statement's own expression is not inspected.
					if ("result".Equals(resultVar.getName(), StringComparison.OrdinalIgnoreCase)) {
						return ((AptBinaryExpression)assign).getRightOperand();
					}
                }
            }
        }
        return null;

    }

	public static bool isReadWriteMethod(AptMethod method) {
		// Only Java serialization hook signatures are recognized; every other language gives
		// false.
		switch(method.getLanguage()) {
		  case AptObject.JAVA_LANGUAGE: 
			{
			string sig = method.getSignature();
			return ("readObject(java.io.ObjectInputStream)".Equals(sig) 
				|| "writeObject(java.io.ObjectOutputStream)".Equals(sig)
				|| "readResolve()".Equals(sig));
			}
		  default: 
			return false;
		}
	}
	
	
	
	/**
	 * This method checks, if the given variable instance is an intializer
	 * of a loop.
	 **/
	public static bool isForInit(AptVariable var)
	{
		// True when the variable's declaration sits directly under a loop but is not the loop
		// body, that is, when it is declared in the loop header.
		AptObject decl = var.getParent();
		if(decl.getKind() == AptObject.DECLARATION_STATEMENT)
		{
			AptObject parent = decl.getParent();
			if(parent is AptLoopStatement)
				return (object)((AptLoopStatement)parent).getBody() != (object)decl;
		}

		return false;
	}

	public static bool isInnerClass(AptClass cls)
	{
		// && binds tighter than ||, so the result is false when cls is null, when it is static, or
		// when its parent is neither a class nor a method.
		if ((cls == null) || cls.isStatic() || 
			!(((AptObject)cls).getParent() is AptClass) && 
			!(((AptObject)cls).getParent() is AptMethod))
			return false;
		else
			return true;
	}

	public static bool isInnerMethod(AptMethod method)
	{
		// A method counts as inner only when its parent node is a statement.
		if((method == null) || !(((AptObject)method).getParent() is AptStatement))
			return false;
		else
			return true;
	}

}
}
