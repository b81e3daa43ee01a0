/*
 * A WPF user control wired to its markup through IComponentConnector, holding a single Action that
 * its code can invoke later.
 */
using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Threading;

internal partial class ConfigurationPanel : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
{
	private Action callback;
}
