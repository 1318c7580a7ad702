/*
 * Wraps a statement with its hash, depth, weight, parent and congruent class, and decides whether
 * two wrapped statements match; blocks are compared group by group.
 */
namespace com.elrevia.velbero.audit.dc
{
	using AptStatement = com.elrevia.velbero.apt.AptStatement;
	
	public class AptTree
	{
		public AptMatcher matcher;
		public AptTree parent;
		public AptStatement tree;
		public long hash;
		public int depth = 1;
		public int weight = 1;
		public AptCongruentClass cclass;
		
		public AptTree(AptMatcher matcher, AptTree parent, AptStatement tree)
		{
			this.matcher = matcher;
			this.parent = parent;
			this.tree = tree;
		}
		
		public virtual bool match(AptTree t)
		{
			// Unequal hashes reject cheaply before the full STRICT comparison.
			if (hash != t.hash)
				return false;
			return matcher.matchTree(tree, t.tree, AptMatcher.STRICT);
		}
	}
	
	public class AptTreeBlock:AptTree
	{
		public AptTree[][] stmts;
		
		public AptTreeBlock(AptMatcher matcher, AptTree parent, AptStatement tree):base(matcher, parent, tree)
		{
		}
		
		public override bool match(AptTree t)
		{
			if (!(t is AptTreeBlock))
				return false;
			AptTreeBlock tb = (AptTreeBlock) t;
			if (hash != tb.hash)
				return false;
			if (stmts.Length != tb.stmts.Length)
				return false;
			for (int i = 0; i < stmts.Length; i++)
				if (stmts[i].Length != tb.stmts[i].Length)
					return false;
			for (int i = 0; i < stmts.Length; i++)
			{
				for (int j = 0; j < stmts[i].Length; j++)
				{
					bool found = false;
					// Searching from j onward and swapping the hit into slot j lets statement
					// order within a group differ, and it mutates the other block. For example,
					// [A, B] against [B, A] swaps the other block to [A, B], and then B matches.
					for (int k = j; k < stmts[i].Length; k++)
					{
						if (stmts[i][j].hash == tb.stmts[i][k].hash && matcher.matchTree(stmts[i][j].tree, tb.stmts[i][k].tree, AptMatcher.STRICT))
						{
							// make a swap in second tree
							AptTree tmp = tb.stmts[i][k];
							tb.stmts[i][k] = tb.stmts[i][j];
							tb.stmts[i][j] = tmp;
							found = true;
							break;
						}
					}
					if (!found)
						return false;
				}
			}
			return true;
		}
	}
}
