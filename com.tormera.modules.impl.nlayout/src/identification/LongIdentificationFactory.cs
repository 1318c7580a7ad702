/*
 * Builds LongIdGenerator instances. Each createIdGenerator overload passes its arguments to the
 * matching generator constructor.
 */
namespace com.tormera.modules.impl.nlayout.identification
{
	using IdGenerator=com.tormera.modules.nlayout.identification.IdGenerator;
	using GraphElementId=com.tormera.modules.nlayout.identification.GraphElementId;
	using IdentificationFactory=com.tormera.modules.nlayout.identification.IdentificationFactory;

	public class LongIdentificationFactory:IdentificationFactory
	{
		public LongIdentificationFactory()
		{
		}

		/// <summary>
		/// The result starts white ids at 0 and gray ids at -1.
		/// </summary>
		public virtual com.tormera.modules.nlayout.identification.IdGenerator createIdGenerator()
		{
		    com.tormera.modules.nlayout.identification.IdGenerator result = new LongIdGenerator();
			return result;
		}
		
		/// <summary>
		/// Gray ids start one below startId.
		/// </summary>
		public virtual IdGenerator createIdGenerator(GraphElementId startId)
		{
			IdGenerator result = new LongIdGenerator(startId);
			return result;
		}
		
		/// <summary>
		/// Both ids must be LongId, because the generator casts them.
		/// </summary>
		public virtual IdGenerator createIdGenerator(GraphElementId startWhiteId, GraphElementId startGrayId)
		{
			IdGenerator result = new LongIdGenerator(startWhiteId, startGrayId);
			return result;
		}
		
		public  virtual System.Object MemberwiseClone()
		{
			System.Object objCopy = com.ms.vjsharp.lang.ObjectImpl.clone((System.Object) this);
				
			return objCopy;
		}
		
		public override System.String ToString()
		{
			System.String result = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			return result;
		}
	}
}
