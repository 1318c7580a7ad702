/*
 * Lists a module's properties, looks up one PropertyDescriptor by option name and gives the
 * module's name.
 */
using System;

namespace com.tormera.modules.nlayout.adjustment
{
	public interface ModuleProperties
	{
		java.util.Iterator properties();
		com.tormera.modules.nlayout.adjustment.PropertyDescriptor getPropertyDescriptor(System.String optionName);
		System.String getModuleName();
	}
}
