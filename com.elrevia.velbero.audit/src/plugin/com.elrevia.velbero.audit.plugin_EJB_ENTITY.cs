/*
 * Checks classes supplied for the EntityBean requirement returned by getRequiredClasses. The class
 * must be public and pass checkConstructor. Each method is sorted with matchMethod into the
 * ejbFind, ejbPostCreate, ejbCreate, ejbSelect and ejbHome groups, or finalize, and checked for
 * visibility, modifiers, return type and declared exceptions. Collected ejbCreate methods and void
 * ejbPostCreate methods are then paired by name suffix and parameter types, and any method left
 * unpaired on either side is reported. The exception classes are looked up once and kept in fields
 * across calls.
 */
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.audit.plugin
{
  public class EJB_ENTITY : RequiresFinder {

      private const int KindVoidType = 401;

      private AptClass ejbFindExceptionType;
      private AptClass ejbCreateExceptionType;
      private AptClass rmiExceptionType;
      /// <summary>
      /// Set after the first checkProviderClass call, so the three findClass lookups run only once
      /// per rule instance.
      /// </summary>
      private bool     initialized;


      public override void checkProviderClass(AptClass type, AptClass requiredClass) {
          // prechargement unique des classes utilisees pour la verif
          if (!initialized) {
              ejbFindExceptionType = getModel().findClass("javax.ejb.FinderException");
              ejbCreateExceptionType = getModel().findClass("javax.ejb.CreateException");
              rmiExceptionType = getModel().findClass("java.rmi.RemoteException");
              initialized = true;
          }
          SafeArrayList ejbCreateMethods = new SafeArrayList();
          SafeArrayList postCreateMethods = new SafeArrayList();

          AptMethod[] methods = type.getMethods();
          bool hasMandatoryMethods = false;
          if (!type.isPublic()) {
              message(type, "AuditEJB_ENTITY.1", new object[]{type});
          }
          if (!checkConstructor(type)) {
              message(type, "AuditEJB_ENTITY.15", new object[]{type});
          }
          // chaque methode doit ve valider les tests
          for (int i = 0; i < methods.Length; i++) {
              AptMethod method = methods[i];
              if (matchMethod(method, "ejbFind")) {
                  // In an abstract class, a finder that has a body is reported with the same key
                  // as a non-abstract ejbSelect method.
                  if (type.isAbstract() && !method.isAbstract()) {
                      message(method, "AuditEJB_ENTITY.2", new object[]{method});
                  }
                  if (!method.isPublic()) {
                      message(method, "AuditEJB_ENTITY.5", new object[]{method});
                  }
                  if (method.isFinal() || method.isStatic()) {
                      message(method, "AuditEJB_ENTITY.7", new object[]{method});
                  }
                  // Only an exact ejbFindByPrimaryKey, tested with equalsMethod rather than
                  // matchMethod, meets the finder requirement checked after the loop.
                  if (equalsMethod(method, "ejbFindByPrimaryKey")) {
                      hasMandatoryMethods = true;
                  }
              }
              else if (matchMethod(method, "ejbPostCreate")) {
                  if (method.isFinal() || method.isStatic()) {
                      message(method, "AuditEJB_ENTITY.7", new object[]{method});
                  }
                  // A post-create method that does not return void is left out of
                  // postCreateMethods. It therefore draws no AuditEJB_ENTITY.4, and its matching
                  // ejbCreate, if any, stays unpaired.
                  if (method.getReturnType().getKind() != KindVoidType) {
                      message(method, "AuditEJB_ENTITY.8", new object[]{method});
                  }
                  else {
                      postCreateMethods.add(method);
                  }
                  if (!method.isPublic()) {
                      message(method, "AuditEJB_ENTITY.5", new object[]{method});
                  }
              }
              else if (matchMethod(method, "ejbCreate")) {
                  // Every ejbCreate is collected before its checks run, so it takes part in
                  // pairing even when it also draws messages below.
                  ejbCreateMethods.add(method);
                  if (!method.isPublic()) {
                      message(method, "AuditEJB_ENTITY.5", new object[]{method});
                  }
                  if (method.getReturnType().getReferencedClass() == null) {
                      message(method, "AuditEJB_ENTITY.6", new object[]{method});
                  }
                  if (method.isFinal() || method.isStatic()) {
                      message(method, "AuditEJB_ENTITY.7", new object[]{method});
                  }
                  if (!checkThrowsException(method, ejbCreateExceptionType)) {
                      message(method, "AuditEJB_ENTITY.18", new object[]{method});
                  }
              }
              else if (matchMethod(method, "ejbSelect")) {
                  if (!method.isPublic()) {
                      message(method, "AuditEJB_ENTITY.5", new object[]{method});
                  }
                  if (!checkThrowsException(method, ejbFindExceptionType)) {
                      message(method, "AuditEJB_ENTITY.13", new object[]{method});
                  }
                  if (!method.isAbstract()) {
                      message(method, "AuditEJB_ENTITY.2", new object[]{method});
                  }
              }
              else if (matchMethod(method, "ejbHome")) {
                  if (!method.isPublic()) {
                      message(method, "AuditEJB_ENTITY.5", new object[]{method});
                  }
                  if (method.isStatic()) {
                      message(method, "AuditEJB_ENTITY.10", new object[]{method});
                  }
                  // Unlike the other exception checks, this one reports when the exception is
                  // present: an ejbHome method that declares RemoteException draws
                  // AuditEJB_ENTITY.21.
                  if (checkThrowsException(method, rmiExceptionType)) {
                      message(method, "AuditEJB_ENTITY.21", new object[]{method});
                  }
              }
              else if (isFinalizeMethod(method)) {
                  // The finalize message takes the class, not the method, as its argument.
                  message(method, "AuditEJB_ENTITY.3", new object[]{type});
              }
              else {
                  // user defined method : no check
              }
          }
          // Abstract classes are exempt from the ejbFindByPrimaryKey requirement.
          if ((!hasMandatoryMethods) && (!type.isAbstract())) {
              message(type, "AuditEJB_ENTITY.9", new object[]{type});
          }
          // Copying into arrays lets matched entries be set to null, which marks them as used
          // without disturbing the loop indexes.
          AptMethod[] aPostCreateMethods = (AptMethod[]) postCreateMethods.toArray(new AptMethod[0]);
          AptMethod[] aEjbCreateMethods = (AptMethod[]) ejbCreateMethods.toArray(new AptMethod[0]);
          for (int i = 0 ; i < aPostCreateMethods.Length ; i++) {
              AptMethod postCreateMethod = aPostCreateMethods[i];
              for (int j = 0; j < aEjbCreateMethods.Length; j++) {
                  AptMethod ejbCreateMethod = aEjbCreateMethods[j];
                  if(ejbCreateMethod == null) {
                      continue;
                  }
                  // Substring(8) and Substring(12) keep the final e of Create plus the suffix. So
                  // ejbCreateByName and ejbPostCreateByName both yield eByName and match, and a
                  // plain ejbCreate and ejbPostCreate both yield e.
                  string methodName = ejbCreateMethod.getName().Substring(8);
                  if(methodName.Equals(postCreateMethod.getName().Substring(12))) {
                      if(checkParameters(ejbCreateMethod, postCreateMethod)) {
                          // Nulling both sides keeps one ejbCreate from serving two post-create
                          // methods; the first compatible candidate in getMethods order wins.
                          aPostCreateMethods[i] = null;
                          aEjbCreateMethods[j] = null;
                          break;
                      }
                  }
              }
              // Still non-null after the inner loop means no unused ejbCreate with the same suffix
              // and compatible parameters was found.
              if(aPostCreateMethods[i] != null) {
                  message(postCreateMethod, "AuditEJB_ENTITY.4", new object[]{postCreateMethod});
              }
          }
          // Every ejbCreate not consumed by a post-create method is reported, so each ejbCreate
          // needs its own ejbPostCreate.
          for (int i = 0; i < aEjbCreateMethods.Length; i++) {
              if (aEjbCreateMethods[i] != null) {
                  message(aEjbCreateMethods[i], "AuditEJB_ENTITY.16", new object[]{aEjbCreateMethods[i]});
              }
          }
      }

      // Verifie que PostCreate et Create ont les memes parametres
      private bool checkParameters(AptMethod ejbCreateMethod, AptMethod postCreateMethod) {
          AptVariable[] ejbCreateParams = ejbCreateMethod.getParameters();
          AptVariable[] postCreateParams = postCreateMethod.getParameters();
          if (ejbCreateParams.Length != postCreateParams.Length) {
              return false;
          }
          for (int i = 0; i < ejbCreateParams.Length; i++) {
              AptClass ejbCreateParamType = ejbCreateParams[i].getType().getReferencedClass();
              AptClass postCreateParamType = postCreateParams[i].getType().getReferencedClass();
              // A position is compared only when both parameters yield a referenced class;
              // otherwise it is accepted. The check thus comes down to equal counts plus equal
              // referenced classes where both exist.
              if (ejbCreateParamType != null && postCreateParamType != null && !ejbCreateParamType.Equals(postCreateParamType)) {
                  return false;
              }
          }
          return true;
      }

      public override AptClass[] getRequiredClasses() {
          return new AptClass[]{getModel().findClass("javax.ejb.EntityBean")};
      }

      public EJB_ENTITY() : base() {
      }
  }
}
