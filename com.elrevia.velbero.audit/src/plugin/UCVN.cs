/*
 * Reports variables with one-character names unless the name is on an allow list for the
 * variable's type. setParameters builds these lists from the "name-list" parameter. Each child
 * string parameter is keyed by its id, and its value is split into allowed names. visitVariable
 * then looks up the variable's type name, falling back to the "pointer" entry for pointer types.
 * It reports the name together with the allowed names for that type.
 */
namespace com.elrevia.velbero.audit.plugin
{
	
	using AptVariable = com.elrevia.velbero.apt.AptVariable;
	using IListParameter = com.elrevia.velbero.core.IListParameter;
	using IParameter = com.elrevia.velbero.core.IParameter;
	using IParameterRegistry = com.elrevia.velbero.core.IParameterRegistry;
	using IStringParameter = com.elrevia.velbero.core.IStringParameter;
	using AuditRuleImpl = com.elrevia.velbero.audit.impl.AuditRuleImpl;
	public class UCVN : AuditRuleImpl
	{
	    /// <summary>
	    /// Maps a type name to a Hashtable used as a set of allowed names, each stored with itself
	    /// as both key and value.
	    /// </summary>
	    private System.Collections.Hashtable allowed;

	    public UCVN():base(4)
	    {
	        allowed = new System.Collections.Hashtable();
	    }

	    public override void  setParameters(IParameterRegistry registry)
	    {
	        IListParameter lp = (IListParameter) registry.getParameter("name-list", 5);
	        if (lp != null)
	        {
	            IParameter[] lparr = lp.getParameters(false);
	            for (int i = 0; i < lparr.Length; i++)
	            {
	                // Only children of type 2 are read as strings, and the "severity" child is
	                // never used as a type key.
	                if (lparr[i].getType() == 2 && !lparr[i].getId().Equals("severity"))
	                {
	                    System.String key = lparr[i].getId();
	                    System.Collections.Hashtable h = (System.Collections.Hashtable) allowed[key];
	                    // Repeated ids share one set, so their names are merged rather than
	                    // replaced.
	                    if (h == null)
	                    {
	                        h = new System.Collections.Hashtable();
	                        allowed[key] = h;
	                    }
	                    System.String s = ((IStringParameter) lparr[i]).getValue();
                        // Every comma and every space is a delimiter and empty tokens are dropped,
                        // so "i, j" yields "i" and "j".
                        java.util.StringTokenizer st = new java.util.StringTokenizer(s, ", ");
                        while (st.hasMoreTokens())
                        {
                            System.String token = st.nextToken();
                            h[token] = token;
                        }
	                }
	            }
	        }
	    }

	    public override void  visitVariable(AptVariable var)
	    {
	        if (var.getName().Length == 1)
	        {
	            System.Collections.Hashtable h = (System.Collections.Hashtable) allowed[var.getType().getTypeName(var.getLanguage())];
	            if (h == null && var.getType().isPointer())
	                h = (System.Collections.Hashtable) allowed["pointer"];
	            // Example: with "int" mapped to {i, j}, an int named k is reported with the
	            // allowed names i and j, while a type with no entry is reported with a null list.
	            if (h == null || !h.ContainsKey(var.getName()))
	            {
	                System.Object[] ss = null;
	                if (h != null)
	                {
                        ss = new System.Object[h.Values.Count];
                        System.Collections.IEnumerator i = h.Values.GetEnumerator();
	                    int j = 0;
	                    while (i.MoveNext())
	                        ss[j++] = i.Current;
	                }
	                message(var, "AuditUCVN.1", new System.Object[]{var.getName(), var.getType().getTypeName(var.getLanguage()), ss});
	            }
	        }
	    }
	}
}
