using System;
using HashMap = java.util.HashMap;
namespace com.tormera.modules.impl.nlayout.@event
{
	
	using InfoStore = com.tormera.modules.nlayout.graph.info.InfoStore;
	using GraphElementId = com.tormera.modules.nlayout.identification.GraphElementId;
	using InfoStoreImpl = com.tormera.modules.impl.nlayout.graph.info.InfoStoreImpl;
	
	/// <summary>
	/// Resize permissions for each vertex, with a default for any vertex not listed.
	/// </summary>
	public class PartialLayoutRequestImpl : com.tormera.modules.nlayout.@event.PartialLayoutRequest
	{
		private bool defaultResizePermission;
		private HashMap vertexToResizePermissionMap;
		private InfoStore infoStore;
		
		public PartialLayoutRequestImpl()
		{
			defaultResizePermission = true;
			vertexToResizePermissionMap = null;
			infoStore = null;
			
			// Each constructor creates an info store.
			infoStore = new InfoStoreImpl();
		}
		public PartialLayoutRequestImpl(bool defaultResizePermission)
		{
			// The default of true is written first and then overwritten by the argument below.
			this.defaultResizePermission = true;
			this.vertexToResizePermissionMap = null;
			this.infoStore = null;
			
			this.defaultResizePermission = defaultResizePermission;
			this.infoStore = new InfoStoreImpl();
		}
		/// <summary> Setter for default resize permission.
		/// If there is no special info about certain element then this value specifies
		/// if it is allowed to resize (or it forbiden to resize) this vertex.
		/// 
		/// </summary>
		/// <param name="defaultResizePermission">
		/// resize permission.
		/// 
		/// </param>
		public virtual void  setDefaultResizePermission(bool defaultResizePermission)
		{
			this.defaultResizePermission = defaultResizePermission;
		}
		/// <summary> Returns default resize permission.
		/// If there is no special info about certain element then this value specifies
		/// if it is allowed to resize (or it forbiden to resize) this vertex.
		/// 
		/// </summary>
		/// <returns> resize permission.
		/// 
		/// </returns>
		public virtual bool getDefaultResizePermission()
		{
			return defaultResizePermission;
		}
		/// <summary> Forbibens vertex to be resized.
		/// 
		/// </summary>
		/// <param name="vertexId">
		/// vertex id.
		/// 
		/// </param>
		public virtual void  forbidResizeVertex(GraphElementId vertexId)
		{
			lazyHashtableInit();
			// A later call for the same id replaces an earlier forbid or allow.
			vertexToResizePermissionMap.put(vertexId, java.lang.Boolean.FALSE);
		}
		/// <summary> Allows vertex to be resized.
		/// 
		/// </summary>
		/// <param name="vertexId">
		/// vertex id.
		/// 
		/// </param>
		public virtual void  allowResizeVertex(GraphElementId vertexId)
		{
			lazyHashtableInit();
			
			vertexToResizePermissionMap.put(vertexId, java.lang.Boolean.TRUE);
		}
		/// <summary> Gets info about vertex if it is possible to resize eleement.
		/// If vertex resizing is not allowed for certain vertex, resizing will not be performed
		/// and new size will be ignored.
		/// 
		/// </summary>
		/// <returns> true vertex to be resized.
		/// false vertex not to be resized.
		/// </returns>
		/// <param name="vertexId">
		/// identificator of the vertex.
		/// 
		/// </param>
		public virtual bool isVertexAllowedToBeResized(GraphElementId vertexId)
		{
			bool allowed;
			System.Object result;
			// With no overrides recorded, every vertex gets the default, so changing the default
			// changes the answer for all of them.
			if (vertexToResizePermissionMap == null)
			{
				allowed = defaultResizePermission;
			}
			else
			{
				result = vertexToResizePermissionMap.get(vertexId);
				
				if (result == null)
				{
					allowed = defaultResizePermission;
				}
				else
				{
					// The map only ever holds Boolean values, put there by forbid and allow, so
					// this cast holds.
					allowed = ((java.lang.Boolean) result).booleanValue();
				}
			}
			return allowed;
		}
		/// <summary> Checks if a vertex cannot be resized.
		/// If there is no disallowing to resise a vertex for <code>vertexId</code>
		/// than default value is given.
		/// 
		/// </summary>
		/// <returns> <code>true</code> if the vertex is forbidden to be resized, otherwise <code>false</code>.
		/// 
		/// </returns>
		/// <param name="vertexId">
		/// identificator of a vertex.
		/// 
		/// </param>
		public virtual bool isVertexFordibbenToBeResized(GraphElementId vertexId)
		{
			return !isVertexAllowedToBeResized(vertexId);
		}
		/// <summary> Return info store containing data that can be positions of the
		/// vertexes set by user.
		/// 
		/// </summary>
		/// <returns> info store containing information about elements set by user and avaliable
		/// to be changed.
		/// </returns>
		public virtual InfoStore getInfoStore()
		{
			return infoStore;
		}
		
		private void  lazyHashtableInit()
		{
			if (vertexToResizePermissionMap == null)
			{
				vertexToResizePermissionMap = new HashMap();
			}
		}
		
		override public System.String ToString()
		{
			return "";
		}
	}
}
