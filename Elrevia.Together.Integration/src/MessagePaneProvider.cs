/*
 * Gives the provider a Hashtable field, set to a new empty table when the provider is constructed,
 * so it is never null afterwards.
 */
using System.Collections;
using Microsoft.Win32;

using Elrevia.Together.IDECoreImpl.MessagePane;

internal partial class MessagePaneProvider: IMessagePaneProvider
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
