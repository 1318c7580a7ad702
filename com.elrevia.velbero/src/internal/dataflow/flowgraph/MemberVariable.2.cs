/*
 * A user variable for a class member, whose kind is fixed to MemberVariableKind both in the base
 * constructor and in getVariableKind.
 */
using System;
using com.elrevia.velbero.apt;
using Var = com.elrevia.velbero.@internal.dataflow.flowgraph.Var;
using UserVariable = com.elrevia.velbero.@internal.dataflow.flowgraph.UserVariable;
using java.io;
using java.lang;
namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{

	/** An object to represent a User Class member variable
	*/
	public class MemberVariable:UserVariable
	{
		public override int getVariableKind()
		{
			return MemberVariableKind;
		}
		
		// Constructor
		public MemberVariable(int type, System.String nameValue, AptVariable var, int idx)
			: base(type, nameValue, MemberVariableKind, var, idx)
		{
		}
		
		public override void  printBrief(java.io.PrintStream @out)
		{
			@out.print("User Class member variable reference " + name);
		}

		/// <summary>
		/// Value passed to the base constructor and returned by getVariableKind.
		/// </summary>
		private const int MemberVariableKind = 7;
	}
}
