/*
 * A node type whose virtual getObject returns null, with a public MemberwiseClone and a ToString
 * taken from the runtime's jloToString.
 */
using System;

namespace com.tormera.modules.impl.nlayout.alg.legacy.gate
{
	
	public class DiagramNode
	{
		public virtual Object getObject()
		{
			Object obj = null;
			return obj;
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
