/*
 * Answers inheritance and member questions about SciClass objects by following the resolved
 * references in their extends and implements lists, and builds string keys for variables and
 * expressions. IsSubclassOf walks breadth-first over a list that it grows while reading it.
 * FindMember goes depth-first, checking a class's own members before its extended classes and
 * those before its interfaces. The key methods prefer file and offset, so elements with the same
 * name in different places get different keys.
 */
using System.Collections;
using Elrevia.SCI;

internal
class ClassHierarchy
{
  /// <summary>
  /// Checks direct extends and implements references first, then, when recursive, every base class
  /// gathered along the way. Each base class is searched once, so a cyclic hierarchy ends.
  /// </summary>
  internal static bool IsSubclassOf(SciClass subclass, SciClass superclass, bool recursive)
  {
    if (subclass == null || superclass == null)
    {
      return false;
    }

    // ExtendsList is used without a null check, unlike ImplementsList, so every class reached here
    // must have one.
    IEnumerable extended = subclass.ExtendsList.Inheritences;
    ArrayList parents = new ArrayList();
    if (ContainsReference(extended, superclass, parents))
    {
      return true;
    }

    SciInheritanceList implementsList = subclass.ImplementsList;
    IEnumerable implemented;
    if (implementsList != null)
    {
      implemented = subclass.ImplementsList.Inheritences;
      if (ContainsReference(implemented, superclass, parents))
      {
        return true;
      }
    }

    if (recursive)
    {
      // Seeded with the start class. The loop rereads parents.Count on each pass because
      // ContainsReference keeps appending to the list, which makes the walk breadth-first.
      ArrayList searched = new ArrayList();
      searched.Add(subclass);
      for (int i = 0; i < parents.Count; i++)
      {
        // A reference that resolves to anything other than a SciClass throws InvalidCastException
        // here.
        SciClass parent = (SciClass) parents[i];
        if (searched.Contains(parent))
        {
          continue;
        }

        searched.Add(parent);
        if (ContainsReference(parent.ExtendsList.Inheritences, superclass, parents)
            || (parent.ImplementsList != null && ContainsReference(parent.ImplementsList.Inheritences, superclass, parents)))
        {
          return true;
        }
      }
    }

    return false;
  }

  /// <summary>
  /// Stops at the first reference that resolves to target. Unresolved references are skipped, and
  /// every other resolved element is appended to visited, which is the caller's work list.
  /// </summary>
  private static bool ContainsReference(IEnumerable references, SciClass target, ArrayList visited)
  {
    foreach (SciReference reference in references)
    {
      SciElement referenced = reference.ReferencedElement;
      if (referenced != null)
      {
        if (target.Equals(referenced))
        {
          return true;
        }

        visited.Add(referenced);
      }
    }

    return false;
  }

  internal static SciMember FindMemberBySignature(SciClass sciClass, string signature)
  {
    IEnumerable members = sciClass.Members;
    foreach (SciMember member in members)
    {
      if (member.Signature.Equals(signature))
      {
        return member;
      }
    }

    return null;
  }

  internal static SciMember FindMember(SciClass sciClass, string signature, bool inherited)
  {
    if (!inherited)
    {
      return FindMemberBySignature(sciClass, signature);
    }

    return FindMemberRecursive(sciClass, signature, new ArrayList());
  }

  /// <summary>
  /// The first hit wins. A class already in visited returns null, and a class is marked only after
  /// its own members fail to match, so shared or cyclic bases are searched once.
  /// </summary>
  private static SciMember FindMemberRecursive(SciClass sciClass, string signature, ArrayList visited)
  {
    if (visited.Contains(sciClass))
    {
      return null;
    }

    SciMember member = FindMemberBySignature(sciClass, signature);
    if (member != null)
    {
      return member;
    }

    visited.Add(sciClass);
    IEnumerable inheritances = sciClass.ExtendsList.Inheritences;
    foreach (SciInheritance extension in inheritances)
    {
      SciClass baseClass = (SciClass) extension.ReferencedElement;
      if (baseClass != null)
      {
        member = FindMemberRecursive(baseClass, signature, visited);
        if (member != null)
        {
          return member;
        }
      }
    }

    if (sciClass.ImplementsList != null)
    {
      inheritances = sciClass.ImplementsList.Inheritences;
      foreach (SciInheritance implementation in inheritances)
      {
        SciClass interfaceClass = (SciClass) implementation.ReferencedElement;
        if (interfaceClass != null)
        {
          member = FindMemberRecursive(interfaceClass, signature, visited);
          if (member != null)
          {
            return member;
          }
        }
      }
    }

    return null;
  }

  internal static string GetVariableKey(SciVariable variable)
  {
    if (variable.Positions.StartOffset != 0)
    {
      object[] parts = {variable.Name, "@", variable.ContainingFile.QualifiedName, "@", variable.Positions.StartOffset};
      return string.Concat(parts);
    }

    return variable.QualifiedName;
  }

  /// <summary>
  /// Gives file@offset, or the expression text when the offset is 0, so identical expressions
  /// without a position share a key.
  /// </summary>
  internal static string GetExpressionKey(SciExpression expression)
  {
    if (expression.Positions.StartOffset != 0)
    {
      return string.Concat(expression.ContainingFile.QualifiedName, "@", expression.Positions.StartOffset);
    }

    return expression.GetText();
  }
}
