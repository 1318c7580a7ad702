/*
 * Builds the statement trees of AptMatcher: hash, depth and weight per statement, blocks split
 * into groups of independent statements, and the pairing of neighbouring statements around two
 * matched ones (factor) or from the start of two blocks (factorBlock).
 */
namespace com.elrevia.velbero.audit.dc
{
	using AptCompoundStatement = com.elrevia.velbero.apt.AptCompoundStatement;
	using AptExpression = com.elrevia.velbero.apt.AptExpression;
	using AptObject = com.elrevia.velbero.apt.AptObject;
	using AptStatement = com.elrevia.velbero.apt.AptStatement;
	using AptType = com.elrevia.velbero.apt.AptType;

	public partial class AptMatcher
	{
		/// <summary>
		/// Adds tree to owner. A statement (isStatement) gets its own AptTree whose parent is
		/// parent; its hash, depth and weight go into owner unless it is a block member, whose
		/// block sums them per group. Any other node only extends owner's hash. Hashes agree for
		/// trees that matchTree accepts: constants hash by type only, and statements of one group
		/// add up in any order. With fillTable the new trees join the congruent classes.
		/// </summary>
		private AptTree processTree(AptTree parent, AptTree owner, AptObject tree, bool fillTable, bool isStatement, bool isBlockMember)
		{
			if (!isStatement)
			{
				if (tree is AptExpression && ((AptExpression) tree).isConstant())
				{
					AptType type = ((AptExpression) tree).getType();
					owner.hash = owner.hash * 31 + 7 + (type == null ? 0 : type.GetHashCode());
					return owner;
				}
				owner.hash = owner.hash * 31 + tree.getKind();
				addChildren(owner, tree, fillTable);
				return owner;
			}
			AptTree t;
			if (tree is AptCompoundStatement)
			{
				AptTreeBlock block = new AptTreeBlock(this, parent, (AptStatement) tree);
				block.hash = tree.getKind();
				compounds[tree] = block;
				block.stmts = groupStatements(block, ((AptCompoundStatement) tree).getStatements(), fillTable);
				for (int i = 0; i < block.stmts.Length; i++)
				{
					long sum = 0;
					for (int j = 0; j < block.stmts[i].Length; j++)
					{
						AptTree member = block.stmts[i][j];
						sum += member.hash;
						if (member.depth + 1 > block.depth)
							block.depth = member.depth + 1;
						block.weight += member.weight;
					}
					block.hash = block.hash * 31 + sum;
				}
				t = block;
			}
			else
			{
				t = new AptTree(this, parent, (AptStatement) tree);
				t.hash = tree.getKind();
				addChildren(t, tree, fillTable);
			}
			if (owner != null && !isBlockMember)
			{
				owner.hash = owner.hash * 31 + t.hash;
				if (t.depth + 1 > owner.depth)
					owner.depth = t.depth + 1;
				owner.weight += t.weight;
			}
			if (fillTable)
				putTree(t);
			return t;
		}

		private void addChildren(AptTree owner, AptObject tree, bool fillTable)
		{
			AptObject[] children = tree.getChildren();
			for (int i = 0; i < children.Length; i++)
				if (children[i] != null)
					processTree(owner, owner, children[i], fillTable, children[i] is AptStatement, false);
		}

		/// <summary>
		/// Splits a block into runs of consecutive statements that are pairwise independent
		/// (APTDAGNode.isParallel); a statement that depends on one of the run starts the next.
		/// </summary>
		private AptTree[][] groupStatements(AptTreeBlock block, AptStatement[] stmts, bool fillTable)
		{
			System.Collections.ArrayList groups = new System.Collections.ArrayList();
			System.Collections.ArrayList group = new System.Collections.ArrayList();
			System.Collections.ArrayList nodes = new System.Collections.ArrayList();
			for (int i = 0; i < stmts.Length; i++)
			{
				APTDAGNode node = new APTDAGNode(stmts[i]);
				bool parallel = true;
				for (int j = 0; j < nodes.Count && parallel; j++)
					parallel = node.isParallel((APTDAGNode) nodes[j]);
				if (!parallel)
				{
					groups.Add(group.ToArray(typeof(AptTree)));
					group = new System.Collections.ArrayList();
					nodes.Clear();
				}
				nodes.Add(node);
				group.Add(processTree(block, block, stmts[i], fillTable, true, true));
			}
			if (group.Count > 0)
				groups.Add(group.ToArray(typeof(AptTree)));
			return (AptTree[][]) groups.ToArray(typeof(AptTree[]));
		}

		/// <summary>
		/// Starting from two statements already found equal, pairs the statements before them
		/// (checked against the later writes) and after them (checked against the earlier
		/// writes) for as long as matchPair accepts, and returns the two runs.
		/// </summary>
		public virtual LinkInfo factor(AptStatement t1, AptStatement t2)
		{
			AptCompoundStatement b1 = getBlock(t1);
			AptCompoundStatement b2 = getBlock(t2);
			if (b1 == null || b2 == null)
				return new LinkInfo(new AptStatement[]{t1}, new AptStatement[]{t2});
			AptStatement[] v1 = b1.getStatements();
			AptStatement[] v2 = b2.getStatements();
			startPairing(b1, b2, v1, v2);
			int n1 = findStmt(v1, t1);
			int n2 = findStmt(v2, t2);
			equals(t1, t2);
			markPair(n1, n2);
			int before = 0;
			while (n1 - before - 1 >= 0 && n2 - before - 1 >= 0 && matchPair(n1 - before - 1, n2 - before - 1, true, FUZZY))
				before++;
			int after = 0;
			while (n1 + after + 1 < v1.Length && n2 + after + 1 < v2.Length && matchPair(n1 + after + 1, n2 + after + 1, false, FUZZY))
				after++;
			return new LinkInfo(slice(v1, n1 - before, before + after + 1), slice(v2, n2 - before, before + after + 1));
		}

		/// <summary>
		/// Pairs the leading statements of two blocks, stopping at the first pair that differs.
		/// </summary>
		public virtual LinkInfo factorBlock(AptCompoundStatement b1, AptCompoundStatement b2)
		{
			processTree(b1, false);
			processTree(b2, false);
			AptStatement[] v1 = b1.getStatements();
			AptStatement[] v2 = b2.getStatements();
			startPairing(b1, b2, v1, v2);
			vars1.Clear();
			vars2.Clear();
			int n = 0;
			while (n < v1.Length && n < v2.Length && matchPair(n, n, false, FUZZY))
				n++;
			return new LinkInfo(slice(v1, 0, n), slice(v2, 0, n));
		}

		private void startPairing(AptCompoundStatement b1, AptCompoundStatement b2, AptStatement[] v1, AptStatement[] v2)
		{
			dag1 = new APTDAG(v1);
			dag2 = (b1 == b2) ? dag1 : new APTDAG(v2);
			pairs = new int[v1.Length][];
			for (int i = 0; i < v1.Length; i++)
				pairs[i] = new int[v2.Length];
		}

		private static AptStatement[] slice(AptStatement[] v, int from, int count)
		{
			AptStatement[] res = new AptStatement[count];
			System.Array.Copy(v, from, res, 0, count);
			return res;
		}
	}
}
