namespace com.elrevia.sci.csharp.resolution
{
	using com.tormera.openapi.sci;
	
	/// <summary>
	/// Result of resolving a property access. The type is taken once, at construction.
	/// </summary>
	public class ResolutionPropertyAccess:Resolution
	{
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public IResolvedType typeOfTheProperty;
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public SciCompoundMember property;
		
		public ResolutionPropertyAccess(SciCompoundMember property):base(ResolutionClassification_Fields.PROPERTY)
		{
			// May be null if the property carries no determinable type.
			typeOfTheProperty = FactoryResolvedType.newResolvedType(property);
			this.property = property;
		}
		
		public virtual IResolvedType getType()
		{
			return typeOfTheProperty;
		}
		public virtual SciElement getDeterminingElement()
		{
			return property;
		}
	}
}
