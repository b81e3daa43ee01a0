/*
 * A XAML-connected UserControl holding a current string value and an Action callback.
 */
using System;
using System.Windows.Controls;
using System.Windows.Markup;

internal partial class SettingsPanel : UserControl, IComponentConnector
{
  private string currentValue;
  private Action onApply;
}
