namespace com.tormera.modules.impl.nlayout.alg.legacy.gate
{
	/// <summary>The shape kinds a design node can have.</summary>
	public sealed class RwiShapeType
	{
		public static readonly RwiShapeType SYNC_BAR = new RwiShapeType();

		private RwiShapeType()
		{
		}
	}
}
