/*
 * Two property performers give message links computed properties. MessagePropertyPerformer keeps a
 * message's operation binding as a dependency link, a child of the message that points to a
 * method. Reads of the operation id and the operation class are derived from that link. Reads of
 * the operation text refresh the link or try to create it. Writes create or delete the link and
 * then clear property caches, so derived values are recomputed on the next read.
 * MessageRefPropertyPerformer converts the sequence number between text and an int array and
 * passes it to InteractionModelUtil; both classes hand every other property to the base performer.
 */
using System;
using Elrevia.Together.DiagramInteraction.Signature;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Compatibility.Interop;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Extension.Cache;
using Elrevia.Together.OpenAPI3.Model.Utils.Properties;
using Elrevia.Together.OpenAPI3.Model.Utils;


namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	/// <summary>
	/// Property performer of the message links, binds messages to operations.
	/// </summary>
	public class MessagePropertyPerformer : PropertiesPerformer
	{
		/// <summary> The get value property performer. (We need it for the activation) </summary>
		protected override String GetValue( Element element, String propName )
		{
			String propValue = null;

			switch ( propName )
			{
				// The operation id is not read from storage; it comes from the operation found
				// through the dependency link, and "-1" is returned when no operation is bound.
				case Properties.P_OPERATIONID:
					// find the operation
					Element operation = ActionUtil.FindBindedOperation( element );
					propValue = ( operation != null) ? operation.getUniqueName().getID().ToString() : "-1";
					break;
				
				case Properties.P_OPERATION:
					operation = ActionUtil.FindBindedOperation( element );
					if ( operation != null )
					{
						// get the current value
						propValue = SignatureProcessor.Instance.GetOperationSignature( operation, true, true );
						// When an operation is bound, the returned text is its current signature,
						// and the stored value is rewritten to that signature's template whenever
						// the two differ, so a changed operation updates the stored text on the
						// next read.
						String stored = base.GetValue( element, propName );

						// check if the link was not added by direct edit
						String alternative = ActionUtil.GetTemplate( propValue );
						if ( alternative != stored )
							base.SetValue( element, propName, alternative, null );
					}
					else
					{
						// With no binding, the stored text is returned; if it is a valid template
						// and the message's instantiated class has a method matching its
						// signature, a dependency link is created and the bound signature is
						// returned instead.
						propValue = base.GetValue( element, propName );

						// try binding the stored template to an operation of the instantiated class
						Entity instantiated = ActionUtil.GetInstantiatedClassForMessageLink( element as Entity );
						if ( instantiated != null && ActionUtil.IsValidTemplate( propValue ) )
						{
							String signature = ActionUtil.GetSignatureFromTemplate( propValue );
							Entity method = SignatureProcessor.Instance.FindMethod( signature, instantiated );
							if ( method != null )
							{
								Entity link = CreateDependencyLink( element as Entity, method );
								if ( link != null )
								{
									propValue = SignatureProcessor.Instance.GetOperationSignature( method, true, true );
									// After binding, the stored text becomes the template of the
									// bound signature, and the P_OPERATIONCLASS cache is cleared
									// so the owning class is recomputed from the new link.
									base.SetValue( element, propName, ActionUtil.GetTemplate( propValue ), null );
									( element as PropertyCache ).ClearPropertyCache( Properties.P_OPERATIONCLASS, true );
								}
							}
						}
					}
					break;

				// Yields the qualified name of the bound operation's parent element; it stays null
				// when no operation is bound.
				case Properties.P_OPERATIONCLASS:
					operation = ActionUtil.FindBindedOperation( element );
					if ( operation != null )
						propValue = operation.getParent().getPropertyValue( Properties.P_QUALIFIED_NAME );
					break;

				// Client and supplier are the names of the nearest MC_OBJECT elements found from
				// the link's source and destination ends; each stays null when no such element is
				// found.
				case Properties.P_CLIENT:
					Element client = InteractionModelUtil.FindParentByMetaclass(((element as Link).Source as Entity), MetaClasses.MC_OBJECT, false );
					if ( client != null )
						propValue = client.getPropertyValue( Properties.P_NAME );
					break;

				case Properties.P_SUPPLIER:
					Element supplier = InteractionModelUtil.FindParentByMetaclass(((element as Link).Destination as Entity), MetaClasses.MC_OBJECT, false );
					if ( supplier != null )
						propValue = supplier.getPropertyValue( Properties.P_NAME );
					break;

				// An unset synchronization value reads as "call".
				case "@Synchronization":
					propValue = base.GetValue( element, propName );

					if ( propValue == null )
						propValue = "call";
					break;

				default:
					propValue = base.GetValue( element, propName );
					break;
			}
			return propValue;
		}

		/// <summary> The set value property performer. We need it for the message </summary>
		protected override bool CanSetValue( Element element, String propName, String propValue, Element template )
		{
			bool canSet = true; 
			Entity message = InteractionModelUtil.GetEntity( element );

			switch ( propName )
			{
				case Properties.P_OPERATION:
					canSet = propValue == null || propValue.Trim().Length < 1 || ActionUtil.IsValidTemplate( propValue ) ||
						SignatureProcessor.Instance.IsValidSignature( propValue, element as Entity ) ||
						ActionUtil.GetClassObjectForLink( element as Entity ) == null;
					break;
				// An operation id is never refused here; an id that names no element clears the
				// binding in SetValue.
				case Properties.P_OPERATIONID:
					canSet = true;
					break;
				default:
					canSet = base.CanSetValue( element, propName, propValue, template );
					break;
			}
			return canSet;
		}

		/// <summary> The set value property performer. We need it for the activation </summary>
		protected override Property SetValue( Element element, String propName, String propValue, Element template )
		{
			// For both handled cases the returned adapter carries the value as given; the base
			// setter is never called for P_OPERATIONID, so the id itself is not stored and is
			// rederived from the link on every read.
			Property property = new PropertyAdapter( propName, propValue, element );
			Entity message = InteractionModelUtil.GetEntity( element );

			// classObject holds the message entity itself, and classInstance is the class object
			// that ActionUtil finds for that link; an operation id is ignored when classInstance
			// is null.
			Entity classObject=( element as Entity );
			Entity classInstance=ActionUtil.GetClassObjectForLink(classObject);
			switch ( propName )
			{
				case Properties.P_OPERATIONID:
					if (classInstance != null)
					{
						// An unparsable value leaves id at -1, which is then looked up like any
						// other id.
						int id = -1;
						try{id = int.Parse(propValue);}
						catch{}

						Entity op = ModelAccess.getInstance().findElement(id) as Entity;
						// A found element is bound and its template is stored in P_OPERATION;
						// otherwise the old dependency link is removed and P_OPERATION is cleared.
						// The operation and class caches are cleared afterwards in every case.
						if (op != null)
						{
							Entity link = CreateDependencyLink(classObject, op);
							if ( link != null )
							{
								base.SetValue( element, Properties.P_OPERATION, ActionUtil.GetTemplate( op ), template );
							}
						}
						else
						{
							DeleteDependencyLink(element);
							base.SetValue( element, Properties.P_OPERATION, null, template );
						}

					}
					( classObject as PropertyCache ).ClearPropertyCache( Properties.P_OPERATION, true );
					( classObject as PropertyCache ).ClearPropertyCache( Properties.P_OPERATIONCLASS, true );
					break; 
				
				// Branch order matters. Template text drops any link and is stored unbound. With
				// no class object, non-empty text such as "foo()" is stored as its template. A
				// valid signature is bound to a method of classInstance and stored in single
				// quotes. Empty text drops the link. Non-empty text that fails every check is not
				// stored.
				case Properties.P_OPERATION:
					//setting a template is legal
					if (ActionUtil.IsValidTemplate(propValue))
					{
						DeleteDependencyLink(element);
						base.SetValue( element, propName, propValue, template );
					}
						//trying to bind to the classinstance
					else if ((ActionUtil.GetClassObjectForLink(classObject) == null)&&(propValue != null)&&(propValue.Trim().Length > 0))
					{
						base.SetValue( element, propName, ActionUtil.GetTemplate(propValue) , template );
					}
					else if (SignatureProcessor.Instance.IsValidSignature(propValue, classObject))
					{
						//define the signature
						Entity operation = SignatureProcessor.Instance.FindMethod(propValue,classInstance);

						if (operation != null)
						{
							Entity link = CreateDependencyLink(classObject, operation);
							if ( link != null )
							{
								base.SetValue( element, propName, "\'"+propValue+"\'", template );
							}
						}
					}
					else if (propValue == null || propValue.Trim().Length < 1)
					{
						DeleteDependencyLink(element);
						base.SetValue( element, propName, propValue, template );
					}
					( classObject as PropertyCache ).ClearPropertyCache( Properties.P_OPERATIONCLASS, true );
					( classObject as PropertyCache ).ClearPropertyCache( Properties.P_OPERATIONID, true );
					break; 

				default:
					property = base.SetValue( element,propName,propValue,template );
					break;
			}
			return property;
		}

		# region Helper

		/// <summary>
		/// Create link between message and method.
		/// </summary>
		/// <param name="message">message</param>
		/// <param name="method">method</param>
		private Entity CreateDependencyLink( Entity message, Entity method )
		{
			// The link is created under the message from a template built for the message and
			// method pair; a null result means the link was not created and no flags are changed.
			Entity template = TemplateHelper.CreateTemplateForLink( message, method );
			Entity link = message.createChildEntity( LinkMetaclasses.MC_DM_DEPENDENCY, template );
			
			if ( link != null )
			{
				try
				{
					// mark the message as creation or destruction by the kind of the method
					String registration = method.getPropertyValue( Properties.P_REGISTRATION );

					// Constructor kinds set only P_CREATION and a destructor sets only
					// P_DESTRUCTION, leaving the other flag as it was; any other method clears
					// both. A VetoException from these writes is ignored, so the link is still
					// returned.
					if ( LinkMetaclasses.CONSTRUCTOR == registration || LinkMetaclasses.DESIG_CONSTRUCTOR == registration ||
						LinkMetaclasses.ECO_CONSTRUCTOR == registration )
						message.setPropertyValue( Properties.P_CREATION, bool.TrueString );
					else if ( LinkMetaclasses.DESTRUCTOR == registration )
						message.setPropertyValue( Properties.P_DESTRUCTION, bool.TrueString );
					else
					{
						message.setPropertyValue( Properties.P_CREATION, bool.FalseString );
						message.setPropertyValue( Properties.P_DESTRUCTION, bool.FalseString );
					}

				}
				catch( VetoException ex ) {}
			}
			return link;
		}

		/// <summary>
		/// Delete the other link, when we switch our selection dynamically!
		/// </summary>
		/// <param name="element"></param>
		private void DeleteDependencyLink( Element element )
		{
			// Only the first live child link whose supplier is an operation is deleted; the loop
			// stops after it.
			Entity message = ( element as Entity );

			if ( message != null )
			{
				EntityEnumeration links = ( message as Container ).children();

				while ( links.hasMoreElements() )
				{
					Entity link = links.next();

					if ( ( link as Element ).isDeleted() == false && ActionUtil.IsLinkSupplierOperation( link ) )
					{
						link.delete();
						break;
					}
				}
			}
		}

		#endregion 
	}
}

namespace Elrevia.Together.DiagramInteraction.ModelPerformers {

/// <summary>
/// ModelPerformer wrapper for common API properties with specific get/sel actions.
/// </summary>
public class MessageRefPropertyPerformer : PropertyPerformer
{
	/// <summary>
	/// Each instance serves the single property name passed to the base constructor.
	/// </summary>
	public MessageRefPropertyPerformer (String propName): base(propName) {}
	
	/// <summary> The get value property performer. (We need it for the message) </summary>
	override protected String GetValue (Element element, String propName)
	{
		String propValue = null;

		switch( propName )
		{
			#region Sequence Number

			// The sequence number is produced as text by InteractionModelUtil rather than read
			// from a stored property.
			case Properties.P_SEQUENCENUMBER:
				propValue = InteractionModelUtil.GetMessageSequenceNumberAsString( ( element as Reference ) );
				break;

			#endregion

			default:
				propValue = base.GetValue( element, propName );
				break;
		}
		return propValue;
	}

	/// <summary> The set value property performer. We need it for the activation </summary>
	override protected bool CanSetValue( Element element, String propName, String propValue, Element template )
	{
		bool canSet = true;
		int[] sequence = null;

		switch( propName )
		{
			#region Sequence Number

			case Properties.P_SEQUENCENUMBER:
				
				// The text is converted to an int array and accepted only if IsSequenceNumberValid
				// accepts that array.
				sequence = InteractionModelUtil.ConvertMessageSequenceNumber( propValue );
				canSet   = InteractionModelUtil.IsSequenceNumberValid( sequence );
				break;
			
			#endregion

			default:
				canSet = base.CanSetValue( element, propName, propValue, template );
				break;
		}
		return canSet;
	}

	/// <summary> The set value property performer. We need it for the activation </summary>
	override protected Property SetValue( Element element, String propName, String propValue, Element template )
	{
		Property property = null;
		int[]	 sequence = null;

		switch( propName )
		{
			#region Sequence Number

			case Properties.P_SEQUENCENUMBER:
				// SetValue converts the text again without validating it and applies the array
				// through ChangeSequenceNumberInBatch; the returned adapter holds the original
				// text.
				sequence = InteractionModelUtil.ConvertMessageSequenceNumber( propValue );

				InteractionModelUtil.ChangeSequenceNumberInBatch( ( element as Reference ), sequence );
				property = new PropertyAdapter( propName, propValue, element );
				break;
			
			#endregion

			default:
				property = base.SetValue( element, propName, propValue, template);
				break;
		}

		return property;
	}

}

}
