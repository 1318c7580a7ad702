using System;
using System.Collections;

using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DesignPatterns.Core.Harvesting
{
	/// <summary>
	/// Fact is a abstract class to retrive some model entities.
	/// </summary>
	public abstract class Fact
	{								
		/// <summary>
		/// Bind the current result to the role
		/// </summary>
		/// <param name="role">name of the role</param>
		public Fact( string role )
		{
			this.role = role;
		}
		
		/// <summary>
		/// Default constructor.
		/// </summary>
		public Fact() 
		{
			this.role = null;
		}
		
		/// <summary>
		/// Check whether the entity passed in is what you want.
		/// </summary>
		/// <param name="entity">entity to be checked, usually a model element</param>
		/// <param name="participants">participants have been involved</param>
		/// <returns>if the entity is accepted</returns>
		public bool accept( Entity entity, Participants participants )
		{
			// Results of the previous call are discarded, so the entity list reflects only the
			// latest accept.
			entities.Clear();
			if( recognize( entity, participants ) == false )
				return false;

			// Cardinality "0" rejects any result and "1" rejects more than one. Other strings set
			// no upper bound here.
			if( cardinaltyStr != null )
			{
				if( EntityCount > 0 && cardinaltyStr.Equals( "0" ) ) 
					return false;
				if( EntityCount > 1 && cardinaltyStr.Equals( "1" ) )
					return false;
			}
			
			// Binding count before this fact adds its own role, so a failure can roll back
			// everything added from here on.
			int base_line = participants.Count;
			
			string opt_name = null;
			string alt_name = null;
			
			// Role syntax: "a" binds the input entity as a; "/b" binds it as b only when nothing
			// matched; "a/" is the same as "a"; "a/b" does both. For example, "Creator/None" binds
			// Creator first, and if no result satisfies the children it removes that and binds
			// None instead.
			if( role != null )
			{
				int delim_index = role.IndexOf( '/' );
				if( delim_index < 0 )
				{
					opt_name = role;
				}
				else if( delim_index == 0 )
				{
					alt_name = role.Substring( 1 );
				}
				else if( delim_index == role.Length - 1 )
				{
					opt_name = role.Substring( 0, role.Length - 1 );
				}
				else
				{
					opt_name = role.Substring( 0, delim_index );
					alt_name = role.Substring( delim_index + 1 );
				}
				
				if( opt_name != null )
				{
					participants.Add( opt_name, entity );
				}
			}
			
			if( cardinaltyStr != null )
			{
				// A cardinality starting with "0" makes an empty result a success and keeps the
				// role already bound.
				if( EntityCount == 0 && cardinaltyStr.StartsWith( "0" ) == true ) 
					return true;
			}
			
			bool someone_got = false;
			
			// Each result is tried against all children in order. A failing child rolls back only
			// the bindings made for that result, so bindings from earlier successful results stay.
			for( int i = 0; i < EntityCount; i ++ )
			{
				int line = participants.Count;
				Entity e = getEntity( i );
				
				bool good = true;
				// With no children, every retrieved entity counts as a match.
				for( int j = 0; j < Count; j ++ )
				{
					Fact child = getChild( j );
					if( child.accept( e, participants ) == false )
					{
						participants.Truncate( line );
						good = false;
						break;
					}
				}
				
				if( good == true )
				{
					someone_got = true;
				}
			}
			
			// Also reached when nothing was retrieved; success then depends only on an alternate
			// role.
			if( someone_got == false )
			{
				if( opt_name != null )
				{
					// Drops this fact's own binding together with anything the children added.
					participants.Truncate( base_line );
				}
				
				if( alt_name != null )
				{
					// The alternate role is bound to the input entity, not to a retrieved one, and
					// the fact reports success.
					participants.Add( alt_name, entity );
					someone_got = true;
				}
			}
			
			return someone_got;
		}
		
		/// <summary>
		/// Total count of the children Facts
		/// </summary>
		public int Count
		{
			get
			{
				return children.Count;
			}
		}
		
		/// <summary>
		/// Get child fact by index
		/// </summary>
		/// <param name="i">index</param>
		/// <returns>child fact</returns>
		public Fact getChild( int i )
		{
			return children[i] as Fact;
		}
		
		/// <summary>
		/// Add child fact
		/// </summary>
		/// <param name="fact">child fact</param>
		public void addChild( Fact fact )
		{
			children.Add( fact );
		}

		/// <summary>
		/// Total count of entities retrived
		/// </summary>
		public int EntityCount
		{
			get
			{
				return entities.Count;
			}
		}
		
		/// <summary>
		/// Get entity by index
		/// </summary>
		/// <param name="i">index</param>
		/// <returns>entity instance</returns>
		public Entity getEntity( int i )
		{
			return entities[i] as Entity;
		}

		/// <summary>
		/// Add entity into result collection.
		/// </summary>
		/// <param name="entity">entiy</param>
		public void addEntity( Entity entity )
		{
			// Every entry of the property map must equal the entity's property value, or the
			// entity is dropped without notice.
			if( propertyMap != null )
			{
				System.Collections.IDictionaryEnumerator _enum = propertyMap.GetEnumerator();
				while( _enum.MoveNext() )
				{
					string key = _enum.Key as string;
					string val = _enum.Value as string;
					
					string eVal;
					
					// ReturnTypeName falls back to TypeName when empty and is normalised as a C#
					// type name before the comparison.
					if( "ReturnTypeName".Equals( key ) )
					{
						eVal = entity.getPropertyValue( key );
						if( (eVal == null) || (eVal.Length == 0))
						{
							eVal = entity.getPropertyValue( "TypeName" );
						}
						eVal =	Elrevia.Together.DesignPatterns.Model.Utils.ParametersUtil.correctTypeName( eVal, "csharp" );
					}
					else
					{
						eVal = entity.getPropertyValue( key );					
					}
					
					if( val.Equals( eVal ) == false )
						return;
				}
			}
			entities.Add( entity );
		}

		/// <summary>
		/// Property Map
		/// </summary>
		public Hashtable Properties
		{
			get
			{
				return propertyMap;
			}
			set
			{
				propertyMap = value;
			}
		}
		/// <summary>
		/// Cardinality
		/// </summary>
		public string Cardinality
		{
			set
			{
				cardinaltyStr = value;
			}
			get
			{
				return cardinaltyStr;
			}
		}
		
		/// <summary>
		/// Judge whether the entity is the entity we want. 
		/// </summary>
		/// <param name="entity">the entity to be checked</param>
		/// <param name="participants">the role bindings</param>
		/// <returns>true if the entity is accepted.</returns>
		public abstract bool recognize( Entity entity, Participants participants );
		
		private ArrayList children = new ArrayList();
		private ArrayList entities = new ArrayList();
		private string role;
		private string cardinaltyStr;
		private Hashtable propertyMap;
	}
}
