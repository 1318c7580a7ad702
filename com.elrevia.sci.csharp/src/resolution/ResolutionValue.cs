/*
 * Records that an expression resolved to a value of a known type, optionally with the element that
 * determines it, such as a constant field.
 */
namespace com.elrevia.sci.csharp.resolution
{
	using com.tormera.openapi.sci;
	
	
	public class ResolutionValue:Resolution
	{
		private IResolvedType resolvedType;
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public SciElement determiningElementOfTheValue;
		
		/// <summary>
		/// Built this way the value has no determining element, so getDeterminingElement gives
		/// null.
		/// </summary>
		public ResolutionValue(IResolvedType resolvedType):base(ResolutionClassification_Fields.VALUE)
		{
			this.resolvedType = resolvedType;
		}
		
		public ResolutionValue(IResolvedType resolvedType, SciElement determiningElement):base(ResolutionClassification_Fields.VALUE)
		{
			this.resolvedType = resolvedType;
			this.determiningElementOfTheValue = determiningElement;
		}
		/// <summary>
		/// The type is derived from the field through FactoryResolvedType and is null for an
		/// element kind it does not handle.
		/// </summary>
		public ResolutionValue(SciAttribute constantField):this(FactoryResolvedType.newResolvedType(constantField), constantField)
		{
		}
		
		public virtual IResolvedType getType()
		{
			return resolvedType;
		}
		
		public virtual SciElement getDeterminingElement()
		{
			return determiningElementOfTheValue;
		}
	}
}
