/*
 * Builds a property grid from a rule's parameter list and writes edits back into those parameters.
 * Prepare turns each visible parameter into a PropertySheetItem through CreateItem and records the
 * item's name against the parameter's index. DoOnPropertyChanged uses that index to store the
 * edited value back as a string. CreateItem picks the value type and attaches a converter or
 * editor, so severities, booleans and enums show localized names and integer parameters are
 * bounds-checked.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using com.elrevia.velbero.core.misc;

using Elrevia.Together.InternalAPI.UI.PropertySheet;
using Elrevia.Together.QAui.Core.Registry;

namespace Elrevia.Together.QAui.QADialog
{
    /// <summary>
    /// Manages audit (metric) parameters grid.
    /// </summary>
    internal class ParametersGrid
    {
        private string language;
        private AuditParameters m_objParameters = null;
        private PropertySheet m_objPropertySheet = null;
        /// <summary>
        /// Maps an item name to its index in m_objParameters. Names must be unique, because
        /// Hashtable.Add throws on a duplicate key.
        /// </summary>
        private Hashtable m_htNames = new Hashtable();

        /// <summary>
        /// These fields are static, so the localized labels are read once, when the class is first
        /// used.
        /// </summary>
        private static string SEVERITY_INFO = QAResources.GetString("audit.severity.Info");
        private static string SEVERITY_WARNING = QAResources.GetString("audit.severity.Warning");
        private static string SEVERITY_ERROR = QAResources.GetString("audit.severity.Error");
        private static string SEVERITY_FATAL = QAResources.GetString("audit.severity.Fatal");
        private static string BOOLEAN_TRUE = QAResources.GetString("audit.boolean.true");
        private static string BOOLEAN_FALSE = QAResources.GetString("audit.boolean.false");

        internal ParametersGrid(AuditParameters objParameters, string language)
        {
            m_objParameters = objParameters;
            this.language = language;
            Prepare();
        }

        public Control UI
        {                      
            get
            {                              
                // The grid exists from the constructor on, because the constructor always runs
                // Prepare.
                return m_objPropertySheet.TgPropertyGrid.PropertyGridControl;
            }
        }
        private void Prepare()
        {
            m_objPropertySheet = new PropertySheet();
            if (m_objParameters != null)
            {
                // The change handler is attached before any item is added. Parameters that
                // CreateItem skips get no entry in m_htNames.
                m_objPropertySheet.TgPropertyGrid.OnPropertyChanged += new PropertyChangedEventHandler(DoOnPropertyChanged);
                for (int i = 0; i < m_objParameters.Count; i++)
                {
                    CommonParameter objParameter = m_objParameters[i] as CommonParameter;
                    PropertySheetItem prItem = CreateItem(objParameter);
                    if(prItem != null)
                    {
                        m_htNames.Add(prItem.Name, i);
                        m_objPropertySheet.TgPropertyGrid.Items.Add(prItem);
                    }
                }
            }
        }

        /// <summary>
        /// Checks whether this parameter isn't needed in the parameters grid.
        /// </summary>
        /// <param name="name">Name to check.</param>
        /// <returns>true if this parameter is hidden.</returns>
        private Boolean isHiddenParameter (String name) 
        {
            // Parameters with these names are never shown in the grid.
            return ("enabled".Equals (name) || "language".Equals (name) || "use-dataflow".Equals (name) ||
                "filter-out".Equals (name) || "message-out".Equals (name));
        }

        /// <summary>
        ///  Creates PropertyItem from the CommomParameter
        /// </summary>
        /// <param name="objParameter"></param>
        /// <returns></returns>
        private PropertySheetItem CreateItem(CommonParameter objParameter)
        {
            PropertySheetItem objReturn = null;
			// Parameters not meant for the current language, and hidden ones, yield null, and
			// Prepare skips them.
			if (!LanguageConverter.containsLanguage (objParameter.Languages, language) || isHiddenParameter (objParameter.Name)) 
			{
				return objReturn;
			}

            System.Type tmpType = null;
            object tmpValue = null;
            // Severity is an integer but stays a string, so its EnumTypeConverter can swap the
            // stored digit for a localized label.
            if(AuditParameterType.Integer.Equals(objParameter.Type) && !"severity".Equals(objParameter.Name))
            {
                tmpType = typeof(uint);
                // uint.Parse requires the stored value to be a non-negative integer string. The
                // same holds for double.Parse with real values below.
                tmpValue = uint.Parse(objParameter.Value);
            }
            else if(AuditParameterType.Real.Equals(objParameter.Type))
            {
                tmpType = typeof(double);
                tmpValue = double.Parse(objParameter.Value);
            }
            else
            {
                tmpType = typeof(string);
                tmpValue = objParameter.Value;
            }
            objReturn = new PropertySheetItem(objParameter.Name, tmpType, tmpValue, objParameter.DisplayName, null, null);

            // There is no other way to localize this options :/
            if("severity".Equals(objParameter.Name))
            {
                // Stored "0" to "3" display as the Info, Warning, Error and Fatal labels. For
                // example, choosing the Error label stores "2".
                EnumTypeConverter data = new EnumTypeConverter(new string[,]{{"0", SEVERITY_INFO},{"1", SEVERITY_WARNING},{"2", SEVERITY_ERROR},{"3", SEVERITY_FATAL}});
                objReturn.Converter = data;
            }
            else if(AuditParameterType.Boolean.Equals(objParameter.Type))
            {
                // Booleans are stored as "true" or "false" and shown with localized labels.
                EnumTypeConverter data = new EnumTypeConverter(new string[,] {{"true", BOOLEAN_TRUE}, {"false", BOOLEAN_FALSE}});
                objReturn.Converter = data;
            }
            else if(AuditParameterType.Enum.Equals(objParameter.Type))
            {
                // Enum values are stored as the option's index. For example, options "a" and "b"
                // give rows {"0","a"} and {"1","b"}, so picking "b" stores "1".
                string[,] tmp = new string[objParameter.Count, 2];
                for(int i = 0; i < objParameter.Count; i++)
                {
                    tmp[i, 0] = "" + i;
                    tmp[i, 1] = objParameter[i].Value;
                }
                EnumTypeConverter data = new EnumTypeConverter(tmp);
                objReturn.Converter = data;
            }
            else if(AuditParameterType.List.Equals(objParameter.Type))
            {
                // Children are joined as name or name=value, separated by ';'. For example, child
                // x with value 3 and child y with no value give "x=3;y".
                string tmp = "";
                for(int i = 0; i < objParameter.Count; i++)
                {
                    CommonParameter par = objParameter[i];
                    if(i == 0)
                    {
                        tmp = par.Name;
                    }
                    else
                    {
                        tmp = tmp + ";" + par.Name;
                    }
                    if(objParameter[i].Value != null && objParameter[i].Value.Length > 0)
                    {
                        tmp = tmp + "=" + par.Value;
                    }
                }
                // The joined text is also written back to the parameter, so the parameter matches
                // what the grid shows.
                objParameter.Value = tmp;
                objReturn.Value = tmp;
                objReturn.Editor = new TableEditor(objParameter, m_objPropertySheet.TgPropertyGrid.PropertyGridControl.ActiveControl);
            }
            else if(AuditParameterType.Integer.Equals(objParameter.Type))
            {
                // Severity was handled above, so this bounds check applies to every other integer
                // parameter.
                objReturn.Converter = new IntegerConvertor(objParameter);
            }
            return objReturn;
        }
        private void DoOnPropertyChanged(ITgPropertyGrid objSender, IPropertySheetItem item)
        {
            string sName = item.Name;
            // The index comes from the entry Prepare added under this item's name.
            int i = (int)m_htNames[sName];
            CommonParameter objParameter = m_objParameters[i];
            if(objParameter != null)
            {
                // Non-string values, such as uint or double, are stored through ToString. For
                // example, 5 becomes "5".
                if(item.Value is string)
                {
                    objParameter.Value = item.Value as String;
                }
                else
                {
                    objParameter.Value = item.Value.ToString();
                }
            }
        }
    }
}
