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
		
		
		/// <summary>
		/// The indexer reached through objectType: a type parameter of its generic class is the type argument objectType
		/// gives for it (the indexer of a Dictionary<string, int>: System.Int32).
		/// </summary>
		public ResolutionIndexerAccess(SciCompoundMember indexer, IResolvedType objectType) : this(indexer)
		{
			SciType type = ResolvedTypeRefElement.typeArgumentFor(objectType, indexer.getType(), indexer.getContainingClass());
			if (type != null)
			{
				typeOfTheIndexer = FactoryResolvedType.newResolvedType(type);
			}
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
