using com.tormera.modules.nlayout;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.info;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.impl.nlayout.graph;

namespace com.tormera.modules.impl.nlayout
{
	/// <summary>
	/// Builds vertices from stored info or updates them from it, and remembers whether the last
	/// call had to repair or move the vertex.
	/// </summary>
	public class VertexHelperImpl : VertexHelper
	{

		/**This flag tells us whenever we include to the vertexes all of them*/
		private bool mIsImportingVertexes;


		/**
		 * This method is used for create new vertex from IVertexInfo.
		 * Note that this class keeps an internal flag which specifies
		 * whenever the vertexes that are processed, are on import or not. The
		 * main difference is that on import we should be cautions that the vertexes
		 * may not contain Position info.
		 *
		 * @param graph that will hold newly created vertex
		 * @param vertexInfo wich is a descrioption of the vertex to be returned
		 * @return newly create vertex from vertexInfo/vertexInfo if is null, then did
		 * no log, and retunn null
		 *
		 * *Note**  : please see the  scanVertexLocationParametersFromInfo method
		 * and it's note in class for more detaild information about THIS method
		 */
		public virtual Vertex createVertexFromInfo(Graph parentGraph,
										VertexInfo vertexInfo,
										bool avoidOverlapping,
										bool placeNullPositionedVertexWithoutOverlapping)
		{
			// The flag is reset first so an early null return reports no change.
			mIsImportingVertexes = false;

			if ( vertexInfo == null ) {
				return null;
			}

			//get id for a new vertex
			GraphElementId id = vertexInfo.getId();

			//check if is a valid id
			if ( id == null ) {
				return null;
			}

			GraphElementId parentId = vertexInfo.getParentId();

			Vertex parent = parentGraph.getVertex(parentId);

			// A parent id that names no vertex in the graph rejects the whole info; a null parent
			// id makes the vertex a direct child of the graph.
			if ( parentId != null && parent == null ) {
				return null;
			}

			int xVertex = vertexInfo.getX();
			int yVertex = vertexInfo.getY();
			int widthVertex = vertexInfo.getWidth();
			int heightVertex = vertexInfo.getHeight();

			Vertex vertex = new VertexImpl(id);
			vertex.setPosition( xVertex, yVertex );
			vertex.setSize( widthVertex, heightVertex );

			//this method is not useful for exporting/importing since the competent
			//set up the vertex parent by self
			if ( parent != null ) {
				vertex.setParent(parent);
			} else {
				//first level child of graph
				vertex.setParent(parentGraph);
			}


			bool vertexPositionWasInvalid = false;

			//correct the size and position of the vertex if these are null or invalide
			if ( vertexInfo.positionIsInvalid() ) {
				// An invalid position falls back to a fixed 10,10 and marks the vertex as
				// imported, so callers can tell the stored data was repaired.
				vertex.setPosition(10, 10);
				vertexPositionWasInvalid = true;
				mIsImportingVertexes = true;
			}
			if ( vertexInfo.sizeIsInvalid() ) {
				vertex.setSize(VertexImpl.DEFAULT_SIZE);
				mIsImportingVertexes = true;
			}

			bool shapeWasCorrected = false;
			// do not avoid overlapping for the vertex which doesn't have valid position
			if ( avoidOverlapping ||
				(placeNullPositionedVertexWithoutOverlapping && vertexPositionWasInvalid)
			) {
				shapeWasCorrected = ShapeCorrector.correctVertexShape(
					parentGraph, vertex, false
				);
			}
			// The flag is true when defaults were applied or the shape correction moved the
			// vertex.
			mIsImportingVertexes = (mIsImportingVertexes || shapeWasCorrected);

			return vertex;
		}//createVertexFromInfo


		/**
		 * This method is used to update the export information
		 * on vertex object from IVertexInfo.
		 * Note that this class keeps an internal flag which specifies
		 * whenever we updated, this vertex or not during the
		 * previous method invokation. Note that we could get true for flow
		 * update if the vertex had valid size and position and
		 * was overlapping with other vertex.
		 *
		 * @param graph wich hold vertex described in vertexInfo
		 * @param vertexInfo wich is a descrioption of the vertex to be returned
		 * @return a vertex that was updated
		 *
		 * Note : Since this case is basically used for importing, we should
		 * be sure that all defaults values are valid. This means that
		 * position and size valeus should be corrected properly.
		 * The current method doesn't updated the vertexes which don't have
		 * valid position or size info in the info object.
		 *
		 */
		public virtual Vertex scanVertexLocationParametersFromInfo(
									Graph parentGraph,
									VertexInfo vertexInfo,
									bool avoidOverlapping
		) {
			mIsImportingVertexes = false;

			if (vertexInfo == null) {
				return null;
			}

			//get id for a new vertex
			GraphElementId id = vertexInfo.getId();

			// Only updates vertices already in the graph; unknown ids return null.
			Vertex vertex = parentGraph.getVertex(id);

			if ( vertex == null ) {
				return null;
			}

			int xVertex = vertexInfo.getX();
			int yVertex = vertexInfo.getY();
			int widthVertex = vertexInfo.getWidth();
			int heightVertex = vertexInfo.getHeight();

			bool vertexPositionWasUpdated = false;
			bool vertexSizedWasUpdated = false;

			// Invalid position or size values in the info are ignored, so the vertex keeps its
			// current values for them.
			if ( ! vertexInfo.positionIsInvalid() ) {
				if (vertex.getX() != xVertex || vertex.getY() != yVertex) {
					vertex.setPosition( xVertex, yVertex );
					vertexPositionWasUpdated = true;
				}
			}
			if ( ! vertexInfo.sizeIsInvalid() ) {
				if (vertex.getWidth() != widthVertex
					|| vertex.getHeight() != heightVertex)
				{
					vertex.setSize( widthVertex, heightVertex );
					vertexSizedWasUpdated = true;
				}
			}

			bool shapeWasCorrected = false;
			if (avoidOverlapping) {
				shapeWasCorrected = ShapeCorrector.correctVertexShape(
					parentGraph, vertex, true
				);
			}
			// Here the flag reflects only the overlap correction, not the copied values.
			mIsImportingVertexes = shapeWasCorrected;

			// Null means the info matched the vertex and nothing was corrected.
			return ( !vertexSizedWasUpdated && !vertexPositionWasUpdated && !shapeWasCorrected)
				? null
				: vertex;
		}


		/**
		 * This method will tells us whenever the last vertex call
		 * was truely import all the vertexes in the tree or not
		 * (don't mix this up with updating the vertexes)
		 * @return true whenever the last used vertex was on import
		 * (e.g. don't mix it up with last used vertex)
		 */
		public virtual bool lastElementWasUpdated()
		{
			// Returns the flag left by whichever of the two methods ran last.
			return mIsImportingVertexes;
		}//lastElementWasUpdated


	}//class
}
