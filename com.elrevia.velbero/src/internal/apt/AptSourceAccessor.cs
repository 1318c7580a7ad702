/*
 * Lookup service over the parsed source model. It finds packages and classes by name. Given
 * implementation objects such as AptDeclarationImpl or AptMethodImpl, it returns their apt-model
 * counterparts along with their text, position, int language code and comments.
 */
namespace com.elrevia.velbero.@internal.apt
{
	
	using com.ms.vjsharp.cor;
	
	[JavaInterface]
	public interface AptSourceAccessor
	{
		com.elrevia.velbero.apt.AptClass[] getSubclasses(AptClassImpl cls);
		
		com.elrevia.velbero.apt.AptPackage[] getPackages();
		
		com.elrevia.velbero.apt.AptPackage findPackage(string name);
		
		com.elrevia.velbero.apt.AptClass findClass(string name);
		
		string getTypeName(AptTypeImpl type);
		
		com.elrevia.velbero.apt.AptDeclaration getScope(AptDeclarationImpl obj);
		
		string getName(AptDeclarationImpl decl);
		
		string getQualifiedName(AptDeclarationImpl decl);
		
		com.elrevia.velbero.apt.AptCompoundStatement getMethodBody(AptMethodImpl method);
		
		string getMethodSignature(AptMethodImpl method);
		
		com.elrevia.velbero.apt.AptCompilationUnit getCompilationUnit(AptObjectImpl obj);
		
		/// <summary>
		/// Takes an implementation object and a before flag; the overload below takes a bare
		/// AptPosition with the same flag instead.
		/// </summary>
		com.elrevia.velbero.apt.AptComment getComment(AptObjectImpl obj, bool before);
		
		com.elrevia.velbero.apt.AptComment getComment(com.elrevia.velbero.apt.AptPosition pos, bool before);
		
		/// <summary>
		/// Returns every comment of one compilation unit as an array, whereas each getComment
		/// overload returns a single comment.
		/// </summary>
		com.elrevia.velbero.apt.AptComment[] getAllComments(com.elrevia.velbero.apt.AptCompilationUnit unit);
		
		string getText(AptObjectImpl obj);
		
		com.elrevia.velbero.apt.AptPosition getPosition(AptObjectImpl obj);
		
		int getLanguage(AptObjectImpl obj);
		
		bool isObjectType(com.elrevia.velbero.apt.AptObject type);
		
		bool isStringType(com.elrevia.velbero.apt.AptObject type);
		
		bool needCache();
	}
}
