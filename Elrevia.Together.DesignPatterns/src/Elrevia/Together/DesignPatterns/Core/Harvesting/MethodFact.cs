using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.DesignPatterns.Core.Harvesting
{
	/// <summary>
	/// A MethodFact can retrive method entities that are declared in a class or an interface.
	/// </summary>
	public class MethodFact : Fact
	{
		/// <summary>
		/// Bind the current results(method entities) to the given role.
		/// </summary>
		/// <param name="role">the name of the role to which current results will be bound</param>
		public MethodFact( string role ):base( role )
		{
		}

		/// <summary>
		/// Results are direct "Operation" children of a class or interface, so constructors are
		/// excluded. Returns true even when there are none.
		/// </summary>
		override public bool recognize( Entity entity, Participants participants )
		{
			if( entity == null )
				return false;
			
			string meta = entity.getUniqueName().getMetaclass();

			if(  "Class".Equals( meta ) || "Interface".Equals( meta ) )
			{
				EntityEnumeration entities = entity.childEntities();

				while( entities.hasMoreElements() )
				{
					Entity e = entities.next();
					if( "Operation".Equals(  e.getUniqueName().getMetaclass() ) )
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
