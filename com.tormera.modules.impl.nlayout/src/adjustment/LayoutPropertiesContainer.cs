using System;
namespace com.tormera.modules.impl.nlayout.adjustment
{
	/*
	Container for all layout properties
	*/

	public class LayoutPropertiesContainer
	{
		/// <summary>holds the property descriptors.</summary>
		private java.util.HashMap myPropertiesMap;

		/// <summary>Constructs a container for every advanced layout. Each layout
		/// should construct an instance of this class as its field.
		/// The goal is to have the accessor method of properties in the subclass,
		/// which just delegates the work to this class.
		/// </summary>
		public LayoutPropertiesContainer()
		{
			// The map is created lazily by the first getter.
			myPropertiesMap = null;
		}

		/// <summary>Returns iterator over all set property descriptors.
		/// *       To be called by an external module,
		/// *       who wants to get the full list of properties
		/// *       (e.g. to show them in the options dialog).
		/// *       If there are no set PropertyDescriptors, iterator method with return
		/// *       an iterator over an empty collection.
		/// * @return iterator over all set PropertyDescriptors
		/// </summary>
		public virtual java.util.Iterator getPropertyDescriptors()
		{
			if (myPropertiesMap == null)
			{
				// After this the map is empty, because nothing shown adds descriptors, so the
				// iterator yields nothing.
				init();
			}
			return myPropertiesMap.values().iterator();
		}

		/// <summary>Returns the PropertyDescriptor for the option whose name is
		/// *       <code>propertyName</code>, or <code>null</code> if there is no option
		/// *       with this name. 
		/// </summary>
		public virtual com.tormera.modules.nlayout.adjustment.PropertyDescriptor getPropertyDescriptor(System.String propertyName)
		{
			if (myPropertiesMap == null)
			{
				init();
			}
			// Returns null for an unknown name.
			return (com.tormera.modules.nlayout.adjustment.PropertyDescriptor) myPropertiesMap.get(propertyName);
		}

		/// <summary>private method that initiates properties container.</summary>
		private void init()
		{
			// Calling this again clears any descriptors already held instead of replacing the map.
			if (myPropertiesMap == null)
			{
				myPropertiesMap = new java.util.HashMap();
			}
			else
			{
				myPropertiesMap.clear();
			}
		}
	}
}
