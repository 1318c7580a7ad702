/*
 * Delegate type taking a name and an enabled flag, declared for the audit view.
 */
using System;
using System.Runtime.CompilerServices;

namespace Elrevia.Together.QAui.AuditView{
  public delegate void EnableButton(String name, bool enabled);
} //namespace
