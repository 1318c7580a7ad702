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
	/// A ParameterFact can retrive type entities of parameters of all methods that are declared in a class.
	/// </summary>
	public class ParameterFact : Fact
	{
		/// <summary>
		/// Bind the current results(class entities as the type of the parameter) to the given role.
		/// </summary>
		/// <param name="role">the name of the role to which current results will be bound</param>
		public ParameterFact( string role ):base( role )
		{
		}
		
		/// <summary>
		/// The input is an operation or constructor. Results are the model entities of its
		/// parameter types. Types without a model node are skipped, and a type used by two
		/// parameters is added twice.
		/// </summary>
		override public bool recognize( Entity entity, Participants participants )
		{
			if( entity == null )
				return false;
			
			string meta = entity.getUniqueName().getMetaclass();
			if(  "Operation".Equals( meta ) || 
				 "Constructor".Equals( meta ) )
			{
				SciMethod m = SciModelBridge.FindSciElement( entity ) as SciMethod;
				if( m != null )
				{
					SciParameterList paramList = m.ParameterList;
					if( paramList != null )
					{
						if( paramList.Parameters != null )
						{
							IEnumerator it = paramList.Parameters.GetEnumerator();
							while( it.MoveNext() )
							{
								SciParameter parameter = it.Current as SciParameter;
								if( parameter != null )
								{
									SciType paramType = parameter.Type;
									if( paramType != null )
									{
										SciElement paramEle = paramType.ReferencedElement;
										if( paramEle != null )
										{
											Element paramModelNode = SciHelper.FindModelNode( paramEle );
											if( paramModelNode is Entity )
											{
												addEntity( paramModelNode as Entity );
											}
										}
									}
								}
							}
						}
					}
				}
				// Returns true for any method or constructor, even when its source element is not
				// found or it has no parameters.
				return true;
			}
			return false;
		}
	}
}
