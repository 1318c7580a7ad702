/*
 * Adds a centered stereotype text line to a named top shape and shows that line's value wrapped in
 * double angle brackets. Each constructor chains to one that builds the stereotype text shape,
 * styles it and registers an inplace editor bound to the "@stereotype" property. That constructor
 * also takes an optional value converter, which can be looked up by editor id.
 */
using System;


using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Inspector;
using Elrevia.Together.OpenAPI3.Inspector.PropertyManagerAccess;

using Elrevia.Together.DiagramBasics.InplaceEditor;
using Elrevia.Together.DiagramBasics.Shapes.Styles;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{
	public class NamedStereoTopShape : NamedTopShape
	{

		private TextShape stereotypeShape;
		private IPropertyValueConverter propertyConverter = null;
		public NamedStereoTopShape() : this((IPropertyValueConverter)null)
		{
		}
		public NamedStereoTopShape(bool defaultNameInplace) : this((IPropertyValueConverter)null, defaultNameInplace)
		{
		}
		/// <summary>
		/// Every other constructor ends up here. The converter may be null, in which case raw
		/// stereotype codes are displayed.
		/// </summary>
		public NamedStereoTopShape(IPropertyValueConverter converter, bool defaultNameInplace) : base(defaultNameInplace)
		{
			StereotypeShape = new TextShape();
			StereotypeShape.Style = StyleFactory.Instance.createStereotypeStyle();
			StereotypeShape.Alignment = TextShape.CENTER_ALIGNMENT;
			propertyConverter = converter;
			IShapeInplace inplace = new PropertyShapeInplace(StereotypeShape, "TextField", "@stereotype", converter);
			addShapeInplace(inplace);
		}
		public NamedStereoTopShape(IPropertyValueConverter converter) : this(converter, true)
		{
		}

		/// <summary>
		/// Takes the converter from the property editor registered under this id.
		/// </summary>
		public NamedStereoTopShape(string editorId) : this(PropertyManager.GetEditor(editorId).Converter)
		{
		}

		public NamedStereoTopShape(string editorId, bool defaultNameInplace) : this(PropertyManager.GetEditor(editorId).Converter, defaultNameInplace)
		{
		}

		public override bool setPropertyValue(string propertyName, string propertyValue)
		{

			switch (propertyName)
			{

				case "$name":
					this.NameLabelShape.Text = propertyValue;
					return true;

				case "@stereotype":

					// A null or empty value, or the literal "<<undefined>>", clears the label
					// instead of showing bracketed text.
					if ((!((propertyValue == null)) && propertyValue.Length > 0 && !propertyValue.Equals("<<undefined>>")))
					{
						StereotypeShape.Text = GetObjectStereotypeName(propertyValue);
					}
					else
					{
						StereotypeShape.Text = "";
					}

					return true;

			}

			return base.setPropertyValue(propertyName, propertyValue);

		}

		protected TextShape StereotypeShape
		{
			get
			{
				return this.stereotypeShape;
			}
			set
			{
				this.stereotypeShape = value;
			}
		}

		/// <summary>
		/// For example, the code "abc" shows as "&lt;&lt;abc&gt;&gt;" when no converter is set or
		/// it returns an empty string. If the converter maps it to "Abc", the result is
		/// "&lt;&lt;Abc&gt;&gt;".
		/// </summary>
		protected string GetObjectStereotypeName(string sCode)
		{
			string s = "";
			string sValue = "";
			if (propertyConverter != null)
			{
				sValue = propertyConverter.ConvertToDisplayValue(sCode);
			}

			if (sValue.Length > 0)
			{
				s = "<<" + sValue + ">>";
			}
			else
			{
				s = "<<" + sCode + ">>";
			}
			return s;
		}

		/// <summary>
		/// Changing this affects only later label formatting, because the inplace editor keeps the
		/// converter it was given at construction.
		/// </summary>
		protected IPropertyValueConverter PropertyConverter
		{
			get
			{
				return propertyConverter;
			}
			set
			{
				propertyConverter = value;
			}
		}
	}
}
