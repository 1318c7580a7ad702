using java.util;
using java.io;
using java.lang;
using Elrevia.Together.OpenAPI3.Model.Elements;
namespace Elrevia.Together.XMIExchange.util
{

	/// <summary>
	/// Assigns each element a stable ID made of a prefix and a running counter.
	/// </summary>
	public class IDManager : Hashtable
	{
        private int counter;
        private string prefix;


        public IDManager(string str)
        {
            prefix = str;
            counter = 0;
        }
        /// <summary>
        /// Elements are keyed by their unique name rather than by object identity, so two handles
        /// to the same model element get the same ID. The counter starts at 0 and grows by one per
        /// new key, e.g. prefix "a" yields "a.0", "a.1". A null element yields an empty string and
        /// takes no number.
        /// </summary>
        public virtual string getID(object element)
        {
            if(element == null)
                return "";
            object key = element;

            if(element is Element)
                key = ((Element)element).getUniqueName();

            if(containsKey(key))
            {
                return (string)get(key);
            }
            else
            {
                string id = new java.lang.StringBuffer().
                    append(prefix).append('.').append(counter).ToString();
                put(key, id);
                counter++;
                return id;
            }
        }

    } // end of class IDManager
} // end of package
