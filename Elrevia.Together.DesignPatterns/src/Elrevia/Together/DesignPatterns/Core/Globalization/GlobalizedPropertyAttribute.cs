/*
 * Lets a property grid show translated property names, descriptions and categories. A property is
 * tagged with GlobalizedPropertyAttribute, which carries resource keys.
 * GlobalizedPropertyDescriptor wraps an existing PropertyDescriptor and forwards value, type and
 * reset calls to it. It rebuilds DisplayName, Description and Category from PatternResources,
 * using a key prefix given at construction, and falls back to the wrapped descriptor's text when
 * no string is found.
 */
using System;
using System.ComponentModel;
using System.Resources;

namespace Elrevia.Together.DesignPatterns.Core.Globalization
{
	/// <summary>
	/// At most one per property, so the descriptor's attribute scan finds a single Name and
	/// Description.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public class GlobalizedPropertyAttribute : Attribute
	{
		/// <summary>
		/// An empty string means the key was not given, and the descriptor then uses the wrapped
		/// property's DisplayName as the key.
		/// </summary>
		string name = "";
		string description = "";
		string table = "";
		public GlobalizedPropertyAttribute( string name )
		{
			this.name = name;
		}
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				this.name = value;
			}
		}
		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				this.description = value;
			}
		}
		public string Table
		{
			get
			{
				return table;
			}
			set
			{
				this.table = value;
			}
		}
	}
	public class GlobalizedPropertyDescriptor : PropertyDescriptor
	{
		private PropertyDescriptor property;
		private string propName = "";
		private string desc = "";
		/// <summary>
		/// Put in front of every resource key, so the same property name can map to different
		/// strings under different prefixes.
		/// </summary>
		private string _internalTablePrefix = "";

		/// <summary>
		/// The base constructor takes the wrapped descriptor's name and attributes; the wrapped
		/// instance is kept so all other behavior can be forwarded to it.
		/// </summary>
		public GlobalizedPropertyDescriptor( string prefix, PropertyDescriptor basePropertyDescriptor ):base( basePropertyDescriptor )
		{
			this._internalTablePrefix = prefix;
			this.property = basePropertyDescriptor;
		}
		
		public override bool CanResetValue( object component )
		{
			return property.CanResetValue( component );
		}
		public override Type ComponentType
		{
			get
			{
				return property.ComponentType;
			}
		}
		
		public override String DisplayName
		{
			get
			{
				string tableName = "";
				string localKey = "";
				foreach( Attribute attr in property.Attributes )
				{
					// Exact type match, so a subclass of GlobalizedPropertyAttribute is not picked
					// up.
					if (attr.GetType().Equals(  typeof(GlobalizedPropertyAttribute) ))
					{
						localKey = ((GlobalizedPropertyAttribute)attr).Name;
						tableName = ((GlobalizedPropertyAttribute)attr).Table;
					}
				}

				if( tableName.Length == 0 )
					tableName = property.ComponentType.Namespace+"."+property.ComponentType.Name;

				if( localKey.Length == 0 )
					localKey = property.DisplayName ;

				// The key is the prefix plus Name, e.g. prefix "Pfx." and Name "Size" look up
				// "Pfx.Size"; a null result shows the untranslated DisplayName instead.
				propName = GetLocalizedName( localKey );
				if( propName == null )
					propName = property.DisplayName;
				return propName;
			}
		}
		protected virtual string GetLocalizedName(string key)
		{
			return PatternResources.GetString( _internalTablePrefix + key );
		}
		public override String Description
		{
			get
			{
				string tableName = "";
				string localKey = "";
				foreach( Attribute attr in property.Attributes )
				{
					if (attr.GetType().Equals(  typeof(GlobalizedPropertyAttribute) ))
					{
						// The attribute's Description is a resource key, not the text itself.
						localKey = ((GlobalizedPropertyAttribute)attr).Description;
						tableName = ((GlobalizedPropertyAttribute)attr).Table;
					}
				}

				if( tableName.Length == 0 )
					tableName = property.ComponentType.Namespace+"."+property.ComponentType.Name;

				if( localKey.Length == 0 )
					localKey = property.DisplayName ;

				// Looks up prefix + key + "_description", e.g. "Pfx.Size_description"; when no
				// string is found the description is empty rather than the untranslated one.
				desc = GetLocalizedDescription( localKey );
				if( desc == null )
					desc = "";
				return desc;
			}
		}
		protected virtual string GetLocalizedDescription(string key)
		{
			return PatternResources.GetString( _internalTablePrefix + key + "_description" );
		}
		
		public override Object GetValue( Object component )
		{
			return property.GetValue( component );
		}
		public override bool IsReadOnly
		{
			get
			{
				return property.IsReadOnly;
			}
		}
	
		public override String Name
		{
			get
			{
				return property.Name;
			}
		}
		public override String Category
		{
			get
			{
				string category = base.Category;
				
				// Only the "General" category is translated, through a fixed key that takes no
				// prefix; any other category is shown as declared.
				if( "General".Equals( category ) )
				{
					return PatternResources.GetString( "$category_general" );
				}
				else
				{
					return category;
				}
			}
		}		
		
		public override Type PropertyType
		{
			get
			{
				return property.PropertyType;
			}
		}
		public override void ResetValue( Object component )
		{
			property.ResetValue( component );
		}
		public override bool ShouldSerializeValue( Object component )
		{
			return property.ShouldSerializeValue( component );
		}
		public override void SetValue( Object component, Object value )
		{
			property.SetValue( component, value );
		}
	}
}
