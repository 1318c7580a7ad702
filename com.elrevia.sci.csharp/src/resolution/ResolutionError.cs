/*
 * A failed resolution; only its ERROR classification, tested by isError, matters.
 */
namespace com.elrevia.sci.csharp.resolution
{
	public class ResolutionError:Resolution
	{
		public ResolutionError():base(ResolutionClassification_Fields.ERROR)
		{
		}
	}
}
