/*
 * Exposes a shortcut item to a property grid. Name passes straight through, Visible is shown as
 * one of two localized labels, and IsValid as a localized validity message. Language is a
 * comma-joined list of localized language names built from the registry item.
 */
using Elrevia.Together.DesignPatterns.Core.Globalization;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;


namespace Elrevia.Together.DesignPatterns.UI
{
	/// <summary> Wrapper for PatternShortcutTree item </summary>
	public class ShorcutItemWrapper : GlobalizedObject
	{

		private IShortcutItem shortcut;

		/// <summary> Constructs wrapper for specified item </summary>
		internal ShorcutItemWrapper(IShortcutItem item)
		{
			this.shortcut = item;
		}

		public override string GetPrefix()
		{
			return "$pattern_shortcut_item_";
		}


		[System.ComponentModel.Category("General")]
		public string Name
		{
			get
			{
				return shortcut.Name;
			}
			set
			{
				shortcut.Name = value;
			}
		}

		[System.ComponentModel.Category("General"), 
		    System.ComponentModel.TypeConverter(typeof(VisibleNameConverter))]
		public string Visible
		{
			get
			{
				return shortcut.Visible? VisibleNameConverter.VISIBLE : VisibleNameConverter.HIDE;
			}
			set
			{
				// Any text other than the visible label sets the item hidden, whether it is the
				// hide label or typed text.
				shortcut.Visible = VisibleNameConverter.VISIBLE.Equals(value);
			}
		}

		public string IsValid
		{
			get
			{
				return shortcut.IsValid ? 
					PatternResources.GetString("$pattern_shortcut_isValid_1") : 
					PatternResources.GetString("$pattern_shortcut_isValid_0");
			}
		}

		
		public string Language
		{
			get
			{ 
				System.Text.StringBuilder result = new System.Text.StringBuilder();

				// Without a registry item or a language string the result is empty.
				if (shortcut.RegistryItem != null && shortcut.RegistryItem.Language != null)
				{
					string language = shortcut.RegistryItem.Language;
					string lang;
					foreach (string lang_1 in language.Split(new char[]{',' , ';'}))
					{
						lang = lang_1.Trim();
						// An empty entry such as the one in "cs,,vb" adds neither a separator nor a
						// name.
						if (result.Length > 0 && lang.Length > 0)
						{
							result.Append(",");
						}						
						if (lang.Length > 0)
						{
							// For example, "cs; vb" looks up "$pattern_language_cs" and
							// "$pattern_language_vb" and joins the two results with a comma.
							result.Append(PatternResources.GetString("$pattern_language_" + lang));
						}
					}
				}

				return result.ToString(); 
			}
		}		

	}
}
