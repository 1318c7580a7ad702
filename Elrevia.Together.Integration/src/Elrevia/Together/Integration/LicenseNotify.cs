using Elrevia.Together.OpenAPI3.Notify;

namespace Elrevia.Together.Integration
{
	internal partial class License
	{
		/// <summary>
		/// Keeps the validity in step with the licence client's notifications.
		/// </summary>
		public void Notify(NotificationEventArgs Args)
		{
			if (EVENT_CATEGORY.LICENSE == Args.Category)
			{
				if (((int)LICENSE_EVENTS.VALID) == ((int)Args.Message))
					s_Valid = true;
				else if (((int)LICENSE_EVENTS.INVALID) == ((int)Args.Message))
					s_Valid = false;
			}
		}

		public string Id
		{
			get { return ToString(); }
		}
	}
}
