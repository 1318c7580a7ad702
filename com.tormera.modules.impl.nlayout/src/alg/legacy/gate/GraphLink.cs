/*
 * A link type whose virtual getPointsArray returns a zero-length Point array, so callers that
 * iterate it see no points; cloning and ToString follow the same runtime-backed pattern as the
 * other node types.
 */
using System;

namespace com.tormera.modules.impl.nlayout.alg.legacy.gate
{
    
    public class GraphLink
    {
        public virtual java.awt.Point[] getPointsArray()
        {
            // With the size at 0 the check passes, and each call allocates a new empty array.
            int i = 0;
            if (i >= 0)
            {
            }
            else
            {
                throw new java.lang.NegativeArraySizeException();
            }
            java.awt.Point[] apoint = new java.awt.Point[i];
            return apoint;
        }

        public new virtual Object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            Object obj = base.MemberwiseClone();
            return obj;
        }

        public override String ToString()
        {
            String s = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
            return s;
        }
    }
}
