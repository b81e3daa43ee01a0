/*
 * Declares the fields of a XAML-connected WPF window: a nullable DisplayMode, a pending Task,
 * product and status text, a worker context, busy and pinned flags, two panels and a readonly
 * ActivationToken.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

internal partial class ConfigurationWindow : Window, IComponentConnector
{
  private ConfigurationWindow.DisplayMode? displayMode;
  private Task loadTask;
  private string productName;
  private string statusMessage;
  private WorkerContext worker;
  private bool isBusy;
  private ConfigurationPanel configurationPanel;
  private SettingsPanel settingsPanel;
  private readonly ActivationToken token;
  private bool isPinned;

  internal enum DisplayMode
  {
    Default,
    Compact,
    Expanded,
  }
}
