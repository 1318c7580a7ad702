/*
 * Builds one dependency node per statement, indexed by the statement's position. It answers which
 * variables a position reads or writes, and finds the nearest later or earlier position that
 * writes a given variable. Each search passes the variable and its derived class details to the
 * node's mayBeDefined and stops at the first node that answers true.
 */
namespace com.elrevia.velbero.audit.dc
{
	using AptAssignmentExpression = com.elrevia.velbero.apt.AptAssignmentExpression;
	using AptArrayAccessExpression = com.elrevia.velbero.apt.AptArrayAccessExpression;
	using AptBinaryExpression = com.elrevia.velbero.apt.AptBinaryExpression;
	using AptClass = com.elrevia.velbero.apt.AptClass;
	using AptMethod = com.elrevia.velbero.apt.AptMethod;
	using AptObject = com.elrevia.velbero.apt.AptObject;
	using AptStatement = com.elrevia.velbero.apt.AptStatement;
	using AptType = com.elrevia.velbero.apt.AptType;
	using AptUnaryExpression = com.elrevia.velbero.apt.AptUnaryExpression;
	using AptVariable = com.elrevia.velbero.apt.AptVariable;
	using AptVariableAccessExpression = com.elrevia.velbero.apt.AptVariableAccessExpression;
	
	public class APTDAG
	{
		private APTDAGNode[] nodes;
		
		public APTDAG(AptStatement[] stmts)
		{
			int i;
			nodes = new APTDAGNode[stmts.Length];
			for (i = 0; i < stmts.Length; i++)
				nodes[i] = new APTDAGNode(stmts[i]);
		}
		
		public virtual AptStatement getStatement(int n)
		{
			return nodes[n].getStatement();
		}
		
		public virtual AptVariable[] getUsed(int n)
		{
			return nodes[n].getUsed();
		}
		
		public virtual AptVariable[] getDefined(int n)
		{
			return nodes[n].getDefined();
		}
		
		public virtual int findDefinitionNext(int n, AptVariable v)
		{
			bool varIsLocal = isLocal(v);
			AptClass varTopType = getTopType(v);
			AptClass varType = getVarTopType(v);
			// Scans forward from the position after n. With v written at positions 1 and 4, a call
			// at 1 gives 4 and a call at 4 gives -1.
			for (int node = n + 1; node < nodes.Length; node++)
			{
				if (nodes[node].mayBeDefined(v, varIsLocal, varTopType, varType))
					return node;
			}
			return - 1;
		}
		
		public virtual int findDefinitionPrev(int n, AptVariable v)
		{
			bool varIsLocal = isLocal(v);
			AptClass varTopType = getTopType(v);
			AptClass varType = getVarTopType(v);
			for (int node = n - 1; node >= 0; node--)
			{
				if (nodes[node].mayBeDefined(v, varIsLocal, varTopType, varType))
					return node;
			}
			return - 1;
		}
		
		/// <summary>
		/// Climbs the declaring-class chain to the outermost class. A non-class object starts from
		/// its own declaring class, so null comes back when that is null.
		/// </summary>
		public static AptClass getTopType(AptObject apt)
		{
			AptClass res, next;
			if (apt is AptClass)
				res = (AptClass) apt;
			else
				res = apt.getDeclaringClass();
			for (next = res; next != null; next = next.getDeclaringClass())
				res = next;
			return res;
		}
		
		/// <summary>
		/// True only for a variable that is no object field and whose type reports isBuitlinType, as a
		/// local or parameter of type int, which no call can write; any other variable gives false.
		/// </summary>
		private bool isLocal(AptVariable v)
		{
			if (v.isObjectField())
				return false;
			return v.getType().isBuitlinType();
		}
		
		private AptClass getVarTopType(AptVariable v)
		{
			AptClass type = v.getType().getReferencedClass();
			if (type != null)
				return getTopType(type);
			else
				return null;
		}
	}
}
