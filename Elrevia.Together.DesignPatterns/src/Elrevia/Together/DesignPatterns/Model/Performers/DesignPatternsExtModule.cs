/*
 * Registers a "Pattern" node kind, a "Pattern Link" kind and a diagram entry for each diagram
 * metaclass, then plugs in performers that compute, name, create and delete pattern links. The
 * cached "PatternParticipants" property of a pattern is their shared state: reading it rebuilds it
 * and renames the pattern's links after their targets, while role changes, link creation and link
 * deletion clear it on the link's source so the next read recomputes it. Metaclass strings are
 * matched literally across these classes.
 */
using System;
using System.Data;


using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

using Elrevia.Together.OpenAPI3.Common;

using Elrevia.Together.OpenAPI3.Model.Extension.Performers;

using Elrevia.Together.DesignModel.DSModel;


/// <summary>
/// Metadata for the "Pattern" node: outgoing "Pattern Link" edges may end at a Class, Interface or
/// Attribute, and "Note Link" edges only at a Note.
/// </summary>
internal class PatternNodeMetaData: NodeMetaData
{
	public PatternNodeMetaData(): base( "Pattern" )
	{
		addOutgoing( "Pattern Link", new string[] { "Class", "Interface", "Attribute" } );
		addOutgoing( "Note Link", new string[] { "Note" } );
	}
}

internal class PatternLinkMetaData: LinkMetaData
{
	public PatternLinkMetaData(): base( "Pattern Link" )
	{
	}
}

namespace Elrevia.Together.DesignPatterns.Model.Performers {
	public class PatternModelExtensionProvider: ModelExtensionProvider
	{
		public PatternModelExtensionProvider()
		{
			addMetaData( new PatternNodeMetaData() );
			addMetaData( new PatternLinkMetaData() );
		
			// One PatternDiagramMetaData for each listed diagram metaclass lets a Pattern be
			// placed as a child on that kind of diagram.
			foreach( string patternDiagram in MetaclassLists.GetDiagramMetaclasses() )
			{
				addMetaData( new PatternDiagramMetaData( patternDiagram ) );
			}
	
		    addPerformer(PerformerCategory.PROPERTY, "Pattern Link", new PatternLinkPropertyPerformer());
			addPerformer(PerformerCategory.PROPERTY, "Pattern", new PatternPropertyPerformer());
 
     		addPerformer(PerformerCategory.CREATE, "Pattern Link", new PatternCreateLinkPerformer());
     		addPerformer(PerformerCategory.DELETE, "Pattern Link", new PatternDeleteLinkPerformer());			
		}
		private class PatternDiagramMetaData: MetaData 
		{
			public PatternDiagramMetaData( string DiagramMetaClass ): base ( DiagramMetaClass,"Category_Diagram" )
			{
				addChild("Pattern");
			}
		}
		 
		
	}
	
	
	public class PatternPropertyPerformer : Elrevia.Together.ModelBasics.DesignPerformers.PropertiesPerformer
	{
		/// <summary>
		/// Returns "" for anything that is not an Entity; PatternParticipants is computed here, and
		/// every other property falls through to the base performer.
		/// </summary>
		protected override string GetValue(Element element, string propName) {
			Entity _element = element as Entity;
			if(_element == null)
				return "";
			string propValue = "" ;
			
			switch( propName )
			{
				case "PatternParticipants":
					propValue = Elrevia.Together.DesignPatterns.Model.Utils.ParticipantsUtil.getParticipants( _element );

					// Reading participants also refreshes each Pattern Link's $name: the cached
					// name is cleared and set to the destination's current $name, so links follow
					// renamed targets; links without an Entity destination or without a property
					// cache are left alone.
					EntityEnumeration _enumeration =  _element.childEntities();
					while( _enumeration.hasMoreElements() )
					{
						Entity link1 =  _enumeration.next();
						if( "Pattern Link".Equals(link1.getPropertyValue("$metaclass") ))
						{
							Entity destination = (( Link) link1).Destination as Entity;
							if(  destination != null )
							{
								Elrevia.Together.OpenAPI3.Model.Extension.Cache.PropertyCache link = link1 as Elrevia.Together.OpenAPI3.Model.Extension.Cache.PropertyCache;
								if( link != null )
								{
									link.ClearPropertyCache( "$name", true );
									link1.setPropertyValue( "$name" ,destination.getPropertyValue("$name") );
								}
							}
							
						}
					}
												
					break;
			
					
				default:
					propValue = base.GetValue( element, propName );
					break;
			}			
			
			return propValue;			
		}
	
	}		
	public class PatternLinkPropertyPerformer : Elrevia.Together.ModelBasics.DesignPerformers.DMLinkPropertyPerformer
	{
		protected override string GetValue(Element element, string propName)
		{
			Entity linkElement = element as Entity;
			if( linkElement == null )
				return "";
			string propValue = "";
			switch( propName )
			{
				// A link is named by its destination's unique name, or by its own unique name when
				// it has no destination.
				case "$name":
					Element target = ( linkElement as Link ).Destination;
					if( target != null )
						propValue = target.getUniqueName().getName();
					else
						propValue = element.getUniqueName().getName();
			
					break;
				
				default:
					propValue = base.GetValue( element, propName );
					break;
			}		
		return propValue;
		}	
		public override void SetValue( Element element, string propName, string propValue )
		{
			Entity linkElement = element as Entity;
			if( linkElement == null )
				return;
			base.SetValue( element, propName, propValue );
			
				// The supplier role feeds the participants listing, so the source's cached
				// PatternParticipants is cleared after the base has stored the new value.
				if( "@supplierRole".Equals( propName ) )
				{
					if( (linkElement as Link).Source is Elrevia.Together.OpenAPI3.Model.Extension.Cache.PropertyCache )
					{
						Elrevia.Together.OpenAPI3.Model.Extension.Cache.PropertyCache clz = (linkElement as Link).Source as Elrevia.Together.OpenAPI3.Model.Extension.Cache.PropertyCache;
						clz.ClearPropertyCache( "PatternParticipants", true );
					}
				}	
				
		return;			
		}
	}

	
	
	
	public class PatternCreateLinkPerformer: Elrevia.Together.ModelBasics.DesignPerformers.DMCreateLinkPerformer
	{

		/// <summary>
		/// Reuses a matching existing Pattern Link when one is found, otherwise delegates to the
		/// base creator; on any non-null result the source's PatternParticipants cache is cleared
		/// so the link shows up in the listing.
		/// </summary>
		protected override UniqueNameDescriptor Create(Entity parent, string childMetaclass, Entity template, Entity source, Entity destination)
		{
			UniqueNameDescriptor unDescriptor = UNRepresentation( parent, childMetaclass, template, source, destination );
			
			if( unDescriptor == null )
			{
				unDescriptor = base.Create( parent, childMetaclass, template, source, destination );
			}	
			if( unDescriptor != null )
			{
				if( source != null )
				{
					Elrevia.Together.OpenAPI3.Model.Extension.Cache.PropertyCache clz = source as Elrevia.Together.OpenAPI3.Model.Extension.Cache.PropertyCache;
					if( clz !=null )
						clz.ClearPropertyCache( "PatternParticipants", true );
				}
			}
			
			return unDescriptor;
		}
	
		private UniqueNameDescriptor UNRepresentation( Entity parent )
		{
			IDSDiagramElement dsElement = Elrevia.Together.ModelBasics.DesignPerformers.DMPerformerUtil.FindDSElement( parent ) as IDSDiagramElement;
			if( dsElement == null )
				return null;
			return new Elrevia.Together.ModelBasics.DesignPerformers.DesignUniqueNameDescriptorAdapter( dsElement );
		}
		
		private UniqueNameDescriptor UNRepresentation( Entity parent, string childMetaClass, Entity template, Entity source, Entity destination )
		{
			EntityEnumeration e = parent.childEntities();
			while( e.hasMoreElements() )
			{
				Entity _entity = e.next();
				if( "Pattern Link".Equals( _entity.getPropertyValue("$metaclass")))
				{
					string _roleName = _entity.getPropertyValue("@supplierRole");
					Entity dest = (_entity as Link).Destination as Entity;
					if( dest != null && destination != null && dest.getUniqueName().getID() == destination.getUniqueName().getID() )
					{
						string roleName = template.getPropertyValue("@supplierRole");
						if( _roleName != null && roleName != null && _roleName.Equals( roleName ) )
							return UNRepresentation( _entity );
					}
				}
			}
		
			return null;
		}			
		
		/// <summary>
		/// When both ends exist, the new diagram link takes the destination's $name, matching what
		/// the link property performer reports.
		/// </summary>
		protected override UniqueNameDescriptor createUNDescriptor(IDSDiagramElement newDSLink, string linkMetaclass, Entity source, Entity destination)
		{
			UniqueNameDescriptor unDescriptor = base.createUNDescriptor( newDSLink, linkMetaclass, source, destination );
			if( unDescriptor != null && source != null && destination != null ) 
			{
				newDSLink.setProperty( "$name", destination.getPropertyValue( "$name" ) );			
			}			
			return unDescriptor;
		}	
		
	}
	

	public class PatternDeleteLinkPerformer : Elrevia.Together.ModelBasics.DesignPerformers.DMDeletePerformer
	{
		/// <summary>
		/// The source is read before base.Delete runs, and its PatternParticipants cache is cleared
		/// only when deletion succeeds; non-link entities are deleted without touching any cache.
		/// </summary>
		protected override bool Delete( Entity entity )
		{	
			Entity source = null;
			if( entity is Link )
			{
				source = (( Link) entity).Source as Entity;
			}
			bool isDeleted = base.Delete( entity );
			
			if( isDeleted && source != null )
			{
				Elrevia.Together.OpenAPI3.Model.Extension.Cache.PropertyCache clz = source as Elrevia.Together.OpenAPI3.Model.Extension.Cache.PropertyCache;
				if( clz != null )
					clz.ClearPropertyCache( "PatternParticipants", true );			
			}
			
			return isDeleted;
		}
	}
	
	

}
