/*
 * Finds duplicated statements between the then and else blocks of an if statement. When both
 * branches are blocks, factorBlock pairs up the shared statements and the two sequences are
 * reported. The depth used is the largest depth in the first sequence and the weight is the sum of
 * its weights.
 */
using java.util;

using com.ms.vjsharp.cor;

using com.elrevia.velbero;

using com.elrevia.velbero.core;

using com.elrevia.velbero.apt;

using com.elrevia.velbero.core.plugin.audit;

namespace com.elrevia.velbero.audit.dc
{
		/**
		 * Detect code clones in the branches of an if-then-else statement.
		 */

		public class DCCB : MatcherRule
		{
				private const int COMPOUND_STATEMENT_KIND = 17;

				public DCCB() : base(1)
				{
				}

				/**
				 * Returns the name of the matcher rule.
				 */

				[JavaFlags(4)]

				public override string getMatcherName()
				{
						return "AuditDCCB";
				}

				/**
				 * Set the parameters from the registry.
				 */

				public override void setParameters(IParameterRegistry registry)
				{
						base.setParameters(registry);

						// The matcher gets zero limits, so the thresholds are applied only when
						// deciding whether to report.
						this.matcher = new AptMatcher(0, 0);
				}

				/**
				 * Check for code clones in conditional clauses within and if-then-else statement.
				 */

				public override void checkIfStatement(AptIfStatement stmt)
				{
					
						AptStatement aptStatement = stmt.getThenStatement();
					
						AptStatement aptStatement1 = stmt.getElseStatement();

						if (aptStatement1 == null)
								return;

						// Both branches must be blocks, so a single-statement then or else branch
						// is never checked.
						if ((aptStatement.getKind() != COMPOUND_STATEMENT_KIND) || (aptStatement1.getKind() != COMPOUND_STATEMENT_KIND))
								return;

						AptMatcher.LinkInfo linkInfo = this.matcher.factorBlock((AptCompoundStatement)aptStatement, (AptCompoundStatement)aptStatement1);

						if (linkInfo.s1.Length > 0)
						{
								LinkedList linkedList = new LinkedList();
							
								linkedList.add(linkInfo.s1);
							
								linkedList.add(linkInfo.s2);
							
								int i = 0;
							
								int j = 0;

								// Only the first sequence is measured; for example, depths 2 and 5
								// with weights 4 and 3 give depth 5 and weight 7.
								for (int k = 0; k < linkInfo.s1.Length; k++)
								{
						
										AptTree aptTree = this.matcher.processTree(linkInfo.s1[k], false);

										if (aptTree.depth > i)
												i = aptTree.depth;

										j += aptTree.weight;
								}

								// Either threshold is enough. With the defaults of 6 and 10, depth
								// 5 with weight 7 is not reported, but depth 6 with weight 1 is.
								if ((i >= this.minDepth) || (j >= this.minWeight))
										message(i, j, linkedList);
						}
				}
		}
}
