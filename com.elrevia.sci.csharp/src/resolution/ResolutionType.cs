/*
 * Records that a name resolved to a type, holding the resolved type that Resolution.getTypeOf
 * returns for TYPE results.
 */
namespace com.elrevia.sci.csharp.resolution
{
	public class ResolutionType:Resolution
	{
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public IResolvedType resolvedType;
		
		public ResolutionType(IResolvedType resolvedType):base(ResolutionClassification_Fields.TYPE)
		{
			this.resolvedType = resolvedType;
		}
		
		public virtual IResolvedType getType()
		{
			return resolvedType;
		}
	}
}
