/*
 * Issues two separate id sequences from counters it owns. White ids count upward from the start
 * white id, and gray ids count downward from the start gray id. The defaults are 0 and -1, and the
 * single-id constructor puts gray one below white, so the two ranges do not meet. isIdWhite and
 * isIdGray classify an id against the fixed start values, not against the current counters.
 */
namespace com.tormera.modules.impl.nlayout.identification
{
	using IdGenerator=com.tormera.modules.nlayout.identification.IdGenerator;
	using GraphElementId=com.tormera.modules.nlayout.identification.GraphElementId;
	public class LongIdGenerator:IdGenerator
	{
		public LongId myStartWhiteId;
		public LongId myStartGrayId;
		public LongId myCurrentlyFreeWhiteId;
		public LongId myCurrentlyFreeGrayId;
		
		/// <summary>
		/// This id is returned by getBadId.
		/// </summary>
		public static readonly GraphElementId BAD_ID = new LongId(long.MinValue);
		
		/// <summary> Creates new IdGenerator </summary>
		public LongIdGenerator():this(new LongId(0), new LongId(- 1))
		{
		}
		
		/// <summary>
		/// Example: a start id of 10 gives white ids 10, 11, … and gray ids 9, 8, ….
		/// </summary>
		public LongIdGenerator(GraphElementId startId):this(startId, startId.getDecremented())
		{
		}
		
		public LongIdGenerator(GraphElementId startWhiteId, GraphElementId startGrayId)
		{
			// Both arguments must be LongId, or the casts throw InvalidCastException. The start
			// ids are copied and are never reassigned after construction.
			this.myStartWhiteId = (LongId) startWhiteId.copy();
			this.myStartGrayId = (LongId) startGrayId.copy();
			
			this.myCurrentlyFreeWhiteId = (LongId) this.myStartWhiteId.copy();
			this.myCurrentlyFreeGrayId = (LongId) this.myStartGrayId.copy();
		}
		
		public virtual GraphElementId getStartWhiteId()
		{
			GraphElementId result = this.myStartWhiteId;
			return result;
		}
		
		public virtual GraphElementId getStartGrayId()
		{
			GraphElementId result = this.myStartGrayId;
			return result;
		}
		
		public virtual GraphElementId getBadId()
		{
			GraphElementId result = BAD_ID;
			return result;
		}
		
		/// <returns>
		/// WARNING!!!
		/// To avoid memory allocation collisions the transparent cloning all
		/// the time is used here. Seems to be some disadvantage in speed, though...
		/// </returns>
		public virtual GraphElementId getWhiteId()
		{
			// This returns the current free id and then advances the counter. On a default
			// generator the first calls return 0, then 1.
			GraphElementId result = this.myCurrentlyFreeWhiteId.copy();
			this.shiftWhite();
			return result;
		}
		
		/// <returns>
		/// WARNING!!!
		/// To avoid memory allocation collisions the transparent cloning all
		/// the time is used here. Seems to be some disadvantage in speed, though...
		/// </returns>
		public virtual GraphElementId getGrayId()
		{
			// On a default generator this returns -1, then -2, and so on downward.
			GraphElementId result = this.myCurrentlyFreeGrayId.copy();
			this.shiftGray();
			
			return result;
		}
		
		public virtual void  setGrayId(GraphElementId newGrayId)
		{
			// A newParam that is not a LongId is ignored. Only the current gray counter moves, so
			// isIdGray keeps comparing against the original start gray id.
			if (newGrayId is LongId)
			{
				myCurrentlyFreeGrayId = (LongId) newGrayId;
			}
		}
		
		public virtual void  shiftWhite()
		{
			this.myCurrentlyFreeWhiteId = (LongId) this.myCurrentlyFreeWhiteId.getIncremented();
		}
		
		public virtual void  shiftGray()
		{
			this.myCurrentlyFreeGrayId = (LongId) this.myCurrentlyFreeGrayId.getDecremented();
		}
		
		/// <seealso cref="IdGenerator.isIdWhite(GraphElementId)">
		/// </seealso>
		public virtual bool isIdWhite(GraphElementId id)
		{
			bool result;
			// An id is white when it is at or above the start white id. A null id is never white.
			if (id == null || com.ms.vjsharp.util.Utilities.callCompareTo((java.lang.Comparable) id, this.myStartWhiteId) < 0)
			{
				result = false;
			}
			else
			{
				result = true;
			}
			return result;
		}
		
		/// <seealso cref="IdGenerator.isIdGray(GraphElementId)">
		/// </seealso>
		public virtual bool isIdGray(GraphElementId id)
		{
			bool result;
			// An id is gray when it is at or below the start gray id. By default -5 and -1 are
			// gray and 0 is not.
			if (id == null || com.ms.vjsharp.util.Utilities.callCompareTo((java.lang.Comparable) id, this.myStartGrayId) > 0)
			{
				result = false;
			}
			else
			{
				result = true;
			}
			return result;
		}
		
		public override System.String ToString()
		{
			System.String result = "";
			return result;
		}
		
		public virtual System.Object MemberwiseClone()
		{
			System.Object objCopy = com.ms.vjsharp.lang.ObjectImpl.clone((System.Object) this);
				
			return objCopy;
		}
	}
}
