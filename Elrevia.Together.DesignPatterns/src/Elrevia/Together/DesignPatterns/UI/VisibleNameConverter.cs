/*
 * Offers the localized visible and hidden labels as standard values for a string property in a
 * property grid.
 */
using System.ComponentModel;

namespace Elrevia.Together.DesignPatterns.UI
{
	public class VisibleNameConverter : StringConverter
	{
		/// <summary>
		/// Both labels are read once when the type initializes, and ShorcutItemWrapper compares
		/// against these same values.
		/// </summary>
		public static string VISIBLE = PatternResources.GetString("$pattern_shortcut_visible_1");
		public static string HIDE    = PatternResources.GetString("$pattern_shortcut_visible_0");

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true; 
		}

		public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new TypeConverter.StandardValuesCollection(new string[]{ VISIBLE, HIDE }); 
		}
	}

}
