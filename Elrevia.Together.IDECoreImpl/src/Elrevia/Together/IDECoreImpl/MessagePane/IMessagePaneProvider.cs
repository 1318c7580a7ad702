/*
 * Contract for building a tool window named by Name and Id that hosts a given WinForms control.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using EnvDTE;

using Elrevia.Together.OpenAPI3.ServiceProvider;

namespace Elrevia.Together.IDECoreImpl.MessagePane {
  public interface IMessagePaneProvider {
    Window CreateMessagePanesContainer(String Name, Guid Id, Control ChildControl);
  }
}
