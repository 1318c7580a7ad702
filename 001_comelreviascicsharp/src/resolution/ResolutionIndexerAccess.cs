namespace com.elrevia.sci.csharp.resolution
{
	using com.tormera.openapi.sci;
	
	/// <summary>
	/// Result of resolving an indexer access. The type is resolved once, in the constructor.
	/// </summary>
	public class ResolutionIndexerAccess:Resolution
	{
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public SciCompoundMember indexer;
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public IResolvedType typeOfTheIndexer;
		
		public ResolutionIndexerAccess(SciCompoundMember indexer) : base(ResolutionClassification_Fields.INDEXER)
		{
			this.indexer = indexer;
			// May be null if the indexer carries no determinable type.
			typeOfTheIndexer = FactoryResolvedType.newResolvedType(indexer);
		}
		
		
		public virtual IResolvedType getType()
		{
			return this.typeOfTheIndexer;
		}
		public virtual SciElement getDeterminingElement()
		{
			return this.indexer;
		}
	}
}
