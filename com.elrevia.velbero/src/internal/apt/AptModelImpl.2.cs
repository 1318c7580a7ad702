namespace com.elrevia.velbero.@internal.apt
{
	using System;
	using java = com.ms.vjsharp;
	using apt=com.elrevia.velbero.apt;
	using internal1=com.elrevia.velbero.@internal;

	/// <remarks>
    /// An abstract model<para>
    /// <b>Parents:</b> Interface: AptDeclaration, class:AptDeclarationImpl, class:AptObjectImpl, interface:AptObject</para><para>
    /// <b>Children:</b> AptPackage</para><para>
    /// <b>Semantics:</b> The model gives access to all packages and types. This is the root object
    /// and doesn't have a parent itself.</para>
	/// </remarks>
	public class AptModelImpl : AptDeclarationImpl, apt.AptModel
	{
	  /// <summary>Gets the packages defined in this model. The list of packages is never empty. The
	  /// call prescribes not the order of the packages. The default package is always first.</summary>
	  public virtual apt.AptPackage[] getPackages()
	  {
		  // Packages are served by the source accessor, so the model holds no package list of its
		  // own.
		  return AptObjectImpl.sourceAccessor.getPackages();
	  }
	  
	  /// <summary> Model has no corresponding language</summary>
	  public override int getLanguage() 
	  { 
		  // Overridden because the model has no source file, so the accessor cannot report a
		  // language for it.
		  return apt.AptLanguage.UNKNOWN;
	  }
	  
		/// <summary>Finds a package in the model.</summary>
		/// <param name="name">The dot-separated name of the packge or "" to find the default package.</param>
		/// <returns> The package corresponding to the given names or <code>null</code> if no package with that name is found in the model.</returns>
	  public virtual apt.AptPackage findPackage(System.String name)
	  {
		  return AptObjectImpl.sourceAccessor.findPackage(name);
	  }

		/// <summary>Finds a class in the model using a qualified class name.</summary>
		/// <param name="name">The qualified name of a class, eg. System.String.</param>
		/// <returns> The class declaration or null</returns>
	  public virtual apt.AptClass findClass(System.String name)
	  {
		  return AptObjectImpl.sourceAccessor.findClass(name);
	  }
	  
	  /// <summary>Implements the visitor pattern.</summary>
	  public override void  visit(apt.AptVisitor visitor)
	  {
		visitor.visitModel(this);
	  }
	  public override void analyze(apt.AptAnalyzer analyzer)
	  {
		analyzer.analyzeModel(this);
	  }
	  
	  /// <summary>Visits the packages contained in the model.</summary>
	  public override void  visitChildren(apt.AptVisitor visitor)
	  {
		// Only packages are visited; classes are reached through each package in turn.
		visitor.visitDeclarations(getPackages());
	  }
	}
}
