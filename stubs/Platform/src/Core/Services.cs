// Stands in for the platform's service registry, configuration, notification dispatcher,
// licence-manager access and resource management (Elrevia.Together.OpenAPI3.*, InternalAPI.*).
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Elrevia.Together.OpenAPI3.ServiceProvider
{
	/// <summary>Stands in for the platform's service registry: services keyed by type.</summary>
	public partial class ServiceProvider : IServiceProvider
	{
		public static readonly ServiceProvider Instance = new ServiceProvider();
		private readonly Hashtable m_services = new Hashtable();

		public object GetService(Type serviceType)
		{
			lock (m_services) return m_services[serviceType];
		}

		public void AddService(Type serviceType, object service)
		{
			lock (m_services) m_services[serviceType] = service;
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Config
{
	/// <summary>Stands in for the platform's configuration: the installation folder and plain key=value settings.</summary>
	public partial class PluginConfigAccess
	{
		private static PluginConfigAccess s_instance;
		private readonly Hashtable m_values = new Hashtable();

		/// <summary>Folder the program runs from unless the setting "install.dir" names another.</summary>
		public static string GetInstallationDirectory()
		{
			string dir = getInstance().GetValue("install.dir");
			return dir != null ? dir : AppDomain.CurrentDomain.BaseDirectory;
		}

		public static PluginConfigAccess getInstance()
		{
			if (s_instance == null)
				s_instance = new PluginConfigAccess();
			return s_instance;
		}

		public string GetValue(string key)
		{
			return m_values[key] as string;
		}

		public void SetValue(string key, string value)
		{
			m_values[key] = value;
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Notify
{
	public enum EVENT_CATEGORY { LICENSE, ET_LICENSE, EVCAT_SUPPORT, SUPPORT, SOLUTION_EVENTS, SELECTION_EVENT, EC_PROJECTS }
	public enum LICENSE_EVENTS { VALID, INVALID, LICENSE_CHANGED, LICENSE_UPDATE }
	public enum SUPPORT_EVENTS { CONNECTION_TERMINATED, PROJECTS_CHANGED, PROJECT_CLOSED, PROJECT_GROUP_CLOSED, SUPPORTED_GROUP_CLOSING }
	public enum SOLUTION_EVENTS { SOLUTION_EVENTS_PROJECT_OPEN, SOLUTION_EVENTS_PROJECT_CLOSE }

	public partial interface INotificationListener
	{
		void Notify(NotificationEventArgs Args);
		string Id { get; }
	}

	public partial class NotificationEventArgs : EventArgs
	{
		public NotificationEventArgs(EVENT_CATEGORY category, object message, object data)
		{
			Category = category;
			Message = message;
			Data = data;
		}

		public EVENT_CATEGORY Category { get; private set; }
		public object Message { get; private set; }
		public object Data { get; private set; }
	}

	/// <summary>Stands in for the platform's notification dispatcher: listeners per category, told in subscription order.</summary>
	public partial class NotificationDispatcher
	{
		public static readonly NotificationDispatcher Instance = new NotificationDispatcher();
		private readonly Hashtable m_listeners = new Hashtable();

		public void SubscribeToCategory(EVENT_CATEGORY category, INotificationListener listener)
		{
			ArrayList list = Listeners(category);
			if (!list.Contains(listener))
				list.Add(listener);
		}

		public void UnsubscribeToCategory(EVENT_CATEGORY category, INotificationListener listener)
		{
			Listeners(category).Remove(listener);
		}

		public void SendNotification(NotificationEventArgs args)
		{
			foreach (INotificationListener listener in Listeners(args.Category).ToArray())
				listener.Notify(args);
		}

		private ArrayList Listeners(EVENT_CATEGORY category)
		{
			ArrayList list = m_listeners[category] as ArrayList;
			if (list == null)
				m_listeners[category] = list = new ArrayList();
			return list;
		}
	}
}

namespace Elrevia.Together.InternalAPI.License
{
	public partial interface ILicenseManager
	{
		bool IsFeatureAllowed(string feature);
		bool IsDiagramAllowed(string metaclass);
		string GetPatternList();
		string GetLicenseProperty(string propertyName);
		void RunLicenseManager();
		void RegisterLicense();
		void DoCheckOutBelise();
		void DoCheckInFully();
		bool IsCheckOutPossible();
		bool IsCheckInPossible();
	}

	/// <summary>Where the licence client installs its manager; nothing is allowed until one is installed.</summary>
	public partial class LicenseManagerAccess
	{
		public static ILicenseManager LicenseManager { get; set; }
	}
}

namespace Elrevia.Together.OpenAPI3.Resources
{
	public enum BitmapType { ACTION, MODEL, DIAGRAM, TOOLBOX, LARGE, SMALL, PALETTE, MASK, LARGE_GIF, SMALL_GIF, TEAR_OFF_GIF, Large, Small, Palette, Translucent, LARGE_ICON, TOOLBAR_ICON, TRANSPARENT_ICON, REGULAR, TRAN, TRANSPARENT, Toolbar, Tree }

	public partial interface IResourceProvider
	{
		string GetString(string id);
		System.Drawing.Bitmap GetBitmap(string id);
	}

	/// <summary>
	/// Resources of one assembly: every string table (*.resources) the assembly embeds. A missing
	/// string gives null; a missing image a blank placeholder.
	/// </summary>
	public partial class AssemblyResourceProvider : IResourceProvider
	{
		private readonly ArrayList m_managers = new ArrayList();

		public AssemblyResourceProvider(Assembly assembly)
		{
			foreach (string name in assembly.GetManifestResourceNames())
				if (name.EndsWith(".resources"))
					m_managers.Add(new System.Resources.ResourceManager(name.Substring(0, name.Length - ".resources".Length), assembly));
		}

		public string GetString(string id)
		{
			foreach (System.Resources.ResourceManager manager in m_managers)
			{
				string value = manager.GetString(id);
				if (value != null)
					return value;
			}
			return null;
		}

		public System.Drawing.Bitmap GetBitmap(string id)
		{
			foreach (System.Resources.ResourceManager manager in m_managers)
			{
				System.Drawing.Bitmap bitmap = manager.GetObject(id) as System.Drawing.Bitmap;
				if (bitmap != null)
					return bitmap;
			}
			return new System.Drawing.Bitmap(16, 16);
		}
	}

	public partial interface IResourceManager
	{
		IResourceProvider CallerResourceProvider();
		IResourceProvider AssemblyResourceProvider(Assembly assembly);
		IResourceProvider CoreResourceProvider();
	}

	public partial class ResourcesAccess
	{
		private static IResourceManager s_manager;

		public static IResourceManager ResManager
		{
			get
			{
				if (s_manager == null)
					s_manager = new Elrevia.Together.Core.Resources.ResourceManager();
				return s_manager;
			}
			set { s_manager = value; }
		}
	}
}

namespace Elrevia.Together.Core.Resources
{
	using Elrevia.Together.OpenAPI3.Resources;

	/// <summary>Stands in for the platform's resource manager: one provider per assembly, found from the caller.</summary>
	public partial class ResourceManager : IResourceManager
	{
		private readonly Hashtable m_providers = new Hashtable();

		public ResourceManager()
		{
			ResourcesAccess.ResManager = this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IResourceProvider CallerResourceProvider()
		{
			return AssemblyResourceProvider(Assembly.GetCallingAssembly());
		}

		public IResourceProvider AssemblyResourceProvider(Assembly assembly)
		{
			lock (m_providers)
			{
				IResourceProvider provider = m_providers[assembly] as IResourceProvider;
				if (provider == null)
					m_providers[assembly] = provider = new Elrevia.Together.OpenAPI3.Resources.AssemblyResourceProvider(assembly);
				return provider;
			}
		}

		public IResourceProvider CoreResourceProvider()
		{
			return AssemblyResourceProvider(typeof(ResourceManager).Assembly);
		}
	}
}
