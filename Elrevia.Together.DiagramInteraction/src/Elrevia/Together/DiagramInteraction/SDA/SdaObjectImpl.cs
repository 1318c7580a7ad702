/*
 * Wraps a diagram Object entity as a model object, either around an existing entity or by creating
 * a new "Object" child under the diagram's interaction container. Its class is found lazily
 * through the entity's binding and cached, and setting it also writes the qualified name to
 * "$Instantiates". The name lives in the "$name" property. Generic arguments are read from and
 * written to the binding link entity and cached after the first read.
 */
using System;

using Elrevia.Together.DiagramInteraction.Util;

using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.SDA;

using SCI = Elrevia.SCI;

namespace Elrevia.Together.DiagramInteraction.SDA
{
    public class SdaObjectImpl : SdaPropertyMapImpl, Elrevia.Together.OpenAPI3.SDA.SdaObject
    {
        /// <summary>
        /// Cached class, filled by the ObjectClass getter or setter.
        /// </summary>
        private SCI.SciClass correspondingSciClass;
        private Entity myLinkInstantiation;
        private string myGenericParamsText;

        public SdaObjectImpl( ReferenceCollection diagram ) : base()
        {
            this.CorrespondingElement = this.createCorrespondingElement( diagram );
        }

        public SdaObjectImpl( Entity obj )
        {
            this.CorrespondingElement = obj;
        }

        /// <summary>
        /// If the container vetoes the creation, the exception is swallowed and null is returned,
        /// so the wrapper is left with no corresponding element.
        /// </summary>
        private Entity createCorrespondingElement( ReferenceCollection diagram )
        {
            Entity interactionContainer = InteractionModelUtil.GetInteractionContainer( diagram );
            Entity objectTemplateEntity = ModelAccess.getInstance().createEntityTemplate();
            Entity objectEntity = null;
            try
            {
                objectEntity = interactionContainer.createChildEntity( "Object", objectTemplateEntity );
            }
            catch (VetoException)
            {
            }
            return objectEntity;
        }

        public SCI.SciClass ObjectClass
        {
            get
            {
                // Looked up only while the cache is empty; with no bound class it stays null and
                // the lookup runs again on each read.
                if(this.correspondingSciClass == null)
                {
                    Element bindedSciElement = InteractionModelUtil.GetBindedClass( CorrespondingElement );
                    if (bindedSciElement != null)
                    {
                        this.correspondingSciClass = Elrevia.Together.OpenAPI3.SCI.SciHelperAccess.SciHelper.FindSciElement( bindedSciElement ) as SCI.SciClass;
                    }
                }                          
                return this.correspondingSciClass;
            }
            set
            {
            	// A null value is ignored, so this setter cannot clear the class.
            	if( value != null)
                {
                    this.correspondingSciClass = value;
                    this.setProperty( "$Instantiates", value.QualifiedName );
                }
            }
        }

        public String ObjectClassName
        {
            get
            {
                // Reads only the cached field and does not start the lookup, so it gives null
                // until ObjectClass has been read or set.
                if( this.correspondingSciClass == null )
                {
                    return null;
                }
                else
                {
                    return this.correspondingSciClass.QualifiedName;
                }
            }
        }
        

	    public String Name
	    {
		    get
		    {
			    return this.getProperty( "$name" );
		    }		
		    set
		    {
                this.setProperty( "$name", value );
		    }	
	    }

	    public String GenericArgs
	    {
		    get
		    {
                // Computed only for a template class and only while nothing is cached; with no
                // binding link it becomes an empty string, which is then cached, and for a
                // non-template class it stays null.
                if (myGenericParamsText == null && this.ObjectClass is SCI.SciTemplate)
                {
                    myLinkInstantiation = InteractionModelUtil.GetBindingLink( this.CorrespondingElement );
                    myGenericParamsText = this.myLinkInstantiation != null ? myLinkInstantiation.getPropertyValue( SdaProperties.GENERIC_ARGUMENTS ) : "";
                }
                return myGenericParamsText;
            }
            set
            {
                // The new text is cached even when there is no binding link to store it on.
                if (value != null)
                {
                    myGenericParamsText = value;
                    myLinkInstantiation = InteractionModelUtil.GetBindingLink( this.CorrespondingElement );
                    if( myLinkInstantiation != null )
                    {
                        myLinkInstantiation.setPropertyValue( SdaProperties.GENERIC_ARGUMENTS, value );
                    }
                }
            }
        }
    }
}
