/*
 * Records a resolution to an event element; getType derives a fresh resolved type from that
 * element on every call and gives null when no element was stored.
 */
namespace com.elrevia.sci.csharp.resolution
{
	using com.tormera.openapi.sci;
	
	public class ResolutionEventAccess:Resolution
	{
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public SciElement eventMember;
		public ResolutionEventAccess(SciElement @event):base(ResolutionClassification_Fields.EVENT)
		{
			this.eventMember = @event;
		}
		
		
		public virtual IResolvedType getType()
		{
			if (eventMember != null)
			{
				return FactoryResolvedType.newResolvedType(eventMember);
			}
			return null;
		}
		
		public virtual SciElement getDeterminingElement()
		{
			return eventMember;
		}
	}
}
