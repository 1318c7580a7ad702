/*
 * Declares the abstract lookup that LayoutAccess resolves its managers through: subclasses list
 * the services for a class and return an implementation of a requested type. getServiceInstance
 * makes a new instance of a service's class. It returns null when the service is null or when
 * making the instance fails with InstantiationException or IllegalAccessException.
 */
namespace com.tormera.modules.nlayout
{
	public abstract class LServiceManager
	{
		public abstract java.util.Enumeration services(java.lang.Class serviceClass);

		public abstract object getImplementation(java.lang.Class classToImplement);

		public static object getServiceInstance(LService service)
		{
			object instance, result;
			if (service == null)
			{
				result = null;
			}
			else
			{
				instance = null;
				try
				{
					// A new instance is made on every call; nothing is cached.
					instance = service.getServiceClass().newInstance();
				}
				catch (java.lang.InstantiationException)
				{
				}
				catch (java.lang.IllegalAccessException)
				{
				}
				result = instance;
			}
			return result;
		}

		public LServiceManager()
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
