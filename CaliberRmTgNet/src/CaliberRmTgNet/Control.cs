/*
 * Hosts either a login pane or a requirements pane and swaps between them, so only one pane exists
 * and is shown at a time. The constructor subscribes to selection events and then shows the login
 * pane. Each pane gets a command built with this control. When a selection changes, Notify
 * refreshes the save button state of the requirements pane if that pane is shown. Shutdown stops
 * the pane's timer and hides the control.
 */
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Notify;

namespace CaliberRmTgNet
{
    public class Control : UserControl, Elrevia.Together.OpenAPI3.Notify.INotificationListener
    {
		// Variables declaration area
		private LoginPane login;
		private RequirementPane reqPane;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        public Control()
        {
            InitializeControl();
            SwitchToLoginPane();
        }

        public void Shutdown()
        {
            // While the login pane is shown this is null, so Shutdown then only hides the control.
            if(RequirementsPane != null)
                RequirementsPane.StopTimer();

            base.Visible = false;
        }

        internal LoginPane LoginPane
        {
            get { return login; }
        }

        public void SwitchToLoginPane()
        {
            // The timer is stopped before the pane is disposed, and the field is cleared so
            // RequirementsPane returns null while the login pane is up.
            if(reqPane != null)
            {
                reqPane.StopTimer();
                reqPane.Dispose();
            }
            reqPane = null;
            login = new LoginPane();
            login.SetLoginHandler(new LoginCommand(StringResources.Instance().GetString("login_command_title"),
                this));
            // Clearing first removes the previous pane, so the new pane is the only child control.
            Controls.Clear();
            Controls.Add(login);
            Logger.GetInstance().Debug(this, "switched to login pane");
        }

        internal RequirementPane RequirementsPane
        {
            get { return reqPane; }
        }

        public void SwitchToReqPane()
        {
            // The login pane has no timer, so disposing it and clearing the field is all the
            // teardown it needs.
            if(login != null)
                login.Dispose();
            login = null;
            reqPane = new RequirementPane();
            reqPane.SetLogoutCommand(new LogoutCommand(StringResources.Instance().GetString("logout_command_title"),
                this));
            Controls.Clear();
            Controls.Add(reqPane);
            Logger.GetInstance().Debug(this, "switched to requirements pane");
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeControl()
        {
            login = null;
            reqPane = null;

            this.SuspendLayout();
            this.Name = "Control";
            this.Size = new System.Drawing.Size(600, 216);
            this.ResumeLayout(false);

            // Registers this control as a listener, which is how Notify starts receiving selection
            // events.
            NotificationDispatcher.Instance.SubscribeToCategory(EVENT_CATEGORY.SELECTION_EVENT, this);
            Logger.GetInstance().Debug(this, "subscribed to model sel changed events");
        }

        public void Notify(NotificationEventArgs Args)
        {
            // Only CHANGED selection events reach the save button update; any other category or
            // selection message returns early.
            if(Args.Category != EVENT_CATEGORY.SELECTION_EVENT)
                return;

            // The cast relies on the message of a selection-category event being a
            // SELECTION_EVENTS value.
            SELECTION_EVENTS e = (SELECTION_EVENTS) Args.Message;
            if(e != SELECTION_EVENTS.CHANGED)
                return;

            Logger.GetInstance().Debug(this, "received sel change event " + Args.Message);
            UpdateSaveElementEnabled();
        }

        public string Id
        {
            get
            {
                // Yields the full type name, for example "CaliberRmTgNet.Control".
                return this.GetType().FullName;
            }
        }

        private void UpdateSaveElementEnabled()
        {
            // Does nothing while the login pane is shown.
            if(reqPane != null)
                reqPane.GetSelectedElemsTree().UpdateSaveButtonState(false);
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}


}
