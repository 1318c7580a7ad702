/*
 * Records that a name resolved to a namespace; Resolution.getTypeOf and getReferencedElementOf
 * give null for it, so only getNamespace exposes it.
 */
namespace com.elrevia.sci.csharp.resolution
{
	using com.tormera.openapi.sci;
	
	public class ResolutionNamespace:Resolution
	{
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public SciNamespace resolvedNamespace;
		public ResolutionNamespace(SciNamespace @namespace):base(ResolutionClassification_Fields.NAMESPACE)
		{
			this.resolvedNamespace = @namespace;
		}
		
		public virtual SciNamespace getNamespace()
		{
			return resolvedNamespace;
		}
	}
}
