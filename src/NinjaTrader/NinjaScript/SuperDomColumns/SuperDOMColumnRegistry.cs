using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries;
using static NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries.SuperDOMSeriesUtils;

namespace NinjaTrader.NinjaScript.SuperDomColumns
{
    /// <summary>
    /// Centralized registry for managing RegistryEntry instances per instrument.
    /// </summary>
    public static class SuperDOMColumnRegistry
    {
        /// <summary>
        /// Thread-safe dictionary storing RegistryEntry instances by instrument ID
        /// </summary>
        private static readonly ConcurrentDictionary<string, RegistryEntry> DOMInfoManagers = new ConcurrentDictionary<string, RegistryEntry>();
        
        /// <summary>
        /// Lock object for managing the lifecycle of individual RegistryEntry instances
        /// </summary>
        private static readonly object registryLock = new object();

        /// <summary>
        /// License information shared by the registry
        /// </summary>
        private static LicenseInfo2 _licenseInfo;

        /// <summary>
        /// Per-instrument registration state for columns and their callbacks.
        /// </summary>
        private class RegistryEntry
        {
            /// <summary>
            /// Guards the mutable members of this entry, which are plain Dictionary instances and
            /// flags with no synchronization of their own.
            /// </summary>
            private readonly object syncLock;
            /// <summary>
            /// Kept apart from syncLock so that changes to columnStates need not wait on callback
            /// registration.
            /// </summary>
            private readonly object stateLock;
            /// <summary>
            /// Keyed by string and typed as object, so every reader has to cast each value back to
            /// the type the column stored.
            /// </summary>
            private Dictionary<string, object> columnStates;

            /// <summary>
            /// Whether the level2 consumer has been registered for market updates
            /// </summary>
            private bool level2SubscriptionActive;

            /// <summary>
            /// ConcurrentBag lets any thread take or return an item without a lock. The order items
            /// come back in is not defined, so pooled records must not rely on it.
            /// </summary>
            private readonly ConcurrentBag<PooledMarketData> marketDataPool;
            /// <summary>
            /// Holds released DepthPro.DepthLevel records for reuse. A record taken from here may
            /// still hold the values of its last use until it is overwritten.
            /// </summary>
            private readonly ConcurrentBag<DepthPro.DepthLevel> depthLevelPool;
            
            /// <summary>
            /// Name for debug logging
            /// </summary>
            private readonly string ExchangeWithInstrumentName;

            /// <summary>
            /// Dictionary tracking registered columns by their callback object
            /// </summary>
            private readonly Dictionary<object, HandlerGroup> Callbacks = new Dictionary<object, HandlerGroup>();
            
            /// <summary>
            /// Counter for active Market Data subscriptions
            /// </summary>
            private int _activeMarketDataSubscriptions = 0;

            /// <summary>
            /// Syncronization for market data subscription to prevent duplicate subscriptions and notfications.
            /// </summary>
            private object CheckSubAndAddMDSyncLock;
            /// <summary>
            /// Kept separate from the market data and bars locks, so a depth subscription check
            /// never waits on those paths.
            /// </summary>
            private object CheckSubAndAddDOMSyncLock;      // Synchronization lock for market depth subscription logic
            /// <summary>
            /// Kept separate so that bars subscription checks never contend with market data or
            /// depth checks.
            /// </summary>
            private object CheckSubAndAddBarsSyncLock;     // Synchronization lock for bars update subscription logic
            
            /// <summary>
            /// Callback delegate for logging messages
            /// </summary>
            private readonly Action<string> LogMessageAction;
            
            /// <summary>
            /// Reference to the market events handler
            /// </summary>
            private readonly IMarketEventHandler _eventHandler;
            
            /// <summary>
            /// Registry-level timer state for processing queued market data
            /// </summary>
            private bool isRegistryTimerActive;
        }

        /// <summary>
        /// Compares objects by reference identity.
        /// </summary>
        private sealed class ObjectIdentityComparer : IEqualityComparer<object>
        {
            /// <summary>
            /// Stateless, so one shared instance works for every dictionary that needs identity
            /// keys.
            /// </summary>
            public static readonly ObjectIdentityComparer Instance = new ObjectIdentityComparer();

            /// <summary>
            /// Two distinct objects that override Equals to compare as equal are still different
            /// keys here. Each column callback object therefore gets its own slot.
            /// </summary>
            bool IEqualityComparer<object>.Equals(object x, object y) => ReferenceEquals(x, y);

            /// <summary>
            /// RuntimeHelpers.GetHashCode ignores any GetHashCode override. The hash stays fixed
            /// for the object's lifetime even if its fields change, which keeps it consistent with
            /// the ReferenceEquals test above.
            /// </summary>
            int IEqualityComparer<object>.GetHashCode(object obj) => RuntimeHelpers.GetHashCode(obj);
        }

        /// <summary>
        /// Callbacks registered by one column for market data, depth and bars updates.
        /// </summary>
        private class HandlerGroup
        {
            /// <summary>
            /// The column that owns this group. Once the group is keyed by reference, the owner's
            /// identity is what finds it again.
            /// </summary>
            private object owner;
            /// <summary>
            /// Counts repeated market data registrations by the same owner, so an unregister can
            /// lower the count instead of dropping a callback that is still needed.
            /// </summary>
            private int marketDataRegistrations;
            /// <summary>
            /// Invoked for packeted market data. It is only set while marketDataRegistrations is
            /// above zero.
            /// </summary>
            private OnMarketDataPacketedDelegate marketDataCallback;
            /// <summary>
            /// Depth has no registration counter of its own, so this callback is either present or
            /// absent.
            /// </summary>
            private OnMarketDepthUpdatePacketedDelegate marketDepthCallback;
            /// <summary>
            /// Counted separately from market data because a column can subscribe to bars alone.
            /// </summary>
            private int barsRegistrations;
            private OnBarsUpdatePacketedDelegate barsUpdateCallback;
        }
    }
}

/// <summary>
/// Command implementation for binding to UI/context menu items
/// </summary>
internal class RelayCommand : System.Windows.Input.ICommand
{
    /// <summary>
    /// Captured once in the constructor and never replaced.
    /// </summary>
    private readonly Action _execute;
#pragma warning disable CS0067 

    public event EventHandler CanExecuteChanged;
#pragma warning restore CS0067 

    public RelayCommand(Action execute)
    {
        // The action is stored as given. Execute calls it directly.
        _execute = execute;
    }

    /// <summary>
    /// Always true, so bound menu items and buttons are never greyed out by this command.
    /// </summary>
    public bool CanExecute(object parameter) => true;
    /// <summary>
    /// The command parameter is ignored. Any data the action needs has to be captured in its
    /// closure.
    /// </summary>
    public void Execute(object parameter) => _execute();
}
