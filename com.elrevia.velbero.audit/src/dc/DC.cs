/*
 * Reports groups of congruent statement trees from method bodies as duplicated code. Each visited
 * method body goes into the matcher. When a package is analyzed, every congruent class the matcher
 * holds becomes a message, and then the matcher is cleared. processAPTClass handles a parent's
 * class before its children, so trees inside an already reported tree are dropped. When there are
 * exactly two copies, it widens them to the matching statement runs before testing both
 * thresholds.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.audit.dc
{
	/// <summary>
	/// DC - Duplicate code.
	/// </summary>
	public class DC : MatcherRule
	{
		/// <summary>
		/// Set param values
		/// </summary>
		/// <param name="registry"> parameter registry
		/// </param>
		public override void  setParameters(IParameterRegistry registry)
		{
			// The base call sets minDepth and minWeight first. The matcher gets half the weight,
			// so with the defaults 6 and 10 it gets 6 and 5; the full minWeight is tested only
			// after factoring may have added weight.
			base.setParameters(registry);
			// we want to ignore small p. 
			matcher = new AptMatcher(minDepth, minWeight / 2);
		}
		
		/// <summary>
		/// Construct an instance.
		/// </summary>
		public DC():base(4)
		{
		}
		
		public override string getMatcherName()
		{
			return "AuditDC";
		}
		
		/// <summary>
		/// Analyze the package
		/// </summary>
		/// <param name="pkg">the package to analyze
		/// </param>
		public override void  analyzePackage(AptPackage pkg)
		{
			// Clearing after reporting lets the next package start with no classes.
			processAPTClasses();
			matcher.clear();
		}
		
		public override void  visitMethod(AptMethod method)
		{
			// make sure we don't get duplicate messages
			AptClass decl = method.getDeclaringClass();
			// A method is skipped if it has no declaring class, or if that class's parent is not
			// an AptDeclaration.
			if (decl == null)
				return ;
			AptObject lscope = method.getDeclaringClass().getParent();
			if (!(lscope is AptDeclaration))
				return ;
			AptCompoundStatement block = method.getBody();
			if (block != null)
				matcher.processTree(block, true);
		}
		
		private void  processAPTClasses()
		{
			System.Collections.IEnumerator it = matcher.iterator();
			while (it.MoveNext())
				processAPTClass((AptCongruentClass) it.Current);
		}
		
		/// <summary>
		/// discard all non differential elements, build messages and discard classes.
		/// </summary>
		private void  processAPTClass(AptCongruentClass cclass)
		{
			if (cclass == null)
				return ;
			if (cclass.size() > 1)
			{
				AptTree first = null;
				java.util.LinkedList collisions = new java.util.LinkedList();
				java.util.Iterator it = cclass.iterator();
				while (it.hasNext())
				{
					AptTree node = (AptTree) it.next();
					// The parent's class is handled first. If that nulled the parent's cclass,
					// this node lies in a reported tree and is dropped.
					if (node.parent != null)
					{
						processAPTClass(node.parent.cclass);
						// it could that we removed the parent tree to suppress
						// duplicate sub-trees
						if (node.parent.cclass == null)
						{
							node.cclass = null;
							it.remove();
							continue;
						}
					}
					if (first == null)
					{
						// find first without equal parent
						first = node;
						it.remove();
						collisions.add(new AptStatement[]{node.tree});
					}
					else if (matcher.equals(first.tree, node.tree))
					{
						// The first node is consumed only once a match is found. Nodes unequal to
						// the first stay in the class.
						first.cclass = null;
						node.cclass = null;
						it.remove();
						collisions.add(new AptStatement[]{node.tree});
					}
				}
				if (collisions.size() > 1)
				{
					int depth = cclass.depth();
					int weight = cclass.weight();
					// see if we can reduce the message to more accurately reflect 
					// the differences
					if (collisions.size() == 2)
					{
						AptStatement t1 = ((AptStatement[]) collisions.get(0))[0];
						AptStatement t2 = ((AptStatement[]) collisions.get(1))[0];
						AptMatcher.LinkInfo lf = matcher.factor(t1, t2);
						// Example: the class has depth 7 and weight 8, and three statements are
						// factored. The two besides t1 have depth 9 and 5 and weight 3 and 2,
						// giving depth 9 and weight 13, which passes 6 and 10.
						if (lf.s1.Length > 1)
						{
							collisions.clear();
							collisions.add(lf.s1);
							collisions.add(lf.s2);
							for (int i = 0; i < lf.s1.Length; i++)
							{
								AptStatement stmt = lf.s1[i];
								if (System.Object.ReferenceEquals(stmt, t1))
									continue ;
								AptTree newt = matcher.processTree(stmt, false);
								if (newt.depth > depth)
									depth = newt.depth;
								weight += newt.weight;
							}
						}
					}
					if (depth >= minDepth && weight >= minWeight)
						message(depth, weight, collisions);
				}
			}
			cclass.reset();
		}
	}
}
