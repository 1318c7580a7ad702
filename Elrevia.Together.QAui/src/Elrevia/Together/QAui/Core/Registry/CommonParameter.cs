/*
 * Wraps the analyser's rule parameters as editable objects whose values are held as strings for
 * the UI. The constructor copies id, name, type and value from an IParameter and keeps it as a
 * tag. Setting Value parses the string back into that tag, so an edit reaches the analyser at
 * once. Enum parameters get one String child per allowed value. List parameters get one child per
 * element, built recursively, and on a list, setting Value rebuilds the analyser's list from the
 * children. AuditParameters builds one AuditParameter for each parameter in a registry.
 */
namespace Elrevia.Together.QAui.Core.Registry {
	using System;
	using System.Collections;
	using System.Windows.Forms;
	
	using com.elrevia.velbero.core;
	using com.elrevia.velbero.util;
	
	public class CommonParameter {
		private string			m_sName;
		private string			m_sDisplayName;
		private AuditParameterType		m_enType;
		private string			m_sValue;
		private string			m_sMinValue;
		private string			m_sMaxValue;
		private int				m_nLangs;

		private ArrayList m_arrChildren		= new ArrayList();
		private com.elrevia.velbero.core.IParameter	m_objTag		= null;
		
		public CommonParameter() {}
		
		public CommonParameter (com.elrevia.velbero.core.IParameter p) {
			m_objTag		= p;
			m_sDisplayName = p.getName();
			m_sName		= p.getId();
			// The cast relies on the analyser's type codes matching AuditParameterType's order,
			// Integer 0 through List 5. A code outside these cases keeps the raw cast and leaves
			// Value unset.
			m_enType		= (AuditParameterType)p.getType();
			m_nLangs		= p.supportedLanguages();
			switch (p.getType()) {
				case (int)AuditParameterType.Integer:
				{
					m_enType	= AuditParameterType.Integer;
					com.elrevia.velbero.core.IIntegerParameter		integer	= p as com.elrevia.velbero.core.IIntegerParameter;
					// Concatenating with "" turns the numbers into strings. MinValue and MaxValue
					// are filled only for Integer and Real and stay null for all other types.
					m_sValue = "" + integer.getValue();
					m_sMinValue = "" + integer.getMinValue();
					m_sMaxValue = "" + integer.getMaxValue();
					break;
				}
				case (int)AuditParameterType.Boolean:
				{
					m_enType	= AuditParameterType.Boolean;
					com.elrevia.velbero.core.IBooleanParameter		boolean	= p as com.elrevia.velbero.core.IBooleanParameter;
					if (boolean.getValue()) {
						m_sValue	= "true";
					} else {
						m_sValue	= "false";
					}
					break;
				}
				case (int)AuditParameterType.String:
				{
					m_enType	= AuditParameterType.String;
					com.elrevia.velbero.core.IStringParameter		str	= p as com.elrevia.velbero.core.IStringParameter;
					m_sValue	= 	(string)str.getValue();
					break;
				}
				case (int)AuditParameterType.Real:
				{
					m_enType	= AuditParameterType.Real;
					com.elrevia.velbero.core.IRealParameter		real	= p as com.elrevia.velbero.core.IRealParameter;
					m_sValue = "" + real.getValue();
					m_sMinValue = "" + real.getMinValue();
					m_sMaxValue = "" + real.getMaxValue();
					break;
				}
				
				case (int)AuditParameterType.Enum:
				{
					m_enType	= AuditParameterType.Enum;
					com.elrevia.velbero.core.IEnumParameter		emn	= p as com.elrevia.velbero.core.IEnumParameter;
					// Enum children carry no tag and only list the allowed choices. The selected
					// choice is kept in the parent's own value.
					string[]		values	= emn.getEnumValues();
					for ( int i = 0; i < values.Length; i ++ ) {
						CommonParameter		child	= new CommonParameter();
						child.Type		= AuditParameterType.String;
						child.Value		= values[i];
						Add(child);
					}
					m_sValue	= 	(string)emn.getValue();
					break;
				}
				case (int)AuditParameterType.List:
				{
					m_enType	= AuditParameterType.List;
					com.elrevia.velbero.core.IListParameter		list	= p as com.elrevia.velbero.core.IListParameter;
					// Each element goes through this same constructor, so nested lists are wrapped
					// recursively.
					com.elrevia.velbero.core.IParameter[]		children	= list.getParameters(true);
					for ( int i = 0; i < children.Length; i ++ ) {
						CommonParameter		child	= new CommonParameter(children[i]);
						Add(child);
					}
					break;
				}
			}
		}
		
		public string Name {
			get {
				return m_sName;
			}
			set {
				m_sName	= value;
			}
		}
		
		public string DisplayName {
			get {
				return m_sDisplayName;
			}
			set {
				m_sDisplayName	= value;
			}
		}
		
		public AuditParameterType Type {
			get {
				return m_enType;
			}
			set {
				m_enType	= value;
			}
		}
		
		public string Value {
			get {
				return m_sValue;
			}
			// The string is stored before parsing. For Integer (long.Parse) or Real
			// (double.Parse), text that is not a number throws FormatException after the stored
			// string has already changed, and the analyser keeps its old value.
			set {
				m_sValue	= value;
				if (m_objTag != null) {
					if (AuditParameterType.Integer.Equals(Type)) {
						com.elrevia.velbero.core.IIntegerParameter		integer	= m_objTag as com.elrevia.velbero.core.IIntegerParameter;
						integer.setValue(long.Parse(m_sValue));
					} else if (AuditParameterType.Boolean.Equals(Type)) {
						com.elrevia.velbero.core.IBooleanParameter		boolean	= m_objTag as com.elrevia.velbero.core.IBooleanParameter;
						// Only the exact lower-case "true" sets true; "True" or "yes" sets false.
						boolean.setValue("true".Equals(m_sValue));
					} else if (AuditParameterType.String.Equals(Type)) {
						com.elrevia.velbero.core.IStringParameter		str	= m_objTag as com.elrevia.velbero.core.IStringParameter;
						str.setValue(m_sValue);
					} else if (AuditParameterType.Real.Equals(Type)) {
						com.elrevia.velbero.core.IRealParameter		real	= m_objTag as com.elrevia.velbero.core.IRealParameter;
						real.setValue(double.Parse(m_sValue));
					} else if (AuditParameterType.Enum.Equals(Type)) {
						com.elrevia.velbero.core.IEnumParameter		emn	= m_objTag as com.elrevia.velbero.core.IEnumParameter;
						emn.setValue(m_sValue);
					} else if (AuditParameterType.List.Equals(Type)) {
						com.elrevia.velbero.core.IListParameter		list	= m_objTag as com.elrevia.velbero.core.IListParameter;
						// For a list, the assigned string is only stored. The analyser's list is
						// cleared and refilled with a new string parameter per child, using
						// child.Name as both id and name. Each child is re-tagged to its new
						// parameter so later edits to that child reach it. Edits to the children
						// therefore reach the list only when Value is assigned on the parent.
						list.clear();
						for ( int i = 0; i < m_arrChildren.Count; i ++ ) {
							CommonParameter		child	= (CommonParameter)m_arrChildren[i];
							IStringParameter		str	= com.elrevia.velbero.core.misc.ParameterFactory.createStringParameter(child.Name, child.Name);
							str.setValue(child.Value);
							child.m_objTag	= str;
							list.addParameter((com.elrevia.velbero.core.IParameter)str);
						}
					}
				}
			}
		}
		
		public string MinValue {
			get {
				return m_sMinValue;
			}
		}
		
		public string MaxValue {
			get {
				return m_sMaxValue;
			}
		}
		
		public int Languages {
			get {
				return m_nLangs;
			}
			set {
				m_nLangs = value;
			}
		}
		
		public int Count {
			get {
				return m_arrChildren.Count;
			}
		}
		
		public CommonParameter this[int nIndex] {
			get {
				return (CommonParameter)m_arrChildren[nIndex];
			}
		}
		
		public void Add ( CommonParameter objChild ) {
			m_arrChildren.Add(objChild);
		}
		
		public void Clear () {
			m_arrChildren.Clear();
		}
	}
	
	public class AuditParameter : CommonParameter {
		public AuditParameter() {}
		
		public AuditParameter (com.elrevia.velbero.core.IParameter p) : base (p) {
			// Used when the analyser supplies no display name. "severity" gets a localised
			// resource text, and any other parameter shows its id.
			if ((this.DisplayName == null) || (this.DisplayName.Length == 0)) {
				if ("severity".Equals(this.Name)) {
					this.DisplayName = QAResources.GetString("audit.severity.parameter");
				} else {	
					this.DisplayName	= p.getId();
				}
			}
		}
	}
	
	public class CommonParameters {
		private ArrayList m_arrChildren	= new ArrayList();

		public CommonParameters() {}

		public int Count {
			get {
				return m_arrChildren.Count;
			}
		}

		public CommonParameter this[int nIndex] {
			get {
				// Because this uses "as AuditParameter", an entry added as a plain CommonParameter
				// is returned as null, although Add accepts any CommonParameter.
				return m_arrChildren[nIndex] as AuditParameter;
			}
		}

		public void Add ( CommonParameter objChild ) {
			m_arrChildren.Add(objChild);
		}
	}

	public class AuditParameters : CommonParameters {
		public AuditParameters() {}

		public AuditParameters ( com.elrevia.velbero.core.IParameterRegistry pr ) {
			// Wraps the registry's parameters in the order the registry returns them.
			com.elrevia.velbero.core.IParameter[]		children	= pr.getParameters(true);
			for ( int i = 0; i < children.Length; i ++ ) {
				Add(new AuditParameter(children[i]));
			}
		}	
	}
}
