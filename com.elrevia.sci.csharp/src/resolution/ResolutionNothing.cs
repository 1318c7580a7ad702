/*
 * A resolution with the NOTHING classification: Resolution.getTypeOf reports the void type for it,
 * while getReferencedElementOf returns the element stored here.
 */
namespace com.elrevia.sci.csharp.resolution
{
	using com.tormera.openapi.sci;
	
	public class ResolutionNothing:Resolution
	{
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public SciElement determiningElement;
		public ResolutionNothing(SciElement determiningElement):base(ResolutionClassification_Fields.NOTHING)
		{
			this.determiningElement = determiningElement;
		}
		
		
		public virtual SciElement getDeterminingElement()
		{
			return determiningElement;
		}
	}
}
