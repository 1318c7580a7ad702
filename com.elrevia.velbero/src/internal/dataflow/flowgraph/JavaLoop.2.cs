/*
 * Classifies a loop statement from its flow-graph tuples as running forever, exactly once or zero
 * times, and records the result as bits on the loop statement. Each loop keeps the tuple bounds of
 * its body and of its condition, and nested loops are linked to the enclosing one through the
 * constructor. refine should run once label redirections are known, so the bounds point at real
 * tuples. check then works from the innermost loops outwards. It first scans the body for exits,
 * then walks the condition to see where its branches lead.
 */
using com.elrevia.velbero;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.values;
using java.io;
using java.lang;
namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
	public class JavaLoop : IJavaLoop
	{
		/// <summary>
		/// A do statement enters through its body and any other loop through its condition, so the
		/// block of that start tuple is tested; a tuple with no basic block counts as reachable.
		/// </summary>
		virtual public bool entryIsReachable()
		{
			IBasicBlock bb;
			if (stmt() .getKind() == DoStatementKind)
			{
				bb = bodyStart.basicBlock();
				return bb == null || bb.isReachable() ? true : false;
			}
			else
			{
				bb = conditionStart.basicBlock();
				return bb == null || bb.isReachable() ? true : false;
			}
		}
		
		virtual public bool isForeverLoop()
		{
			return foreverLoop;
		}
		
		virtual public bool isZeroIterationsLoop()
		{
			return zeroIterationsLoop;
		}
		
		virtual public bool isExecuteOnceLoop()
		{
			return executeOnceLoop;
		}
		
		virtual public IJavaLoop[] subLoops()
		{
			return subloops;
		}
		
		virtual public AptStatement stmt()
		{
			return statement;
		}
		/**
		* Performs looping properties check.
		*/
		virtual public void check()
		{
			JavaLoop self = this;
			if (subloops != null)
				for (int i = 0; i < subloops.Length; i++)
					subloops[i].check();
			
			if (!self.breakUsed())
			{
				this.executeOnceLoop = false;
				this.zeroIterationsLoop = false;
				this.foreverLoop = false;
				
				if (statement.getKind() == DoStatementKind)
				{
					// Unlike entryIsReachable, this tests the body start even for a do statement,
					// which is correct because a do loop is entered through its body.
					if (self.entryReachable())
					{
						int ftype = self.hasNoNonLoopBackEdges();
						foreverLoop = (ftype == LOOP_FOREVER)?true:false;
						executeOnceLoop = (ftype == LOOP_ONCE)?true:false;
						zeroIterationsLoop = false;
					}
					else
					{
						executeOnceLoop = false;
						zeroIterationsLoop = true;
						foreverLoop = false;
					}
				}
				else if (statement.getKind() != UncheckedLoopKind)
				{
					// hasNoNonLoopBackEdges returns LOOP_ONCE only for do statements, so for this
					// branch it returns either LOOP_FOREVER or LOOP_NORMAL.
					if (self.entryReachable())
					{
						int ftype2 = self.hasNoNonLoopBackEdges();
						foreverLoop = (ftype2 == LOOP_FOREVER)?true:false;
						zeroIterationsLoop = (ftype2 == LOOP_ONCE)?true:false;
					}
					else
					{
						zeroIterationsLoop = true;
						foreverLoop = false;
					}
					
					executeOnceLoop = false;
				}
				
				com.elrevia.velbero.@internal.apt.AptLoopStatementImpl s = (com.elrevia.velbero.@internal.apt.AptLoopStatementImpl) statement;
				if (executeOnceLoop)
				{
					s.setBits(OneIterationBit);
				}
				if (foreverLoop)
				{
					s.setBits(InfiniteLoopBit);
				}
				if (zeroIterationsLoop)
				{
					s.setBits(ZeroIterationsBit);
				}
			}
		}
		
		private bool entryReachable()
		{
			IBasicBlock bb = bodyStart.basicBlock();
			return bb == null || bb.isReachable() ? true : false;
		}
		
		/// <summary>
		/// Walks the condition tuples from conditionStart to conditionEnd through getNext, so
		/// conditionEnd must follow conditionStart in that chain. A target whose id lies before
		/// conditionStart counts as incoming. A target outside both the body and the condition
		/// ranges counts as outgoing. With no outgoing target the condition never leaves the loop,
		/// and the result is LOOP_FOREVER. Example with body 10..20 and condition 21..25: a single
		/// target 10 gives LOOP_FOREVER. A single target 30 with nothing below 21 gives LOOP_ONCE
		/// for a do statement and LOOP_NORMAL otherwise.
		/// </summary>
		private int hasNoNonLoopBackEdges()
		{
			bool gotOutComing = false;
			bool gotInComing = false;
			int firstBodyTupleID = bodyStart.getTupleId();
			int lastBodyTupleID = bodyEnd.getTupleId();
			int firstCondTupleID = conditionStart.getTupleId();
			int lastCondTupleID = conditionEnd.getTupleId();
			ITuple t = conditionStart;
			while (true)
			{
				ITuple[] targets = t.targets();
				if (targets!=null)
				{
					int tcode = t.getCode();
					// When the branch tests a boolean constant, only the target that is taken
					// matters: index 0 for true and index 1 for false.
					if (tcode == ConditionalBranchCode && t.operandValues() != null && t.operandValue(0) is BooleanConstant)
					{
						int ix = ((BooleanConstant) t.operandValue(0)).getValue()?0:1;
						int tid = targets[ix].getTupleId();
						
						if (tid < firstCondTupleID)
						{
							gotInComing = true;
						}
						if (tid < firstBodyTupleID || tid > lastBodyTupleID)
						{
							if (tid < firstCondTupleID || tid > lastCondTupleID)
							{
								gotOutComing = true;
							}
						}
					}
					else
					{
						for (int i = 0; i < targets.Length; i++)
						{
							int tid = targets[i].getTupleId();
							// Here a target equal to conditionStart also counts as incoming, while
							// the constant-branch case above uses a strict comparison.
							if (tid <= firstCondTupleID)
							{
								gotInComing = true;
							}
							if (tid < firstBodyTupleID || tid > lastBodyTupleID)
							{
								if (tid < firstCondTupleID || tid > lastCondTupleID)
								{
									gotOutComing = true;
								}
							}
						}
					}
				}
				
				if (t == conditionEnd)
				{
					break;
				}
				t = t.getNext();
			}

			if (gotOutComing)
			{
				return (!gotInComing && statement.getKind() == DoStatementKind) ? LOOP_ONCE : LOOP_NORMAL;
			}
			return LOOP_FOREVER;
		}
		
		/// <summary>
		/// Scans the body tuples from bodyStart to bodyEnd and looks only at tuples in reachable
		/// blocks. A tuple with no basic block is skipped here. It returns true on a
		/// GotoAndContinueCode tuple or on any target outside both the body and the condition
		/// ranges.
		/// </summary>
		private bool breakUsed()
		{
			ITuple t = bodyStart;
			int startBody = bodyStart.getTupleId();
			int endBody = bodyEnd.getTupleId();
			int firstCondTupleID = conditionStart.getTupleId();
			int lastCondTupleID = conditionEnd.getTupleId();
			while (true)
			{
				IBasicBlock bb = t.basicBlock();
				if (bb !=null && bb.isReachable())
				{
					if (t.getCode() == GotoAndContinueCode)
					{
						return true;
					}
					ITuple[] targets = t.targets();
					if (targets!=null)
					{
						for (int i = 0; i < targets.Length; i++)
						{
							int tid = targets[i].getTupleId();
							if (tid < startBody || tid > endBody)
							{
								if (tid < firstCondTupleID || tid > lastCondTupleID)
								{
									return true;
								}
							}
						}
					}
				}
				
				if (t == bodyEnd)
				{
					break;
				}
				t = t.getNext();
			}
			return false;
		}

		
		/// <summary>
		/// Registering with top appends this loop to the sub-loops of top, so sub-loops keep the
		/// order in which they were created.
		/// </summary>
		public JavaLoop(JavaLoop top, ITuple bodyStart, ITuple bodyEnd, ITuple conditionStart, ITuple conditionEnd, AptStatement loopStmt)
		{
			foreverLoop = false;
			zeroIterationsLoop = false;
			this.bodyStart = bodyStart;
			this.bodyEnd = bodyEnd;
			this.conditionStart = conditionStart;
			this.conditionEnd = conditionEnd;
			statement = loopStmt;
			subloops = null;
			this.top = top;
			if (top != null)
			{
				top.enclosedLoop(this);
			}
		}
		
		/// <summary>
		/// A label without a redirection target stays as it is, and any other tuple is returned
		/// unchanged.
		/// </summary>
		private ITuple firstNonRedirectedTuple(ITuple t)
		{
			if (t is com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple)
			{
				ITuple t2 = ((com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple) t).getRedirection();
				if (t2 != null)
				{
					return t2;
				}
				else
				{
					return t;
				}
			}
			return t;
		}
		
		public virtual void  refine()
		{
			JavaLoop self = this;
			conditionStart = self.firstNonRedirectedTuple(conditionStart);
			conditionEnd = self.firstNonRedirectedTuple(conditionEnd);
			bodyStart = self.firstNonRedirectedTuple(bodyStart);
			bodyEnd = self.firstNonRedirectedTuple(bodyEnd);
			if (subloops != null)
			{
				for (int s = 0; s < subloops.Length; s++)
				{
					((JavaLoop) subloops[s]).refine();
				}
			}
		}
		
		public virtual void  print(java.io.PrintStream @out)
		{
			@out.println("JavaLoop: bodyStart = " + bodyStart.getTupleId()
				+ " bodyEnd = " + bodyEnd.getTupleId()
				+ " conditionStart = " + conditionStart.getTupleId()
				+ " conditionEnd = " + conditionEnd.getTupleId());
			@out.println(new java.lang.StringBuffer().append("\tforeverLoop = ").append(foreverLoop)
				.append(" executeOnceLoop ").append(executeOnceLoop)
				.append(" zeroIterationsLoop ").append(zeroIterationsLoop).ToString());
			if (subloops != null)
			{
				@out.println("nested loops:");
				for (int i = 0; i < subloops.Length; i++)
					subloops[i].print(@out);
				@out.println("end nested loops:");
			}
		}
		
		/// <summary>
		/// Grows the array by exactly one slot on each call, copying the old entries. The array
		/// stays null until the first nested loop arrives.
		/// </summary>
		private void  enclosedLoop(JavaLoop other)
		{
			if (subloops == null)
			{
				subloops = new IJavaLoop[1];
			}
			else
			{
				IJavaLoop[] newLoops = new IJavaLoop[subloops.Length + 1];
				for (int i = 0; i < subloops.Length; i++)
				{
					newLoops[i] = subloops[i];
				}
				subloops = newLoops;
			}
			subloops[subloops.Length - 1] = other;
		}
		
		public virtual JavaLoop getTop()
		{
			return top;
		}
		
		public void  setBodyEnd(ITuple tp)
		{
			bodyEnd = tp;
		}

		private bool foreverLoop;
		private bool zeroIterationsLoop;
		private bool executeOnceLoop;
		private ITuple conditionStart, bodyStart, bodyEnd, conditionEnd;

		private com.elrevia.velbero.apt.AptStatement statement;
		private com.elrevia.velbero.dataflow.flowgraph.IJavaLoop[] subloops;
		private JavaLoop top;

		private const int LOOP_FOREVER = 1;
		private const int LOOP_ONCE = 2;
		private const int LOOP_NORMAL = 3;

		/// <summary>
		/// Compared with getKind() of the statement.
		/// </summary>
		private const int DoStatementKind = 24;
		private const int UncheckedLoopKind = 11;

		/// <summary>
		/// Compared with getCode() of a tuple.
		/// </summary>
		private const int ConditionalBranchCode = 41;
		private const int GotoAndContinueCode = 43;

		/// <summary>
		/// Passed to setBits on the loop statement; check sets one for each true flag.
		/// </summary>
		private const int InfiniteLoopBit = 256;
		private const int OneIterationBit = 512;
		private const int ZeroIterationsBit = 1024;
	}
}
