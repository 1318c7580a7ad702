/*
 * Per-method record collecting where the method's result is dereferenced, where it returns null
 * and where its result is compared with null, plus one entry per parameter; records are chained
 * through next.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.util;
namespace com.elrevia.velbero.audit.plugin
{
	public partial class MANR
	{
		public partial class MethodGlobalData : AptAuditData
		{
			public MANR.MethodGlobalData.ParameterData[] @params;
			public SafeArrayList dereferenced;
			public SafeArrayList returnsNull;
			public SafeArrayList checkedForNull;
			public AptMethod method;
			public MANR.MethodGlobalData next;

			public MethodGlobalData(AptMethod method)
			{
				int num = method.getParameters().Length;
				this.method = method;
				// params is sized to the declared parameter count, so parameter indices from the
				// model index it directly.
				this.@params = new MANR.MethodGlobalData.ParameterData[num];
				for (int i = 0; i < num; i++)
				{
					this.@params[i] = new MANR.MethodGlobalData.ParameterData();
				}
				this.dereferenced = new SafeArrayList();
				this.returnsNull = new SafeArrayList();
				this.checkedForNull = new SafeArrayList();
			}
		}
	}
}
