using System;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DesignPatterns.Core.Harvesting
{
	/// <summary>
	/// A InterfaceFact can retrive interface entities that have been declared.
	/// </summary>
	public class InterfaceFact : Fact
	{
		private string _stillCheck = null;
		/// <summary>
		/// Bind the current results(class entities) to the given role.
		/// </summary>
		/// <param name="role">the name of the role to which current results will be bound</param>
		public InterfaceFact( string role ):base( role )
		{
		}

		/// <summary>
		/// Bind the current results(class entities) to the given role
		/// but will not do real binding.
		/// </summary>
		/// <param name="role">the name of the role to which current results will be bound</param>
		/// <param name="should">should real binding be taken</param>
		public InterfaceFact( string role, bool should ):base( null )
		{
			// The base gets a null role, so no binding is made here. With should false there is no
			// check and any interface is accepted.
			if( should == true )
				_stillCheck = role;
		}
		/// <summary>
		/// With a still-check role, the interface is accepted only if it is already bound under
		/// that role name.
		/// </summary>
		override public bool recognize( Entity entity, Participants participants )
		{
			if( entity == null )
				return false;
			
			string meta = entity.getUniqueName().getMetaclass();
			if(  "Interface".Equals( meta ) )
			{
				if( _stillCheck == null )
				{
					addEntity( entity );
					return true;
				}
				
				// Searches the newest bindings first, matches by model ID and stops at the first
				// match.
				for( int i = participants.Count - 1; i >= 0; i -- )
				{
					if( _stillCheck.Equals( participants.GetRole( i ) ) )
					{
						//ids are the same, it is really a interface.
						if( participants.GetEntity( i ).getUniqueName().getID() == entity.getUniqueName().getID() )
						{
							addEntity( entity );
							return true;
						}
					}
				}
			}
			return false;
		}
	}
}
