using System.Collections;
using Microsoft.Win32;

using Elrevia.Together.OpenAPI3.FileBasedModel;
using Elrevia.Together.IDECoreImpl.MessagePane;
using Elrevia.Together.IDECoreImpl.Settings;

internal class MessagePaneProvider: IMessagePaneProvider
{
    /// <summary>
    /// Created empty in the constructor.
    /// </summary>
    private Hashtable m_MessagePanes;

    #region constructor(s)

    public MessagePaneProvider()
    {   
        m_MessagePanes = new Hashtable();
    }

    #endregion constructor(s)
}
