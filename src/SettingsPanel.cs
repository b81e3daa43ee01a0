using System;
using System.Windows.Controls;
using System.Windows.Markup;

internal partial class SettingsPanel : UserControl, IComponentConnector
{
  private string currentValue;
  private Action onApply;
  internal TextBox InputBox;
  internal TextBlock StatusText;
  /// <summary>
  /// Stops InitializeComponent from loading the XAML a second time.
  /// </summary>
  private bool contentLoaded;
}
