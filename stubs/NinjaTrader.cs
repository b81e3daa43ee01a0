// A plain stand-in for the host program, NinjaTrader 8, which is not rebuilt here: it declares
// the host's types that the add-on names, with members only where the add-on or its example
// uses them. The real host supplies all of these when it loads the add-on.

namespace NinjaTrader.Core { internal static class Namespace { } }
namespace NinjaTrader.Gui { internal static class Namespace { } }
namespace NinjaTrader.Gui.Chart { internal static class Namespace { } }
namespace NinjaTrader.Gui.NinjaScript { internal static class Namespace { } }
namespace NinjaTrader.NinjaScript.Indicators { internal static class Namespace { } }
namespace NinjaTrader.NinjaScript.DrawingTools { internal static class Namespace { } }

namespace NinjaTrader.Cbi
{
	public class Order { }
	public enum OrderAction { }
	public enum OrderType { }
	public class Instrument { }
	public class Account { }
	public enum MarketPosition { }
	public enum TimeInForce { }
	public class ExecutionEventArgs : System.EventArgs { }
	public enum PerformanceUnit { }
}

namespace NinjaTrader.Data
{
	public class MarketDataEventArgs : System.EventArgs
	{
		public double Price { get; set; }
		public long Volume { get; set; }
	}
	public class MarketDepthEventArgs : System.EventArgs { }
	public class BarsUpdateEventArgs : System.EventArgs { }
	public enum MarketDataType { }
	public class SessionIterator { }
	public class BarsRequest { }
}

namespace NinjaTrader.Gui.SuperDom
{
	public class SuperDomColumn { }
	public class SuperDomControl { }
	public class SuperDomCustomColumnRender { }
	public class SuperDom { }
}

namespace NinjaTrader.Gui.Tools
{
	public class QuantityUpDown { }
	public class AccountSelector { }
	public class TifSelector { }
	public class TrivialTextBlock { }
	public class ConfirmOrderPlacement { }
}

namespace NinjaTrader.Gui.NinjaScript.AtmStrategy
{
	public class AtmStrategySelector { }
}

namespace NinjaTrader.NinjaScript
{
	public enum State { }
	public class AtmStrategy { }
	public enum AtmStrategySelectionMode { }
}
