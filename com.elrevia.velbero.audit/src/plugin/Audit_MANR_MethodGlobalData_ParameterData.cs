/*
 * Per-parameter record of where callers pass null, where the parameter is dereferenced, and which
 * callee parameters it is forwarded to.
 */
using com.elrevia.velbero.util;
namespace com.elrevia.velbero.audit.plugin
{
	public partial class MANR
	{
		public partial class MethodGlobalData
		{
			public class ParameterData
			{
				public SafeArrayList passedTo;
				public SafeArrayList dereferenced;
				public SafeArrayList nullPassedFrom;
				public bool visited;

				/// <summary>
				/// True when this parameter is dereferenced here or in any parameter reachable
				/// through passedTo, with no depth limit. visited marks the current path, so a
				/// cycle such as a parameter forwarded back to itself answers false instead of
				/// recursing forever; the flag is reset before each return.
				/// </summary>
				public virtual bool isDereferenced()
				{
					if (this.visited)
					{
						return false;
					}
					if (this.dereferenced.size() != 0)
					{
						return true;
					}
					this.visited = true;
					int i = 0;
					int num = this.passedTo.size();
					while (i < num)
					{
						MethodGlobalData.PassedToMethod passedToMethod = (MethodGlobalData.PassedToMethod)this.passedTo.get(i);
						if (passedToMethod.called.@params.Length > passedToMethod.pos && passedToMethod.called.@params[passedToMethod.pos].isDereferenced())
						{
							this.visited = false;
							return true;
						}
						i++;
					}
					this.visited = false;
					return false;
				}

				public ParameterData()
				{
					this.passedTo = new SafeArrayList();
					this.nullPassedFrom = new SafeArrayList();
					this.dereferenced = new SafeArrayList();
				}
			}
		}
	}
}
