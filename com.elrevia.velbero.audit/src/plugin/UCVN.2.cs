using System;
using com.ms.vjsharp.lang;
using AptDeclaration = com.elrevia.velbero.apt.AptDeclaration;
using AptModifier = com.elrevia.velbero.apt.AptModifier;
using AptObject = com.elrevia.velbero.apt.AptObject;
using AptPosition = com.elrevia.velbero.apt.AptPosition;
using AptVariable = com.elrevia.velbero.apt.AptVariable;
using IAuditMessage = com.elrevia.velbero.core.plugin.audit.IAuditMessage;
using IParameter = com.elrevia.velbero.core.IParameter;
using IParameterRegistry = com.elrevia.velbero.core.IParameterRegistry;
using IListParameter = com.elrevia.velbero.core.IListParameter;
using IStringParameter = com.elrevia.velbero.core.IStringParameter;
using ESAutoFix = com.elrevia.velbero.@internal.core.plugin.audit.ESAutoFix;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary> 
	/// Use conventional variable names. 
	/// An audit rule for one-character variable names that are not among the
	/// conventional names configured for their type.
	/// </summary>
	public class UCVN : AuditRule
	{
		/// <summary>
		/// Maps a type name to the set of one-character names accepted for variables of that type;
		/// filled only by setParameters.
		/// </summary>
		private java.util.HashMap allowed;

		public UCVN() : 
				base(AuditRule.VARIABLE)
		{
			allowed = new java.util.HashMap();
		}

		/// <summary> 
		/// Called by the model to set the internal parameters of this audit rule.
		/// </summary>
        public override void setParameters(IParameterRegistry registry)
        {
            // A missing "name-list" leaves the map empty, so every one-character variable is then
            // reported.
            IListParameter lst = (IListParameter)registry.getParameter("name-list", IParameter.LIST);
            if (lst != null)
            {
                IParameter[] parameters = lst.getParameters();
                for (int n = 0; n < parameters.Length; n++)
                {
                    if (parameters[n].getType() != IParameter.STRING)
                        continue;
                    // The "severity" entry shares the list with the type entries and must not be
                    // read as a type name.
                    if (StringImpl.equals(parameters[n].getId(), "severity"))
                        continue;
                    String typename = parameters[n].getId();
                    // Reuses an existing set, so a type listed twice gets the union of both name
                    // lists.
                    java.util.HashSet typenames = (java.util.HashSet)allowed.get(typename);
                    if (typenames == null)
                    {
                        typenames = new java.util.HashSet();
                        allowed.put(typename, typenames);
                    }
                    // Commas and spaces both separate names, so "i, j,k" yields i, j and k; empty
                    // tokens never appear.
                    java.util.StringTokenizer st = new java.util.StringTokenizer(((IStringParameter)parameters[n]).getValue(), ", ");
                    while (st.hasMoreTokens())
                        typenames.add(st.nextToken());
                }
            }
        }

        /// <summary> This method is called when a variable declaration 
        /// is found to see if its one-character name is among the 
        /// conventional names for its type.  
        /// </summary>
        /// <param name="var">Parsed code of the variable declaration</param>
        public override void visitVariable(AptVariable var)
        {
            // Only one-character names are checked; longer and empty names pass without a message.
            if (StringImpl.length(var.getName()) != 1)
                return;
            java.util.HashSet typenames = (java.util.HashSet)allowed.get(var.getType().getTypeName());
            if (typenames != null && typenames.contains(var.getName()))
                return;
            // The third value is null when the type has no configured names, which
            // getExplainMessage uses to pick its text.
            message(var, "AuditUCVN.1", new Object[] { var.getName(), var.getType().getTypeName(), 
                typenames == null ? null : typenames.toArray() });
        }
        public override String getExplainMessage(String messageId, Object[] values)
        {
            // A non-null list of allowed names selects the explanation that lists them; without
            // one the generic text is used.
            String id = values[2] != null ? "UCVN_2" : "UCVN_1";
            return base.getExplainMessage(id, messageId, values);
        }
	}
}
