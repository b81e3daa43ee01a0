/*
 * Holds one static ColumnRegistry reference for the whole application.
 */
using System.Management;
using NinjaTrader.Cbi;
using NinjaTrader.Core;
using NinjaTrader.Gui;

internal static class AppConfig
{
	private static ColumnRegistry columnRegistry;
}
