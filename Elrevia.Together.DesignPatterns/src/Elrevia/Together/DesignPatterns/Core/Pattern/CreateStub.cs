namespace Elrevia.Together.DesignPatterns.Core.Pattern
{
	using System;
	using System.Collections;
	using Elrevia.Together.OpenAPI3.Model.Elements;

	/// The <Code>CreateStub</Code> class realize a pattern. It creates a stub
	/// from interface or abstract class.
	public class CreateStub: BaseStub
	{
		/// Identifier of pattern
		public const string NAME = "Create stub";

		/// <summary>
		/// Name of the input parameter and property that holds the interface or abstract class to
		/// implement.
		/// </summary>
		public const string INTERFACE = "interface";

		/// <summary>
		/// Name of the input parameter and property whose text is passed to each generated
		/// operation.
		/// </summary>
		public const string COMMENT = "comment";
   
		private IPatternConfig m_objHeader;
   
		public CreateStub(): base()
		{
			m_objHeader = new CreateStubHeader();
		}

		public override string UPID
		{
			get
			{
				return CreateStub.NAME;
			}
		}

		internal override IPatternConfig Header
		{
			get
			{
				return m_objHeader;
			}
		}

		/// <summary>
		/// Registers the two input parameters and stores the UI built from them under "$ui";
		/// returns false without adding anything when the base preparation fails.
		/// </summary>
		public override bool Prepare()
		{
			if( base.Prepare() ) 
			{
				base.InputParameters().AddInputParameter(
					new InputParameterInfo(CreateStub.INTERFACE, 2,
						CreateStub.INTERFACE,
						"Impemented Interface", null, null) );
				base.InputParameters().AddInputParameter(
					new InputParameterInfo(CreateStub.COMMENT, 1,
						CreateStub.COMMENT,
						"Implement this operation", null, null) );
				ElementGroupBuilder objUI = new ElementGroupBuilder(base.InputParameters());
				GetProperties()[ "$ui" ] = objUI.Build();
				return true;
			} 
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Only warns here, while Apply reports the same conditions as errors. Any exception during
		/// the checks makes the pattern not applicable.
		/// </summary>
		public override bool CanApply()
		{
			// call default test
			if( !base.CanApply() )
			{
				return false;
			}

			try
			{
				// test for interface property
				Entity objInterface = base.GetEntity(
					CreateStub.INTERFACE );
				// With no interface chosen, the container's own implemented list must supply at
				// least one interface.
				if (objInterface==null) 
				{
					// special test - java language is presented
					// it checks if the container contained interfaces
					// in it's extended list
					ArrayList objProxyList
						= getImplementList( base.Container );
					// An empty implemented list leaves nothing to stub.
					if( objProxyList.Count== 0 )
					{
						string sContainerName
							= this.Container.getPropertyValue("$name");
						AddError(ErrorSeverity.Warning, PatternResources.GetFormattedString(
							"$cannot_apply_interface", sContainerName), "");
						return false;
					}
				}
				else
				{
					// test if interface is defined
					if (!IsAbstract(objInterface))
					{
						string sInterfaceName = objInterface.getPropertyValue(
							"$name");
						AddError(ErrorSeverity.Warning, PatternResources.GetFormattedString(
							"$cannot_apply_abstract", sInterfaceName), "");
						return false;
					}
				}
			}
			catch(Exception)
			{
				return false;
			}
			return true;
   		}

		/// <summary>
		/// Returns false on any exception, adding its message as an error.
		/// </summary>
		public override bool Apply()
		{           
			try
			{
				// test for interface property
				Entity objInterface = base.GetEntity( CreateStub.INTERFACE );
			
				// read comment
				Object objCommentValue = GetProperties()[CreateStub.COMMENT];
				// A non-string comment value becomes null rather than failing.
				string sComment = objCommentValue as string;
			
				if (objInterface==null) 
				{
					// special test - java language is presented
					// it checks if the container contained interfaces
					// in it's extended list
					ArrayList objProxyList
						= getImplementList( base.Container);
					if( objProxyList.Count== 0 )
					{
						string sContainerName
							= this.Container.getPropertyValue("$name");
						AddError(ErrorSeverity.Error, PatternResources.GetFormattedString(
							"$error_proxy_interface", sContainerName), "");
						return false;
					}
					else
					{
						// Every listed interface is processed even after one fails; the result is
						// true only if all succeed.
						bool ok= true;
						for( int i= 0; i< objProxyList.Count; ++ i )
						{
							ok&= this.ProcessInterface(
								objProxyList[ i ] as Entity, null, sComment );
						}
						return ok; 
					}
				}
				else
				{
					// test if interface is defined
					if (! IsAbstract(objInterface))
					{
						string sInterfaceName = objInterface.getPropertyValue(
							"$name");
						AddError(ErrorSeverity.Error, PatternResources.GetFormattedString(
							"$error_proxy_abstract", sInterfaceName), "");
						return false;
					}
					else
					{
						return this.ProcessInterface(
							objInterface, null, sComment);
					}
				}
			}
			catch(Exception e)
			{
				AddError(ErrorSeverity.Error, e.Message, "");
				return false;
			}
		}
	}
}
