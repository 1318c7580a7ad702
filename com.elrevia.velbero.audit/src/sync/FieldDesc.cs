/*
 * Records one field's lock-related data: every access together with the locks held at it, and the
 * vertex used when code synchronizes on the field.
 */
using System;
using com.ms.vjsharp.cor;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.sync
{
	public class FieldDesc:AptAuditData
	{
		[JavaFlags(0)]
		public FieldDesc next;
		[JavaFlags(0)]
		public ClassDesc cls;
		[JavaFlags(0)]
		public AptVariable field;
		/// <summary>
		/// addAccessor prepends, so the newest access comes first; each entry keeps the accessing
		/// method, the held monitors, the attr bits and the position.
		/// </summary>
		[JavaFlags(0)]
		public AccessDesc accesses;
		/// <summary>
		/// Stays null until LockAnalyzer first sees a synchronized block on this field.
		/// </summary>
		[JavaFlags(0)]
		public GraphVertex syncObject;

		public virtual void  addAccessor(MethodDesc methodDesc, VertexList monitors, int accAttr, AptPosition @ref)
		{
			accesses = new AccessDesc(methodDesc, monitors, accAttr, @ref, accesses);
		}

		public FieldDesc(FieldDesc next, ClassDesc cls, AptVariable field)
		{
			this.next = next;
			this.cls = cls;
			this.field = field;
			syncObject = null;
		}

        [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;"), JavaFlags(4227077)]
        public new virtual System.Object MemberwiseClone()
        {
            Object obj2 = ((Object)this);
            Object obj1 = com.ms.vjsharp.lang.ObjectImpl.clone(((System.Object)obj2));
            return base.MemberwiseClone();
        }

        [JavaFlags(4227073)]
        public override System.String ToString()
        {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(((Object)this));
        }
	}
}
