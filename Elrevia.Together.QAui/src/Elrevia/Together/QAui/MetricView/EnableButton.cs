/*
 * Delegate type taking a name and an enabled flag, declared for the metric view.
 */
using System;
using System.Runtime.CompilerServices;

namespace Elrevia.Together.QAui.MetricView{
  public delegate void EnableButton(String name, bool enabled);
} //namespace
