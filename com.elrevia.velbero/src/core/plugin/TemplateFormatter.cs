using System;
using com.elrevia.velbero.apt;
using com.ms.vjsharp.lang;
namespace com.elrevia.velbero.core.plugin
{
	/// <summary> This class implements the interface ITemplateFormatter.
	/// 
	/// </summary>
	/// <version>  VELBERO 1.45
	/// 
	/// </version>
	/// <since>    VELBERO 1.45 
	/// 
	/// </since>
	public class TemplateFormatter : ITemplateFormatter
	{
		/// <summary> Formats a specified message into a String object.  The String
		/// format is based on the type of the key parameter.  The isQualified 
		/// indicates if the object should be formatted with fully qualified
		/// names.
		/// 
		/// </summary>
		/// <param name="isQualified">indicator if the output will be fully qualified name
		/// </param>
		/// <param name="key">represents ApiDeclaration type
		/// </param>
		/// <param name="printObject">ApiDeclaration object to format
		/// </param>
		/// <returns> String formatted representation of the message
		/// </returns>
		virtual public System.String format(bool isQualified, char key, System.Object printObject)
		{
			switch (key)
			{
				
				case 'h': 
					// Expects a java.lang.Long, e.g. 255 gives "0xff".
					return "0x" + java.lang.Long.toHexString(((java.lang.Long) printObject).longValue());
				
				case 'i': 
				case 's': 
					return printObject.ToString();
				
				case 'm': 
					if (isQualified)
						return ((AptMethod) printObject).getQualifiedName();
					return ((AptMethod) printObject).getName();
				
				case 'v': 
				case 'f': 
					if (isQualified)
						return ((AptVariable) printObject).getQualifiedName();
					return ((AptVariable) printObject).getName();
				
				case 't': 
					return ((AptType) printObject).getTypeName();
				
				case 'c': 
					if (isQualified)
						return ((AptClass) printObject).getQualifiedName();
					return ((AptClass) printObject).getName();

				case 'p': 
					if (isQualified)
						return ((AptPackage) printObject).getQualifiedName();
					return ((AptPackage) printObject).getName();

				// Declarations always use the simple name, whatever isQualified says.
				case 'd': 
					return ((AptDeclaration) printObject).getName();
					
				// Expects an Object[]; its elements are joined with ", ", e.g. {1, "x"} gives "1,
				// x".
				case 'a': 
					
					Object[] parg = (Object[]) printObject;
					System.Text.StringBuilder result = new System.Text.StringBuilder();
					for (int i = 0; i < parg.Length; i++)
					{
						if (i > 0)
						{
							result.Append(", ");
						}
						
						result.Append(parg[i]);
					}
					return result.ToString();
				}
				// Unknown keys give null.
				return null;
		}
	}
}
