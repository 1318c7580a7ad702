using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
	/// <summary>
	/// Thrown when a route meets an element it may not cross: obj is the element's owner (the
	/// blocking edge), myConflict the pair that clashed.
	/// </summary>
	public sealed class RelayoutException : java.lang.Exception
	{
		public object obj;
		public Conflict myConflict;

		public RelayoutException(Element reason, Element element)
		{
			obj = reason.getObject();
			myConflict = new Conflict((Element) reason.Clone(), (Element) element.Clone());
		}
	}
}
