/*
 * Holds the outcome of a check: a validity flag, a message and two nullable results. All are
 * readonly and fixed once constructed.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Xml.Serialization;
using NinjaTrader.Core;
using NinjaTrader.Gui;
using NinjaTrader.NinjaScript;

internal class ValidationState
{
	private readonly bool isValid;

	private readonly string message;

	/// <summary>
	/// Nullable, so null represents no result, distinct from true or false.
	/// </summary>
	private readonly bool? primaryResult;

	private readonly bool? secondaryResult;
}
