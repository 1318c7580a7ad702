using System;
using com.elrevia.velbero.core;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin
{

/**
 * @plugin-class:  audit_standalone_Elrevia_NC
 * @plugin-category= Cross Platform
 * Checking Names Casing [NC]
 */

public class NC : AuditRuleImpl{

   private bool myCheckNameSpace;
   private bool exceptionClasses;
   private bool checkInterfaceFirstLetter;
   private AptClass javaExceptionClass, netExceptionClass;
   private bool initialized = false;

   public NC ()
      : base(4)
   {
   }

   public override void setParameters (IParameterRegistry registry)
   {
      // Defaults: namespace casing and exception naming are checked, the interface prefix is not.
      myCheckNameSpace       = registry.getBooleanValue("checkNameSpaceCasing", true);
      exceptionClasses       = registry.getBooleanValue("exceptionClasses", true);
      checkInterfaceFirstLetter = registry.getBooleanValue("checkInterfaceFirstLetter", false);
   }

   public override void visitDeclaration (AptDeclaration decl)
   {
      if (!initialized)
      {
         javaExceptionClass = getModel().findClass("java.lang.Exception");
         netExceptionClass = getModel().findClass("System.Exception");
         initialized = true;
      }
      switch (decl.getKind())
      {
         case AptObject.MODULE_DECLARATION :
            if (decl.getLanguage() != 16)
               checkPascalCasing(decl);
            break;
         case AptObject.CLASS_DECLARATION :
            if (((AptClass) decl).isAnonymous()) return; // anonymous
            checkExceptionClass((AptClass) decl);      
            checkPascalCasing(decl);
            break;
         case AptObject.PACKAGE_DECLARATION :
            if (myCheckNameSpace)
               if (decl.getLanguage() == 2 || 
                   decl.getLanguage() == 4 ||
                   decl.getLanguage() == 8 || 
                   decl.getLanguage() == 32 || 
                   decl.getLanguage() == 16)
                        checkPascalCasing(decl);
               else
                  checkLowerCasing(decl);
            break;
         case AptObject.PROPERTY_DECLARATION :
            if (!"this".Equals(decl.getName())) checkPascalCasing(decl);
            break;
         case AptObject.ENUM_DECLARATION :
         case AptObject.ENUM_TYPE :
            checkPascalCasing(decl);
            break;
         case AptObject.METHOD_DECLARATION :
            if (decl.getLanguage() == 2 || 
                decl.getLanguage() == 4 ||
                decl.getLanguage() == 8 ||
                decl.getLanguage() == 16)
            {
               // For the listed languages, getters, setters, event accessors and operators are exempt
               // from Pascal casing; other languages require camel casing for every method of this kind.
               if (! ((AptMethod) decl).isGetter() && 
                   ! ((AptMethod) decl).isSetter() &&
                   ! (((AptObject) decl).getParent() is AptEvent) &&
                   ! ((AptMethod) decl).isOperator())               
               checkPascalCasing(decl);
            }
            else
               checkCamelCasing(decl);
            break;
         case AptObject.LOCAL_VARIABLE_DECLARATION :
         case AptObject.FORMAL_PARAMETER_DECLARATION :
            checkCamelCasing(decl);
            break;
         case AptObject.FIELD_DECLARATION :
            if (decl.getLanguage() == 2 || 
                decl.getLanguage() == 4 ||
                decl.getLanguage() == 8 ||
                decl.getLanguage() == 16)
            {
               // Example: a non-const, non-public, non-static declaration of this kind must be
               // camel cased; any one of the three modifiers switches it to Pascal.
               if (decl.isConst() || decl.isPublic() || decl.isStatic()) checkPascalCasing(decl);
               else checkCamelCasing(decl);
            }
            else
            {
               // Outside the listed languages, serialVersionUID is exempt and const names must be
               // all upper case.
               if ("serialVersionUID".Equals(decl.getName()))
                  break;
               if (decl.isConst())
                  checkUpcaseCasing(decl);
               else
                  checkCamelCasing(decl);
            }
            break;
         case AptObject.INTERFACE_DECLARATION:
            checkInterfaceDeclaration(decl);
            break;
      }
   }
   
   private static bool strangeChar(char c)
   {
      // At most one of the two tests can be true, so this holds exactly when the character has no
      // case, such as a digit or underscore; names starting with one pass both casing checks.
      return java.lang.Character.isUpperCase(c) == java.lang.Character.isLowerCase(c);
   }

   private void checkPascalCasing(AptDeclaration decl)
   {
      if (decl.getName().Length > 0) 
      {
         char first = decl.getName()[0];
         if (!strangeChar(first) && !java.lang.Character.isUpperCase(first))
            message(decl, "AuditNC.7", null);
      }
   }

   private void checkCamelCasing(AptDeclaration decl)
   {
      if ((decl.getModifiers() & 67108864) != 0) return;
      if (decl.getName().Length > 0) 
      {
         char first = decl.getName()[0];
         if (decl.getName().Length > 0 && !strangeChar(first) && !java.lang.Character.isLowerCase(first))
            message(decl, "AuditNC.8", null);
      }
   }

   private void checkUpcaseCasing(AptDeclaration decl)
   {
      // Example: MAX_SIZE passes and MaxSize is reported; ToUpper and ToLower use the current
      // culture.
      if (decl.getName().Length > 0 && !decl.getName().ToUpper().Equals(decl.getName()))
         message(decl, "AuditNC.2", null);
   }
   private void checkLowerCasing(AptDeclaration decl)
   {
      if (decl.getName().Length > 0 && !decl.getName().ToLower().Equals(decl.getName()))
         message(decl, "AuditNC.21", null);
   }   
   private void checkInterfaceDeclaration(AptDeclaration decl)
   {
      // Only the first character is compared, case-sensitively, and only when the option is on.
      if (checkInterfaceFirstLetter && 
          decl.getName()[0] != 'I')
      {
         message(decl, "AuditNC.9", null);
      }
   }

   private void checkExceptionClass(AptClass cls)
   {
      if (!exceptionClasses) return;
      // Language 1 is tested against java.lang.Exception and every other language against
      // System.Exception.
      bool throwable = cls.getLanguage() == 1 ? 
         cls.isDerivedFrom(javaExceptionClass) : 
         cls.isDerivedFrom(netExceptionClass);
      bool isExceptionClass = cls.getName().EndsWith("Exception", StringComparison.Ordinal);
      // Example: a class ParseError derived from System.Exception gets AuditNC.10, and a class
      // FooException deriving from neither gets AuditNC.11; the suffix test is ordinal and
      // case-sensitive.
      if (throwable && !isExceptionClass)
         message(cls, "AuditNC.10", new object[] {cls});
      if (!throwable && isExceptionClass)
         message(cls, "AuditNC.11", new object[] {cls});
   }
}

}
