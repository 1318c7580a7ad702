using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.DesignPatterns.Core.Harvesting
{
	/// <summary>
	/// A PropertyFact can retrive property entities that are declared in a class.
	/// </summary>
	public class PropertyFact : Fact
	{
		/// <summary>
		/// Bind the current results(property entities) to the given role.
		/// </summary>
		/// <param name="role">the name of the role to which current results will be bound</param>
		public PropertyFact( string role ):base( role )
		{
		}
		
		/// <summary>
		/// Results are the direct "Property" children of a class. Interfaces are rejected, and a
		/// class with no properties still returns true.
		/// </summary>
		override public bool recognize( Entity entity, Participants participants )
		{
			if( entity == null )
				return false;
			
			string meta = entity.getUniqueName().getMetaclass();

			if(  "Class".Equals( meta ) )
			{
				EntityEnumeration entities = entity.childEntities();

				while( entities.hasMoreElements() )
				{
					Entity e = entities.next();
					if( "Property".Equals(  e.getUniqueName().getMetaclass() ) )
					{
						addEntity( e );
					}
				}
				return true;
			}
			return false;
		}
	}
}
