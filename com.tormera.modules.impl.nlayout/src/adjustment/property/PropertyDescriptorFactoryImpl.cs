namespace com.tormera.modules.impl.nlayout.adjustment.property
{
	/// <summary>
	/// Default factory for option descriptors. Each call returns a fresh descriptor with the type's
	/// own defaults, so callers set range, default or values afterwards. Two calls with the same
	/// name give two separate objects, and nothing here checks that names are unique.
	/// </summary>
	public class PropertyDescriptorFactoryImpl:
		com.tormera.modules.nlayout.adjustment.PropertyDescriptorFactory
	{
		//from com.tormera.modules.nlayout.adjustment.PropertyDescriptorFactory

		/**
		* This method creates and returns a new PropertyDescriptor
		* of type Int. This method throws no UnsupportedOperationException since
		* all the descriptors can be created
		* with this default implementation.
		* @param name - name for a descriptor
		* #see com.tormera.modules.nlayout.adjustment.PropertyDescriptorFactory#createIntPropertyDescriptor(String)
		* #see IntPropertyDescriptor
		*/
		public virtual com.tormera.modules.nlayout.adjustment.IntPropertyDescriptor createIntPropertyDescriptor(System.String name)
		{
			// Starts unbounded (Int32 min..max) with default 0.
			com.tormera.modules.nlayout.adjustment.IntPropertyDescriptor descriptor = new IntPropertyDescriptorImpl(name);
			return descriptor;
		}

		/**
		* This method creates and returns a new PropertyDescriptor
		* of type Double. This method throws no UnsupportedOperationException since
		* all the descriptors can be created with this default implementation.
		* @param name - name for a descriptor
		* #see com.tormera.modules.nlayout.adjustment.PropertyDescriptorFactory#createDoublePropertyDescriptor(String)
		* #see DoublePropertyDescriptor
		*/
		public virtual com.tormera.modules.nlayout.adjustment.DoublePropertyDescriptor createDoublePropertyDescriptor(System.String name)
		{
			// Starts with the DoublePropertyDescriptor default bounds and default 0.
			com.tormera.modules.nlayout.adjustment.DoublePropertyDescriptor descriptor = new DoublePropertyDescriptorImpl(name);
			return descriptor;
		}

		/**
		* This method creates and returns a new PropertyDescriptor
		* of type Boolean. This method throws no UnsupportedOperationException since
		* all the descriptors can be created with this default implementation.
		* @param name - name for a descriptor
		* #see com.tormera.modules.nlayout.adjustment.PropertyDescriptorFactory#createBooleanPropertyDescriptor(String)
		* #see BooleanPropertyDescriptor
		*/
		public virtual com.tormera.modules.nlayout.adjustment.BooleanPropertyDescriptor createBooleanPropertyDescriptor(System.String name)
		{
			// Starts with default true.
			com.tormera.modules.nlayout.adjustment.BooleanPropertyDescriptor descriptor = new BooleanPropertyDescriptorImpl(name);
			return descriptor;
		}

		/**
		* This method creates and returns a new PropertyDescriptor
		* of type Select. This method throws no UnsupportedOperationException since
		* all the descriptors can be created with this default implementation.
		* @param name - name for a descriptor
		* #see com.tormera.modules.nlayout.adjustment.PropertyDescriptorFactory#createSelectPropertyDescriptor(String)
		* #see SelectPropertyDescriptor
		*/
		public virtual com.tormera.modules.nlayout.adjustment.SelectPropertyDescriptor createSelectPropertyDescriptor(System.String name)
		{
			// Starts with no values list, so its default reads "no value" until setValues is
			// called.
			com.tormera.modules.nlayout.adjustment.SelectPropertyDescriptor descriptor = new SelectPropertyDescriptorImpl(name);
			return descriptor;
		}
	}
}
