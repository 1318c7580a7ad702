using System;
namespace com.tormera.modules.impl.nlayout.adjustment
{
	/// <summary>
	/// Every query here returns null, so callers must allow for no iterator, no descriptor and no
	/// module name.
	/// </summary>
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/adjustment/ModuleProperties;")]
	public class LayoutProperties:com.tormera.modules.nlayout.adjustment.ModuleProperties
	{
		public virtual java.util.Iterator properties()
		{
			return null;
		}

		/// <summary>Returns the PropertyDescriptor for the option whose name is
		/// *       <code>optionName</code>, or <code>null</code> if there is no option
		/// *       with this name. 
		/// </summary>
		public virtual com.tormera.modules.nlayout.adjustment.PropertyDescriptor getPropertyDescriptor(System.String optionName)
		{
			return null;
		}

		/// <summary>Returns the name of the module to which these properties are applied. 
		/// </summary>
		public virtual System.String getModuleName()
		{
			return null;
		}
	}
}
