/*
 * Reports private methods and object fields that no access expression refers to, and optionally
 * internal ones as well, attaching a remove autofix where one applies. visitAccessExpression marks
 * each referenced declaration by attaching usedFlag as Used audit data. analyzeMethod and
 * analyzeVariable then report declarations that carry no such data, so every mark must already be
 * set when those two run. The three switches read in setParameters decide which members are
 * checked and whether internal ones are exempt.
 */
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.core.misc.audit;

namespace com.elrevia.velbero.audit.plugin
{

/**
 * @plugin-class:  audit_standalone_Elrevia_MNU
 * @plugin-category: no-shown
 * Methods Not Used [MNU]
 */
public partial class MNU : AuditRuleImpl
{
   private bool checkMethods;
   private bool checkFields;
   private bool privateOnly;

   public MNU ()
      : base(6)
   {
   }

   /// <summary>
   /// Defaults: methods are checked, fields are not, and internal members are reported too.
   /// </summary>
   public override void setParameters (IParameterRegistry registry)
   {
      checkMethods = registry.getBooleanValue("methods", true);
      checkFields = registry.getBooleanValue("fields", false);
      privateOnly = registry.getBooleanValue("private-only", false);
   }

   public override void visitAccessExpression (AptAccessExpression expr)
   {
      // An access that sits directly in the initializer of the very variable it references is not
      // counted as a use.
      if (isVariableInitialization(expr))
         return;
      
      AptDeclaration dc = expr.getReferencedDeclaration();
      if (dc == null)
         return;

      setUsedDeclaration(dc);
      // For a template reference, the template it refers to is marked as well.
      if (dc is AptTemplate)
      {
         AptTemplate classifier = ((AptTemplate) dc).getReferencedTemplate();
         if (classifier != null)
            setUsedDeclaration(classifier);
      }
   }

   private void setUsedDeclaration (AptDeclaration decl)
   {
      Used flag = (Used) decl.getAuditData(java.lang.Class.FromType(typeof(Used)));
      if (flag == null)
         decl.setAuditData(usedFlag);
        // Overriders are marked whenever decl is a method, even when decl itself already carried a
        // mark, so a use of a method also counts for every method in its overriders closure.
        if (decl is AptMethod)
        {
         AptMethod[] ms = ((AptMethod) decl).getOverridersClosure();
          for (int i = 0; i < ms.Length; i++)
          {
             flag = (Used) ms[i].getAuditData(java.lang.Class.FromType(typeof(Used)));
             if (flag == null)
                  ms[i].setAuditData(usedFlag);
          }
      }
   }

   private class Used : AptAuditData
   {}

   private static readonly Used usedFlag = new Used();
	
public virtual bool isVariableInitialization (AptAccessExpression acc)
   {
      AptVariable v = acc.getReferencedVariable();
      return v != null && acc.getParent() == v.getInitializer();
   }

   public override void analyzeMethod (AptMethod method)
   {
      // && binds tighter than ||, so internal methods are exempt only when private-only is set;
      // with it false, an unused internal method is reported.
      if (!checkMethods 
          || method.isDestructor()
          || method.isConstructor()
          || method.isPublic()
          || method.isProtected()
          || method.isInternal() && privateOnly
          || (Util.isReadWriteMethod(method)
          || Util.isMainMethod(method)
          || method.isDelegate()))
         return;
      if (method.getAuditData(java.lang.Class.FromType(typeof(Used))) != null)
         return;
      IAuditMessage message = this.message(method, "AuditMNU.1", new object [] {method});
      if (message != null)
         RefactoringAutofixFactory.remove(
             message, getAutoFixName(message, 1), method);
   }

   public override void analyzeVariable (AptVariable field)
   {
      if (!checkFields 
          || field.isPublic()
          || field.isProtected()
          || field.isInternal() && privateOnly
          || !field.isObjectField())
         return;
      string name = field.getName();
         if (field.getAuditData(java.lang.Class.FromType(typeof(Used))) != null
          || name.Equals("serialVersionUID")
          || name.Equals("serialPersistentFields"))
         return;
      IAuditMessage message = this.message(field, 
                                      field.isPrivate() ? "AuditMNU.2" : "AuditMNU.3",
                                      new object [] {field});
      // The message is already issued above; only the remove autofix is limited to fields declared
      // on their own.
      if (!field.isSingleDeclaration())
         return;
     if (message != null)
         RefactoringAutofixFactory.remove(
             message, getAutoFixName(message, 2), field);
   }
   
}

}
