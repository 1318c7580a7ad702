/*
 * Converts between a node's model properties and its "name:type" label. getDisplayString builds
 * the label from "$name" and "$type". parseDisplayString does the reverse, taking an optional
 * stereotype from the name part and setting "@stereotype", "$name" and "$type" through
 * InplaceUtils.
 */
using System;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Extension;
using Elrevia.Together.DiagramBasics.InplaceEditor;
using System.Text;

namespace Elrevia.Together.DiagramDeployment.Viewmap
{
	public class NodeTranslator
	{
		public static string getDisplayString(Reference reference)
		{
		StringBuilder buf = new StringBuilder();
		
			string name = reference.getEntity().getPropertyValue("$name");
			string type = reference.getEntity().getPropertyValue("$type");
			buf.Append(name);
			// A type that is null or only whitespace is left out, so no trailing colon appears.
			if ((type != null) && (type.Trim().Length != 0))
				buf.Append(":" + type);

		return buf.ToString();
		}

		public static void parseDisplayString(string display, Reference reference)
		{

		char[] key = {':'};
		// Splits at every colon, but only the first two tokens are used: "a:b:c" sets type "b" and
		// drops "c".
		string[] tokens =  display.Split(key);

			if(tokens.Length > 0)
			{
			string nameAndStereotype = tokens[0];
				// When the name part carries a stereotype, items[0] is the stereotype and items[1]
				// the remaining name.
				if( InplaceUtils.stereotypeIsPresent(nameAndStereotype) )
				{
				string[] items =  InplaceUtils.getNameAndStereotype(nameAndStereotype);
					InplaceUtils.setPropertyValue(reference, "@stereotype",items[0]);	
					nameAndStereotype = items[1];
				}
				InplaceUtils.setPropertyValue(reference, "$name",nameAndStereotype.Trim());	
			}

			// Text without a colon leaves the existing "$type" unchanged.
			if (tokens.Length > 1)
			{
				InplaceUtils.setPropertyValue(reference, "$type", tokens[1].Trim());
			}
		}
	}
}
