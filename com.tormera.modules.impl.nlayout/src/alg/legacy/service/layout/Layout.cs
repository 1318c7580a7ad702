/*
 * Interfaces for the layout service: nodes with position, size and reshape flags, links with end
 * nodes and readable points, points, icons, options, and a layouter that lays out vectors of nodes
 * and links.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.service.layout
{
	public interface LayoutNode
	{
		int getX();
		int getY();
		void setX(int x);
		void setY(int y);
		int getWidth();
		int getHeight();
		void setWidth(int w);
		void setHeight(int h);
		object getUserObject();
		void setReshaped(bool f);
		void setShouldBeResized(bool f);
	}

	public interface LayoutLink
	{
		void setFromNode(LayoutNode from);
		void setToNode(LayoutNode to);
		void setVertical(bool vertical);
		int getPointCount();
		LayoutPoint getPoint(int i);
	}

	public interface LayoutPoint
	{
		int getX();
		int getY();
	}

	public interface LayoutIcon
	{
	}

	public interface LayoutOptions
	{
		void setLayoutQuality(int quality);
	}

	public interface Layouter
	{
		void doLayout(java.util.Vector nodes, java.util.Vector links);
	}
}
