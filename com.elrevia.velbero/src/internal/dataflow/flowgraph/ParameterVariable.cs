/*
 * A kind 3 user variable for a method parameter that also keeps its parameter number, given at
 * construction and read by getNumber.
 */
using System;

namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
    
    public class ParameterVariable : UserVariable
    {
        private int pNo;
        
        public ParameterVariable(int type, System.String nameValue, com.elrevia.velbero.apt.AptVariable var, int idx, int pNoVal) : base(type, nameValue, 3, var, idx)
        {
            pNo = pNoVal;
        }
        
        public virtual int getNumber()
        {
            return pNo;
        }
    }
}
