/*
 * Recognizes factory methods: an operation whose body returns exactly one newly created object,
 * e.g. return new Widget(), yields the Widget class entity. ReturnNewCollector gathers the created
 * types from return statements into a list, and recognize then counts that list.
 */
using System;
using System.Collections;

using Elrevia.SCI;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.DesignPatterns.Core.Code;


namespace Elrevia.Together.DesignPatterns.Core.Harvesting
{
	/// <summary>
	/// A ProduceFact can retrive the class entities that a method produces.
	/// </summary>
	public class ProduceFact : Fact
	{
		/// <summary>
		/// Bind the current results(class entities that a method produces) to the given role.
		/// </summary>
		/// <param name="role">the name of the role to which current results will be bound</param>
		public ProduceFact( string role ):base( role )
		{
		}
		
		override public bool recognize( Entity entity, Participants participants )
		{
			if( entity == null )
				return false;
			
			string meta = entity.getUniqueName().getMetaclass();
			if(  "Operation".Equals( meta ))
			{
				SciMethod m = SciModelBridge.FindSciElement( entity ) as SciMethod;

				if( m != null )
				{
					ArrayList instances = new ArrayList();
					ReturnNewCollector visitor = new ReturnNewCollector( instances );
					
					m.Body.VisitStatements( new SciStatementVisitor( visitor.Visit ), 
												SciVisitFlag.VISIT_BODY_EXPRESSIONS | 
												SciVisitFlag.VISIT_RETURN_STATEMENTS );
					// Exactly one match is required. A method with two such returns fails even if
					// both create the same type, since the list keeps repeats.
					if( instances.Count == 1 )
					{
						addEntity( instances[0] as Entity );
						return true;
					}
				}
			}
			return false;
		}
	}
}

internal class ReturnNewCollector
{
	private ArrayList instances;
	public ReturnNewCollector( ArrayList list )
	{
		instances = list;
	}
	public void Visit( SciStatement e )
	{
		// The collector ignores every statement other than a return.
		SciReturnStatement returnStmt = e as SciReturnStatement;
		if( returnStmt == null )
			return ;

		SciExpression returnValue = returnStmt.ReturnExpression;
		if( returnValue == null )
			return;

		// Skips a return of anything but a new expression, such as a variable or a call.
		if( ( SciExpressionKind.NewExpression ).Equals( returnValue.Kind ) == false )
			return;

		SciNewExpression newExp = returnValue as SciNewExpression;
		if( newExp == null )
			return ;

		if( newExp.Type == null  )
			return;

		SciElement refElement = newExp.Type.ReferencedElement;
		if( refElement != null )
		{
			// Created types with no model entity are not collected.
			Element modelNode = Elrevia.Together.OpenAPI3.SCI.SciHelperAccess.SciHelper.FindModelNode( refElement );
			if( modelNode is Entity )
			{
				instances.Add( modelNode );
			}
		}			
	}
}
