/*
 * Wraps a single long as a graph element id. The value has no setter, so getIncremented,
 * getDecremented and copy return new instances rather than changing this one. Equals and compareTo
 * both compare only the long values.
 */
namespace com.tormera.modules.impl.nlayout.identification
{
	using GraphElementId=com.tormera.modules.nlayout.identification.GraphElementId;


    /// <summary> LongId is a simple linear identification mechanism based on long values.
    /// </summary>
	public class LongId:GraphElementId
	{
		// the only value
		private long value;
		
		public LongId(long value)
		{
			this.value = value;
		}
		
		/// <summary> Returns a new id one greater than this one.
		/// </summary>
		public virtual GraphElementId getIncremented()
		{
			// For example, an id of 5 yields a new id of 6, and this id still holds 5.
			GraphElementId result=new LongId(value+1);
			return result;
		}
		
		public virtual GraphElementId getDecremented()
		{
			GraphElementId result=new LongId(value-1);
			return result;
		}
		
		public virtual GraphElementId copy()
		{
			GraphElementId result= new LongId(value);
			return result;			
		}
		
		public virtual long getValue()
		{
			long result=value;
			return result;			
		}
		
		public virtual int compareTo(System.Object @object)
		{
		    int result;
			// Any object that is not a LongId, including null, compares as less than this id.
			if (@object is LongId)
			{
				long objIdValue = ((LongId) @object).getValue();
				

				if (value > objIdValue)
				{
					result = 1;
				}
				else if (value == objIdValue)
				{
					result = 0;
				}
				else
				{
					result = -1;
				}
			}
			else
			{
				result = -1;
			}
			return result;
		}
		
		public override System.String ToString()
		{
			System.String result = System.Convert.ToString(value);
			return result;
		}
		
		public override int GetHashCode()
		{
			// The hash is the low 32 bits of the value. Equal values give equal hashes, which
			// keeps it consistent with Equals.
			int result = (int) value;
			return result;
		}
		
		public override bool Equals(System.Object @object)
		{
		    bool result;
			
			if (!(@object is LongId))
			{
				result= false;
			}
			else
			{
				long objIdValue = ((LongId) @object).getValue();
				if (value == objIdValue)
				{
					result= true;
				}
				else
				{
					result= false;
				}
			}
			return result;
		}

		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone((System.Object) this);
			System.Object objCopy = base.MemberwiseClone();
			return objCopy;
		}
	}
}
