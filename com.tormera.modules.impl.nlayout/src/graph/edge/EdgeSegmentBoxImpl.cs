/*
 * Abstract base for box-shaped edge segments. It adds a size and separate attach permissions for
 * the in and out sides, and leaves bounds, geometry, copying and painting to subclasses.
 */
using com.tormera.modules.nlayout.geometry;
using com.tormera.modules.nlayout.graph.edge;
using java.awt;
namespace com.tormera.modules.impl.nlayout.graph.edge
{
	public abstract class EdgeSegmentBoxImpl : EdgeSegmentImpl
		, EdgeSegmentBox
	{
		public abstract override Rectangle getBounds();

		protected Dimension mySize;

		/// <summary>
		/// The in side and the out side get distinct permission objects, so each side keeps its own
		/// record of spent attach points.
		/// </summary>
		protected BoxAttachPermission myInAttachPermission;
		protected BoxAttachPermission myOutAttachPermission;

		public abstract Point getCorner(sbyte cornerName);

		/// <summary>
		/// Leaves the size and both attach permissions null until the setters are called.
		/// </summary>
		public EdgeSegmentBoxImpl(sbyte type)
			: base(type)
		{
		}

		public EdgeSegmentBoxImpl(sbyte type, Dimension size)
			: base(type)
		{
			//initialize the spent attach points
			this.myInAttachPermission = new BoxAttachPermissionImpl();
			this.myOutAttachPermission = new BoxAttachPermissionImpl();

			// The size reference is stored as given, not copied.
			this.mySize = size;
		}

		public abstract override void applyParallelTranslation(Point moveVector);

		public abstract override EdgeSegment getCopy();

		/// <summary>
		/// The setters store the given references, so a Dimension or permission object stays shared
		/// with the caller.
		/// </summary>
		public virtual void setSize(Dimension size)
		{ this.mySize = size; }

		public virtual Dimension getSize()
		{ return this.mySize; }

		public abstract override PlaneSegment[] getInSegments();

		public abstract override PlaneSegment[] getOutSegments();

		public abstract override void paint(Graphics g);

		public abstract override EdgeSegment getTemplate();

		public abstract override bool intersectsWithRectangle(Rectangle rect);

		public abstract override bool isValid();
//********* Attach permissions section

		public virtual void setInAttachPermission(BoxAttachPermission inAttachPermission)
		{ this.myInAttachPermission = inAttachPermission; }

		public virtual BoxAttachPermission getInAttachPermission()
		{ return this.myInAttachPermission; }

		public virtual void setOutAttachPermission(BoxAttachPermission outAttachPermission)
		{ this.myOutAttachPermission = outAttachPermission; }

		public virtual BoxAttachPermission getOutAttachPermission()
		{ return this.myOutAttachPermission; }

	}
}
