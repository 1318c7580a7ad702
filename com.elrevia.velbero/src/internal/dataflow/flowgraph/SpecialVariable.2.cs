using Var = com.elrevia.velbero.@internal.dataflow.flowgraph.Var;
using java.io;
using java.lang;
namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
	
	/**
	* An object to represent a variables not belonging to user program scope
	* such as global set(constants) that could appear as operands
	* of expressions.
	*
	*/
	public class SpecialVariable:Var
	{
		/// <summary>
		/// The kind is supplied by the creator instead of being a fixed code, so different special
		/// variables can report different kinds.
		/// </summary>
		public override int getVariableKind()
		{
			return (varKind);
		}
		
		/// <summary>
		/// Treating the value as unknown keeps the analysis conservative.
		/// </summary>
		public override bool isConstant()
		{
			//A toolkit might be provided which returns specific constants
			//and has specific semantics.  For safety, assume the worst.
			return false;
		}
		
		/// <summary>
		/// Special variables are never treated as temporaries.
		/// </summary>
		public override bool isTemp()
		{
			return false;
		}
		
		/**  Represents unknown user functions consants etc...
		*/
		public SpecialVariable(int type, int varKind, int idx)
		:base(type, idx)
		{
			this.varKind = varKind;
		}
		
		public override void  printBrief(java.io.PrintStream @out)
		{
			@out.print("Special variable(kind=" + getVariableKind() + ")");
		}

        /* fields */
        /**
        * The kind of this non-user variable.
        */
        private int varKind;
	}
}
