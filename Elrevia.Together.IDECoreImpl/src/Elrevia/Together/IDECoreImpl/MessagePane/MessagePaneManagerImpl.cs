using System;
using System.Collections;
using EnvDTE;
using Elrevia.Together;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.IDECore.MessagePane;
using Elrevia.Together.OpenAPI3.Notify;
using Elrevia.Together.OpenAPI3.ServiceProvider;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.ModelView;

namespace Elrevia.Together.IDECoreImpl.MessagePane
{
  /// <summary>
  /// The implementation of the message pane manager for IDE
  /// </summary>
  public class MessagePaneManagerImpl : MessagePaneManager
                                      , IMessagePaneManager
                                      , INotificationListener
  {
    #region private members

    private readonly IMessagePaneProvider m_oPaneProvider;

    /// <summary>
    /// Pairs the IDE tool window with the template control hosted inside it; one entry exists per
    /// pane type id.
    /// </summary>
    private class MessagePaneEntry
    {
      public MessagePaneEntry(Window DteWindow, MessagePaneTemplate ChildControl)
      {
        m_oDteWindow   = DteWindow;
        m_oChildControl = ChildControl;
      }
      public Window GetWindow()
      {
        return m_oDteWindow;
      }

      public MessagePaneTemplate GetTemplate()
      {
        return m_oChildControl;
      }

      private Window m_oDteWindow;
      private MessagePaneTemplate m_oChildControl;
    }

    /// <summary>
    /// Map from pane type ids to the message pane entries
    /// </summary>
    private Hashtable m_oHashPane2Window = new Hashtable();

    #endregion private members

    #region public methods

    /// <summary>
    /// The constructor
    /// </summary>
    public MessagePaneManagerImpl(IMessagePaneProvider Provider)
    {
      // Subscribing to solution events lets every pane container be emptied and closed when a
      // project closes; this instance stays a listener for as long as the dispatcher holds it.
      NotificationDispatcher.Instance.SubscribeToCategory(EVENT_CATEGORY.SOLUTION_EVENTS, this);

      m_oPaneProvider = Provider;
      // Registers this object as the shared manager, so constructing a second one replaces the
      // instance other code reaches through MessagePaneManager.
      MessagePaneManager.SetInstance(this);
    }

    /// <summary>
    /// Creates an empty message pane container.
    /// </summary>
    /// <param name="PaneTypeId">The type of the messages to show</param>
    public void CreateEmptyPane(Guid PaneTypeId)
    {

      // Entries are keyed by the pane type Guid, so calling this again for a type that already has
      // a container does nothing.
      MessagePaneEntry oPaneInfo = m_oHashPane2Window[PaneTypeId] as MessagePaneEntry;
      if (oPaneInfo == null)
      {
        MessagePaneTemplate oChildControl = new MessagePaneTemplate(PaneTypeId);
        // The caption is left empty here; AddPane fills it with the type name the first time a
        // pane of this type is added.
        Window oWindow = m_oPaneProvider.CreateMessagePanesContainer(string.Empty, PaneTypeId, oChildControl);

        oPaneInfo = new MessagePaneEntry(oWindow, oChildControl);

        // add the control to the hashtable
        //
        m_oHashPane2Window.Add(PaneTypeId, oPaneInfo);

        // add a delegate, to close the container window
        // when the child is closed.
        //
        oChildControl.Close += new System.EventHandler(this.OnChildCloseClick);

        // The container stays hidden until AddPane puts a pane into it.
        oWindow.Visible = false;
      }
    }

    /// <summary>
    /// Asks the MessagePaneManager to add a pane to the pane containing
    /// the messages of type Message.Source.Type.
    /// </summary>
    /// <param name="Pane">The message pane to be associated with a the pane message container</param>
    /// <param name="PaneType">The type of the messages to show in the message pane</param>
    public void AddPane(IMessagePane Pane, IMessagePaneType PaneType)
    {
      // The lookup and creation mirror CreateEmptyPane, so a container made empty earlier is
      // reused rather than added twice, which Hashtable.Add would reject with an exception.
      MessagePaneEntry oPaneInfo = m_oHashPane2Window[PaneType.Guid] as MessagePaneEntry;

      if (oPaneInfo == null)
      {
        MessagePaneTemplate oChildControl = new MessagePaneTemplate(PaneType.Guid);
        Window oWindow = m_oPaneProvider.CreateMessagePanesContainer(PaneType.Name, PaneType.Guid, oChildControl);

        oPaneInfo = new MessagePaneEntry(oWindow, oChildControl);

        // add the control to the hashtable
        // 
        m_oHashPane2Window.Add(PaneType.Guid, oPaneInfo);

        // add a delegate, to close the container window
        // when the child is closed.
        //
        oChildControl.Close += new System.EventHandler(this.OnChildCloseClick);
      }

      // I dont want to see an empty tab page ("controlname=")
      //
      if (String.Empty == oPaneInfo.GetWindow().Caption)
      {
        // Containers created by CreateEmptyPane have an empty caption, so the type name is set
        // here on first use.
        oPaneInfo.GetWindow().Caption = PaneType.Name;
      }

      // The pane is added before the window is shown and activated, so the container is never
      // shown without the new pane in it.
      oPaneInfo.GetTemplate().AddPane(Pane);

      if (!oPaneInfo.GetWindow().Visible)
      {
        oPaneInfo.GetWindow().Visible = true;
      }
      oPaneInfo.GetWindow().Activate();
    }

    /// <summary>
    /// Activates a message pane. If more than one panes are shown the
    /// message pane to be activated comes to the foreground (above the other panes).
    /// </summary>
    /// <param name="Pane">The message pane that must be activated</param>
    /// <param name="PaneType">The message type that will be shown in the message pane</param>
    public void ActivatePane(IMessagePane Pane, IMessagePaneType PaneType)
    {
      MessagePaneEntry oPaneInfo = m_oHashPane2Window[PaneType.Guid] as MessagePaneEntry;
      if (oPaneInfo != null)
      {
        // A null pane only brings the container window forward without changing which pane is in
        // front.
        if (null != Pane)
        {
          oPaneInfo.GetTemplate().ActivatePane(Pane);
        }
        oPaneInfo.GetWindow().Activate();
      }
    }

    /// <summary>
    /// Gets the total number of message panes shown in the pane of the specified
    /// message type
    /// </summary>
    /// <param name="PaneType">The pane type for a message category</param>
    /// <returns>The total number of panes that are active for this pane type</returns>
    public int GetSize(IMessagePaneType PaneType)
    {
      MessagePaneEntry oPaneInfo = m_oHashPane2Window[PaneType.Guid] as MessagePaneEntry;
      if (oPaneInfo != null)
      {
        // Returns the pane count of an existing container, which may be 0; -1 below means no
        // container exists for this type yet.
        return oPaneInfo.GetTemplate().PaneCount;
      }
      return -1;
    }

    /// <summary>
    /// Removes a pane from the hierarchy
    /// <remarks>
    /// Removes a pane from context (the tab page belonging to this pane is closed)
    /// but preserves the conponent from being fully destroyed (pane can be added at
    /// a future time if need.
    /// </remarks>
    /// </summary>
    /// <param name="Pane">The message pane that must be removed</param>
    /// <param name="PaneType">The pane type</param>
    public void RemovePane(IMessagePane Pane, IMessagePaneType PaneType)
    {
      MessagePaneEntry oPaneInfo = m_oHashPane2Window[PaneType.Guid] as MessagePaneEntry;
      if (oPaneInfo != null)
      {
        // Only the tab is removed from the template; the container window and its map entry
        // remain, so the pane can be added again later.
        oPaneInfo.GetTemplate().RemovePane(Pane);
      }
    }

    /// <summary>
    /// Returns the message pane at the specified position
    /// </summary>
    /// <param name="PaneType">The message type</param>
    /// <param name="PaneIndex">The pane index</param>
    /// <returns>The message pane at PaneIndex</returns>
    public IMessagePane GetPane(IMessagePaneType PaneType, int PaneIndex)
    {
      MessagePaneEntry oPaneInfo = m_oHashPane2Window[PaneType.Guid] as MessagePaneEntry;
      if (oPaneInfo != null)
      {
        // The index is passed through unchanged, so its range is whatever the template accepts; an
        // unknown pane type gives null.
        return oPaneInfo.GetTemplate().GetPane(PaneIndex);
      }
      return null;
    }

    /// <summary>
    /// Refreshes the pane container.
    /// </summary>
    /// <param name="PaneType">pane type</param>
    public void Refresh(IMessagePaneType PaneType)
    {
      MessagePaneEntry oPaneInfo = m_oHashPane2Window[PaneType.Guid] as MessagePaneEntry;
      if (oPaneInfo != null)
      {
        oPaneInfo.GetTemplate().RefreshPanes();
      }
    }

    #endregion public methods

    #region INotificationListener Members

    /// <summary>
    /// When a project is close then update the panes content
    /// </summary>
    /// <param name="Args"></param>
    public void Notify(NotificationEventArgs Args)
    {
      if (EVENT_CATEGORY.SOLUTION_EVENTS == Args.Category)
      {
        // The message is compared as an int against the project close code; other solution events
        // are ignored.
        if (((int)(SOLUTION_EVENTS.SOLUTION_EVENTS_PROJECT_CLOSE)) == ((int)Args.Message))
        {  
          IDictionaryEnumerator Enum = m_oHashPane2Window.GetEnumerator();
          while (Enum.MoveNext())
          {
            MessagePaneEntry oPaneInfo = Enum.Value as MessagePaneEntry;
            if (oPaneInfo != null)
            {
              // Panes are removed before the window closes, and the entries stay in the map, so a
              // later AddPane for the same type reuses the closed window entry.
              oPaneInfo.GetTemplate().RemoveAllPanes();
              // vsSaveChangesNo closes the tool window without a save prompt.
              oPaneInfo.GetWindow().Close(vsSaveChanges.vsSaveChangesNo);
            }
          }
        }
      }
    }

    public string Id
    {
      // The listener id is the object's ToString result.
      get { return ToString(); }
    }

    /// <summary>
    /// Close the pane
    /// </summary>
    /// <param name="sender">delegate</param>
    /// <param name="e">event arg</param>
    private void OnChildCloseClick(object sender, System.EventArgs e)
    {
      MessagePaneEntry oPaneInfo = m_oHashPane2Window[((MessagePaneTemplate)sender).PaneTypeId] as MessagePaneEntry;
      if (oPaneInfo != null)
      {
        oPaneInfo.GetWindow().Close(vsSaveChanges.vsSaveChangesNo);
      }
    }
    #endregion
  }
}
