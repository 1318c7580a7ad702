namespace com.elrevia.velbero.audit.dc
{
	using AptClass = com.elrevia.velbero.apt.AptClass;
	using AptObject = com.elrevia.velbero.apt.AptObject;
	using AptStatement = com.elrevia.velbero.apt.AptStatement;
	using AptVariable = com.elrevia.velbero.apt.AptVariable;
	
	/// <summary>   Data dependence information for an array of AptStatements.
	/// 
	/// Each node in the graph corresponds to a node in the AptStatement array and
	/// records the variables used and defined by its statement, and whether the
	/// statement (or any of its sub-statements) may have side-effects, ie may
	/// contain a call of a method that has side-effects.
	/// 
	/// The graph is used to find, for a variable, the nearest statement before or
	/// after a given statement that possibly defines it.
	/// 
	/// When testing for data dependence in non-scalar variables, if any part of
	/// the data structure is written, a write of the whole data structure is
	/// assumed.
	/// </summary>
	public class APTDAG
	{
		/// <summary>   Returns the statement in this graph at the specified node.
		/// 
		/// </summary>
		/// <param name="n">    the node
		/// </param>
		/// <returns>   the statement
		/// </returns>
		public virtual AptStatement getStatement(int n)
		{
			// Node n holds the statement at index n of the array passed to the constructor.
			return list[n].getStatement();
		}
		/// <summary>   Retrieves the array of all variables used by the statement at the
		/// specified node.
		/// 
		/// 
		/// </summary>
		/// <param name="n"> the node
		/// 
		/// </param>
		/// <returns>   all variables used by the statement at the specified node
		/// 
		/// </returns>
		virtual public AptVariable[] getUsed(int n)
		{
			return list[n].getUsed();
		}
		
		/// <summary>   Retrieves the array of all variables defined by the statement at the
		/// specified node.
		/// 
		/// </summary>
		/// <param name="n">    the node
		/// 
		/// </param>
		/// <returns>   all variables defined by the statement at the specified node
		/// 
		/// </returns>
		virtual public AptVariable[] getDefined(int n)
		{
			return list[n].getDefined();
		}
		// The graph !
		private APTDAGNode[] list;

		public APTDAG(AptStatement[] stmts)
		{
			int i;
			// One node per statement, in the same order, so node indices and statement indices are
			// interchangeable.
			list = new APTDAGNode[stmts.Length];
			
			for (i = 0; i < stmts.Length; i++)
			{
				list[i] = new APTDAGNode(stmts[i]);
			}
		}
		
		/// <summary>   Finds the next node in the graph that possibly defines the specified
		/// variable.
		/// 
		/// </summary>
		/// <param name="n">    the starting point
		/// 
		/// </param>
		/// <param name="v">    the variable
		/// 
		/// </param>
		/// <returns>   the next node in the graph that possibly defines the specified
		/// variable or -1 if all such nodes are before the specified node in the graph
		/// </returns>
		virtual public int findDefinitionNext(int n, AptVariable v)
		{
			// These three values depend only on v, so they are worked out once before the scan,
			// not for every node.
			bool local = isLocalVariable(v);
			AptClass tType = getTopType(v);
			AptClass vType = lookUpTopType(v);
			
			// Scans forward from the node just after n; n itself is never reported, and a last
			// node always yields -1.
			for (int i = n + 1; i < list.Length; i++)
			{
				if (list[i].mayBeDefined(v, local, tType, vType))
				{
					return i;
				}
			}
			return - 1;
		}
		
		/// <summary>   Finds the previous node in the graph that possibly defines the specified
		/// variable.
		/// 
		/// </summary>
		/// <param name="n">    the starting point
		/// 
		/// </param>
		/// <param name="v">    the variable
		/// 
		/// </param>
		/// <returns>   the previous node in the graph that possibly defines the specified
		/// variable or -1 if all such nodes are after the specified node in the graph
		/// </returns>
		virtual public int findDefinitionPrev(int n, AptVariable v)
		{
			bool local = isLocalVariable(v);
			AptClass tType = getTopType(v);
			AptClass vType = lookUpTopType(v);
			

				// Scans backward from the node just before n; n itself is never reported, and node
				// 0 always yields -1.
				for (int i = n - 1; i >= 0; i += - 1)
				{
				if (list[i].mayBeDefined(v, local, tType, vType))
					{
						return i;
					}
				}
				return - 1;

		}
		
		/// <summary>   Retrieves the outermost class enclosing the specified object, or
		/// the object itself if it is a top level class.
		/// </summary>
		/// <param name="apt">  the object
		/// 
		/// </param>
		/// <returns>   the outermost class of the specified object
		/// </returns>
		public static AptClass getTopType(AptObject apt)
		{
			AptClass type;
			
			// A class is its own starting point; any other object starts at its declaring class,
			// which may be null, in which case null is returned.
			if (apt is AptClass)
				type = ((AptClass) apt);
			else
				type = apt.getDeclaringClass();
			
			AptClass tmp;
            // Walks outward through declaring classes until none is left, keeping the last
            // non-null one; for A.B.C this gives A.
            for (tmp = type; tmp != null; tmp = tmp.getDeclaringClass())
            {
                type = tmp;
            }
			return type;
		}
		
		/// <summary>   Retrieves true if v is no object field and of a built-in type.
		/// </summary>
		/// <param name="v">    the object
		/// 
		/// </param>
		/// <returns>   true if v is no object field and of a built-in type,
		/// false otherwise
		/// </returns>
		private bool isLocalVariable(AptVariable v)
		{
			// Only locals and parameters of a built-in type count as local, as no call can write
			// them; mayBeDefined skips the side-effect type test for these.
			if (v.isObjectField())
				return false;
			return v.getType().isBuitlinType();
		}
		
		/// <summary>   Retrieves the outermost class of the class v references, if it
		/// references one, else returns null.
		/// </summary>
		/// <param name="v">    the object
		///   
		/// </param>
		/// <returns>   the outermost class of the class type of v if it references one, else null
		/// </returns>
		private AptClass lookUpTopType(AptVariable v)
		{
			// Null when the type of v references no class, for example a built-in type;
			// mayBeDefined then skips the second type test.
			AptClass type = v.getType().getReferencedClass();
			if (type != null)
				return getTopType(type);
			return null;
		}
	}
}
