/*
 * Builds a PropertyGrid whose selected object is a type descriptor over the parameter container.
 * The grid asks it for properties, and each one is a descriptor that reads and writes one
 * parameter directly, so edits land in the parameter's Value with no copy in between. Rows follow
 * the container's index order, unsorted.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// Builds the property grid in which the user fills a pattern's input parameters: one row per
/// parameter, labelled and described as the parameter says, writing into the parameter's value.
/// </summary>
internal class ElementGroupBuilder
{
	private IInputParameterContainer m_objParameters;

	public ElementGroupBuilder(IInputParameterContainer objParameters)
	{
		m_objParameters = objParameters;
	}

	public PropertyGrid Build()
	{
		PropertyGrid objGrid = new PropertyGrid();
		objGrid.ToolbarVisible = false;
		objGrid.PropertySort = PropertySort.NoSort;
		objGrid.SelectedObject = new ParameterGroup(m_objParameters);
		return objGrid;
	}

	private class ParameterGroup : CustomTypeDescriptor
	{
		private IInputParameterContainer m_objParameters;

		public ParameterGroup(IInputParameterContainer objParameters)
		{
			m_objParameters = objParameters;
		}

		/// <summary>
		/// The attribute filter is ignored, so every parameter is listed.
		/// </summary>
		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			return GetProperties();
		}

		public override PropertyDescriptorCollection GetProperties()
		{
			// Descriptors are rebuilt from the current count on each call, so the rows match the
			// container whenever the grid asks.
			PropertyDescriptor[] arrProperties = new PropertyDescriptor[m_objParameters.InputParametersCount];
			for (int i = 0; i < arrProperties.Length; i++)
				arrProperties[i] = new ParameterDescriptor(m_objParameters.getInputParameter(i));
			return new PropertyDescriptorCollection(arrProperties);
		}

		public override object GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}
	}

	private class ParameterDescriptor : PropertyDescriptor
	{
		private IInputParameter m_objParameter;

		public ParameterDescriptor(IInputParameter objParameter)
			: base(objParameter.Name, new Attribute[] { new DescriptionAttribute(objParameter.Description ?? "") })
		{
			m_objParameter = objParameter;
		}

		/// <summary>
		/// The display name falls back to Name when none is set.
		/// </summary>
		public override string DisplayName { get { return m_objParameter.DisplayName ?? m_objParameter.Name; } }
		public override Type ComponentType { get { return typeof(ParameterGroup); } }
		public override bool IsReadOnly { get { return false; } }
		/// <summary>
		/// Every parameter is shown and edited as text, whatever its stored type.
		/// </summary>
		public override Type PropertyType { get { return typeof(string); } }
		/// <summary>
		/// Reset is offered only when a default exists, and resetting copies that default into
		/// Value.
		/// </summary>
		public override bool CanResetValue(object component) { return m_objParameter.DefaultValue != null; }
		public override void ResetValue(object component) { m_objParameter.Value = m_objParameter.DefaultValue; }
		public override bool ShouldSerializeValue(object component) { return false; }

		public override object GetValue(object component)
		{
			// A null value stays null, and any other value is shown through ToString.
			return m_objParameter.Value == null ? null : m_objParameter.Value.ToString();
		}

		public override void SetValue(object component, object value)
		{
			// The grid's value is stored as given, without validation.
			m_objParameter.Value = value;
		}
	}
}
