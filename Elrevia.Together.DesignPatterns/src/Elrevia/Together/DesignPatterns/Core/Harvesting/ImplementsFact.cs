using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.DesignPatterns.Core.Harvesting
{
	/// <summary>
	/// A ImplementsFact can retrive class or interface entities that a class implements.
	/// </summary>
	public class ImplementsFact : Fact
	{
		private string _stillCheck = null;
		/// <summary>
		/// Bind the current results(class or interface entities) to the given role.
		/// </summary>
		/// <param name="role">the name of the role to which current results will be bound</param>
		public ImplementsFact( string role ):base( role )
		{
		}

		/// <summary>
		/// Bind the current results(class entities) to the given role
		/// but will not do real binding.
		/// </summary>
		/// <param name="role">the name of the role to which current results will be bound</param>
		/// <param name="should">should real binding be taken</param>
		public ImplementsFact( string role, bool should ):base( null )
		{
			if( should == true )
				_stillCheck = role;
		}

		/// <summary>
		/// Results are the targets of the input's implementation and generalization links. Unlike
		/// sibling facts, an empty result returns false.
		/// </summary>
		override public bool recognize( Entity entity, Participants participants )
		{
			if( entity == null )
				return false;
			
			EntityEnumeration linkEntities = entity.childEntities();
			while( linkEntities.hasMoreElements() )
			{
				Entity e = linkEntities.next();
				string metaclass = e.getUniqueName().getMetaclass();

				if( "Implementation Link".Equals( metaclass ) 
					|| "Generalization Link".Equals( metaclass ) ) //do not differentiate interface implementations and extends
				{
					Entity dest = ((Link)e).Destination as Entity;

					if( dest != null )
					{
						// Without a still-check role, every link target becomes a result.
						if( _stillCheck == null )
						{
							addEntity( dest );
						}
						else
						{
							//further check the role bindings is correct
							for( int i = participants.Count - 1; i >= 0; i -- )
							{
								// With a still-check role, a target is kept only if bound under
								// that role, and is added once for each such binding.
								if( _stillCheck.Equals( participants.GetRole( i ) ) )
								{
									//ids are the same, it is really a interface.
									if( participants.GetEntity( i ).getUniqueName().getID() == dest.getUniqueName().getID() )
									{
										addEntity( dest );
									
									}
								}
							}
						}
					}
				}
			}

			return EntityCount > 0 ;
		}
	}
}
