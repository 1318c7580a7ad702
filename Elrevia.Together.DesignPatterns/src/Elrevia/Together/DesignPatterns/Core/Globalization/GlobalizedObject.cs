/*
 * Exposes an object's properties to type-description consumers, with each descriptor wrapped in a
 * GlobalizedPropertyDescriptor built from the subclass's GetPrefix. Every other
 * ICustomTypeDescriptor member delegates to TypeDescriptor with noCustomTypeDesc set to true. That
 * setting stops those calls from coming back into this object's own descriptor methods.
 */
using System;
using System.ComponentModel;

namespace Elrevia.Together.DesignPatterns.Core.Globalization
{
	public abstract class GlobalizedObject : ICustomTypeDescriptor
	{
		/// <summary>
		/// Shared by both GetProperties overloads; null until the first of them runs.
		/// </summary>
		private PropertyDescriptorCollection _properties;
				
		public abstract string GetPrefix();

		public string GetClassName() {
			return TypeDescriptor.GetClassName(this, true);
		}
		
		public AttributeCollection GetAttributes() {
			return TypeDescriptor.GetAttributes(this, true);
		}

		public string GetComponentName() {
			return TypeDescriptor.GetComponentName(this, true);
		}

		public TypeConverter GetConverter() {
			return TypeDescriptor.GetConverter(this, true);
		}

		public EventDescriptor GetDefaultEvent() {
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		public PropertyDescriptor GetDefaultProperty() {
			return TypeDescriptor.GetDefaultProperty(this, true);
		}

		public object GetEditor(Type editorBaseType) {
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		public EventDescriptorCollection GetEvents(Attribute[] attributes) {
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		public EventDescriptorCollection GetEvents() {
			return TypeDescriptor.GetEvents(this, true);
		}

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes) {
			// Once cached, the collection is returned as is, so the attributes passed to later
			// calls are not applied.
			if(_properties == null) {				
				PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(this, attributes, true);
				_properties = new PropertyDescriptorCollection(null);
				foreach(PropertyDescriptor pd in pdc) {
					_properties.Add(new GlobalizedPropertyDescriptor(GetPrefix(), pd));
				}
			}
			return _properties;
		}

		public PropertyDescriptorCollection GetProperties() {
			if(_properties == null) {								
				PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(this, true);
				_properties = new PropertyDescriptorCollection(null);
				foreach(PropertyDescriptor pd in pdc) {
					_properties.Add(new GlobalizedPropertyDescriptor(GetPrefix(), pd));
				}
			}
			return _properties;
		}

		public object GetPropertyOwner(PropertyDescriptor pd) {
			return this;
		}
	}
}
