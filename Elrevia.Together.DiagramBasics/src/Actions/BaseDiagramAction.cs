/*
 * Serves as a base for diagram actions whose Apply does nothing and reports success. Its helpers
 * turn the context's subject into an entity, make sure the context has a template and keep string
 * properties in a Hashtable stored on that template under "ElementProperties".
 * AddElementPropertyToContext goes through GetElementProperties, which goes through GetTemplate,
 * so a first call may create and register both the template and the table.
 */
using System.Windows.Forms;

using System.Collections;

using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramBasics.Actions
{
	public abstract class BaseDiagramAction : AbstractAction
	{
		public BaseDiagramAction() : base()
		{
		}

		public BaseDiagramAction( ActionInitializer objInitializer ) : base( objInitializer )
		{
		}

		public override bool Apply( IActionContext context )
		{
			return true;
		}

		protected void AddElementPropertyToContext( IActionContext context, string propName, string propValue )
		{
			// A null name or value is ignored, and a later value for an existing name replaces the
			// earlier one.
			if ( propName != null && propValue != null )
			{
				Hashtable elementProperties = this.GetElementProperties( context );

				if ( elementProperties != null )
				{
					elementProperties[ propName ] = propValue;
				}
			}
		}
		
		protected Entity GetRealSubject( IActionContext context )
		{
			return GetEntity( context.Subject );
		}

		protected Entity GetEntity( Element element )
		{
			// A Reference is unwrapped to its entity, and any other element that is not an Entity
			// gives null.
			if ( element is Reference )
			{
				return ( element as Reference ).getEntity();
			}
			else
			{
				return element as Entity;
			}
		}

		protected Entity GetTemplate( IActionContext context )
		{
			Entity template = context.Template;

			// With no template in the context, a new one is created and added under "$template",
			// so later calls can reuse it.
			if ( template == null )
			{
				// create bogus template
				template = ModelAccess.getInstance().createReferenceCollectionTemplate();

				Hashtable pointParameters = new Hashtable();
				pointParameters[ "$template" ] = template;

				// add template to context
				ActionsAccess.ContextCreator.AddContextParameters( context, pointParameters );
			}
			return template;
		}
		

		private Hashtable GetElementProperties( IActionContext context )
		{
			Entity template = this.GetTemplate( context );

			Hashtable elementProperties = template.getObjectPropertyValue( "ElementProperties" ) as Hashtable;

			if ( elementProperties == null )
			{
				elementProperties = new Hashtable();
				// Storing the new table on the template lets later calls add to the same table.
				template.setObjectPropertyValue( "ElementProperties", elementProperties );
			}
			return elementProperties;
		}
	}
}
