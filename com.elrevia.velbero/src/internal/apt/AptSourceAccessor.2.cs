namespace com.elrevia.velbero.@internal.apt
{
   using com.elrevia.velbero.apt;
   // 
   // AptSourceAccessor is an interface used by VELBERO front-end classes
   // that access the attributes of the pre-release APT implementation classes
   // AptClassImpl, AptPackageImpl and others.
   // 
   [com.ms.vjsharp.cor.JavaInterface()]
   public interface AptSourceAccessor
   {
      /// <summary>
      /// Every lookup takes the implementation type, not the public interface.
      /// </summary>
      AptClass[] getSubclasses(AptClassImpl cls);
      AptPackage[] getPackages();
      AptPackage findPackage(string name);
      AptClass findClass(string name);
      string getTypeName(AptTypeImpl type);
      AptDeclaration getScope(AptDeclarationImpl obj);
      string getName(AptDeclarationImpl decl);
      string getQualifiedName(AptDeclarationImpl decl);
      AptCompoundStatement getMethodBody(AptMethodImpl method);
      string getMethodSignature(AptMethodImpl method);
      AptCompilationUnit getCompilationUnit(AptObjectImpl obj);
      /// <summary>
      /// before selects the comment in front of the object rather than the one after it.
      /// </summary>
      AptComment getComment(AptObjectImpl obj, bool before);
      AptPosition getPosition(AptObjectImpl obj);
      /// <summary>
      /// Language is reported as an int code.
      /// </summary>
      int getLanguage(AptObjectImpl obj);
   }

}
