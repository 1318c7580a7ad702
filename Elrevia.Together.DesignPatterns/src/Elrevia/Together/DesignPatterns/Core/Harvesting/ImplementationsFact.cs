using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.DesignPatterns.Core.Harvesting
{
	/// <summary>
	/// A ImplementationsFact can retrive class or interface entities that are
	/// in the same project.
	/// </summary>
	public class ImplementationsFact : Fact
	{
		private string _stillCheck = null;
		/// <summary>
		/// Bind the current results(class or interface entities) to the given role.
		/// </summary>
		/// <param name="role">the name of the role to which current results will be bound</param>
		public ImplementationsFact( string role ):base( role )
		{
		}

		/// <summary>
		/// Bind the current results(class entities) to the given role
		/// but will not do real binding.
		/// </summary>
		/// <param name="role">the name of the role to which current results will be bound</param>
		/// <param name="should">should real binding be taken</param>
		public ImplementationsFact( string role, bool should ):base( null )
		{
			if( should == true )
				_stillCheck = role;
		}

		/// <summary>
		/// Results are classes and interfaces in the same project that implement or extend the
		/// input. Returns true for any non-null input, even when none are found.
		/// </summary>
		override public bool recognize( Entity entity, Participants participants )
		{
			if( entity == null )
				return false;
			
			Entity anc = getAncestor( entity );
			scanImplementations( anc, entity, participants );
			return true;
		}

		/// <summary>
		/// Climbs through nested packages to the project. If a parent is neither a package nor a
		/// project, the entity at that level is returned and the scan starts there.
		/// </summary>
		private Entity getAncestor( Entity e )
		{
			//search in the parent moduel
			Entity parent = (Entity)e.getParent();
			if( parent != null )
			{
				string metaclass = parent.getUniqueName().getMetaclass();
				if( "Package".Equals( metaclass ) )
				{
					return getAncestor( parent );
				}
				else if( "Project".Equals( metaclass ) )
				{
					return parent;
				}
			}
			return e;
		}
		private void scanImplementations( Entity e, Entity wanted, Participants participants )
		{
			EntityEnumeration children = e.children();
			while( children.hasMoreElements() )
			{
				Entity child = children.next();

				string metaclass = child.getUniqueName().getMetaclass();

				// Recurses into packages. Only the links of classes and interfaces are examined,
				// so types nested inside a class are not scanned.
				if( "Package".Equals( metaclass ) )
				{
					scanImplementations( child, wanted, participants );
				}
				else if( "Class".Equals( metaclass ) || "Interface".Equals( metaclass )  )
				{
					EntityEnumeration links = child.children();

					while( links.hasMoreElements() )
					{
						Entity link = links.next();

						string linkMeta = link.getUniqueName().getMetaclass();

						// Matches by the destination's ID. A type with both link kinds to the same
						// target is added twice.
						if( "Implementation Link".Equals( linkMeta ) 
							|| "Generalization Link".Equals( linkMeta ) ) //do not differentiate interface implementations and extends
						{
							Entity dest = ((Link)link).Destination as Entity;

							if( dest != null )
							{
								if( wanted.getUniqueName().getID() == dest.getUniqueName().getID() )
								{
									if( _stillCheck == null )
									{
										addEntity( child );
									}
									else
									{
										//further check the role bindings is correct
										for( int i = participants.Count - 1; i >= 0; i -- )
										{
											if( _stillCheck.Equals( participants.GetRole( i ) )
												&& participants.GetEntity( i ).getUniqueName().getID() == child.getUniqueName().getID() )
											{
												addEntity( child );
												break;
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}
}
