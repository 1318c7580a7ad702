/*
 * Describes a message pane type: it reports the name given at construction and a fixed Guid.
 */
namespace Elrevia.Together.QAui.Core {
  using Elrevia.Together.OpenAPI3.IDECore.MessagePane;
  
  using System;

  using Elrevia.Together.QAui;
  
  internal class MetricPaneType : IMessagePaneType {
    
    private string m_sName;
    
    internal MetricPaneType(string name) {
      m_sName = name;
    }

    /// <summary>
    /// IMessagePaneType.getName()
    /// </summary>
    public string Name {
      get { return m_sName; }
    }
    
    /// <summary>
    /// Messagepane guid. Unique. Never change.
    /// </summary>
    public Guid Guid {
      // A new Guid is built on each call, but always with the same value, so the pane type is
      // identified consistently.
      get { return new Guid(0x4479E8E5, 0xB9AC, 0x473F, 0x91, 0x9D, 0x0A, 0x02, 0xCE, 0x2A, 0xa0, 0xB5); }
    }
  }
}
