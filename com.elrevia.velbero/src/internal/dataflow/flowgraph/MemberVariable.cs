/*
 * A user variable for a class member reference, always of kind 7, which is the same value it
 * passes to the base constructor.
 */
using System;

namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
    
    public class MemberVariable : UserVariable
    {
        public MemberVariable(int type, System.String nameValue, com.elrevia.velbero.apt.AptVariable var, int idx) : base(type, nameValue, 7, var, idx)
        {
        }
        
        public override int getVariableKind()
        {
            return 7;
        }
        
        public override System.String printBrief()
        {
            return new System.Text.StringBuilder().Append("User Class member variable reference ").Append(name).ToString();
        }
    }
}
