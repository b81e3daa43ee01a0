/*
 * Holds the state for grouping refresh requests from several requesters onto one WPF Dispatcher.
 * It keeps a throttle entry and timestamp per requester object, and counters and tick stamps per
 * user name, matched without regard to case. It also keeps counts of pending, performed, skipped
 * and forced updates, a DispatcherTimer, and a weak reference to one UI element. Two pieces of
 * state are static and so shared by every group: the map of user names per thread id with its
 * lock, and the license info.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows.Threading;

namespace NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries
{
public static partial class SuperDOMSeriesUtils
{
    public class DispatcherGroup
    {
        private long _version = 0L;

        private int _dispatcherThreadId = -1;

        private int _pendingCount = 0;

        private int _updateCount = 0;

        private int _skippedCount = 0;

        private int _forcedCount = 0;

        private readonly object _syncRoot;

        private long _lastUpdateTicks = 0L;

        private bool _isUpdateScheduled = false;

        private DispatcherOperation _pendingOperation;

        private bool _isRunning;

        private bool _isDisposed = false;

        /// <summary>
        /// Static, so one map serves every DispatcherGroup. ConcurrentDictionary makes adding and
        /// finding entries thread-safe, but the HashSet&lt;string&gt; values it holds are not
        /// thread-safe themselves.
        /// </summary>
        private static readonly ConcurrentDictionary<int, HashSet<string>> _usersByThread = new ConcurrentDictionary<int, HashSet<string>>();

        private static readonly object _usersByThreadLock = new object();

        /// <summary>
        /// A DispatcherTimer raises Tick on the thread of its Dispatcher, where WPF objects owned
        /// by that thread can be touched directly.
        /// </summary>
        private DispatcherTimer _timer;

        private readonly ConcurrentDictionary<object, ThrottleEntry> _requesters = new ConcurrentDictionary<object, ThrottleEntry>();

        private readonly ConcurrentDictionary<object, System.DateTime> _lastUpdateTimes = new ConcurrentDictionary<object, System.DateTime>();

        /// <summary>
        /// With OrdinalIgnoreCase, names that differ only in case, such as Chart and CHART, share
        /// one entry; the next two maps use the same comparer.
        /// </summary>
        private readonly ConcurrentDictionary<string, int> _updateCountsByUser = new ConcurrentDictionary<string, int>(System.StringComparer.OrdinalIgnoreCase);

        private readonly ConcurrentDictionary<string, long> _lastTicksByUser = new ConcurrentDictionary<string, long>(System.StringComparer.OrdinalIgnoreCase);

        private readonly ConcurrentDictionary<string, byte> _loggedUsers = new ConcurrentDictionary<string, byte>(System.StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Keys are plain objects, so matching uses each key's own Equals and GetHashCode, which is
        /// reference identity unless the key type overrides them.
        /// </summary>
        private readonly ConcurrentDictionary<object, byte> _forcedDirtyUsers = new ConcurrentDictionary<object, byte>();

        private readonly object _owner;

        private readonly System.Action<string> _log;

        private readonly bool _isLoggingEnabled;

        private readonly string _name;

        private System.DateTime _lastLogTime;

        private readonly int _intervalMs;

        private readonly int _maxIntervalMs = 800;

        private bool _isTimerStarted;

        private readonly System.Object _triggerLock = new System.Object();

        private System.Collections.Generic.HashSet<object> _usersToTrigger = null;

        /// <summary>
        /// A WeakReference does not keep the element alive; TryGetTarget returns false once it has
        /// been collected.
        /// </summary>
        private System.WeakReference<System.Windows.UIElement> _element = null;

        private volatile bool _workSignaled;

        private long _forceInvalidate;

        private const long ForceInvalidateIntervalTicks = 5000000L; // 500ms in ticks

        /// <summary>
        /// Stopwatch ticks are not the 100 ns ticks of ForceInvalidateIntervalTicks. At a
        /// Stopwatch.Frequency of 10,000,000 this is 5,000,000, but on a 3,000,000 Hz counter it is
        /// 1,500,000, so each constant must only be compared with timestamps of its own kind.
        /// </summary>
        private static readonly long HalfSecondStopwatchTicks = (long)(System.Diagnostics.Stopwatch.Frequency * 0.5);

        private long _lastInvalidateTimestamp = 0L;

        private string _lastUser;

        private readonly int _groupId;

        private readonly string _groupName;

        private readonly System.Windows.Threading.Dispatcher _dispatcher;

        private int _lastThreadId = -1;

        private readonly System.Action<bool> _onActiveChanged;

        /// <summary>
        /// Static, so one license object is shared by every group. The global:: prefix resolves
        /// LicenseInfo2 from the global namespace.
        /// </summary>
        private static global::LicenseInfo2 _licenseInfo;

        /// <summary>
        /// Per-requester record for _requesters: callback, name, interval, tier and category, plus
        /// request, update and creation times.
        /// </summary>
        private class ThrottleEntry
        {
            private readonly global::ValidationCallback _callback;

            private readonly string _name;

            private readonly int _intervalMs;

            private readonly UpdateFrequencyTier _tier;

            private readonly string _category;

            private System.DateTime _lastRequestTime;

            /// <summary>
            /// Starting at DateTime.MinValue makes the time since the last update larger than any
            /// interval until a first update is stored.
            /// </summary>
            private System.DateTime _lastUpdateTime = System.DateTime.MinValue;

            private System.DateTime _createdTime;
        }
    }
}
}
