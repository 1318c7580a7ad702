/*
 * Wraps a declared program variable as a flow-graph entry: the name, kind and declared variable
 * given to the constructor are returned unchanged, while the value type and table index are stored
 * by Var.
 */
using System;
using com.elrevia.velbero.apt;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
public  class UserVariable : com.elrevia.velbero.@internal.dataflow.flowgraph.Var, com.elrevia.velbero.dataflow.flowgraph.IUserVariable
{
	public com.elrevia.velbero.apt.AptVariable var;
	public System.String name;
	private int varKind;
	public override System.String getName()
	
	{
		return name;
	}
	
	public override int getVariableKind()
	
	{
		return varKind;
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
	/// The declared variable doubles as the lookup key; ValueTable.findUserVariable compares it by
	/// reference, and Var's domain methods cast it back to AptVariable.
	/// </summary>
	public virtual object getKey()
	
	{
		return var;
	}
	
	public override com.elrevia.velbero.apt.AptVariable getVariable()
	
	{
		return var;
	}
	
	public UserVariable(int type, System.String nameValue, int varKind, com.elrevia.velbero.apt.AptVariable var, int idx)
            : base(type, idx)
	
	{
        this.name = nameValue;
        this.var = var;
        this.varKind = varKind;
	}
	
	public override void  printBrief(java.io.PrintStream out_Renamed)
	
	{
		out_Renamed.print("User variable(kind=" + getVariableKind() + ") " + name);
	}
}
}
