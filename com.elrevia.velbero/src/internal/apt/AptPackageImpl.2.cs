namespace com.elrevia.velbero.@internal.apt
{
	using System;
	using java = com.ms.vjsharp;
	using util=com.elrevia.velbero.util;
	using apt=com.elrevia.velbero.apt;
	using internal1=com.elrevia.velbero.@internal;

	/// <remarks>
    /// A package<para>
    /// <b>Parents:</b> Interface: AptDeclaration, class:AptDeclarationImpl, class:AptObjectImpl, interface:AptObject</para><para>
    /// <b>Children:</b> AptClassDeclaration, AptInterfaceDeclaration</para><para>
    /// <b>Semantics:</b> The root package is described as the default package and is empty.</para>
	/// </remarks>
	public class AptPackageImpl : AptDeclarationImpl, apt.AptPackage
	{
	  public virtual bool isDefaultPackage()
	  {
		  // The default package has an empty qualified name.
		  return this.getQualifiedName().Length == 0;
	  }

	  /// <summary>Gets all the classes and interfaces in this package. The list of declarations is not empty. The order of the declarations is unspecified.</summary>
	  public virtual apt.AptDeclaration[] getMembers()
	  {
		if (allMembers == null)
		  allMembers = resolveDeclarationReferences(allMemberReferences);
		return allMembers;
	  }

	  /// <summary>Finds a member with a certain name.</summary>
	  public virtual apt.AptDeclaration findMember(System.String name)
	  {
		apt.AptDeclaration[] members = getMembers();
		for (int i = 0; i < members.Length; i++)
		  if (name == members[i].getName())
			return members[i];
		return null;
	  }

	  /// <summary>Gets all the classes of this package. The order of the declarations is unspecified. This list is not empty.</summary>
	  public virtual apt.AptClass[] getClasses()
	  {
		if (allClasses == null)
		{
		  apt.AptDeclaration[] members = getMembers();
		  util.SafeArrayList temp = new util.SafeArrayList();
		  for (int i = 0; i < members.Length; i++)
		  {
			if (members[i] is apt.AptClass)
			  temp.add(members[i]);
		  }

          allClasses = (apt.AptClass[]) temp.toArray(new apt.AptClass[temp.size()]);
		}
		return allClasses;
	  }

	  /// <summary>Finds a class with a certain name.</summary>
	  public virtual apt.AptClass findClass(System.String name)
	  {
		apt.AptClass[] list = getClasses();
		for (int i = 0; i < list.Length; i++)
		  if (name == list[i].getName())
			return (apt.AptClass) list[i];
		return null;
	  }

	  /// <summary>Implements the visitor pattern.</summary>
	  public override void  visit(apt.AptVisitor visitor)
	  {
		visitor.visitPackage(this);
	  }
	  public override void analyze(apt.AptAnalyzer analyzer)
	  {
		analyzer.analyzePackage(this);
	  }

	  /// <summary>Implements the visitor pattern. Calls <code>visit(AptVisitor visitor)</code> for all class and interface declarations.</summary>
	  public override void  visitChildren(apt.AptVisitor visitor)
	  {
		base.visitChildren(visitor);
		visitor.visitDeclarations(getMembers());
	  }

	  /// <summary>
	  /// Reports the stored flag instead of a source position, since a package has no single
	  /// position.
	  /// </summary>
	  public override bool hasSources() { return containsSources; }

	  private apt.AptClass[] allClasses;
	  private AptDeclarationReference[] allMemberReferences;
	  private apt.AptDeclaration[] allMembers;
	  private bool containsSources;
	}
}
