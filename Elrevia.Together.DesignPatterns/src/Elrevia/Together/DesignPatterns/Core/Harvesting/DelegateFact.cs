/*
 * Finds the members a class reaches through one of its fields. For a field inner, a call
 * inner.Run() in any method of the class yields the entity for Run. recognize walks every
 * operation of the field's owning class, and FieldAccessCollector gathers the accessed members
 * into one shared list, which is then passed to addEntity.
 */
using System;
using System.Collections;
using Elrevia.SCI;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.DesignPatterns.Core.Code;
using static Elrevia.Together.OpenAPI3.SCI.SciHelperAccess;

namespace Elrevia.Together.DesignPatterns.Core.Harvesting
{
	/// <summary>
	/// A DelegateFact retrives methods of a class that are delegated by an attribute.
	/// </summary>
	public class DelegateFact : Fact
	{
		/// <summary>
		/// Bind the current results(methods of the class) to the given role.
		/// </summary>
		/// <param name="role">the name of the role to which current results will be bound</param>
		public DelegateFact( string role ):base( role )
		{
		}

		override public bool recognize( Entity entity, Participants participants )
		{
			if( entity == null )
				return false;

			string meta = entity.getUniqueName().getMetaclass();

			if(  "Attribute".Equals( meta ) )
			{
				SciField field = SciModelBridge.FindSciElement( entity ) as SciField;

				if( field != null )
				{
					// The field's siblings are the members of its owning class.
					EntityEnumeration entities = ((Entity)entity.getParent()).childEntities();
					// Shared across all methods, so a member used in several methods is collected
					// once.
					ArrayList delegates = new ArrayList();
					
					while( entities.hasMoreElements() )
					{
						Entity e = entities.next();
						if( "Operation".Equals(  e.getUniqueName().getMetaclass() ) )
						{
							SciMethod method = SciModelBridge.FindSciElement( e ) as SciMethod;

							if( method != null )
							{
								FieldAccessCollector checker = new FieldAccessCollector( delegates, field );
								// Each visited expression goes to the collector, which appends
								// matches to delegates.
								method.Body.VisitExpressions( new SciExpressionVisitor( checker.Visit ), 
																SciVisitFlag.VISIT_BODY_EXPRESSIONS | 
																SciVisitFlag.VISIT_EXPRESSION_STATEMENTS );
							}
						}
					}
					
					for( int i = 0; i < delegates.Count; i++ )
					{
						addEntity( delegates[i] as Entity );
					}
					// Returns true even when nothing is accessed through the field, so an empty
					// result still counts as recognized.
					return true;
				}
			}
			return false;
		}
	}
}

internal class FieldAccessCollector
{
	private ArrayList operations;
	private SciField delegateAttr;

	public FieldAccessCollector( ArrayList list, SciField attr )
	{
		operations = list;
		delegateAttr = attr;
	}

	public void Visit( SciExpression e )
	{
		SciMemberAccessExpression access = e as SciMemberAccessExpression;
		if( access == null )
			return;
		
		SciReferenceExpression objRef = access.ObjectExpression as SciReferenceExpression;
		if( objRef == null )
			return;
		// Counts only member accesses whose object part is a plain reference to this very field;
		// accesses through other objects are ignored.
		if( delegateAttr.Equals( objRef.ReferencedElement ) )
		{
			SciReferenceExpression memberRef = access.MemberExpression as SciReferenceExpression;
			if( memberRef != null )
			{
				SciElement refElement = memberRef.ReferencedElement;
				if( refElement != null )
				{
					Element modelNode = SciHelper.FindModelNode( refElement );
					// Skips members that have no model entity, and repeats.
					if( modelNode is Entity && operations.Contains( modelNode ) == false )
					{
						operations.Add( modelNode );
					}
				}
			}
		}
	}
}
