/*
 * A named variable from the analysed code, tied to its AptVariable declaration, with a kind
 * supplied by the caller; the subclasses fix the kind at 7 for members and 3 for parameters. It is
 * never constant and never temporary.
 */
using System;
using com.elrevia.velbero.dataflow.flowgraph;

namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
    
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/flowgraph/IUserVariable;")]
    public class UserVariable : Var, com.elrevia.velbero.dataflow.flowgraph.IUserVariable
    {
        public const int LOCAL = com.elrevia.velbero.dataflow.flowgraph.IVar_Fields.LOCAL;
        public const int PARAMETER = com.elrevia.velbero.dataflow.flowgraph.IVar_Fields.PARAMETER;
        /// <summary> Domain kinds of the shared pseudo-values every value table starts with. </summary>
        public const int DOMAIN_NORMAL = 0;
        public const int DOMAIN_PSEUDO_VALUE = 1;
        public const System.String RESULT_NAME = "\u00ee\u00ee\u00eeResult\u00ee\u00ee\u00ee";
        private static int nextPseudoIndex;
        private int domainKind;

        /// <summary>
        /// A shared pseudo-value of external kind; they are made once, in the order every value
        /// table adds them, so each takes the slot it will hold in every table.
        /// </summary>
        public UserVariable(int type, System.String nameValue, int domainKind) : this(type, nameValue, com.elrevia.velbero.dataflow.flowgraph.IVar_Fields.EXTERNAL, null, nextPseudoIndex++)
        {
            this.domainKind = domainKind;
        }

        public virtual int getDomainKind()
        {
            return domainKind;
        }

        public com.elrevia.velbero.apt.AptVariable var;
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public System.String name;
        private int variableKind;
        
        public override System.String getName()
        {
            return name;
        }
        
        public override int getVariableKind()
        {
            return variableKind;
        }
        
        public override bool isConstant()
        {
            return false;
        }
        
        public override bool isTemp()
        {
            return false;
        }
        
        /// <summary>
        /// The declaration itself serves as the key, so two UserVariable objects for the same
        /// declaration share a key.
        /// </summary>
        public virtual System.Object getKey()
        {
            return var;
        }
        
        public override com.elrevia.velbero.apt.AptVariable getVariable()
        {
            return var;
        }
        
        /// <summary>
        /// Stores the name, declaration and kind as given; none of them is checked for null.
        /// </summary>
        public UserVariable(int type, System.String nameValue, int varKind, com.elrevia.velbero.apt.AptVariable var, int idx) : base(type, idx)
        {
            name = nameValue;
            this.var = var;
            variableKind = varKind;
        }
        
        public override System.String printBrief()
        {
            return new System.Text.StringBuilder().Append("User variable(kind=").Append(getVariableKind()).Append(") ").Append(name).ToString();
        }
    }
}
