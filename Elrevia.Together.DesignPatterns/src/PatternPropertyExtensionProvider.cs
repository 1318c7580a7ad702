/*
 * Defines the inspector properties for patterns and pattern links, then lists which of them each
 * metaclass shows. Each PropertyFactory ties a property key to a model property name, with an
 * optional editor and read-only flag, a category and a localized display name and description.
 * AddPropertyMgr then names the keys shown for "Pattern" and for "Pattern Link".
 */
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.Inspector.Basics;
using Elrevia.Together.OpenAPI3.Inspector;
using Elrevia.Together.OpenAPI3.Navigator.Basics;

	internal class PatternPropertyExtensionProvider: PropertyExtensionProvider
	{
		public PatternPropertyExtensionProvider()
		{
			AddPropertyFactory();
			AddPropertyFactory2();
			AddPropertyMgr();
		}
		private void AddPropertyFactory()
		{
			IResProvider xrp = ResourcesAccess.ResManager.CallerResourceProvider();
			AddPropertyFactory( new PropertyFactory( "$pattern.name", "$name",
				"$property.category.general", xrp.GetString( "Property.Pattern.Name.DisplayName" ),
				xrp.GetString( "Property.Pattern.Name.Description" ) ) );
				
			// Participants appear in a read-only text area; the value is the PatternParticipants
			// property computed by the pattern property performer.
			AddPropertyFactory( new PropertyFactory( "$pattern.participants","PatternParticipants",
				"$editor.textarea",PropertyAttributes.READ_ONLY ,
				"$property.category.general", PatternResources.GetString("Property.Pattern.Participants.DisplayName"),
				PatternResources.GetString("Property.Pattern.Participants.Description") ) );
				
			AddPropertyFactory( new PropertyFactory( "$pattern.sterotype","@stereotype",
				"$property.category.general",PatternResources.GetString("Property.Pattern.Stereotype.DisplayName"),
				PatternResources.GetString("Property.Pattern.Stereotype.Description") ) );
				
		}
		
		private void AddPropertyFactory2()
		{
			// Both link properties are read-only and pass null as their editor.
			AddPropertyFactory( new PropertyFactory("$pattern.link.name","$name", null,PropertyAttributes.READ_ONLY
			,"$property.category.general",
			PatternResources.GetString("Property.PatternLink.Name.DisplayName"),PatternResources.GetString("Property.PatternLink.Name.Description") ));
			
			AddPropertyFactory( new PropertyFactory("$pattern.link.supplier.role","@supplierRole", null,PropertyAttributes.READ_ONLY
			,"$property.category.general",PatternResources.GetString("Property.PatternLink.SupplierRole.DisplayName"),
			PatternResources.GetString("Property.PatternLink.SupplierRole.Description") ));
			
		}
		
		private void AddPropertyMgr()
		{
			// Keys must match the factory keys exactly, spelling included, as with
			// "$pattern.sterotype"; "$property.common.label" is not defined in this class.
			string[] properties = new string[] { "$pattern.name","$pattern.sterotype","$pattern.participants" };
			AddPropertyInfo( properties, "Pattern" );
			
			properties = new string[] { "$pattern.link.name","$pattern.link.supplier.role","$property.common.label" };
			AddPropertyInfo( properties, "Pattern Link" );
			
		}
	}
