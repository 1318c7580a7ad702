using java.util;

using java.lang;

using com.ms.vjsharp.cor;

using com.elrevia.velbero;

using com.elrevia.velbero.core;

using com.elrevia.velbero.apt;

using com.elrevia.velbero.core.plugin.audit;

namespace com.elrevia.velbero.audit.dc
{
		public abstract class MatcherRule : AuditRule
		{
				[JavaFlags(4)]

				public AptMatcher matcher;

				[JavaFlags(4)]

				public int minDepth;

				[JavaFlags(4)]

				public int minWeight;

				/**
				 * Returns the name of the matcher rule.
				 */

				[JavaFlags(1028)]

				public abstract override string getMatcherName();

				/**
				 * Message for the output of a congruent tree in this congruent class.
				 *
				 * @param	the depth of the message
				 * @param	the weight of the message
				 * @param	the list of statement arrays in this message, a message consisting of at least two of them.
				 * @return	the audit message returned from this rule
				 */

				[JavaFlags(4)]

				public override IAuditMessage message(int depth, int weight, LinkedList trees)
				{
						IAuditMessage auditMessage = null;

						int i = 0;

						Iterator enumerator = trees.iterator();

						while (enumerator.hasNext())
						{
						
								IAuditMessage auditMessage1 = null;

								i++;

								AptStatement[] arr_aptStatement = (AptStatement[])enumerator.next();

								for (int j = 0; j < arr_aptStatement.Length; j++)
								{
							
										AptStatement aptStatement = arr_aptStatement[j];

										// The top message is created from the first statement of
										// the first occurrence and returned, so it is null when
										// trees is empty.
										if (auditMessage == null)
												auditMessage = message(aptStatement, getMatcherName(), null);

										// Each occurrence gets one child message numbered from 1
										// in list order.
										if (auditMessage1 == null)
												auditMessage1 = message(auditMessage, aptStatement, "AuditDC.1", new object[] { new Integer(i) });

										// A one-statement occurrence gets no per-statement child;
										// longer ones get a child per statement, numbered from 1.
										if (arr_aptStatement.Length == 1)
										{
												break;
										}

										message(auditMessage1, aptStatement, "AuditDC.2", new object[] { new Integer(j + 1) });
								}
						}

						return auditMessage;
				}

				/**
				 * Returns true if the rule requires dataflow analysis initialized.
				 *
				 * @return true if dataflow is required
				 */

				public override bool requiresDataFlowAnalysis()
				{
						return true;
				}

				/**
				 * Set parameters from the registry.
				 *
				 * @param	the parameter registry
				 */

				public override void setParameters(IParameterRegistry registry)
				{
						// Thresholds default to depth 6 and weight 10 when the registry has no
						// value; the long result is cast to int.
						this.minDepth = (int)registry.getIntegerValue("depth", 6L);

						this.minWeight = (int)registry.getIntegerValue("weight", 10L);
				}

				[JavaFlags(4)]

				public MatcherRule(int group) : base(group)
				{
						
				}
		}
}
