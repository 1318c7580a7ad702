namespace Elrevia.Together.DiagramBasics.InplaceEditor
{
  using System;
  using System.Windows.Forms;
  using Elrevia.Together.OpenAPI3.Model.Elements;

  /// <summary>
  /// Helpers shared by the in-place editors: writing edited values back and splitting a
  /// "&lt;&lt;stereotype&gt;&gt; name" entry.
  /// </summary>
  public class InplaceUtils
  {
    public static bool stereotypeIsPresent(string text)
    {
      if (text == null)
        return false;
      int start = text.IndexOf("<<");
      return start >= 0 && text.IndexOf(">>", start + 2) > start;
    }

    /// <summary>
    /// Returns the stereotype first and the remaining text second.
    /// </summary>
    public static string[] getNameAndStereotype(string text)
    {
      int start = text.IndexOf("<<");
      int end = text.IndexOf(">>", start + 2);
      string stereotype = text.Substring(start + 2, end - start - 2).Trim();
      string name = (text.Substring(0, start) + text.Substring(end + 2)).Trim();
      return new string[] { stereotype, name };
    }

    /// <summary>
    /// Writes a property of the referenced element; a value the element refuses is reported and
    /// not written.
    /// </summary>
    public static void setPropertyValue(Reference reference, string propertyName, string value)
    {
      Entity entity = reference.getEntity();
      string current = entity.getPropertyValue(propertyName);
      if (current != null && current.Equals(value))
        return;
      if (!entity.canSetPropertyValue(propertyName, value))
      {
        showErrorSettingPropValueBox(entity, propertyName, value);
        return;
      }
      entity.setPropertyValue(propertyName, value);
    }

    public static void setReferencePropertyValue(Reference reference, string propertyName, string value)
    {
      reference.setPropertyValue(propertyName, value);
    }

    public static void showErrorSettingPropValueBox(Entity entity, string propertyName, string value)
    {
      MessageBox.Show("Cannot set " + propertyName + " of " + entity.getPropertyValue("$name") + " to \"" + value + "\".",
                      "Inplace editing", MessageBoxButtons.OK, MessageBoxIcon.Error);
    }
  }
}
