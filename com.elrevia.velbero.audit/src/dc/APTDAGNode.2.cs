namespace com.elrevia.velbero.audit.dc
{
    using AptAssignmentExpression = com.elrevia.velbero.apt.AptAssignmentExpression;
    using AptArrayAccessExpression = com.elrevia.velbero.apt.AptArrayAccessExpression;
    using AptClass = com.elrevia.velbero.apt.AptClass;
    using AptExpression = com.elrevia.velbero.apt.AptExpression;
    using AptMethod = com.elrevia.velbero.apt.AptMethod;
    using AptMethodCallExpression = com.elrevia.velbero.apt.AptMethodCallExpression;
    using AptObject = com.elrevia.velbero.apt.AptObject;
    using AptObjectCreationExpression = com.elrevia.velbero.apt.AptObjectCreationExpression;
    using AptStatement = com.elrevia.velbero.apt.AptStatement;
    using AptVariable = com.elrevia.velbero.apt.AptVariable;
    using AptVariableAccessExpression = com.elrevia.velbero.apt.AptVariableAccessExpression;
    
    /// <summary> A Node in a DataDependenceGraph.
    /// 
    /// This node is composed mainly, after some calculations are made on it, by a
    /// HashSet of all used variables and a HashSet of all defined variables
    /// by the AptStatement stored in this node, and also the information of wether
    /// the statement also might have side-effects ie have method calls of methods
    /// that have side-effects.
    /// </summary>
    public class APTDAGNode
    {
        // Kind codes of the expressions that are handled specially
        private const int KIND_ARRAY_ACCESS = 28;
        /// <summary>
        /// Kind code of a plain assignment; every other assignment kind also reads its left
        /// operand.
        /// </summary>
        private const int KIND_ASSIGN = 29;
        /// <summary>
        /// Kinds 85 through 88 inclusive form one range of increment and decrement operators.
        /// </summary>
        private const int KIND_INCDEC_FIRST = 85;
        private const int KIND_INCDEC_LAST = 88;
        
        /// <summary>   Retrieves the statement associated this graph node.
        /// 
        /// </summary>
        /// <returns>   the statement
        /// 
        /// </returns>
        public virtual AptStatement getStatement()
        {
            return stmt;
        }
        /// <summary>   Retrieves the array of all variables used by this node's statement.
        /// 
        /// </summary>
        /// <returns>   variables used by this node's statement
        /// 
        /// </returns>
        public virtual AptVariable[] getUsed()
        {
            // Returns a fresh array each time, in the order the statement first meets the
            // variables, so two statements of one form list them alike.
            return (AptVariable[]) used.toArray(new AptVariable[used.size()]);
        }
        /// <summary>   Retrieves the array of all variables defined by this node's statement.
        /// 
        /// </summary>
        /// <returns>   variables defined by this node's statement
        /// 
        /// </returns>
        public virtual AptVariable[] getDefined()
        {
            // Same as getUsed: a new array in the order the variables are first met.
            return (AptVariable[]) defined.toArray(new AptVariable[defined.size()]);
        }
        /// <summary>   A HashSet, containing all variables that is defined by this node's
        /// statement 
        /// </summary>
        private java.util.HashSet defined;
        
        /// <summary>   A HashSet, containing all variables that is used by this node's
        /// statement
        /// </summary>
        private java.util.HashSet used;
        
        /// <summary>   Is true if the statement in this node, or any of its sub-statements,
        /// may contain a method call to a method that has side effects.
        /// </summary>
        private bool sideEffect;
        
        /// <summary>   The statement associated with this DataDependenceGraph node
        /// </summary>
        private AptStatement stmt;

        /// <summary>   A HashSet of the classes whose variables are defined.
        /// </summary>
        private java.util.HashSet definedTypes;

        /// <summary>   Initializes an empty DataDependenceGraph node.
        /// </summary>
        public APTDAGNode()
        {
            used = new java.util.LinkedHashSet();
            defined = new java.util.LinkedHashSet();
            definedTypes = new java.util.HashSet();
        }

        /// <summary>   Initializes this DataDependenceGraph node with the specified
        /// AptStatement
        /// </summary>
        /// <param name="stmt"> the statement
        /// 
        /// </param>
        public APTDAGNode(AptStatement stmt)
        {
            used = new java.util.LinkedHashSet();
            defined = new java.util.LinkedHashSet();
            definedTypes = new java.util.HashSet();
            
            this.stmt = stmt;
            // The root statement counts as read and not written; writes are found only inside
            // assignments and increment or decrement operators.
            collectEffectInfo(stmt, true, false);
        }
        
        /// <summary>   Retrieves true if the statement in this node, or any of its
        /// sub statements, may contain a method call to a method that has side effects.
        /// </summary>
        /// <returns>   true if the statement in this node, or any of its sub statements,
        /// may contain a method call to a method that has side effects, false
        /// otherwise
        /// </returns>
        virtual public bool hasSideEffects()
        {
            return sideEffect;
        }
        
        /// <summary>   Returns true if this node uses the specified variable. </summary>
        /// <param name="var">  the variable
        /// 
        /// </param>
        /// <returns>   true if this node uses the variable, false otherwise
        /// </returns>
        public virtual bool isUsed(AptVariable var)
        {
            return used.contains(var);
        }
        
        /// <summary>   Returns true if this node defines the specified variable. </summary>
        /// <param name="var">  the variable
        /// 
        /// </param>
        /// <returns>   true if this node defines the variable, false otherwise
        /// </returns>
        public virtual bool isDefined(AptVariable var)
        {
            return defined.contains(var);
        }
        
        /// <summary>   Checks if the nodes are parallel.
        /// 
        /// If either node has side-effects they cannot be parallel. Otherwise
        /// the following must hold true: no variable may be defined in either node
        /// and used in the other, and vice versa.
        /// </summary>
        /// <param name="node"> the node to test parallelity with
        /// 
        /// </param>
        /// <returns>   true if the nodes are parallel, false otherwise
        /// </returns>
        public virtual bool isParallel(APTDAGNode node)
        {
            // An unknown or side-effecting call may touch anything, so parallelism is refused
            // without looking at the variable sets.
            if (sideEffect || node.sideEffect)
                return false;
            
            // A write in this node that the other node reads or writes would make the result depend on their
            // order.
            java.util.Iterator iter = defined.iterator();
            
            while (iter.hasNext())
            {
                AptVariable v = (AptVariable) iter.next();
                if (node.isUsed(v) || node.isDefined(v))
                    return false;
            }
            
            // A read in this node of a variable the other node writes is the reverse conflict.
            iter = used.iterator();
            
            while (iter.hasNext())
                if (node.isDefined((AptVariable) iter.next()))
                    return false;
            return true;
        }
        
        /// <summary>   Performs a union operation with the specified node.
        /// 
        /// This means that this node will have all it variables in
        /// defined, used and all variables in the specified nodes defined and used.
        /// The same applies for the method calls info.
        /// </summary>
        /// <param name="node"> the node to make a union with
        /// </param>
        public virtual void  union(APTDAGNode node)
        {
            // The merged node is conservative: it has a side effect if either node has one.
            sideEffect |= node.sideEffect;
            defined.addAll(node.defined);
            used.addAll(node.used);
            definedTypes.addAll(node.definedTypes);
        }
        
        /// <summary>   Tests wheter this node might define the specified variable.
        /// 
        /// This is a necessary to avoid overly conservative results from the
        /// dependence analysis by first performing a simple test for locality.
        /// 
        /// </summary>
        /// <param name="v">        the variable to test
        /// </param>
        /// <param name="isLocal">  if returning true and this variable can be local
        /// </param>
        /// <param name="topType">  the highest object instane in which the variables resides
        /// </param>
        /// <param name="varType">  if variable points to an instance, the type
        /// </param>
        public virtual bool mayBeDefined(AptVariable v, bool isLocal, AptClass topType, AptClass varType)
        {
            // A direct definition always counts, whatever the locality or type arguments say.
            if (isDefined(v))
                return true;
            
            // If a variable is not local and we have side-effects.
            if (!isLocal && hasSideEffects() && definedTypes != null)
            {
                java.util.Iterator iter = definedTypes.iterator();
                while (iter.hasNext())
                {
                    AptClass definedType = ((AptClass) iter.next());
                    // Related types in either direction are treated as possibly aliasing, so a
                    // side-effecting node may write a field of that class.
                    if (topType.isDerivedFrom(definedType) || definedType.isDerivedFrom(topType))
                        return true;
                    
                    // If the variable may point to an instance of the same type as the locally 
                    // defined variable.
                    if (varType != null)
                        if (varType.isDerivedFrom(definedType) || definedType.isDerivedFrom(varType))
                            return true;
                }
            }
            return false;
        }
        
        /// <summary>   Records the use of variable(s) and possibly a method call by the
        /// specified statement.  Recursivly calls iteself with children of the specified
        /// statement.
        /// 
        /// </summary>
        /// <param name="apt">      the statement
        /// </param>
        /// <param name="read">     specifies wether apt needs variables defined earlier
        /// </param>
        /// <param name="write">    specifies wether apt defines variables
        /// </param>
        private void  collectEffectInfo(AptObject apt, bool read, bool write)
        {
            // The node itself is recorded first, then its children, with read and write flags set
            // by the kind of node.
            collectInfo(apt, read, write);

            if (apt is AptAssignmentExpression)
            {
                AptAssignmentExpression stmt = (AptAssignmentExpression) apt;

                // Any assignment but a plain one also reads its left operand.
                bool eclipseWorkAround = stmt.getKind() == KIND_ASSIGN?false:true;

                // The left operand is written; the right operand is only read.
                collectEffectInfo(stmt.getLeftOperand(), eclipseWorkAround, true);
                collectEffectInfo(stmt.getRightOperand(), true, false);
            }
            
            // If e1 is a[e2], evaluates e1, then evaluates e2, and finally gets the
            // element.
            else if (apt.getKind() == KIND_ARRAY_ACCESS)
            {
                AptArrayAccessExpression stmt = (AptArrayAccessExpression) apt;
                // The write flag passes to the base only, so a[i] = v marks the array as defined;
                // the index is always only read.
                collectEffectInfo(stmt.getBase(), true, write);
                collectEffectInfo(stmt.getIndex(), true, false);
            }
            // e++, e--, ++e and --e both read and write their operand.
            else if (apt.getKind() >= KIND_INCDEC_FIRST && apt.getKind() <= KIND_INCDEC_LAST)
            {
                AptObject[] operands = apt.getChildren();
                for (int i = 0; i < operands.Length; i++)
                    collectEffectInfo(operands[i], true, true);
            }
            else
            {
                // Recursivly call this method to check for children.
                AptObject[] objs = apt.getChildren();
                for (int i = 0; i < objs.Length; i++)
                    collectEffectInfo(objs[i], true, false);
            }
        }
        
        /// <summary>   Records the use of variable(s) and possibly a method call by the
        /// specified statement.
        /// </summary>
        /// <param name="apt">      the statement
        /// </param>
        /// <param name="read">     specifies wether apt needs variables defined earlier
        /// </param>
        /// <param name="write">    specifies wether apt defines variables
        /// </param>
        public virtual void  collectInfo(AptObject apt, bool read, bool write)
        {
            // 1. If op is a simple variable, 
            if (apt is AptVariable)
            {
                // A declared variable is defined.
                calculateDefinedTypes((AptVariable) apt);
            }
            else if (apt is AptVariableAccessExpression)
            {
                AptVariableAccessExpression stmt = (AptVariableAccessExpression) apt;
                // An access that resolves to no variable gives null and is ignored by
                // calculateEffectInfo.
                calculateEffectInfo(((AptExpression) stmt).getReferencedVariable(), read, write);
            }
            else if (apt is AptMethodCallExpression || apt is AptObjectCreationExpression)
            {
                // Method calls and object creations only affect the side-effect flag, not the
                // variable sets.
                calculateEffectInfo((AptExpression) apt);
            }
        }
        
        /// <summary>   Records a variable read or written by this statement.
        /// </summary>
        /// <param name="v">    the variable to calculate
        /// </param>
        /// <param name="read"> if true the variable is being read
        /// </param>
        /// <param name="write">if true the variable is being written to
        /// </param>
        private void  calculateEffectInfo(AptVariable v, bool read, bool write)
        {
            // A null variable records nothing; the flags may both be true, as for increments,
            // putting v into both sets.
            if (v != null)
            {
                if (read)
                    calculateUsedTypes(v);
                if (write)
                    calculateDefinedTypes(v);
            }
        }
        
        /// <summary>   Records the side-effect information of a method call or object
        /// creation by this statement.
        /// </summary>
        /// <param name="expr"> the method call statement to calculate
        /// </param>
        private void  calculateEffectInfo(AptExpression expr)
        {
            // The referenced declaration is cast to AptMethod, so it must be a method or null;
            // anything else throws.
            AptMethod m = (AptMethod) expr.getReferencedDeclaration();
            if (m != null)
            {
                // |= keeps a side effect found earlier in the statement; one call without a side
                // effect cannot clear it.
                sideEffect |= m.hasSideEffect();
            }
            else
            {
                // No known method was called, so side-effects are assumed.
                sideEffect = true;
            }
        }
        
        /// <summary>   Records a variable this statement uses. </summary>
        /// <param name="v">    the variable to calculate
        /// </param>
        private void  calculateUsedTypes(AptVariable v)
        {
            used.add(v);
        }
        
        /// <summary>   Records a variable this statement defines, and its outermost class. </summary>
        /// <param name="v">    the variable to calculate
        /// </param>
        private void  calculateDefinedTypes(AptVariable v)
        {
            // The sets hold each variable once; repeated writes to it within one statement leave
            // defined unchanged.
            defined.add(v);
            definedTypes.add(APTDAG.getTopType(v));
        }
    }
}
