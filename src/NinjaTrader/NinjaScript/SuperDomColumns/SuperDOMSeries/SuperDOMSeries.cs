/*
 * Buffers market data, market depth and bars update events and hands each kind on in batches,
 * called packets, to callbacks. HighPerformanceMarketEventsHandler stores events in three locked
 * ring buffers that drop their oldest event when full. It drains them only inside continuations
 * that run one at a time per instrument key on the thread pool, and it hands nothing on until
 * Start is called. InstrumentThread does the same work on its own background thread, which an
 * AutoResetEvent wakes whenever an event or action arrives. Around these sit shared delegates,
 * interfaces, enums, and the state of several price-keyed dictionaries and pools.
 */
#region Using declarations
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using NinjaTrader.Data;
#endregion

namespace NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries
{
    #region SuperDOMSeriesUtils

    public static partial class SuperDOMSeriesUtils
    {
        public sealed partial class HighPerformanceMarketEventsHandler : IMarketEventHandler, IDisposable
        {

            private readonly HashSet<double> myTradedPricesThisSession = new();
            /// <summary>
            /// These maps are static, so every handler with the same instrument key shares one
            /// continuation queue and one pending counter. Their continuations therefore run one at
            /// a time in queue order, even across handler instances.
            /// </summary>
            private static readonly ConcurrentDictionary<string, ConcurrentQueue<QueuedContinuation>> _instrumentQueues =
                new ConcurrentDictionary<string, ConcurrentQueue<QueuedContinuation>>();
            /// <summary>
            /// Counts the continuations queued but not yet finished for each instrument key; the
            /// pool worker keeps running while this stays above zero.
            /// </summary>
            private static readonly ConcurrentDictionary<string, PendingCounter> _threadStates =
                new ConcurrentDictionary<string, PendingCounter>();
            public static readonly ConcurrentDictionary<string, HighPerformanceMarketEventsHandler> _handlers =
                new ConcurrentDictionary<string, HighPerformanceMarketEventsHandler>();

            private static bool _useWindowsApiThreadAffinity = false;

            #region Variables - OrderBook

            private readonly Dictionary<double, PriceLevelEntry> _orderBookCache;
            private readonly object _orderBookLock = new object();
            private readonly string _instrumentKey;
            private readonly Action<string> _print;
            private readonly bool _enableTraceLogging;
            private readonly string _debugName;
            private readonly bool _highPerformanceMode;

            private bool _subscribedMarketData = false;
            private int _marketDataReceivedCount = 0;
            private static readonly ConcurrentDictionary<string, long> _lastMarketDataTicks =
                new ConcurrentDictionary<string, long>();

            #endregion

            #region Variables - Lock-Free Storage

            /// <summary>
            /// Receivers of drained packets. Any of them may be null; a null one is skipped, but
            /// its buffer is still drained and cleared.
            /// </summary>
            private OnMarketDataPacketedDelegate _onMarketDataPacketed;
            private OnMarketDepthUpdatePacketedDelegate _onMarketDepthPacketed;
            private OnBarsUpdatePacketedDelegate _onBarsUpdatePacketed;

            // Unique ID for this handler instance
            private readonly Guid _handlerInstanceId = Guid.NewGuid();

            #endregion

            #region Ring Buffers

            /// <summary>
            /// Each size is a power of two and each mask is that size minus one, so index &amp;
            /// mask equals the index modulo the size. In an unchecked context the head and tail
            /// counts can keep growing, because wrapping past int.MaxValue still maps to the right
            /// slot.
            /// </summary>
            private const int DepthBufferSize = 2048;
            private const int MarketDataBufferSize = 1024;
            private const int BarsBufferSize = 1024;
            private const int DepthBufferMask = 2047;
            private const int MarketDataBufferMask = 1023;
            private const int BarsBufferMask = 1023;

            private readonly MarketDepthEventArgs[] _depthBuffer;
            private readonly MarketDataEventArgs[] _marketDataBuffer;
            private readonly BarsUpdateEventArgs[] _barsBuffer;

            /// <summary>
            /// For each buffer, head counts the events taken out and tail counts the events
            /// written, so tail minus head is how many wait, from 0 up to the buffer length. Write
            /// and Drain change them only under a lock on the buffer array.
            /// </summary>
            private int _depthHead;
            private int _depthTail;
            private int _marketDataHead;
            private int _marketDataTail;
            private int _barsHead;
            private int _barsTail;

            /// <summary>
            /// _isRunning stays false until Start; while it is false, continuations leave events in
            /// the buffers. Once _isDisposed is set, every later continuation for this handler does
            /// nothing.
            /// </summary>
            private volatile bool _isRunning;
            private volatile bool _isDisposed;

            private int _marketDataVersion;
            private int _depthVersion;
            private int _barsVersion;

            #endregion

            #region Methods

            /// <summary>
            /// Only allocates the buffers and stores the callbacks; no thread or work item starts
            /// here.
            /// </summary>
            public HighPerformanceMarketEventsHandler(string instrumentKey, OnMarketDataPacketedDelegate onMarketData,
                OnMarketDepthUpdatePacketedDelegate onMarketDepth, OnBarsUpdatePacketedDelegate onBarsUpdate)
            {
                _instrumentKey = instrumentKey;
                _onMarketDataPacketed = onMarketData;
                _onMarketDepthPacketed = onMarketDepth;
                _onBarsUpdatePacketed = onBarsUpdate;
                _marketDataBuffer = new MarketDataEventArgs[MarketDataBufferSize];
                _depthBuffer = new MarketDepthEventArgs[DepthBufferSize];
                _barsBuffer = new BarsUpdateEventArgs[BarsBufferSize];
            }

            public bool EnableL1toL2Conversion { get; set; }

            public void Start()
            {
                _isRunning = true;
            }

            public void Stop()
            {
                _isRunning = false;
            }

            /// <summary>
            /// The Enqueue methods only store the event. Nothing is handed on until a continuation
            /// queued with EnqueueProcessing drains the buffers.
            /// </summary>
            public void EnqueueOnMarketData(MarketDataEventArgs e)
            {
                Write(_marketDataBuffer, MarketDataBufferMask, ref _marketDataHead, ref _marketDataTail, e);
            }

            public void EnqueueOnMarketDepth(MarketDepthEventArgs e)
            {
                Write(_depthBuffer, DepthBufferMask, ref _depthHead, ref _depthTail, e);
            }

            public void EnqueueOnBarsUpdate(BarsUpdateEventArgs e)
            {
                Write(_barsBuffer, BarsBufferMask, ref _barsHead, ref _barsTail, e);
            }

            /// <summary>
            /// Reads heads and tails without the buffer locks, so the answer is a snapshot that a
            /// concurrent write or drain can change at once.
            /// </summary>
            public bool HasNewData()
            {
                return _marketDataHead != _marketDataTail || _depthHead != _depthTail || _barsHead != _barsTail;
            }

            /// <summary>
            /// Queues the action on this instrument's continuation queue. The first continuation
            /// queued while none is pending starts a pool work item, which runs them in order, off
            /// the caller's thread, until the instrument's pending counter is back at zero.
            /// </summary>
            public void EnqueueProcessing(Action<bool> action)
            {
                // The continuation is queued before the counter is raised, so the worker finds an
                // item in the queue for every count it sees.
                _instrumentQueues.GetOrAdd(_instrumentKey, key => new ConcurrentQueue<QueuedContinuation>()).Enqueue(new QueuedContinuation(this, action));
                PendingCounter counter = _threadStates.GetOrAdd(_instrumentKey, key => new PendingCounter());
                // Only the step from 0 to 1 starts a worker, so one instrument never has two
                // workers at once. Example: three quick calls raise the count to 1, 2 and 3 but
                // start one worker, which runs three continuations before the count falls back to
                // 0.
                if (Interlocked.Increment(ref counter.Count) == 1)
                    ThreadPool.QueueUserWorkItem(RunContinuations, _instrumentKey);
            }

            /// <summary>
            /// Dispose only sets a flag; it does not clear the buffers. Continuations already
            /// queued for this handler then return without calling their action.
            /// </summary>
            public void Dispose()
            {
                _isDisposed = true;
            }

            private static void RunContinuations(object instrumentKey)
            {
                // The indexers cannot miss, because EnqueueProcessing adds both entries before it
                // queues this work item.
                ConcurrentQueue<QueuedContinuation> queue = _instrumentQueues[(string)instrumentKey];
                PendingCounter counter = _threadStates[(string)instrumentKey];
                // Runs one continuation per count. The decrement after each run tells whether more
                // were queued in the meantime, and the worker exits only when it brings the count
                // to zero, after which the next EnqueueProcessing starts a new worker.
                do
                {
                    QueuedContinuation continuation;
                    queue.TryDequeue(out continuation);
                    continuation.Run();
                }
                while (Interlocked.Decrement(ref counter.Count) > 0);
            }

            /// <summary>
            /// A full buffer wraps over its oldest event, so it keeps the newest ones.
            /// </summary>
            private static void Write<T>(T[] buffer, int mask, ref int head, ref int tail, T item)
            {
                lock (buffer)
                {
                    // Example: with 1024 slots, head 0 and tail 1024 the buffer is full. Head
                    // becomes 1, dropping the oldest event; the new event goes to slot 1024 & 1023
                    // = 0, and tail becomes 1025.
                    if (tail - head == buffer.Length)
                        head++;
                    buffer[tail & mask] = item;
                    tail++;
                }
            }

            private static List<T> Drain<T>(T[] buffer, int mask, ref int head, ref int tail) where T : class
            {
                lock (buffer)
                {
                    if (head == tail)
                        return null;
                    // The list is sized to the exact number of waiting events, and the loop moves
                    // head up to tail, which leaves the buffer empty.
                    List<T> packet = new List<T>(tail - head);
                    for (; head != tail; head++)
                    {
                        packet.Add(buffer[head & mask]);
                        // Clearing each slot drops the buffer's reference to an event once it has
                        // been taken out; assigning null is why T must be a class.
                        buffer[head & mask] = null;
                    }
                    return packet;
                }
            }

            /// <summary>
            /// Hands each buffer on as one packet and tells whether there was anything to hand on.
            /// </summary>
            private bool HandOnPackets()
            {
                // All three buffers are drained before any callback runs, and the callbacks run
                // outside the buffer locks. A callback can therefore enqueue new events without
                // blocking, and those events wait for the next continuation.
                List<MarketDataEventArgs> marketData = Drain(_marketDataBuffer, MarketDataBufferMask, ref _marketDataHead, ref _marketDataTail);
                List<MarketDepthEventArgs> marketDepth = Drain(_depthBuffer, DepthBufferMask, ref _depthHead, ref _depthTail);
                List<BarsUpdateEventArgs> barsUpdates = Drain(_barsBuffer, BarsBufferMask, ref _barsHead, ref _barsTail);
                // Market data receivers get only the packet, while depth and bars receivers also
                // get this handler as the sender.
                if (marketData != null)
                    _onMarketDataPacketed?.Invoke(marketData);
                if (marketDepth != null)
                    _onMarketDepthPacketed?.Invoke(this, marketDepth);
                if (barsUpdates != null)
                    _onBarsUpdatePacketed?.Invoke(this, barsUpdates);
                return marketData != null || marketDepth != null || barsUpdates != null;
            }

            #endregion

            #region Inner Classes & Structs

            private class PriceLevelEntry
            {
                public MarketDataType Side;
                public double Price;
                public MarketDepthEventArgs RawData;
                public bool IsMySideTrade;
            }

            /// <summary>
            /// A class rather than a bare int, so the dictionary holds one shared object whose
            /// field Interlocked can update by ref.
            /// </summary>
            private class PendingCounter
            {
                public int Count;
            }

            /// <summary>
            /// Pairs a handler with its action, so that continuations from different handlers
            /// sharing an instrument key each drain their own handler's buffers.
            /// </summary>
            private readonly struct QueuedContinuation
            {
                private readonly HighPerformanceMarketEventsHandler _processor;
                private readonly Action<bool> _action;

                public QueuedContinuation(HighPerformanceMarketEventsHandler processor, Action<bool> action)
                {
                    _processor = processor;
                    _action = action;
                }

                /// <summary>
                /// A stopped handler hands nothing on, and its action is told false; a disposed
                /// one does neither.
                /// </summary>
                public void Run()
                {
                    if (_processor._isDisposed)
                        return;
                    // The && short-circuits: when the handler is not running, HandOnPackets is not
                    // called, so events stay buffered and can be overwritten once a buffer fills.
                    _action(_processor._isRunning && _processor.HandOnPackets());
                }
            }

            #endregion
        }

        #endregion

        /// <summary>
        /// Interface for market event handlers
        /// </summary>
        public interface IMarketEventHandler : IDisposable
        {
            void Start();
            void Stop();
            void EnqueueOnMarketData(MarketDataEventArgs e);
            void EnqueueOnMarketDepth(MarketDepthEventArgs e);
            void EnqueueOnBarsUpdate(BarsUpdateEventArgs e);
            bool HasNewData();
            /// <summary>
            /// In HighPerformanceMarketEventsHandler the action's bool is true only when the
            /// handler is running and that call handed on at least one packet.
            /// </summary>
            void EnqueueProcessing(Action<bool> action);

            bool EnableL1toL2Conversion { get; set; }
        }

        /// <summary>
        /// Market implementation configuration for SuperDOM performance optimization
        /// </summary>
        public static class MarketImplementationConfig
        {
            private static bool _debugLoggingEnabled;
            private static int _maxDepthLevels;
            private static int _defaultLevelsToDisplay;
            private static int _performanceMode;
            private static int _refreshRateMs;
            private static bool _frequencyControlEnabled;
            private static bool _ultraSafeMode;
            private static bool _internationalNumberFormat;
            private static int _levelsCountLimit;
            private static double _spamDegradationLevel;
        }

    }
}
namespace NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries
{
public static partial class SuperDOMSeriesUtils
{
	/// <summary>
	/// The length of DepthPro's thread-local scratch arrays, so no column may show more levels.
	/// </summary>
	public const int MAX_DEPTH_LEVELS = 1024;

	public interface IMarketEventVersionSource
	{
		long ProcessedVersion { get; }
	}
	public interface IPoolable
	{
		void Reset();
	}
	public delegate bool NeedToAddDelegate(long key);
	public delegate void OnBarsUpdatePacketedDelegate(object handler, List<BarsUpdateEventArgs> packet);
	public delegate void OnMarketDataPacketedDelegate(List<MarketDataEventArgs> packet);
	public delegate void OnMarketDepthUpdatePacketedDelegate(object handler, List<MarketDepthEventArgs> packet);
	public delegate void OnPositionIsFlatDelegateType(object state);
	public delegate void PrintDelegateType(string message);

	public static class IconFontHelper
	{
		public enum IconType
		{
			Cancel = 0,
			ChevronUp = 1,
			ChevronDown = 2,
			AlignCenter = 3,
			Save = 4,
			Custom = 5,
		}
	}

	public partial class InstrumentThread : IDisposable
	{
		private readonly string _instrumentKey;
		private readonly Thread _thread;
		private readonly Action<string> _print;
		/// <summary>
		/// Auto-reset, so several Set calls made before the thread wakes collapse into one pass;
		/// because each pass drains every buffer, no event is left behind by the collapse.
		/// </summary>
		private readonly AutoResetEvent _signal;
		/// <summary>
		/// Each flag moves from 0 to 1 once through CompareExchange, so the thread is started at
		/// most once and Dispose does its work at most once.
		/// </summary>
		private int _startedFlag;
		private int _disposedFlag;
		/// <summary>
		/// Counts of events written since the last drain. They back HasPendingData and are zeroed
		/// by Run just before each drain.
		/// </summary>
		private volatile int _pendingMarketData;
		private volatile int _pendingMarketDepth;
		private volatile int _pendingBarsUpdates;
		private volatile bool _stopRequested;
		private InstrumentThreadManager.MarketDataProcessedDelegate _onMarketDataProcessed;
		private InstrumentThreadManager.MarketDepthProcessedDelegate _onMarketDepthProcessed;
		private InstrumentThreadManager.BarsUpdateProcessedDelegate _onBarsUpdateProcessed;
		private readonly ConcurrentQueue<Action<bool>> _actionQueue;
		/// <summary>
		/// Run holds this lock only while it takes the buffers, so Stop waits for a take but never
		/// for a callback.
		/// </summary>
		private readonly object _startStopLock;
		private readonly object _callbackLock;
		private const int MarketDataCapacity = 1024;
		private const int MarketDepthCapacity = 2048;
		private const int BarsUpdateCapacity = 128;
		private readonly RingBuffer<MarketDataEventArgs> _marketDataBuffer;
		private readonly RingBuffer<MarketDepthEventArgs> _marketDepthBuffer;
		private readonly RingBuffer<BarsUpdateEventArgs> _barsUpdateBuffer;
		/// <summary>
		/// Running totals. They are updated with Interlocked.Add and read with Interlocked.Read, so
		/// the 64-bit values are not torn in a 32-bit process.
		/// </summary>
		private long _processedMarketData;
		private long _processedMarketDepth;
		private long _processedBarsUpdates;
		private long _processedActions;
		private long _totalProcessingTicks;
		private readonly Stopwatch _uptime;
		private readonly object _metricsLock;

		/// <summary>
		/// The thread is created here but started by the first Start. As a background thread, it
		/// does not keep the process alive.
		/// </summary>
		public InstrumentThread(string instrumentKey, InstrumentThreadManager.MarketDataProcessedDelegate onMarketDataProcessed,
			InstrumentThreadManager.MarketDepthProcessedDelegate onMarketDepthProcessed, InstrumentThreadManager.BarsUpdateProcessedDelegate onBarsUpdateProcessed)
		{
			_instrumentKey = instrumentKey;
			_onMarketDataProcessed = onMarketDataProcessed;
			_onMarketDepthProcessed = onMarketDepthProcessed;
			_onBarsUpdateProcessed = onBarsUpdateProcessed;
			_signal = new AutoResetEvent(false);
			_actionQueue = new ConcurrentQueue<Action<bool>>();
			_startStopLock = new object();
			_marketDataBuffer = new RingBuffer<MarketDataEventArgs>(MarketDataCapacity);
			_marketDepthBuffer = new RingBuffer<MarketDepthEventArgs>(MarketDepthCapacity);
			_barsUpdateBuffer = new RingBuffer<BarsUpdateEventArgs>(BarsUpdateCapacity);
			_thread = new Thread(Run) { IsBackground = true, Name = instrumentKey };
		}

		/// <summary>
		/// True while events wait in the buffers to be handed on.
		/// </summary>
		public bool HasPendingData => _pendingMarketData + _pendingMarketDepth + _pendingBarsUpdates > 0;

		/// <summary>
		/// How many events this thread has handed on so far.
		/// </summary>
		public long ProcessedCount => Interlocked.Read(ref _processedMarketData) + Interlocked.Read(ref _processedMarketDepth) + Interlocked.Read(ref _processedBarsUpdates);

		/// <summary>
		/// The stop flag is cleared before the wake-up, and the Set makes the thread run a pass at
		/// once, handing on events buffered while it was stopped. A repeated Start does not start
		/// the thread again.
		/// </summary>
		public void Start()
		{
			_stopRequested = false;
			if (Interlocked.CompareExchange(ref _startedFlag, 1, 0) == 0)
				_thread.Start();
			_signal.Set();
		}

		/// <summary>
		/// Waits for a drain under way, so no event given after Stop returns is handed on.
		/// </summary>
		public void Stop()
		{
			lock (_startStopLock)
				_stopRequested = true;
		}

		/// <summary>
		/// Write comes before the increment and the Set, so when the thread wakes the event is
		/// already in the buffer.
		/// </summary>
		public void EnqueueMarketData(MarketDataEventArgs e)
		{
			_marketDataBuffer.Write(e);
			Interlocked.Increment(ref _pendingMarketData);
			_signal.Set();
		}

		public void EnqueueMarketDepth(MarketDepthEventArgs e)
		{
			_marketDepthBuffer.Write(e);
			Interlocked.Increment(ref _pendingMarketDepth);
			_signal.Set();
		}

		public void EnqueueBarsUpdate(BarsUpdateEventArgs e)
		{
			_barsUpdateBuffer.Write(e);
			Interlocked.Increment(ref _pendingBarsUpdates);
			_signal.Set();
		}

		/// <summary>
		/// An action queued while stopped still runs, but no events are handed on before it in that
		/// pass.
		/// </summary>
		public void EnqueueAction(Action<bool> action)
		{
			_actionQueue.Enqueue(action);
			_signal.Set();
		}

		/// <summary>
		/// The flag is set before the thread is woken, so the loop exits at its next check; the
		/// join waits for any pass in progress to finish. The join is skipped when the thread never
		/// started, or when Dispose runs on that thread itself, where joining would wait forever.
		/// Events and actions still queued are not handed on.
		/// </summary>
		public void Dispose()
		{
			if (Interlocked.CompareExchange(ref _disposedFlag, 1, 0) != 0)
				return;
			_signal.Set();
			if (_startedFlag == 1 && Thread.CurrentThread != _thread)
				_thread.Join();
		}

		/// <summary>
		/// Each pass drains every buffer into one packet and hands it on, then runs the actions
		/// queued before the drain, so an action always comes after the events given before it. An
		/// action is told whether new data was handed on since the action before it. While stopped,
		/// events stay in the buffers.
		/// </summary>
		private void Run()
		{
			bool handedOn = false;
			// WaitOne with no timeout only returns true, so the loop ends only through the
			// disposed flag, which is checked after each wake-up.
			while (_signal.WaitOne() && _disposedFlag == 0)
			{
				// Counted before the drain, so only actions queued up to this point run in this
				// pass. An action queued later has set the signal again, so it runs in the next
				// pass after the events given before it.
				int actionCount = _actionQueue.Count;
				List<MarketDataEventArgs> marketData = null;
				List<MarketDepthEventArgs> marketDepth = null;
				List<BarsUpdateEventArgs> barsUpdates = null;
				lock (_startStopLock)
				{
					if (!_stopRequested)
					{
						// Each counter is zeroed just before its buffer is drained, so an event
						// written after the drain is counted again. At worst a counter stays above
						// zero for an event already drained, until the next pass, which that
						// event's signal causes.
						Interlocked.Exchange(ref _pendingMarketData, 0);
						marketData = Take(_marketDataBuffer, ref _processedMarketData);
						Interlocked.Exchange(ref _pendingMarketDepth, 0);
						marketDepth = Take(_marketDepthBuffer, ref _processedMarketDepth);
						Interlocked.Exchange(ref _pendingBarsUpdates, 0);
						barsUpdates = Take(_barsUpdateBuffer, ref _processedBarsUpdates);
					}
				}
				// Callbacks run outside the lock, so Stop is not held up by them. A null callback
				// is skipped, but its buffer was still drained.
				if (marketData != null)
					_onMarketDataProcessed?.Invoke(marketData);
				if (marketDepth != null)
					_onMarketDepthProcessed?.Invoke(marketDepth);
				if (barsUpdates != null)
					_onBarsUpdateProcessed?.Invoke(barsUpdates);
				// The |= keeps true across passes that run no action. Example: one pass hands on
				// depth with no actions queued, so handedOn stays true; the next pass hands on
				// nothing and runs two actions, which get true and then false.
				handedOn |= marketData != null || marketDepth != null || barsUpdates != null;
				Action<bool> action;
				for (; actionCount > 0 && _actionQueue.TryDequeue(out action); actionCount--)
				{
					action(handedOn);
					handedOn = false;
				}
			}
		}

		/// <summary>
		/// Run treats a null packet as nothing to hand on, so the total grows only by the size of
		/// packets actually taken.
		/// </summary>
		private static List<T> Take<T>(RingBuffer<T> buffer, ref long processed) where T : class
		{
			List<T> packet = buffer.Drain();
			if (packet != null)
				Interlocked.Add(ref processed, packet.Count);
			return packet;
		}

		public struct PerformanceMetrics
		{
			private readonly long _marketDataCount;
			private readonly long _marketDepthCount;
			private readonly long _barsUpdateCount;
			private readonly long _actionCount;
			private readonly long _pendingMarketData;
			private readonly long _pendingMarketDepth;
			private readonly long _totalProcessingTicks;
			private readonly long _uptimeMs;
		}
	}

	public static class InstrumentThreadManager
	{
		private static readonly Dictionary<string, InstrumentThread> _threads = new Dictionary<string, InstrumentThread>();
		private static readonly object _lock = new object();

		/// <summary>
		/// Unlike the packet delegates declared above, these processed delegates receive no sender.
		/// </summary>
		public delegate void BarsUpdateProcessedDelegate(List<BarsUpdateEventArgs> packet);
		public delegate void MarketDataProcessedDelegate(List<MarketDataEventArgs> packet);
		public delegate void MarketDepthProcessedDelegate(List<MarketDepthEventArgs> packet);
	}

	public enum KeyboardKeys
	{
		A = 0,
		B = 1,
		C = 2,
		D = 3,
		E = 4,
		F = 5,
		G = 6,
		H = 7,
		I = 8,
		J = 9,
		K = 10,
		L = 11,
		M = 12,
		N = 13,
		O = 14,
		P = 15,
		Q = 16,
		R = 17,
		S = 18,
		T = 19,
		U = 20,
		V = 21,
		W = 22,
		X = 23,
		Y = 24,
		Z = 25,
		D0 = 26,
		D1 = 27,
		D2 = 28,
		D3 = 29,
		D4 = 30,
		D5 = 31,
		D6 = 32,
		D7 = 33,
		D8 = 34,
		D9 = 35,
		F1 = 36,
		F2 = 37,
		F3 = 38,
		F4 = 39,
		F5 = 40,
		F6 = 41,
		F7 = 42,
		F8 = 43,
		F9 = 44,
		F10 = 45,
		F11 = 46,
		F12 = 47,
		Add = 48,
		Subtract = 49,
		Divide = 50,
		Multiply = 51,
		None = 52,
		Up = 53,
		Down = 54,
		A23 = 55,
		A38 = 56,
	}

	public enum KeyboardModifierKeys
	{
		Ctrl = 0,
		Alt = 1,
		Shift = 2,
		None = 3,
	}

	public enum LastPriceLineVisualViewType
	{
		EdgeLine = 0,
		CenterLine = 1,
	}

	public enum LastPriceVisualViewType
	{
		Line = 0,
		Rectangle = 1,
	}

	public static class MarketEventHandlerFactory
	{
		private static bool _useHighPerformanceHandler;
		private static readonly ConcurrentDictionary<string, IMarketEventHandler> _handlers = new ConcurrentDictionary<string, IMarketEventHandler>();
		private static readonly object _lock = new object();
	}

	public class NotesProChangedEventArgs
	{
		public object Param;
		public UserNote NewNote;
	}

	public static class ObjectPools
	{
		private const int MarketDataListCapacity = 256;
		private const int MarketDepthListCapacity = 512;
		private const int BarsUpdateListCapacity = 256;
		private const int MaxMarketDataPoolSize = 128;
		private const int MaxMarketDepthPoolSize = 512;
		private const int MaxBarsUpdatePoolSize = 64;
		private static readonly ConcurrentBag<List<MarketDataEventArgs>> _marketDataLists = new ConcurrentBag<List<MarketDataEventArgs>>();
		private static readonly ConcurrentBag<List<MarketDepthEventArgs>> _marketDepthLists = new ConcurrentBag<List<MarketDepthEventArgs>>();
		private static readonly ConcurrentBag<List<BarsUpdateEventArgs>> _barsUpdateLists = new ConcurrentBag<List<BarsUpdateEventArgs>>();
		private static int _marketDataPoolCount;
		private static int _marketDepthPoolCount;
		private static int _barsUpdatePoolCount;
	}

	public enum OrdersColumnOrderState
	{
		None = 0,
		Cancelling = 1,
		MovingStart = 2,
		MovingEnd = 3,
		Changing = 4,
	}

	public enum OrdersColumnViewMode
	{
		Buys = 0,
		Sells = 1,
		BuysAndSellsMixed = 2,
		BuysAndSellsSeparated = 3,
	}

	public enum PerformanceMode
	{
		Low = 0,
		Medium = 1,
		High = 2,
	}

	public enum PriceActionType
	{
		CurrentSession = 0,
		PreviousSession = 1,
		CurrentWeek = 2,
		PreviousWeek = 3,
		CurrentMonth = 4,
		PreviousMonth = 5,
		MinutesBar = 6,
		None = 7,
	}

	/// <summary>
	/// Each member's numeric value equals the number of milliseconds in its name; for example,
	/// (int)Default_50ms is 50.
	/// </summary>
	public enum RefreshRatePreset
	{
		VeryFast_25ms = 25,
		Fast_33ms = 33,
		Default_50ms = 50,
		Moderate_75ms = 75,
		Slow_100ms = 100,
	}

	/// <summary>
	/// Static fields of a generic class exist once per T, so each element type has its own shared
	/// bag and per-thread stacks. The ThreadLocal factory gives each thread its own empty Stack on
	/// first access, so that stack is never shared between threads.
	/// </summary>
	public static class SimplePriceDictionaryPool<T> where T : class
	{
		private static readonly ConcurrentBag<PriceKeyedBuckets<T>> _sharedPool = new ConcurrentBag<PriceKeyedBuckets<T>>();
		private static readonly ThreadLocal<Stack<PriceKeyedBuckets<T>>> _localPool =
			new ThreadLocal<Stack<PriceKeyedBuckets<T>>>(() => new Stack<PriceKeyedBuckets<T>>());
		private const int DefaultCapacity = 256;
		private const int MaxSharedPoolSize = 500;
		private const int MaxLocalPoolSize = 8;
		private static bool _isInitialized;
	}

	public partial class SimplePriceDoubleDictionary : IEnumerable<KeyValuePair<double, double>>, IEnumerable
	{
		/// <summary>
		/// EmptySlot is 0, the default for int, so every slot in a newly allocated entries array
		/// starts empty. DeletedSlot marks a removed entry, which enumeration skips like an empty
		/// one.
		/// </summary>
		private const int EmptySlot = 0;
		private const int OccupiedSlot = 1;
		private const int DeletedSlot = 2;
		private DoubleEntry[] _entries;
		private int _count;
		private int _deletedCount;
		private int _mask;

		public IEnumerator<KeyValuePair<double, double>> GetEnumerator()
		{
			// Yields occupied slots in array order, not insertion order; a null entries array
			// enumerates as empty.
			foreach (DoubleEntry entry in _entries ?? Array.Empty<DoubleEntry>())
			{
				if (entry.State == OccupiedSlot)
					yield return new KeyValuePair<double, double>(entry.Key, entry.Value);
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		private struct DoubleEntry
		{
			public double Key;
			public double Value;
			public int State;
		}
	}

	public partial class SimplePriceDoubleDoubleDictionary : IEnumerable<KeyValuePair<double, (double, double)>>, IEnumerable
	{
		/// <summary>
		/// Uses the same slot states as SimplePriceDoubleDictionary, but stores two values per
		/// price, which the enumerator returns as a tuple.
		/// </summary>
		private const int EmptySlot = 0;
		private const int OccupiedSlot = 1;
		private const int DeletedSlot = 2;
		private DoubleDoubleEntry[] _entries;
		private int _count;
		private int _deletedCount;
		private int _mask;

		public IEnumerator<KeyValuePair<double, (double, double)>> GetEnumerator()
		{
			foreach (DoubleDoubleEntry entry in _entries ?? Array.Empty<DoubleDoubleEntry>())
			{
				if (entry.State == OccupiedSlot)
					yield return new KeyValuePair<double, (double, double)>(entry.Key, (entry.Value1, entry.Value2));
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		private struct DoubleDoubleEntry
		{
			public double Key;
			public double Value1;
			public double Value2;
			public int State;
		}
	}

	public partial class SimplePriceLongDictionary : IEnumerable<KeyValuePair<double, long>>, IEnumerable
	{
		/// <summary>
		/// Uses the same slot states and enumeration rules as the double-valued dictionaries, with
		/// a long value per price.
		/// </summary>
		private const int EmptySlot = 0;
		private const int OccupiedSlot = 1;
		private const int DeletedSlot = 2;
		private LongEntry[] _entries;
		private int _count;
		private int _deletedCount;
		private int _mask;

		public IEnumerator<KeyValuePair<double, long>> GetEnumerator()
		{
			foreach (LongEntry entry in _entries ?? Array.Empty<LongEntry>())
			{
				if (entry.State == OccupiedSlot)
					yield return new KeyValuePair<double, long>(entry.Key, entry.Value);
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		private struct LongEntry
		{
			public double Key;
			public long Value;
			public int State;
		}
	}

	public enum StrengthMeterType
	{
		Trades = 0,
		Depth = 1,
	}

	public enum StrengthSide
	{
		BuysAndSells = 0,
		Buys = 1,
		Sells = 2,
	}

	public enum SummaryConstantPosition
	{
		Top = 0,
		Bottom = 1,
	}

	public enum SuperDOMUtilitiesCommandsEnum
	{
		Center = 0,
		ChangeColor = 1,
		ChangeFont = 2,
	}

	public enum TextDirection
	{
		Horizontal = 0,
		Vertical = 1,
	}

	public enum TextPosition
	{
		Right = 0,
		Left = 1,
		Center = 2,
	}

	public static class ThreadAffinityHelper
	{
		/// <summary>
		/// GetCurrentThread returns a pseudo-handle meaning "the calling thread", so a mask set
		/// through it applies to whichever thread makes the call.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "GetCurrentThread")]
		private static extern nint GetCurrentThread();

		/// <summary>
		/// SetThreadAffinityMask returns the thread's previous mask, or 0 when it fails, after
		/// which GetLastError gives the reason. The mask is pointer-sized, with one bit per
		/// processor.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "SetThreadAffinityMask")]
		private static extern nint SetThreadAffinityMask(nint threadHandle, nint affinityMask);

		[DllImport("kernel32.dll", EntryPoint = "GetLastError")]
		private static extern uint GetLastError();
	}

	public enum TimeAndSalesColumnType
	{
		None = 0,
		Timestamp = 1,
		Price = 2,
		Volume = 3,
		TickDirection = 4,
		BidAsk = 5,
	}

	public enum TimeAndSalesSide
	{
		BuyAndSell = 0,
		Buy = 1,
		Sell = 2,
	}

	public enum TimeAndSalesTickDirectionType
	{
		Symbol = 0,
		Rectangle = 1,
	}

	public enum TimeAndSalesTradesVisualDirection
	{
		FromTopToBottom = 0,
		FromBottomToTop = 1,
	}

	public enum TradesSide
	{
		Buys = 0,
		Sells = 1,
		BuysAndSells = 2,
		LastTrades = 3,
	}

	public enum UpdateFrequencyTier
	{
		High = 0,
		Low = 1,
	}

	public class UserNote
	{
		public long InstrumentId;
		public string InstrumentShortName;
		public string Instrument;
		public DateTime CreateDateTime;
		public DateTime LastModifyDateTime;
		public double Price;
		public string Note;
		public bool Saved;
	}

	public enum VisualType
	{
		BarAndText = 0,
		Bar = 1,
		Text = 2,
	}

	public enum VolDataType
	{
		Buys = 0,
		Sells = 1,
		BuysAndSells = 2,
		LinearDelta = 3,
		DiagonalDelta = 4,
		Total = 5,
	}

	public enum VolDeltaClearingType
	{
		Cumulative = 0,
		SingleLevel = 1,
	}

	public enum VolDeltaSide
	{
		Positive = 0,
		Negative = 1,
		PositiveAndNegative = 2,
	}

	public enum VolProfileType
	{
		CurrentSession = 0,
		PreviousSession = 1,
		CurrentWeek = 2,
		PreviousWeek = 3,
		CurrentMonth = 4,
		PreviousMonth = 5,
		MinutesBars = 6,
		SecondsBars = 7,
	}

	public enum VolSide
	{
		Buys = 0,
		Sells = 1,
		BuysAndSells = 2,
	}

	public enum VolTextToDisplay
	{
		Volume = 0,
		Percent = 1,
	}

	public static class WritableBitmapExtensions
	{
		/// <summary>
		/// A single static array shared by every caller on every thread.
		/// </summary>
		private static int[] _pixelBuffer;
	}
}
}
