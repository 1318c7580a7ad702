/*
 * Keeps statement trees in hash buckets of congruent classes and compares trees in three ways.
 * matchTree checks shape, kinds, types and referenced declarations. equals also demands a
 * consistent one-to-one renaming of variables. matchPair uses both, plus write and read links from
 * two APTDAG instances, to pair statements through the pairs matrix. equals indexes the second
 * tree's children by the first tree's count, so it relies on matchTree having already accepted the
 * pair.
 */
using System;

namespace com.elrevia.velbero.audit.dc
{
	using AptArrayAccessExpression = com.elrevia.velbero.apt.AptArrayAccessExpression;
	using AptBinaryExpression = com.elrevia.velbero.apt.AptBinaryExpression;
	using AptCompoundStatement = com.elrevia.velbero.apt.AptCompoundStatement;
	using AptDeclaration = com.elrevia.velbero.apt.AptDeclaration;
	using AptDeclarationStatement = com.elrevia.velbero.apt.AptDeclarationStatement;
	using AptExpression = com.elrevia.velbero.apt.AptExpression;
	using AptLiteralExpression = com.elrevia.velbero.apt.AptLiteralExpression;
	using AptMethod = com.elrevia.velbero.apt.AptMethod;
	using AptObject = com.elrevia.velbero.apt.AptObject;
	using AptStatement = com.elrevia.velbero.apt.AptStatement;
	using AptType = com.elrevia.velbero.apt.AptType;
	using AptVariable = com.elrevia.velbero.apt.AptVariable;
	using AptVariableAccessExpression = com.elrevia.velbero.apt.AptVariableAccessExpression;
	
	public partial class AptMatcher
	{
		/// <summary>
		/// Visits every congruent class bucket by bucket, skipping empty buckets. After the last
		/// bucket, index becomes -1 and MoveNext keeps returning false.
		/// </summary>
		private class MapIterator:System.Collections.IEnumerator
		{
			private void  InitBlock(AptMatcher enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
				index = 0;
				iter = enclosingInstance.map[0].GetEnumerator();
			}


			public object Current
			{
				get
				{
					return iter.Current;
				}
			}

			public bool MoveNext()
			{
				if (iter.MoveNext())
					return true;
				findNext();
				return iter.MoveNext();
			}
			public void Reset()
			{
				throw new System.NotSupportedException();
			}
			private int index;
			private System.Collections.IEnumerator iter;
			private AptMatcher enclosingInstance;
			public MapIterator(AptMatcher enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
			
			private void  findNext()
			{
				if (index < 0)
					return ;
				index++;
				for (; index < MAP_SIZE; index++)
					if (enclosingInstance.map[index].Count > 0)
					{
						iter = enclosingInstance.map[index].GetEnumerator();
						return ;
					}
				index = - 1;
			}
		}
		/// <summary>
		/// In matchTree, only IDENTICAL requires equal literal values. In compareVars, IDENTICAL
		/// wants the same variable, STRICT accepts only an existing shared binding, and FUZZY may
		/// also bind a new pair.
		/// </summary>
		public const int IDENTICAL = 0;
		public const int STRICT = 1;
		public const int FUZZY = 2;
		
		private const int MAP_SIZE = 8191;
		
		private System.Collections.ArrayList[] map;
		/// <summary>
		/// Each side's variables map to shared token objects; two variables count as renamings of
		/// each other when they map to the same token.
		/// </summary>
		private System.Collections.Hashtable vars1, vars2;
		/// <summary>
		/// Maps a compound statement to its AptTreeBlock, which matchTree and equals use instead of
		/// walking the block's children.
		/// </summary>
		private System.Collections.Hashtable compounds;
		private int minDepth;
		private int minWeight;
		/// <summary>
		/// Indexed [dag1 position][dag2 position], with 0 untried, -1 rejected and 1 paired.
		/// </summary>
		private int[][] pairs;
		private APTDAG dag1;
		private APTDAG dag2;
		
		public AptMatcher(int minDepth, int minWeight)
		{
			map = new System.Collections.ArrayList[MAP_SIZE];
			vars1 = new System.Collections.Hashtable();
			vars2 = new System.Collections.Hashtable();
			compounds = new System.Collections.Hashtable();
			for (int i = 0; i < map.Length; i++)
				map[i] = new System.Collections.ArrayList();

			this.minDepth = minDepth;
			this.minWeight = minWeight;
		}
		
		public virtual void  clear()
		{
			for (int i = 0; i < map.Length; i++)
				map[i].Clear();
			compounds.Clear();
		}
		
		public virtual AptTree processTree(AptObject tree, bool fillTable)
		{
			return processTree(null, null, tree, fillTable, true, false);
		}
		
		private void  putTree(AptTree t)
		{
			// Masking off the sign bit keeps the remainder non-negative, so a hash of 8200 lands
			// in bucket 9. The tree joins the first class there whose representative matches it,
			// or else starts a new class as its representative.
			int i = (int) ((t.hash & long.MaxValue) % MAP_SIZE);
			System.Collections.ArrayList list = map[i];
			System.Collections.IEnumerator iter = list.GetEnumerator();
			while (iter.MoveNext())
			{
				AptCongruentClass existing = (AptCongruentClass) iter.Current;
				if (existing.match(t))
				{
					existing.add(t);
					return ;
				}
			}
			AptCongruentClass cc = new AptCongruentClass(t);
			list.Add(cc);
			//Set cclass for current tree
			t.cclass = cc;
		}
		
		public virtual bool matchTree(AptObject t1, AptObject t2, int mode)
		{
			// Outside IDENTICAL mode, two constant expressions whose types are the same object
			// match whatever their values.
			if (mode != IDENTICAL && t1 is AptExpression && t2 is AptExpression)
			{
				AptExpression expr1 = (AptExpression) t1;
				AptExpression expr2 = (AptExpression) t2;
				
				if (expr1.isConstant() && expr2.isConstant() && expr1.getType() == expr2.getType())
					return true;
			}
			if (t1.getKind() != t2.getKind())
			{
				return false;
			}
			else if (t1 is AptLiteralExpression)
			{
				if (mode == IDENTICAL && (!t1.Equals(t2)))
					return false;
			}
			else if (t1 is AptVariable && ((AptVariable) t1).isLocalVariable())
			{
				// Declared locals, as accessed variables, need only equal types; their initializers
				// are their children, and the renaming is checked by equals.
				AptType type1 = ((AptVariable) t1).getType();
				AptType type2 = ((AptVariable) t2).getType();
				if (type1 == null || type2 == null || !(type1.Equals(type2)))
					return false;
			}
			else if (t1 is AptDeclaration)
			{
				if (t1 != t2)
					return false;
			}
			else if (t1 is AptVariableAccessExpression)
			{
				// Variable accesses need only resolved variables of equal type, so names may
				// differ; consistent renaming is checked by equals.
				AptVariable var1 = ((AptVariableAccessExpression) t1).getReferencedVariable();
				AptVariable var2 = ((AptVariableAccessExpression) t2).getReferencedVariable();
				if (var1 == null || var2 == null || !(var1.getType().Equals(var2.getType())))
					return false;
			}
			else if (t1 is AptExpression)
			{
				AptDeclaration d1 = ((AptExpression) t1).getReferencedDeclaration();
				AptDeclaration d2 = ((AptExpression) t2).getReferencedDeclaration();
				if (d1 != d2)
					return false;
			}
			else if (t1 is AptDeclarationStatement)
			{
				AptDeclaration[] decls1 = ((AptDeclarationStatement) t1).getDeclarations();
				AptDeclaration[] decls2 = ((AptDeclarationStatement) t2).getDeclarations();
				if (decls1.Length != decls2.Length)
					return false;
				for (int i = 0; i < decls1.Length; i++)
				{
					if (decls1[i].getKind() != decls2[i].getKind())
						return false;
					if (decls1[i] is AptVariable)
					{
						AptType type1 = ((AptVariable) decls1[i]).getType();
						AptType type2 = ((AptVariable) decls2[i]).getType();
						if (type1 == null || type2 == null || !(type1.Equals(type2)))
							return false;
					}
				}
			}
			else if (t1 is AptCompoundStatement)
			{
				// A block missing from compounds never matches. A present block is compared
				// through its AptTree entry, which may reorder statements.
				AptTree tree1 = (AptTree) compounds[t1];
				AptTree tree2 = (AptTree) compounds[t2];
				if (tree1 == null || tree2 == null)
					return false;
				return tree1.match(tree2);
			}
			AptObject[] children1 = t1.getChildren();
			AptObject[] children2 = t2.getChildren();
			if (children1.Length != children2.Length)
				return false;
			for (int i = 0; i < children1.Length; i++)
			{
				if (!matchTree(children1[i], children2[i], mode))
					return false;
			}
			return true;
		}
		
		public virtual bool equals(AptObject t1, AptObject t2)
		{
			// Bindings start empty here. matchPair calls the private overload directly, so along
			// that path bindings carry across pairs.
			vars1.Clear();
			vars2.Clear();
			return equals(t1, t2, FUZZY);
		}
		
		public virtual System.Collections.IEnumerator iterator()
		{
			return new MapIterator(this);
		}

		private bool equals(AptObject t1, AptObject t2, int mode)
		{
			// Nodes of different kinds are equal only where matchTree accepts them, as constants
			// of one type.
			if (t1.getKind() != t2.getKind())
				return matchTree(t1, t2, mode);
			if (t1 is AptVariable)
			{
				if (!compareVars((AptVariable) t1, (AptVariable) t2, mode))
					return false;
			}
			else if (t1 is AptVariableAccessExpression)
			{
				if (!compareVars(((AptVariableAccessExpression) t1).getReferencedVariable(), ((AptVariableAccessExpression) t2).getReferencedVariable(), mode))
					return false;
			}
			else if (t1 is AptCompoundStatement)
			{
				// Statements pair by position within each group, so the order AptTreeBlock.match
				// left in the second block decides the pairing.
				AptTreeBlock tree1 = (AptTreeBlock) compounds[t1];
				AptTreeBlock tree2 = (AptTreeBlock) compounds[t2];
				for (int i = 0; i < tree1.stmts.Length; i++)
				{
					for (int j = 0; j < tree1.stmts[i].Length; j++)
					{
						if (!equals(tree1.stmts[i][j].tree, tree2.stmts[i][j].tree, mode))
						{
							return false;
						}
					}
				}
				return true;
			}
			AptObject[] children1 = t1.getChildren();
			AptObject[] children2 = t2.getChildren();
			for (int i = 0; i < children1.Length; i++)
				if (!equals(children1[i], children2[i], mode))
					return false;
			return true;
		}
		
		/// <summary>
		/// Under FUZZY, two unbound variables get a fresh shared token. Later meetings must find
		/// that same token, and a variable bound on one side only fails. For example, after a with
		/// x, comparing a with x passes, while a with y fails.
		/// </summary>
		private bool compareVars(AptVariable d1, AptVariable d2, int mode)
		{
			if (d1 == null || d2 == null)
				return false;
			if (mode == IDENTICAL)
				return d1 == d2;
			object o1 = vars1[d1];
			object o2 = vars2[d2];
			if (mode == FUZZY)
			{
				if (o1 == null)
				{
					if (o2 != null)
						return false;
				}
				else
				{
					if (o2 == null)
						return false;
					return (o1 == o2);
				}
				object o = new object();
				vars1[d1] = o;
				vars2[d2] = o;
			}
			else
			{
				return (o1 != null && o2 != null && o1 == o2);
			}
			return true;
		}

		public virtual void  print(java.io.PrintStream @out)
		{
			int max = 0;
			
			for (int i = 0; i < map.Length; i++)
			{
				if (map[i].Count > max)
					max = map[i].Count;
				System.Collections.IEnumerator iter = map[i].GetEnumerator();
				while (iter.MoveNext())
				{
					AptCongruentClass cc = (AptCongruentClass) iter.Current;
					// Prints only classes with at least two members that reach the minimum depth
					// or the minimum weight.
					if (cc.size() > 1)
						if (cc.depth() >= minDepth || cc.weight() >= minWeight)
						{
							@out.print("AptClass(" + cc.depth() + "," + cc.weight() + "): ");
							cc.print(@out);
							@out.println();
						}
				}
			}
		}
		
		private void  markPair(int n1, int n2)
		{
			// Blanks row n1 and column n2, so each statement pairs at most once on either side.
			for (int i = 0; i < pairs[n1].Length; i++)
				pairs[n1][i] = - 1;
			for (int j = 0; j < pairs.Length; j++)
				pairs[j][n2] = - 1;
			
			// If the DAGs are the same clear the pairs that have been detected indirectly
			if (dag1 == dag2)
			{
				// When a block is compared with itself, n1 is also blanked as a second-side
				// statement and n2 as a first-side one, so no statement plays both roles.
				for (int j = 0; j < pairs.Length; j++)
					pairs[j][n1] = - 1;
				
				for (int j = 0; j < pairs.Length; j++)
					pairs[n2][j] = - 1;
			}
			
			pairs[n1][n2] = 1;
		}
		
		/// <summary>
		/// Skips pairs already decided. Going forward, for each written variable the next rewrite
		/// after both statements must be missing on both sides or already paired; going backward,
		/// the same holds for read variables and the previous write. For example, if s1's next
		/// write is at 5 and s2's at 7, the pair needs pairs[5][7] to be 1.
		/// </summary>
		private bool matchPair(int n1, int n2, bool forw, int mode)
		{
			if (pairs[n1][n2] != 0)
				return false;
			AptStatement s1 = dag1.getStatement(n1);
			AptStatement s2 = dag2.getStatement(n2);
			if (!matchTree(s1, s2, mode))
			{
				pairs[n1][n2] = - 1;
				return false;
			}
			if (!equals(s1, s2, mode))
			{
				pairs[n1][n2] = - 1;
				return false;
			}
			AptVariable[] v1, v2;
			if (forw)
			{
				v1 = dag1.getDefined(n1);
				v2 = dag2.getDefined(n2);
			}
			else
			{
				v1 = dag1.getUsed(n1);
				v2 = dag2.getUsed(n2);
			}
			for (int i = 0; i < v1.Length; i++)
			{
				int m1, m2;
				if (forw)
				{
					m1 = dag1.findDefinitionNext(n1, v1[i]);
					m2 = dag2.findDefinitionNext(n2, v2[i]);
				}
				else
				{
					m1 = dag1.findDefinitionPrev(n1, v1[i]);
					m2 = dag2.findDefinitionPrev(n2, v2[i]);
				}
				if (m1 < 0 || m2 < 0)
				{
					if (m1 != m2)
					{
						pairs[n1][n2] = - 1;
						return false;
					}
				}
				else if (pairs[m1][m2] != 1)
				{
					pairs[n1][n2] = - 1;
					return false;
				}
			}
			markPair(n1, n2);
			return true;
		}
		
		private AptCompoundStatement getBlock(AptObject ast)
		{
			AptObject par = ast.getParent();
			return (par is AptCompoundStatement) ? (AptCompoundStatement) par : null;
		}
		
		private int findStmt(AptStatement[] v, AptStatement s)
		{
			for (int i = 0; i < v.Length; i++)
				if (v[i] == s)
					return i;
			return - 1;
		}
	}
}
