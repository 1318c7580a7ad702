/*
 * A user variable for a method parameter, carrying its parameter number along with the fixed kind
 * ParameterVariableKind.
 */
using System;
using com.elrevia.velbero.apt;
using Var = com.elrevia.velbero.@internal.dataflow.flowgraph.Var;
using UserVariable = com.elrevia.velbero.@internal.dataflow.flowgraph.UserVariable;
namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
	
	/** An object to represent a User Parameter Variable
	*/
	public class ParameterVariable:UserVariable
	{
		
		virtual public int getNumber()
		{
			return paramNo;
		}
		
		// Constructor
		public ParameterVariable(int type, System.String nameValue, AptVariable var, int idx, int pNoVal)
			: base(type, nameValue, ParameterVariableKind, var, idx)
		{
			paramNo = pNoVal;
		}
		
		/// <summary>
		/// Parameter number supplied by the caller and returned by getNumber.
		/// </summary>
		private int paramNo;

		private const int ParameterVariableKind = 3;
	}
}
