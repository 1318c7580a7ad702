/*
 * Holds the entry points of the layout module in static fields. A service manager has to be set
 * with setServiceManager first. After that, the factory manager and property manager getters each
 * resolve their implementation from it on first use and return the cached instance later. Nothing
 * resets the cached managers, so replacing the service manager later does not change a manager
 * that was already resolved.
 */
namespace com.tormera.modules.nlayout
{
	using com.tormera.modules.nlayout.adjustment;

	public abstract class LayoutAccess
	{
		private static LayoutFactoryManager factoryManager = null;

		private static PropertyManager propertyManager = null;

		/// <summary>
		/// Read by both lazy getters and returned as-is by getServiceManager; it is null until set.
		/// </summary>
		private static LServiceManager serviceManager = null;

		public static LayoutFactoryManager getLayoutFactoryManager()
		{
			if (com.tormera.modules.nlayout.LayoutAccess.factoryManager == null)
			{
				// Precondition: serviceManager must be non-null here (setServiceManager), or this
				// throws. Unsynchronized lazy init, so concurrent first calls may each resolve an
				// implementation.
				com.tormera.modules.nlayout.LayoutAccess.factoryManager = (LayoutFactoryManager)com.tormera.modules.nlayout.LayoutAccess.serviceManager.getImplementation(java.lang.Class.FromType(typeof(LayoutFactoryManager)));
			}
			LayoutFactoryManager manager;
			manager = com.tormera.modules.nlayout.LayoutAccess.factoryManager;
			return manager;
		}

		/// <summary>
		/// Same lazy, cached lookup as getLayoutFactoryManager, with the same need for
		/// serviceManager to be set first.
		/// </summary>
		public static PropertyManager getLayoutProertyManager()
		{
			if (com.tormera.modules.nlayout.LayoutAccess.propertyManager == null)
			{
				com.tormera.modules.nlayout.LayoutAccess.propertyManager = (PropertyManager)com.tormera.modules.nlayout.LayoutAccess.serviceManager.getImplementation(java.lang.Class.FromType(typeof(PropertyManager)));
			}
			PropertyManager manager;
			manager = com.tormera.modules.nlayout.LayoutAccess.propertyManager;
			return manager;
		}

		public static void setServiceManager(LServiceManager manager)
		{
			com.tormera.modules.nlayout.LayoutAccess.serviceManager = manager;
		}

		public static LServiceManager getServiceManager()
		{
			LServiceManager manager;
			manager = com.tormera.modules.nlayout.LayoutAccess.serviceManager;
			return manager;
		}

		public LayoutAccess()
		{
		}

		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;"), com.ms.vjsharp.cor.JavaFlags(4227076)]
		public virtual object  MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			object clone;
			clone = base.MemberwiseClone();
			return clone;
		} //method clone
		
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override string  ToString()
		{
			string text;
			text = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			return text;
		} //method toString
	}
	
}
