/*
 * A WPF window wired to its markup through IComponentConnector. It holds an optional display mode,
 * a worker context, a background Task, six strings and an activation token.
 */
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using NinjaTrader.Core;
using NinjaTrader.Gui;
using NinjaTrader.NinjaScript;

internal partial class ConnectionDialog : System.Windows.Window, System.Windows.Markup.IComponentConnector
{
	/// <summary>
	/// Nullable, so null means no display mode has been set rather than a default enum value.
	/// </summary>
	private ConfigurationWindow.DisplayMode? displayMode;

	private WorkerContext workerContext;

	private string text1;

	private Task backgroundTask;

	private string text2;

	private string text3;

	private string text4;

	private string text5;

	private string text6;

	private ActivationToken activationToken;
}
