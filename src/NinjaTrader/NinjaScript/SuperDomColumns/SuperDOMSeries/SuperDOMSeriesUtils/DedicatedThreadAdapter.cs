using NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries;
namespace NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries.SuperDOMSeriesUtils
{
    public partial class DedicatedThreadAdapter : IMarketEventVersionSource, IMarketEventHandler, System.IDisposable
    {
        /// <summary>
        /// Guards the writer scheduling state. The scheduled version only increases, so consumers
        /// can detect missed updates.
        /// </summary>
        private readonly object _syncRoot = new object();

        private readonly string _name;

        private readonly System.Action<string> _log;

        private readonly InstrumentThread _instrumentThread;

        private readonly OnMarketDataPacketedDelegate _onMarketData;

        private readonly OnMarketDepthUpdatePacketedDelegate _onMarketDepthUpdate;

        private readonly OnBarsUpdatePacketedDelegate _onBarsUpdate;

        /// <summary>
        /// A value of -1 means no thread has been bound yet.
        /// </summary>
        private int _threadId = -1;

        private volatile bool _isDisposed;

        private long _scheduledVersion = 0L;

        private bool _isWriterScheduled;
    }
}
