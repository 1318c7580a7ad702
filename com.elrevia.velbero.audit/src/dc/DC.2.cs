/*
 * Finds duplicated code inside method bodies and reports it once per package. Each visited method
 * body is fed into one shared matcher, so matches pile up across every method until analyzePackage
 * walks the matcher's congruence classes, reports the groups that meet both thresholds and clears
 * the matcher. setParameters must run before any visit because it is what creates the matcher.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.ms.vjsharp.cor;
using java.util;

namespace com.elrevia.velbero.audit.dc
{
		public class DC : MatcherRule
		{
				public override void setParameters(IParameterRegistry registry)
				{
						base.setParameters(registry);

						// The matcher gets half the configured weight, by integer division, so
						// with the default weight of 10 it gets 5 and with 7 it gets 3.
						this.matcher = new AptMatcher(this.minDepth, this.minWeight / 2);
				}

				public DC() : base(4)
				{
				}

				/**
				 * Returns the name of the matcher audit rule.
				 */

				[JavaFlags(4)]

				public override string getMatcherName()
				{
						return "AuditDC";
				}

				/**
				 * Report the matches collected for the package and clear the matcher.
				 */

				public override void analyzePackage(AptPackage pkg)
				{
					
						processCongruenceClasses();
						// Clearing here keeps matches from one package out of the next package's
						// report.
						this.matcher.clear();
				}

				/**
				 * Process methods/constructors using the matcher audit rule.
				 */

				public override void visitMethod(AptMethod method)
				{
						AptObject aptObject = method.getDeclaringClass().getParent();

						// A method is skipped unless its declaring class's parent is an
						// AptDeclaration.
						if (!(aptObject is AptDeclaration))
								return;

						AptCompoundStatement aptCompoundStatement = method.getBody();

						if (aptCompoundStatement != null)
						{
							
								// This call passes true, while the calls made during reporting
								// pass false.
								this.matcher.processTree(aptCompoundStatement, true);
						}
				}


				
				/**
				 * Go through the matcher congruence classes to compute levels and weights of found matches.
				 */

				private void processCongruenceClasses()
				{
					
						Iterator enumerator = this.matcher.iterator();

						while (enumerator.hasNext())
								processCongruentClass((AptCongruentClass)enumerator.next());
				}

				/**
				 * Compute and print the result of a 2-sided matcher occurrence or 1-sided matcher occurrence.
				 * If either one does not pass the depth and weight thresholds, then a message will not be seen.
				 *
				 * @param	the aptCongruentClass instance that holds congruent trees in a match.
				 */

				private void processCongruentClass(AptCongruentClass aptCongruentClass)
				{
					
						if (aptCongruentClass == null)
								return;

						if (aptCongruentClass.size() > 1)
						{
							
								AptTree aptTree = null;

								LinkedList linkedList = new LinkedList();

								Iterator enumerator = aptCongruentClass.iterator();

								while (enumerator.hasNext())
								{ 
									
										AptTree aptTree1 = (AptTree)enumerator.next();

										// The parent's class is handled first, through recursion.
										// If the parent ends up with no class, for instance
										// because it was taken into a group, this tree is dropped
										// so it is not reported again on its own.
										if (aptTree1.parent != null)
										{ 
											
												processCongruentClass(aptTree1.parent.cclass);

												if (aptTree1.parent.cclass == null)
												{ 
													
														aptTree1.cclass = null;

														enumerator.remove();

														continue;
												}
										}

										// The first tree left becomes the reference. Later trees
										// join the group only when the matcher finds them equal to
										// it, and trees that do not match stay in the class.
										if (aptTree == null)
										{
											
												aptTree = aptTree1;
											
												enumerator.remove();
											
												linkedList.add(new AptStatement[]
												{
												 aptTree1.tree
												});
										}
										else
										{
											
												if (this.matcher.equals(aptTree.tree, aptTree1.tree))
												{ 
													
														aptTree.cclass = null;
														
														aptTree1.cclass = null;

														enumerator.remove();
														
														linkedList.add(new AptStatement[]
														{
														 aptTree1.tree
														});
												}
										}
								}

								if (linkedList.size() > 1)
								{
									
										int i = aptCongruentClass.depth();
										
										int j = aptCongruentClass.weight();

										// When exactly two copies are found, factor may extend
										// them into longer matching sequences. The depth then
										// becomes the largest depth seen and the weight grows by
										// each extra statement; for example, a class depth of 3
										// and weight of 8, plus extra statements of depth 4/weight
										// 3 and depth 2/weight 1, give depth 4 and weight 12.
										if (linkedList.size() == 2)
										{
											
												AptStatement aptStatement = ((AptStatement[])linkedList.get(0))[0];

												AptStatement aptStatement1 = ((AptStatement[])linkedList.get(1))[0];

												AptMatcher.LinkInfo linkInfo = this.matcher.factor(aptStatement, aptStatement1);

												if (linkInfo.s1.Length > 1)
												{
													
														linkedList.clear();

														linkedList.add(linkInfo.s1);
														
														linkedList.add(linkInfo.s2);

														for (int k = 0; k < linkInfo.s1.Length; k++)
														{ 
															
																AptStatement aptStatement3 = linkInfo.s1[k];

																// The statement the class was built from is skipped
																// because its depth and weight are already counted.
																if (aptStatement3 != aptStatement)
																{
																		AptTree aptTree2 = this.matcher.processTree(aptStatement3, false);

																		if (aptTree2.depth > i)
																				i = aptTree2.depth;

																		j += aptTree2.weight;
																}
														}
												}
										}

										// Both thresholds must be met here, whereas DCCB needs
										// only one.
										if ((i >= this.minDepth) && (j >= this.minWeight))
												message(i, j, linkedList);
								}
						}

						// Reset runs even when fewer than two copies were grouped.
						aptCongruentClass.reset();
				}
		}
}
