using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.DesignPatterns.Core.Harvesting
{
	/// <summary>
	/// A FieldFact can retrive field entities that are declared in a class.
	/// </summary>
	public class FieldFact : Fact
	{
		/// <summary>
		/// Bind the current results(field entities) to the given role.
		/// </summary>
		/// <param name="role">the name of the role to which current results will be bound</param>
		public FieldFact( string role ):base( role )
		{
		}

		/// <summary>
		/// Results are the class's direct fields. A class with no fields still returns true,
		/// leaving cardinality and children to decide; interfaces are rejected.
		/// </summary>
		override public bool recognize( Entity entity, Participants participants )
		{
			if( entity == null )
				return false;

			string meta = entity.getUniqueName().getMetaclass();
			if( "Class".Equals( meta ) )
			{
				EntityEnumeration entities = entity.childEntities();

				while( entities.hasMoreElements() )
				{
					Entity e = entities.next();
					if( "Attribute".Equals(  e.getUniqueName().getMetaclass() ) )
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
