/*
 * A kind 1 temporary that holds the value computed by one tuple. It counts as constant only when
 * that tuple's tree object is an AptExpression that is itself constant. Marking it used marks the
 * source tuple too.
 */
using com.elrevia.velbero.@internal.apt;
using com.elrevia.velbero.@internal.dataflow.tuples;

namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
    
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/flowgraph/ITempVariable;")]
    public class TempVariable : Var, com.elrevia.velbero.dataflow.flowgraph.ITempVariable
    {
        private Tuple tuple;
        private bool usedAsOperand;
        
        public TempVariable(int type, Tuple source, int idx) : base(type, idx)
        {
            tuple = source;
            usedAsOperand = false;
        }
        
        public override int getVariableKind()
        {
            return 1;
        }
        
        public override bool isTemp()
        {
            return true;
        }
        
        public override bool isConstant()
        {
            // No source tuple, or a tree object that is missing or not an expression, means the
            // temporary is not constant.
            if (tuple == null)
            {
                return false;
            }
            com.elrevia.velbero.apt.AptObject expr = tuple.getAptObject();
            if (expr == null || !(expr is com.elrevia.velbero.apt.AptExpression))
            {
                return false;
            }
            return ((com.elrevia.velbero.apt.AptExpression) expr).isConstant();
        }
        
        [com.ms.vjsharp.cor.JavaFlags(17)]
        public com.elrevia.velbero.dataflow.flowgraph.ITuple sourceTuple()
        {
            return tuple;
        }
        
        public override System.String printBrief()
        {
            return new System.Text.StringBuilder().Append("Temporary for tuple ").Append(tuple.getTupleId()).Append(" used = ").Append(usedAsOperand?"true":"false").ToString();
        }
        
        public virtual bool used()
        {
            return usedAsOperand;
        }
        
        public virtual void  markAsUsed()
        {
            // Sets both this flag and the tuple's own mark, so tuple must not be null here;
            // printBrief also reads tuple without a check.
            usedAsOperand = true;
            tuple.setAsUsed();
        }
    }
}
