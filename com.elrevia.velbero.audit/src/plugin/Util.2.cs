/*
 * Static predicates that audit rules use to classify methods, declarations, expressions and
 * dataflow constant values. Each method looks only at its argument and keeps no state, so calls
 * can come in any order. Language-specific checks branch on getLanguage() and handle Java and C#
 * separately. Other languages get false.
 */
namespace com.elrevia.velbero.audit.plugin {
    using System;
    using com.elrevia.velbero.apt;
    
    public class Util {
        /// <summary>
        /// Private, so the class is used only through its static members.
        /// </summary>
        private  Util() {
        }
        public static bool isDefaultConstructor(AptMethod method) {
            return method.isConstructor()
                && method.getParameters().Length == 0;
        }
        /// <summary>
        /// Java matches only the signature text. C# also requires the method to be static and
        /// accepts both the string-array and parameterless forms. Any other language gives false.
        /// </summary>
        public static bool isMainMethod(AptMethod method) {
            switch (((AptObject)method).getLanguage()) {
                case AptObject.LANGUAGE_JAVA:
                    return "main(java.lang.String[])".Equals(method.getSignature());
                case AptObject.LANGUAGE_CSHARP:
                    return ((AptDeclaration)method).isStatic()
                        && ("Main(System.String[])".Equals(method.getSignature())
                            || "Main()".Equals(method.getSignature()));
            }
            return false;
        }

        /// <summary>
        /// Counts as null only when the domain is constant, is an object domain and rules out every
        /// non-null value. A non-constant or non-object domain gives false.
        /// </summary>
        public static bool isNull(com.elrevia.velbero.dataflow.values.AptValueDomain val) {
            return val.isConstant()
                && val is com.elrevia.velbero.dataflow.values.AptObjectDomain
                && !((com.elrevia.velbero.dataflow.values.AptObjectDomain)val).mayBeNonNull();
        }
        public static bool isNull(AptObject ast) {
            return ast.getKind() == Const.AST_NullExpression;
        }
        /// <summary>
        /// Decides from the outermost enclosing declaration whether every use of m lies in the
        /// analysed code. That holds for private class members, for package members that are
        /// neither public nor protected, and for anything whose top scope is the model itself.
        /// </summary>
        public static bool hasFullInfo(AptDeclaration m) {
            AptDeclaration owner = m.getTopScope();
            return ((owner is AptClass) && m.isPrivate())
                        || ((owner is AptPackage) && !m.isPublic() && !m.isProtected())
                        || (owner is AptModel);
        }
        
        /// <summary>
        /// For C# only the virtual flag counts. Otherwise a non-static method is polymorphic when
        /// its uses may lie outside the analysed code, when it overrides something or when it is
        /// overridden. For example, a private non-static method with no overridden methods and no
        /// overriders gives false.
        /// </summary>
        public static bool isPolymorpic(AptMethod method) {
            if (((AptObject)method).getLanguage() == AptObject.LANGUAGE_CSHARP) {
                return ((AptDeclaration)method).isVirtual();
            }
            return !((AptDeclaration)method).isStatic()
                && (!hasFullInfo(method)
                    || method.getOverridden().Length > 0
                    || method.getOverriders().Length > 0);
        }
        /// <summary>
        /// Same test as hasFullInfo, except that a top scope of the model itself gives false here.
        /// </summary>
        public static bool hasCompleteInfo(AptDeclaration m) {
            AptDeclaration owner = m.getTopScope();
            return ((owner is AptClass) && m.isPrivate())
                    || ((owner is AptPackage) && !m.isPublic() && !m.isProtected());
        }
        
        /// <summary>
        /// Compares only the high bound of a constant integral or floating-point domain. Other
        /// domain kinds give false, and isOne follows the same pattern with 1.
        /// </summary>
        public static bool isZero(com.elrevia.velbero.dataflow.values.AptValueDomain val) {
            return val.isConstant()
                && (val is com.elrevia.velbero.dataflow.values.AptIntegralDomain
                    && ((com.elrevia.velbero.dataflow.values.AptIntegralDomain)val).getHighValue() == 0
                    || val is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain
                    && ((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain)val).getHighValue() == 0.0);
        }
        public static bool isOne(com.elrevia.velbero.dataflow.values.AptValueDomain val) {
            return val.isConstant()
                && (val is com.elrevia.velbero.dataflow.values.AptIntegralDomain
                    && ((com.elrevia.velbero.dataflow.values.AptIntegralDomain)val).getHighValue() == 1
                    || val is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain
                    && ((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain)val).getHighValue() == 1.0);
        }
        public static bool isTrue(com.elrevia.velbero.dataflow.values.AptValueDomain val) {
            return val.isConstant()
                && val is com.elrevia.velbero.dataflow.values.AptBooleanDomain
                && !((com.elrevia.velbero.dataflow.values.AptBooleanDomain)val).mayBeFalse();
        }
        public static bool isFalse(com.elrevia.velbero.dataflow.values.AptValueDomain val) {
            return val.isConstant()
                && val is com.elrevia.velbero.dataflow.values.AptBooleanDomain
                && !((com.elrevia.velbero.dataflow.values.AptBooleanDomain)val).mayBeTrue();
        }

        /// <summary>
        /// Returns the variable when the body is exactly one return statement whose expression
        /// references a variable declared in the method's own class. A null method, a missing body,
        /// a longer body, another kind of statement or a bare return all give null.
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

            if (((AptObject)stats[0]).getKind() != Const.AST_ReturnStatement)
                return null;

            AptExpression expr = ((AptReturnStatement)stats[0]).getReturnExpression();
            if (expr == null)
                return null;
            
            AptDeclaration decl = expr.getReferencedDeclaration();
            if (decl is AptVariable
                && ((AptObject)decl).getDeclaringClass()
                    == ((AptObject)method).getDeclaringClass())
            {
                return (AptVariable)decl;
            }
            return null;
        }
        
        /// <summary>
        /// Matches the Java serialization hook signatures by exact text; every other language
        /// returns false.
        /// </summary>
        public static bool isReadWriteMethod(AptMethod method) {
            switch (((AptObject)method).getLanguage()) {
                case AptObject.LANGUAGE_JAVA:
                    return "readObject(java.io.ObjectInputStream)".Equals(method.getSignature())
                        || "writeObject(java.io.ObjectOutputStream)".Equals(method.getSignature())
                        || "readResolve()".Equals(method.getSignature());
            }
            return false;
        }
        /// <summary>
        /// Only unparenthesised logical-not and logical binary expressions count, so (a &amp;&amp;
        /// b) gives false.
        /// </summary>
        public static bool isLogicalOp(AptExpression expr) {
            int kind = ((AptObject)expr).getKind();
            switch (kind) {
                case Const.AST_LogicalNotExpression:
                case Const.AST_LogicalExpression:
                    return expr.getNumberOfParentheses() == 0;
            }
            return false;
        }

        /// <summary>
        /// True when the variable's declaration sits directly in a loop statement but is not the
        /// loop body, that is, in the loop's header part. The variable must have a parent, since p
        /// is used without a null check.
        /// </summary>
        public static bool isForInit(AptVariable var) {
            AptObject p = ((AptObject)var).getParent();
            if (p.getKind() == Const.AST_VariableDeclaration) {
                AptObject l = p.getParent();
                return l is AptLoopStatement && ((AptLoopStatement)l).getBody() != p;
            }
            return false;
        }
    }
}
