using System;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DesignPatterns.Core.Harvesting
{
	/// <summary>
	/// A ConstructorFact can retrive constructor entities that are declared in a class or an interface.
	/// </summary>
	public class ConstructorFact : Fact
	{
		/// <summary>
		/// Bind the current results(constructor entities) to the given role.
		/// </summary>
		/// <param name="role">the name of the role to which current results will be bound</param>
		public ConstructorFact( string role ):base( role )
		{
		}

		/// <summary>
		/// Accepts any class or interface, even one with no constructors. The collected
		/// constructors are what child facts are tried against.
		/// </summary>
		override public bool recognize( Entity entity, Participants participants )
		{
			if( entity == null )
				return false;

			string meta = entity.getUniqueName().getMetaclass();

			if(  "Class".Equals( meta ) || "Interface".Equals( meta ) )
			{
				Elrevia.Together.OpenAPI3.Model.Enums.EntityEnumeration entities = entity.childEntities();

				while( entities.hasMoreElements() )
				{
					Entity e = entities.next();
					// Only direct children are examined, and the metaclass name must match
					// exactly.
					if( "Constructor".Equals(  e.getUniqueName().getMetaclass() ) )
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
