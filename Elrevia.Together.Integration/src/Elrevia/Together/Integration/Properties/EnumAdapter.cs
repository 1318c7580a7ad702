using System;
using System.Runtime.InteropServices;

namespace Elrevia.Together.Integration.Properties
{
    internal partial class EnumManager
    {
        /// <summary>
        /// Native type information (ITypeInfo) describing one enumeration of property values for
        /// the IDE's property browser; the values are kept through a managed handle.
        /// </summary>
        internal struct EnumAdapter
        {
            public int m_Vtbl;
            public int m_RefCount;
            public fv m_Values;
        }

        /// <summary>
        /// Hands out the adapter for the given values, creating it on first request; adapters are
        /// shared by all properties with values of the same hash code.
        /// </summary>
        public unsafe void GetEnumAdapter(string[] Values, ITypeInfo** ppEnumAdapter)
        {
            int Hash = GetHashCodeForValues(Values);
            EnumAdapter* Adapter;

            if (m_EnumAdaptersTable.ContainsKey(Hash))
            {
                Adapter = (EnumAdapter*)(IntPtr)m_EnumAdaptersTable[Hash];
            }
            else
            {
                Adapter = (EnumAdapter*)IdeNative.New(sizeof(EnumAdapter));
                Adapter->m_Vtbl = 0;
                // The cache holds one reference for the life of the manager.
                Adapter->m_RefCount = 1;
                Adapter->m_Values.h = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null));
                Module.SetStringArray(&Adapter->m_Values, Values);
                m_EnumAdaptersTable[Hash] = (IntPtr)Adapter;
            }
            Module.InterlockedIncrement(&Adapter->m_RefCount);
            *ppEnumAdapter = (ITypeInfo*)Adapter;
        }
    }
}
