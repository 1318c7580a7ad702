/*
 * Validates names, type names and template-typed values entered in pattern templates, for C# or,
 * when lang is "vbnet", for VB. checkTemplateType dispatches on the template string to checkName,
 * checkQualifiedName, checkType or method signature parsing, with list forms split, trimmed and
 * checked for duplicates by isUnique. checkQualifiedName splits on dots and checks each segment
 * with checkName, which applies identifier syntax from checkName0 and then rejects reserved words.
 * The only shared state is the four static word lists, read by space-padded substring search and
 * never written after initialization.
 */
using System;

using Elrevia.Together.OpenAPI3.Common;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Utility;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

using Elrevia.Together.OpenAPI3.Resources;


namespace Elrevia.Together.DesignPatterns.Model.Utils
{
	/// <summary>
	/// Checks names and types entered in pattern templates. The word lists have spaces at both
	/// ends, so a search for " word " matches whole words only.
	/// </summary>
	public class NameUtil
	{
		/// <summary>
		/// Compared case-sensitively, so "int" matches but "Int" does not; a miss still goes on to
		/// the name check in checkType.
		/// </summary>
		private static string csharpTypes = " object bool byte float uint char ulong ushort decimal int sbyte short double long string void ";
	
		/// <summary>
		/// Used twice by checkName: a plain name found here is rejected, while "@" plus a name
		/// found here is accepted.
		/// </summary>
		private static string csharpKeywords = " abstract event new struct as explicit null switch base extern object this bool false operator throw break finally out true byte fixed override try case float params typeof catch for private uint char foreach protected ulong checked goto public unchecked class if readonly unsafe const implicit ref ushort continue in return using decimal int sbyte virtual default interface sealed volatile delegate internal short void do is sizeof while double lock stackalloc else long static enum namespace string ";
		
		/// <summary>
		/// The VB lists are lower-cased because VB is case-insensitive; the input is lower-cased
		/// before the lookup too.
		/// </summary>
		private static string vbTypes =" Boolean Byte Char Date Decimal Double Integer Long Object Short Single String ".ToLower() ;

		/// <summary>
		/// Lower-cased like vbTypes, so checkName rejects "Dim", "dim" and "DIM" alike.
		/// </summary>
		private static string vbKeywords = " AddHandler AddressOf AndAlso Alias And Ansi As Assembly Auto Boolean ByRef Byte ByVal Call Case Catch CBool CByte CChar CDate CDec CDbl Char CInt Class CLng CObj Const CShort CSng CStr CType Date Decimal Declare Default Delegate Dim DirectCast Do Double Each Else ElseIf End Enum Erase Error Event Exit False Finally For Friend Function Get GetType GoSub GoTo Handles If Implements Imports In Inherits Integer Interface Is Let Lib Like Long Loop Me Mod Module MustInherit MustOverride MyBase MyClass Namespace New Next Not Nothing NotInheritable NotOverridable Object On Option Optional Or OrElse Overloads Overridable Overrides ParamArray Preserve Private Property Protected Public RaiseEvent ReadOnly ReDim REM RemoveHandler Resume Return Select Set Shadows Shared Short Single Static Step Stop String Structure Sub SyncLock Then Throw To True Try TypeOf Unicode Until Variant When While With WithEvents WriteOnly Xor ".ToLower();
		
		
		/// <summary>
		/// A built-in type name passes at once; any other type must be a valid dotted name. Any
		/// lang other than "vbnet" is checked as C#.
		/// </summary>
		public static bool checkType( string type, string lang )
		{
      if (type == null || type.Length == 0)
      	return false;
      if ("vbnet".Equals(lang))
      {
      	// For example "INTEGER" becomes " integer " and is found, so it passes for vbnet.
      	if (vbTypes.IndexOf(" " + type.ToLower() + " ") >= 0)
          return true;
      }	
      else
      	if (csharpTypes.IndexOf(" " + type + " ") >= 0)
          return true;
	// A type that is not built in, such as "System.Text.StringBuilder", is checked one segment at
	// a time.
	return checkQualifiedName(type,lang);
		}
		
		private static bool checkQualifiedName( string typeName, string lang )
		{
		if (typeName == null || typeName.Length == 0) 
		{
			return false;
			}
		// Without a dot the whole string is one segment, so this is the same as checkName.
		if (typeName.IndexOf(".") < 0)
			return checkName(typeName,lang);
		// Every dotted segment must be a valid name; "a..b" fails because of its empty segment.
		string[] parts = typeName.Split('.');
		for ( int i =0; i < parts.Length; i++)
		{
			// The first bad segment ends the check; for example "System.class" fails on "class"
			// for C#.
			if (!checkName(parts[i], lang))
			return false;
		}
		
			return true;
		}
		
		public static bool checkName( string name, string lang )
		{	
			if (name == null || name.Length == 0)
		  		return false;
		  	if ("vbnet".Equals(lang))
		  	{
		  		// In the VB path a name that fails the syntax check is rejected with no escape
		  		// form; only names that pass are then looked up as keywords, case-insensitively.
		  		if (!checkName0(name))
		  		return false;
		  		else {
		  			if (vbKeywords.IndexOf(" " + name.ToLower() + " ") >= 0)
		  			return false;
		  		}
		  	}
			else
			{
				if (!checkName0(name))
				{
					// C# allows a keyword used as a name with an "@" prefix, such as "@class"; "@"
					// followed by a non-keyword is rejected.
					if (name.StartsWith("@")) 
					{
		    			if (csharpKeywords.IndexOf(" " + name.Substring(1) + " ") >= 0)
		    			return true;
		    		}
					return false;
				}
		  		else {
		    		// For example "class" passes the syntax check but is found here and rejected,
		    		// while "Class" passes because this lookup is case-sensitive.
		    		if (csharpKeywords.IndexOf(" " + name + " ") >= 0)
		    			return false;
		  		}
			}
			return true;
		}
		
		/// <summary>
		/// Identifier syntax: starts with a letter or '_', then only letters, digits or '_'.
		/// </summary>
		private static bool checkName0( string name )
		{
			if (name == null || name.Length == 0) 
			{
				return false;
			}
			char[] chars = name.ToCharArray();
			// Reading index 0 is safe because empty names have already returned false.
			char current = chars[0];
			// char.IsLetter accepts any Unicode letter, so a name like "ä" passes, while a name
			// starting with a digit, such as "1a", fails.
			if (!char.IsLetter(current) && current != '_') 
			{
				return false;
			}
			for (int i = 1; i < chars.Length; i++) 
			{
				current = chars[i];
				if (!(char.IsLetterOrDigit(current) || current == '_'))
					return false;
			}
			return true;
		}
		
		/// <summary>
		/// Checks a value against a template. "01" means optional single, "0n" optional list, "1n"
		/// required list. List items are split on ',' or ';', trimmed, and must be unique. Unknown
		/// templates pass.
		/// </summary>
		public static bool checkTemplateType( string name, string template, string lang )
		{	
			// These bare templates require a single non-empty dotted name and have no list form.
			if ("ClassifierName".Equals(template) || "ClassName".Equals(template) || "InterfaceName".Equals(template)) 
			{
				if (name == null || name.Length == 0)
					return false;
				return checkQualifiedName(name,lang);
			}
			// Working variables are declared up front and reused across the branches below.
			string[] requiredNames = null;
			int requiredIndex = 0;
	  		string[] optionalNames = null;
	  		int optionalIndex = 0;
	  		string parameter = null;
	  		string[] optionalNameList = null; 
	  		int optionalNameIndex = 0;
	  		string[] requiredNameList = null;
	  		int requiredNameIndex = 0;
	 		string[] parts = null;
	 		int partIndex = 0;
	 		string enumerationBody = null;
	 		string[] enumerationValues = null;
	  		int enumerationIndex = 0;
	// The prefix selects the element kind and the suffix selects the multiplicity; any other
	// suffix falls through to the final return true.
	if (template.StartsWith("{ClassifierName}") || template.StartsWith("{ClassName}") 
		|| template.StartsWith("{InterfaceName}")) 
			{
				// "}01" and "}0n" accept an empty value; "}1n" does not.
				if (template.EndsWith("}01")) 
				{
		      		if (name == null || name.Length == 0)
		      			return true;
		      		return checkQualifiedName(name,lang);
	  			} 
	  		else if (template.EndsWith("}1n")) 
	  		{
		      	if (name == null || name.Length == 0)
		      		return false;
		      	// For example "Foo, Bar;Baz" splits into "Foo", " Bar" and "Baz", which are then
		      	// trimmed; an empty segment, as in "Foo,,Bar", fails checkQualifiedName.
		      	requiredNames = name.Split(new char[]{',',';'});
		      	trimAll(requiredNames);
		      	for (requiredIndex = 0; requiredIndex < requiredNames.Length; requiredIndex++)
		      	if (!checkQualifiedName(requiredNames[requiredIndex],lang))
					return false;
				return isUnique( requiredNames );
	  		}
	  		else if (template.EndsWith("}0n")) 
	  		{
		      	if (name == null || name.Length == 0)
		      		return true;
		      	optionalNames = name.Split(new char[]{',',';'} );
		      	trimAll(optionalNames);
		      	for (optionalIndex = 0; optionalIndex < optionalNames.Length; optionalIndex++)
		      	if (!checkQualifiedName(optionalNames[optionalIndex],lang))
					return false;
				return isUnique( optionalNames );
	  		}
			}
	else
	{
    // "Type" is a single required type, checked through checkType so that built-in names are
    // accepted.
    if ("Type".Equals(template)) {
      if (name == null || name.Length == 0)
        return false;
        
      return checkType(name,lang);
    }
    else if ("Name".Equals(template)) {
      if (name == null || name.Length == 0)
        return false;
      return checkName(name,lang);
    }
    else if (template.StartsWith("Enumeration{") && template.EndsWith("}")) {
      // Enumeration values are compared exactly, case included. For example, "Enumeration{a, b}"
      // accepts "a" or "b".
      if (name == null)
        return false;
      // Tracing "Enumeration{a, b}": the body is "a, b}", cutting the closing brace gives "a, b",
      // splitting gives "a" and " b", and trimming yields "a" and "b".
      enumerationBody = template.Substring("Enumeration{".Length);
      enumerationValues = enumerationBody.Substring(0,enumerationBody.Length - 1).Split(',');
      trimAll(enumerationValues);
      for (enumerationIndex = 0; enumerationIndex < enumerationValues.Length; enumerationIndex++)
        if (enumerationValues[enumerationIndex].Equals(name))
          return true;
      return false;
    }                                       
    else if (template.StartsWith("{Name}")) {
      // The {Name} branches use checkName, so dotted names are rejected here, unlike in the
      // classifier templates.
      if (template.EndsWith("}01")) {
      	if (name == null || name.Length == 0)
      		return true;
        return checkName(name,lang);
      }
      else if (template.EndsWith("}0n")) {
        if (name == null || name.Length == 0)
          return true;
        optionalNameList = name.Split(new char[]{',',';'});
        trimAll(optionalNameList);
        for (optionalNameIndex = 0; optionalNameIndex < optionalNameList.Length; optionalNameIndex++)
          if (!checkName(optionalNameList[optionalNameIndex],lang))
            return false;
	    return isUnique( optionalNameList );
      }
      else if (template.EndsWith("1n")) {
        if (name == null || name.Length == 0)
          return false;
        requiredNameList = name.Split(new char[]{',',';'});
        trimAll(requiredNameList);
        for (requiredNameIndex = 0; requiredNameIndex < requiredNameList.Length; requiredNameIndex++)
          if (!checkName(requiredNameList[requiredNameIndex],lang))
            return false;
	    return isUnique( requiredNameList );
      }
    }
    else if ("Parameters".Equals(template)) {
      if (name == null || name.Length == 0)
        return true;
      // Parameters are split on ',' only; each trimmed part must be non-empty and contain a space,
      // as between a type and a name. "int a, string b" passes, "int a," fails on its empty last
      // part, and "int" alone fails for lacking a space. After the loop, control reaches the final
      // return true.
      parts = name.Split(',');
      trimAll(parts);
      for (partIndex = 0; partIndex < parts.Length; partIndex++) {
        parameter = parts[partIndex];
        if (parameter.Length == 0)
          return false;
        if (parameter.IndexOf(' ') < 0)
          return false;
      }
    }
    else if ("MethodSignature".Equals(template))
      return !MethodSignatureFactory.Create(name,lang).IsInvalid();
    else if (template.StartsWith("{MethodSignature}")) {
  	      if (template.EndsWith("}01")) {
		      	if (name == null || name.Length == 0)
                  return true;
                return !MethodSignatureFactory.Create(name,lang).IsInvalid();
		    }
		    else if (template.EndsWith("}0n")) {
		      if (name == null || name.Length == 0)
                return true;
              // Signatures are split on ';' only, since they contain commas themselves. Uniqueness
              // is checked on the parsed ToString form, so spacing differences still count as
              // duplicates.
              optionalNames = name.Split(';');
              trimAll(optionalNames);
              // parts is reused here to hold each signature's ToString form for the duplicate
              // check.
              parts = new String[optionalNames.Length];
              for (optionalIndex = 0; optionalIndex < optionalNames.Length; optionalIndex++) {
                MethodSignature signature =
                			MethodSignatureFactory.Create(optionalNames[optionalIndex],lang);
                if (signature.IsInvalid())
                  return false;
                parts[optionalIndex] = signature.ToString();
              }
              return isUnique(parts);
		    }
		    else if (template.EndsWith("1n")) {
		      if (name == null || name.Length == 0)
                return false;
              // Same as the "}0n" case except that an empty value fails.
              optionalNames = name.Split(';');
              trimAll(optionalNames);
              parts = new String[optionalNames.Length];
              for (optionalIndex = 0; optionalIndex < optionalNames.Length; optionalIndex++) {
                MethodSignature signature =
                			MethodSignatureFactory.Create(optionalNames[optionalIndex],lang);
                if (signature.IsInvalid())
                  return false;
                parts[optionalIndex] = signature.ToString();
              }
              return isUnique(parts);
		    }
  	 }
  	}
    // Reached by unknown templates, by known prefixes with an unmatched suffix, and by Parameters
    // values that pass the loop.
    return true;
  }
  
  /// <summary>
  /// Trims in place, so callers see the trimmed strings in their own array.
  /// </summary>
  private static void trimAll( string[] values )
  {
    for (int i = 0; i < values.Length; i++)
      values[i] = values[i].Trim();
  }	
  
  /// <summary>
  /// Pairwise comparison, O(n²), and case-sensitive even for VB.
  /// </summary>
  private static bool isUnique( string[] values )
  {
    // Empty or one-item arrays count as unique; for example "A, A" fails after trimming, while "A,
    // a" passes.
    for (int i = 0; i < values.Length; i++)
    for (int j = i + 1; j < values.Length; j++)
      if (values[i].Equals(values[j]))
        return false;
    return true;
  }
	}
}
