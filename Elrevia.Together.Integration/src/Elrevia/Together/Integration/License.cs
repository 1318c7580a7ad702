using System.Runtime.InteropServices;
using Elrevia.Together.OpenAPI3.Notify;
using Elrevia.Together.InternalAPI.License;
using Elrevia.Together.License;

namespace Elrevia.Together.Integration
{
	/// <summary>
	/// Class with license communication logic
	/// </summary>
	internal partial class License : INotificationListener
	{
		private static bool		s_Valid		= false;
		private static License	s_Instance  = null;

		/// <summary>
		/// Start license communication
		/// </summary>
		static public void Start()
		{
			// Repeated Start calls are ignored, so the subscription and licence setup happen once
			// per instance.
			if (null == s_Instance)
			{
				s_Instance = new License(); 
				NotificationDispatcher.Instance.SubscribeToCategory(EVENT_CATEGORY.LICENSE, s_Instance);
                // Only a setup result of zero counts as a valid licence.
                s_Valid = LicenseSetup.Setup() == 0;
			}
		}

		/// <summary>
		/// Stop license communication
		/// </summary>
		static public void ShutDown()
		{
			// Assumes Start ran first; with s_Instance null this throws. s_Valid keeps its last
			// value after shutdown.
			NotificationDispatcher.Instance.UnsubscribeToCategory(EVENT_CATEGORY.LICENSE, s_Instance.Id);
			s_Instance = null;
		}

		/// <summary>
		/// Register license
		/// </summary>
		static public void Register()
		{
            LicenseManagerAccess.LicenseManager.RegisterLicense();
		}

		/// <summary>
		/// Indicate license validity status
		/// </summary>
		static public bool IsValid
		{
			// Marshalled as a one-byte boolean for native callers.
			[return: MarshalAs( UnmanagedType.U1 )]
			get
			{
				return s_Valid;
			}
		}
	}
}
