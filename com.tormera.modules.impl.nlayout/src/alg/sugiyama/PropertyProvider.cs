/*
 * Serves the Sugiyama module's option descriptors and values from one static options container,
 * built on first use by any member. A value is read as a string from the property manager set
 * through setPropertyManager, or taken from the descriptor's default when none is set, and then
 * parsed by its descriptor.
 */
using com.tormera.modules.nlayout.adjustment;

using java.util;

namespace com.tormera.modules.impl.nlayout.alg.sugiyama
{
public class PropertyProvider : ModuleProperties {
  /// <summary>
  /// Static, so every instance and the static getPropertyValue share one container.
  /// </summary>
  static SugiyamaOptionsContainer control = null;
  static PropertyManager nlayoutPropertyManager = null;
  public PropertyProvider()
  {
  }
  public virtual Iterator properties() {
    initSharedData();
    Iterator properties = control.getPropertyDescriptors();
    return properties;
  }
  public virtual PropertyDescriptor getPropertyDescriptor(string propertyName)
  {
    initSharedData();
    PropertyDescriptor ans = control.getPropertyDescriptor(propertyName);
    return ans;
  }
  public virtual string getModuleName() {
    initSharedData();
    string ans = control.getModuleNameDescriptor();
    return ans;
  }
  public static object getPropertyValue(string propertyName) {
    initSharedData();
    /* Administra el acceso a las propiedades configurables de este modulo */
    PropertyDescriptor what = control.getPropertyDescriptor(propertyName);
    // An unknown name yields a plain string instead of a parsed value.
    if(what == null)
    {
      return "oops";
    }
    string defaultValueStr = what.getDefaultValueString();
    string valueStr;
    if(nlayoutPropertyManager != null)
    {
      valueStr = nlayoutPropertyManager.getValue(what.getName(), what.getDefaultValueString());
    }
    else
    {
      valueStr = defaultValueStr;
    }
    return what.parseValue(valueStr);
  }
  /* Inicializa los datos compartidos para todos los invcolucrados en la cosntruccion de los algoritmos de esta libreria*/
  private static void initSharedData()
  {
    if(   control == null)
    {
      control = new SugiyamaOptionsContainer();
    }
  }
  public static void setPropertyManager(PropertyManager propertyManager)
  {
    nlayoutPropertyManager = propertyManager;
  }
}
}
