using System;
using System.Collections;
using System.Windows.Forms;

namespace Elrevia.Together.Integration.Properties
{
    /// <summary>
    /// Encapsulates the creation and caching of enum adapters.
    /// </summary>
    /// <remarks>
    /// This class is not threadsafe.
    /// </remarks>
    internal partial class EnumManager
    {
        /// <summary>
        /// The singleton instance.
        /// </summary>
        private static EnumManager s_Instance = null;
        
        /// <summary>
        /// Enum adapters cache.
        /// </summary>
        private Hashtable m_EnumAdaptersTable;

        /// <summary>
        /// Returns the singleton instance.
        /// </summary>
        public static EnumManager Instance
        {
            get
            {
                // Created lazily on first access with no locking, so two threads reaching this
                // check together could each build an instance.
                if (null == s_Instance)
                    s_Instance = new EnumManager();
                return s_Instance;
            }
        }

        /// <summary>
        /// Singleton.
        /// </summary>
        private EnumManager()
        {
            m_EnumAdaptersTable = new Hashtable();
        }

        /// <summary>
        /// Returns a hash code for an array of value strings. The hash code is based solely on the value strings themselves and nothing
        /// else.
        /// </summary>
        /// <param name="Values">array of value strings to create a hash code from.</param>
        /// <returns>a hash code based on the given value strings.</returns>
        private int GetHashCodeForValues(string[] Values)
        {
            // Order-independent sum: {"a","b"} and {"b","a"} hash alike. Overflow wraps silently
            // in unchecked context; a null element throws NullReferenceException.
            int Hash = 0;

            for ( int Index = 0; Index < Values.Length; Index++ )
            {
                Hash += Values[Index].GetHashCode();
            }
            return Hash;
        }
    }
}
