/*
 * Wraps an InstrumentThread so market data, market depth and bars updates can be queued as event
 * args and come back as packets through three caller-supplied delegates. The constructor builds
 * the thread with forwarding lambdas. Start, Stop, the Enqueue methods and Dispose pass straight
 * through to the thread. ProcessedVersion and HasNewData read the thread's counters, so callers
 * can tell whether work is outstanding.
 */
using NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries;
namespace NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries
{
public static partial class SuperDOMSeriesUtils
{
    public partial class DedicatedThreadAdapter : IMarketEventVersionSource, IMarketEventHandler, System.IDisposable
    {
        private readonly object _syncRoot = new object();

        private readonly string _name;

        private readonly System.Action<string> _log;

        private readonly InstrumentThread _instrumentThread;

        private readonly OnMarketDataPacketedDelegate _onMarketData;

        private readonly OnMarketDepthUpdatePacketedDelegate _onMarketDepthUpdate;

        private readonly OnBarsUpdatePacketedDelegate _onBarsUpdate;

        private int _threadId = -1;

        private volatile bool _isDisposed;

        private long _scheduledVersion = 0L;

        private bool _isWriterScheduled;

        public DedicatedThreadAdapter(string name, System.Action<string> log, OnMarketDataPacketedDelegate onMarketData,
            OnMarketDepthUpdatePacketedDelegate onMarketDepthUpdate, OnBarsUpdatePacketedDelegate onBarsUpdate)
        {
            _name = name;
            _log = log;
            _onMarketData = onMarketData;
            _onMarketDepthUpdate = onMarketDepthUpdate;
            _onBarsUpdate = onBarsUpdate;
            // Each lambda reads its delegate field only when a packet arrives, and the ?. check
            // makes all three callbacks optional. Depth and bars packets are forwarded with the
            // adapter itself as the sender; market data packets go without one.
            _instrumentThread = new InstrumentThread(name,
                packet => _onMarketData?.Invoke(packet),
                packet => _onMarketDepthUpdate?.Invoke(this, packet),
                packet => _onBarsUpdate?.Invoke(this, packet));
        }

        /// <summary>
        /// Exposes the thread's processed count as a version number. Comparing two readings shows
        /// whether more packets were handled in between.
        /// </summary>
        public long ProcessedVersion => _instrumentThread.ProcessedCount;

        public bool EnableL1toL2Conversion { get; set; }

        public void Start()
        {
            _instrumentThread.Start();
        }

        public void Stop()
        {
            _instrumentThread.Stop();
        }

        public void EnqueueOnMarketData(NinjaTrader.Data.MarketDataEventArgs e)
        {
            _instrumentThread.EnqueueMarketData(e);
        }

        public void EnqueueOnMarketDepth(NinjaTrader.Data.MarketDepthEventArgs e)
        {
            _instrumentThread.EnqueueMarketDepth(e);
        }

        public void EnqueueOnBarsUpdate(NinjaTrader.Data.BarsUpdateEventArgs e)
        {
            _instrumentThread.EnqueueBarsUpdate(e);
        }

        public bool HasNewData()
        {
            return _instrumentThread.HasPendingData;
        }

        /// <summary>
        /// The bool passed to the action comes from the instrument thread, not from this adapter.
        /// </summary>
        public void EnqueueProcessing(System.Action<bool> action)
        {
            _instrumentThread.EnqueueAction(action);
        }

        public void Dispose()
        {
            _instrumentThread.Dispose();
        }
    }
}
}
