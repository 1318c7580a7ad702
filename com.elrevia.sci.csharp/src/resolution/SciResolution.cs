/*
 * Declares a resolution result that reports its kind as an int code.
 */
using com.ms.vjsharp.cor;
namespace com.elrevia.sci.csharp.resolution
{
	[JavaInterface]
	public interface SciResolution
	{
		int getClassification();
	}
}
