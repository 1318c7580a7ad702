using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DesignPatterns.Core.Harvesting
{
	/// <summary>
	/// The role binding repository.
	/// </summary>
	public class Participants
	{
		/// <summary>
		/// Parallel lists: index i holds the role name here and the bound entity in stackTrace. Add
		/// and Truncate keep both the same length.
		/// </summary>
		private ArrayList list = new ArrayList();
		private ArrayList stackTrace = new ArrayList();
		
		/// <summary>
		/// Total count of the bound roles
		/// </summary>
		public int Count
		{
			get
			{
				return list.Count;
			}
		}
		
		/// <summary>
		/// Truncate the lowest roles. Keep top i roles remain the same.
		/// </summary>
		/// <param name="i">index of the role which becomes the lowest role.</param>
		public void Truncate( int i )
		{
			// Removes bindings from index i onward, restoring a saved Count. An i at or above
			// Count changes nothing.
			if( Count > i )
			{
				int tail = Count - i;
				list.RemoveRange( i, tail );
				stackTrace.RemoveRange( i, tail );
			}
		}
		
		/// <summary>
		/// Add a role binding
		/// </summary>
		/// <param name="role">role name</param>
		/// <param name="entity">role playing entity</param>
		public void Add( string role, Entity entity )
		{
			list.Add( role );
			stackTrace.Add( entity );
		}
		
		/// <summary>
		/// Get role name by index
		/// </summary>
		/// <param name="i">index</param>
		/// <returns>role name</returns>
		public string GetRole( int i )
		{
			return list[i] as string;
		}
		
		/// <summary>
		/// Get role playing entity by index
		/// </summary>
		/// <param name="i">index</param>
		/// <returns>role playing entity</returns>
		public Entity GetEntity( int i )
		{
			return stackTrace[i] as Entity;
		}
		
		/// <summary>
		/// get role playing entity by role name
		/// </summary>
		/// <param name="role">role name</param>
		/// <returns>role playing entity</returns>
		public Entity GetEntity( string role )
		{
			// A role may be bound more than once; this returns its earliest binding, or null if
			// the role is unbound.
			int i = this.list.IndexOf( role );
			if( i >= 0 )
				return GetEntity( i );
			return null;
		}
	}
}
