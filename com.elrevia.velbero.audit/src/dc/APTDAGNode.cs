/*
 * Records, for one statement, which variables it reads, which it writes and whether it may have
 * side effects, by walking the statement tree once in the constructor. The walk carries a read
 * flag and a write flag down each branch. collectInfo turns each variable access it meets into
 * used or defined entries, while method calls and object creations feed the side-effect flag. The
 * results serve isParallel, union and the position searches over a statement list.
 */
using System;

namespace com.elrevia.velbero.audit.dc
{
	using AptAssignmentExpression = com.elrevia.velbero.apt.AptAssignmentExpression;
	using AptArrayAccessExpression = com.elrevia.velbero.apt.AptArrayAccessExpression;
	using AptClass = com.elrevia.velbero.apt.AptClass;
	using AptExpression = com.elrevia.velbero.apt.AptExpression;
	using AptMethod = com.elrevia.velbero.apt.AptMethod;
	using AptObject = com.elrevia.velbero.apt.AptObject;
	using AptStatement = com.elrevia.velbero.apt.AptStatement;
	using AptType = com.elrevia.velbero.apt.AptType;
	using AptUnaryExpression = com.elrevia.velbero.apt.AptUnaryExpression;
	using AptVariable = com.elrevia.velbero.apt.AptVariable;
	using AptVariableAccessExpression = com.elrevia.velbero.apt.AptVariableAccessExpression;

	public class APTDAGNode
	{
		private const int ARRAY_ACCESS_KIND = 102;
		private const int ASSIGNMENT_KIND = 103;
		private const int FIRST_INCREMENT_DECREMENT_KIND = 150;
		private const int LAST_INCREMENT_DECREMENT_KIND = 153;

		/// <summary>
		/// Ordered dictionaries used as sets keyed by variable, each value an empty string, so a
		/// variable met twice is stored once, in the order first met.
		/// </summary>
		private System.Collections.IDictionary _used = new System.Collections.Specialized.OrderedDictionary();
		private System.Collections.IDictionary _defined = new System.Collections.Specialized.OrderedDictionary();
		/// <summary>
		/// The outermost classes of the variables this node writes, kept the same way.
		/// </summary>
		private System.Collections.IDictionary _definedTypes = new System.Collections.Hashtable();
		private System.Boolean _sideEffects;
		private AptStatement _stmt;
		
		
		public APTDAGNode()
		{
		}
		
		public APTDAGNode(AptStatement stmt)
		{
			_stmt = stmt;
			processTree(stmt, true, false);
		}
		
		public virtual AptStatement getStatement()
		{
			return _stmt;
		}
		
		public virtual System.Boolean hasSideEffects()
		{
			return _sideEffects;
		}
		
		/// <summary>
		/// Copies the keys into a new array in the order the statement first meets them, so two
		/// statements of one form list their variables alike.
		/// </summary>
		public virtual AptVariable[] getUsed()
		{
			int len = _used.Count;
			
			AptVariable[] res = new AptVariable[len];
			System.Collections.ICollection coll = _used.Keys;
			coll.CopyTo(res, 0);
			return res;
		}
		
		public virtual AptVariable[] getDefined()
		{
			int len = _defined.Count;
			
			AptVariable[] res = new AptVariable[len];
			System.Collections.ICollection coll = _defined.Keys;
			coll.CopyTo(res, 0);			
			return res;
		}
		
		public virtual bool isUsed(AptVariable var)
		{
			return _used.Contains(var);
		}
		
		public virtual bool isDefined(AptVariable var)
		{
			return _defined.Contains(var);
		}
		
		/// <summary>
		/// Two nodes count as independent only if neither has side effects, nothing this node
		/// writes is read or written by the other, and nothing this node reads is written by the other.
		/// </summary>
		public virtual bool isParallel(APTDAGNode node)
		{
			if (_sideEffects || node._sideEffects)
				return false;
            
			System.Collections.IDictionaryEnumerator it = (System.Collections.IDictionaryEnumerator)_defined.GetEnumerator();
			while (it.MoveNext())
			{
				if (node.isUsed((AptVariable)it.Key) || node.isDefined((AptVariable)it.Key))
					return false;
			}
			it = (System.Collections.IDictionaryEnumerator)_used.GetEnumerator();
			while (it.MoveNext())
			{
				if (node.isDefined((AptVariable)it.Key))
					return false;
			}
			return true;
		}
		
		public virtual void  union(APTDAGNode node)
		{
			_sideEffects |= node._sideEffects;
			foreach (object v in node._defined.Keys)
				_defined[v] = "";
			foreach (object v in node._used.Keys)
				_used[v] = "";
			foreach (object t in node._definedTypes.Keys)
				_definedTypes[t] = "";
		}
		
		public virtual bool mayBeDefined(AptVariable v, bool isLocal, AptClass topType, AptClass varType)
		{
			if (isDefined(v))
				return true;
			// A node with side effects may also write a variable that is not local when its class,
			// or the class it points to, is related either way to a class whose variables the node
			// writes.
			if (!isLocal && _sideEffects)
				foreach (AptClass definedType in _definedTypes.Keys)
					if (topType.isDerivedFrom(definedType) || definedType.isDerivedFrom(topType)
						|| (varType != null && (varType.isDerivedFrom(definedType) || definedType.isDerivedFrom(varType))))
						return true;
			return false;
		}
		
		private void  processTree(AptObject apt, bool read, bool write)
		{
			collectInfo(apt, read, write);

			if (apt is AptAssignmentExpression)
			{
				AptAssignmentExpression expr = (AptAssignmentExpression) apt;
				// The left operand is also read for any assignment kind other than
				// ASSIGNMENT_KIND; under ASSIGNMENT_KIND it is only written.
				bool deferedLeft = (expr.getKind() != ASSIGNMENT_KIND);
				
				processTree(expr.getLeftOperand(), deferedLeft, true);
				processTree(expr.getRightOperand(), true, false);
				return ;
			}
			else if (apt.getKind() == ARRAY_ACCESS_KIND)
			{
				AptArrayAccessExpression expr = (AptArrayAccessExpression) apt;
				// Writing an element marks the array base as both read and written, while indices
				// are only read. For a[i] = b under ASSIGNMENT_KIND the node ends with used {a, i,
				// b} and defined {a}.
				processTree(expr.getBase(), true, write);
				for (int i = 0; i < expr.getIndex().Length; i++)
					processTree(expr.getIndex()[i], true, false);
				return ;
			}
			else if (apt.getKind() >= FIRST_INCREMENT_DECREMENT_KIND && 
				apt.getKind() <= LAST_INCREMENT_DECREMENT_KIND)
			{
				AptUnaryExpression expr = (AptUnaryExpression) apt;
				// Operands of the increment and decrement kinds are both read and written.
				processTree(expr.getChildren()[0], true, true);
				return ;
			}
			
			// Every other node passes only a plain read to its children, so the write flag stops
			// here.
			AptObject[] children = apt.getChildren();
			for (int i = 0; i < children.Length; i++)
			{
				processTree((AptObject) children[i], true, false);
			}
		}
		
		public virtual void  collectInfo(AptObject apt, bool read, bool write)
		{
			if (apt is AptVariable)
			{
				// A variable declaration itself counts as a write of that variable.
				addDefined((AptVariable) apt);
			}
			else if (apt is AptVariableAccessExpression)
			{
				AptVariableAccessExpression expr = (AptVariableAccessExpression) apt;
				processRef(expr.getReferencedVariable(), read, write);
			}
			else if (apt is com.elrevia.velbero.apt.AptMethodCallExpression || apt is com.elrevia.velbero.apt.AptObjectCreationExpression)
			{
				checkForSideEffects((AptExpression) apt);
			}
		}
		
		private void  processRef(AptVariable var, bool read, bool write)
		{
			if (var != null)
			{
				if (read)
					addUsed(var);
				if (write)
					addDefined(var);
			}
		}
		
		private void  checkForSideEffects(AptExpression expr)
		{
			// A call or creation whose declaration did not resolve is taken to have side effects.
			// A resolved one ORs in its method's own flag, which never clears an earlier true.
			AptMethod method = (AptMethod) expr.getReferencedDeclaration();
			if (method != null)
			{
				_sideEffects |= method.hasSideEffect();
			}
			else
			{
				_sideEffects = true;
			}
		}
		
		private  void  addUsed(AptVariable var)
		{
			_used[var] = "";
		}

		/// <summary>
		/// Records a variable this statement writes, and its outermost class.
		/// </summary>
		private  void  addDefined(AptVariable var)
		{
			_defined[var] = "";
			_definedTypes[APTDAG.getTopType(var)] = "";
		}
	}
}
