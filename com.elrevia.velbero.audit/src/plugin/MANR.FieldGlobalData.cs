/*
 * Per-field record for a field without an initializer: where it is dereferenced as maybe null, and
 * the position and method of its last recorded guarded lazy assignment; chained through next.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.util;
namespace com.elrevia.velbero.audit.plugin
{
	public partial class MANR
	{
		public class FieldGlobalData : AptAuditData
		{
			public SafeArrayList dereferenced;
			public AptVariable @field;
			public MANR.FieldGlobalData next;
			public AptPosition initialized;
			public AptMethod initializeMethod;

			public FieldGlobalData(AptVariable field)
			{
				this.@field = field;
				this.dereferenced = new SafeArrayList();
			}
		}
	}
}
