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
		
		/// <summary>
		/// The property reached through objectType: a type parameter of its generic class is the type argument objectType
		/// gives for it (Value of a KeyValuePair<string, int>: System.Int32).
		/// </summary>
		public ResolutionPropertyAccess(SciCompoundMember property, IResolvedType objectType) : this(property)
		{
			SciType type = ResolvedTypeRefElement.typeArgumentFor(objectType, property.getType(), property.getContainingClass());
			if (type != null)
			{
				typeOfTheProperty = FactoryResolvedType.newResolvedType(type);
			}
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
