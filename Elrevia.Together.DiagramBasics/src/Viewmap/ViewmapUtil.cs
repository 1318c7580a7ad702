/*
 * Static helpers shared by viewmaps: they look up an element's display name, convert between
 * visibility keywords and one-character signs, and turn property values into booleans.
 */
using System;

using Elrevia.Together.OpenAPI3.Diagram.Element;

namespace Elrevia.Together.DiagramBasics.Viewmap
{
    public class ViewmapUtil
    {
        /// <summary>
        /// Get the name of corresponding model element
        /// </summary>
        public static string getName(IDiagramElement diagel)
        {
            // Alias wins whenever it is present, even if empty; $name is read only when Alias is
            // null.
            string modelObjectName = diagel.getEntityProperty("Alias");
            if (modelObjectName == null)
            {
                modelObjectName = diagel.getEntityProperty("$name");
            }

            return modelObjectName;
        }

        public static string getVisibilitySign(string visibility)
        {
            // Unlisted values, including null, fall through to the empty string, the same result
            // as internal and protected internal, which have no sign.
            string result = "";
            switch (visibility)
            {
                case "public":
                    result = "+";
                    break;
                case "internal":
                    result = "";
                    break;
                case "protected":
                    result = "#";
                    break;
                case "protected internal":
                    result = "";
                    break;
                case "private":
                    result = "-";
                    break;
            }

            return result;
        }

        public static string getVisibilityValue(char vis)
        {
            // Only +, # and - map to a keyword; a comma and every other character give null.
            string result = null;
            switch (vis)
            {
                case '+':
                    result = "public";
                    break;
                case '#':
                    result = "protected";
                    break;
                case '-':
                    result = "private";
                    break;
                case ',':
                    result = null;
                    break;
                default:
                    break;
            }

            return result;
        }

        public static bool getPropertyAsBool(object propValue)
        {
            // A null value counts as true; anything else goes through Convert.ToBoolean, which
            // throws on strings other than true or false.
            bool result = true;
            if (propValue != null)
            {
                result = Convert.ToBoolean(propValue);
            }

            return result;
        }

        public static bool convertFromString(string strValue)
        {
            // The match is case-sensitive: only exactly True matches, so true or null give false.
            return Boolean.TrueString.Equals(strValue);
        }
    }

}
