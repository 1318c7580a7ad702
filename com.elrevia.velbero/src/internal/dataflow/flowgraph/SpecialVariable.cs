/*
 * A variable whose kind is chosen by the caller and that has no name or declaration; it is never
 * constant and never temporary.
 */
using System;

namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
    
    public class SpecialVariable : Var
    {
        public const int THIS = com.elrevia.velbero.dataflow.flowgraph.IVar_Fields.THIS;
        public const int SUPER = com.elrevia.velbero.dataflow.flowgraph.IVar_Fields.SUPER;
        public const int THIS_TYPE = com.elrevia.velbero.@internal.dataflow.values.ValueType.OBJECT;
        public const int SUPER_TYPE = com.elrevia.velbero.@internal.dataflow.values.ValueType.OBJECT;

        private int variableKind;
        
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
        /// The kind is stored as given and shown by printBrief; no range is checked.
        /// </summary>
        public SpecialVariable(int type, int varKind, int idx) : base(type, idx)
        {
            variableKind = varKind;
        }
        
        public override System.String printBrief()
        {
            return new System.Text.StringBuilder().Append("Special variable(kind=").Append(getVariableKind()).Append(")").ToString();
        }
    }
}
