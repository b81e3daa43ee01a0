/*
 * Declares the state of a SuperDOM column. It holds volume and delta maps keyed by price, split
 * into session, historical and realtime sets, along with cached maxima, render geometry, and
 * mouse, click and order-entry state. It also has timers, object pools, LRU caches, six layout
 * areas and a long list of display settings. Nearly everything is private. The public members are
 * three bool fields hidden from the property grid and serializer, and two nested classes for
 * price-relation bars.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Xml.Serialization;
using NinjaTrader.Gui.SuperDom;
using NinjaTrader.Gui.Tools;

namespace NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries
{
    public class VolumePro : SuperDomColumn
    {
        /// <summary>
        /// The volume maps use the long-valued dictionary, so per-price counts can exceed
        /// int.MaxValue (2,147,483,647) without wrapping.
        /// </summary>
        private SuperDOMSeriesUtils.SimplePriceLongDictionary _askVolumes;

        private SuperDOMSeriesUtils.SimplePriceLongDictionary _bidVolumes;

        private SuperDOMSeriesUtils.SimplePriceLongDictionary _totalVolumes;

        private SuperDOMSeriesUtils.SimplePriceLongDictionary _sessionVolumes;

        /// <summary>
        /// Delta uses the double-valued dictionary, unlike the long-valued volume maps around it.
        /// </summary>
        private SuperDOMSeriesUtils.SimplePriceDoubleDictionary _deltaByPrice;

        /// <summary>
        /// The hist-prefixed maps form a second set beside the session and realtime maps, so their
        /// counts are held apart.
        /// </summary>
        private SuperDOMSeriesUtils.SimplePriceLongDictionary _histAskVolumes;

        private SuperDOMSeriesUtils.SimplePriceLongDictionary _histBidVolumes;

        private SuperDOMSeriesUtils.SimplePriceLongDictionary _histTotalVolumes;

        private SuperDOMSeriesUtils.SimplePriceLongDictionary _realtimeAskVolumes;

        private SuperDOMSeriesUtils.SimplePriceLongDictionary _realtimeBidVolumes;

        private SuperDOMSeriesUtils.SimplePriceDoubleDictionary _histDeltaByPrice;

        private bool _isInitialized;

        private DateTime _lastUpdateTime;

        private bool _isRealtime;

        private bool _isLoading;

        private bool _needsRefresh;

        private double _highPrice;

        private double _lowPrice;

        private double _lastPrice;

        /// <summary>
        /// Kept as long to match the long volume maps, so the maxima cannot overflow before the
        /// values they track.
        /// </summary>
        private long _maxVolume;

        private long _maxAskVolume;

        private long _maxBidVolume;

        private long _totalVolume;

        private int _rowCount;

        private int _firstVisibleRow;

        private double _columnWidth;

        private double _rowHeight;

        private double _fontSize;

        private double _textPadding;

        /// <summary>
        /// Shares the VolDataType enum with the _volDataType setting further down.
        /// </summary>
        private SuperDOMSeriesUtils.VolDataType _currentDataType;

        private long _lastTradeVolume;

        private readonly int _instanceId;

        private readonly object _dataLock;

        /// <summary>
        /// Keyed by double, so lookups need bit-identical prices. 0.1 + 0.2 is not equal to 0.3 in
        /// double arithmetic, so a price that picks up rounding drift misses its entry.
        /// </summary>
        private Dictionary<double, long> _volumeSnapshot;

        private bool _isHistoricalLoaded;

        private bool _isResetPending;

        private double _lastTradePrice;

        private bool _isSessionBreak;

        private DateTime _sessionStartTime;

        private bool _hasLastTrade;

        private long _lastTradeSize;

        /// <summary>
        /// Until set, this holds SingleClick, the EnterOnMouse member with value 0.
        /// </summary>
        private SuperDOMSeriesUtils.EnterOnMouse _enterOnMouse;

        private string _instrumentName;

        private bool _isMouseOver;

        private bool _isMouseDown;

        /// <summary>
        /// WPF Points are in device-independent units, not raw screen pixels.
        /// </summary>
        private Point _mouseDownPoint;

        private Point _mousePoint;

        private bool _isDragging;

        private bool _isClickHandled;

        /// <summary>
        /// Point is a struct and this field is readonly, so its X and Y cannot change after
        /// construction; without an assignment it stays at (0,0).
        /// </summary>
        private readonly Point _originPoint;

        private long _clickTicks;

        private long _lastClickTicks;

        private long _doubleClickTicks;

        private int _clickCount;

        private long _lastMouseMoveTicks;

        private bool _isHoverActive;

        private double _hoverPrice;

        private double _clickPrice;

        private double _mouseY;

        private int _hoverRow;

        private bool _isOrderEntryActive;

        private double _orderPrice;

        private bool _isOrderPending;

        private bool _isConfirmPending;

        private int _orderQuantity;

        private DateTime _lastOrderTime;

        private ConfirmOrderPlacement _confirmOrderPlacement;

        /// <summary>
        /// Fully qualified because System.Windows.Input is not among the usings.
        /// </summary>
        private System.Windows.Input.Cursor _previousCursor;

        private Button _resetButton;

        private bool _isButtonAdded;

        private Separator _menuSeparator;

        private MenuItem _resetMenuItem;

        private bool _isMenuAdded;

        private bool _isContextMenuOpen;

        private DomLadderView _ladderView;

        private bool _isLadderAttached;

        private bool _isScrolling;

        private bool _isCentered;

        private Button _settingsButton;

        private readonly List<double> _visiblePrices;

        /// <summary>
        /// Unicode symbols held as char constants, which the compiler copies into each place that
        /// uses them.
        /// </summary>
        private const char UpArrow = '↑';

        private const char DownArrow = '↓';

        private const char SigmaSymbol = 'Σ';

        private const char DeltaSymbol = 'Δ';

        private const char UpDownArrow = '↕';

        private bool _isSummaryVisible;

        private double _summaryHeight;

        private int _summaryRows;

        private int _maxVisibleRows;

        private long _summaryTotal;

        private bool _isFilterActive;

        private bool _isHighlightActive;

        private bool _isPocVisible;

        private bool _isValueAreaVisible;

        private bool _isBarsVisible;

        private double _pocPrice;

        private double _valueAreaHigh;

        private long _pocVolume;

        private double _valueAreaLow;

        private int _valueAreaPercent;

        private long _valueAreaVolume;

        /// <summary>
        /// 1_000 uses a digit separator and equals 1000.
        /// </summary>
        private const int PoolCapacity = 1_000;

        /// <summary>
        /// ConcurrentStack gives thread-safe push and pop in last-in, first-out order, so the most
        /// recently returned object is handed out first.
        /// </summary>
        private ConcurrentStack<VolumeEntry> _volumeEntryPool;

        private ConcurrentStack<PendingVolume> _pendingVolumePool;

        /// <summary>
        /// Each cache maps a price to a VolumeEntry; the structure is defined by LruCache below.
        /// </summary>
        private LruCache<double, VolumeEntry> _askEntryCache;

        private LruCache<double, VolumeEntry> _bidEntryCache;

        private LruCache<double, VolumeEntry> _totalEntryCache;

        private LruCache<double, PendingVolume> _pendingVolumeCache;

        private int _cacheHits;

        /// <summary>
        /// Static, so it counts across all VolumePro instances, while _instanceNumber belongs to
        /// one instance.
        /// </summary>
        private static int _instanceCounter;

        private int _instanceNumber;

        private string _logPrefix;

        private readonly string _columnId;

        private string _logFilePath;

        private readonly string _version;

        private FileLogger _logger;

        private bool _isLoggingEnabled;

        private bool _isKeyBindingEnabled;

        private SuperDOMSeriesUtils.KeyboardModifierKeys _resetModifierKeys;

        private SuperDOMSeriesUtils.KeyboardKeys _resetKey;

        private KeyBindingProfile _keyBindingProfile;

        private string _keyBindingText;

        private bool _isKeyHandlerAttached;

        private SuperDomControl _superDomControl;

        private TabControl _tabControl;

        private bool _isTabHandlerAttached;

        private Stopwatch _renderStopwatch;

        /// <summary>
        /// A DispatcherTimer raises Tick on its Dispatcher's thread, so its handlers can touch WPF
        /// elements directly.
        /// </summary>
        private DispatcherTimer _refreshTimer;

        /// <summary>
        /// Keeping the handler in a field provides the same delegate instance to pass to -= later.
        /// A new lambda would not match, and the subscription would stay.
        /// </summary>
        private EventHandler _refreshTimerHandler;

        private DispatcherTimer _sessionTimer;

        private EventHandler _sessionTimerHandler;

        private int _refreshIntervalMs;

        private int _sessionCheckIntervalMs;

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread unless a SynchronizingObject
        /// is set. Work from it must go through a Dispatcher before touching WPF elements.
        /// </summary>
        private System.Timers.Timer _backgroundTimer;

        /// <summary>
        /// At 10,000 ticks per millisecond, this minimum is 100,000 ticks.
        /// </summary>
        private const long MinRefreshMilliseconds = 10;

        /// <summary>
        /// Equals TimeSpan.TicksPerMillisecond: one tick is 100 ns.
        /// </summary>
        private const long TicksPerMillisecond = 10_000;

        /// <summary>
        /// The Win32 GetDoubleClickTime call in user32 returns the system double-click interval in
        /// milliseconds. ExactSpelling stops the runtime from searching for A- or W-suffixed names,
        /// and CharSet has no effect because no strings are passed. Scaled by TicksPerMillisecond,
        /// a 500 ms setting is 5,000,000 ticks.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetDoubleClickTime", ExactSpelling = true, CharSet = CharSet.Auto)]
        private static extern uint GetDoubleClickTime();

        /// <summary>
        /// readonly without an initializer, so only a constructor of this class can assign it, as
        /// with _pendingLock.
        /// </summary>
        private readonly object _renderLock;

        private readonly object _pendingLock;

        private bool _hasPendingUpdates;

        private long _pendingUpdateCount;

        private double _renderWidth;

        private double _renderHeight;

        private bool _isRenderInitialized;

        private bool _isFontInitialized;

        private int _decimals;

        private long _renderVersion;

        private long _dataVersion;

        private long _lastRenderedVersion;

        private bool _isDirty;

        private System.Windows.Media.FontFamily _fontFamily;

        private FontStyle _fontStyle;

        private FontWeight _fontWeight;

        private System.Windows.Media.Pen _gridPen;

        /// <summary>
        /// WPF text measurement takes pixels per device-independent pixel: 1.0 at 96 DPI and 1.25
        /// at 120 DPI (120 / 96).
        /// </summary>
        private double _pixelsPerDip;

        private int _renderCount;

        private long _renderMaxVolume;

        private long _renderMaxAsk;

        private long _renderMaxBid;

        private long _renderMaxDelta;

        private double _barMaxWidth;

        private double _textWidth;

        private double _textHeight;

        private double _textOffset;

        private Point _textOrigin;

        private string _displayText;

        private long _rowAskVolume;

        private long _rowBidVolume;

        private long _rowTotalVolume;

        private long _rowDelta;

        private long _rowSessionVolume;

        private long _rowRealtimeVolume;

        private double _rowDeltaPercent;

        /// <summary>
        /// A WPF Typeface bundles family, style, weight and stretch; the first three are also held
        /// separately in _fontFamily, _fontStyle and _fontWeight.
        /// </summary>
        private System.Windows.Media.Typeface _typeface;

        private double _barWidth;

        private double _barHeight;

        private double _barLeft;

        private double _barTop;

        private double _askBarWidth;

        private double _bidBarWidth;

        private double _askBarLeft;

        private double _bidBarLeft;

        private double _barRatio;

        private long _summaryAsk;

        private long _summaryBid;

        private long _summaryDelta;

        private double _summaryPercent;

        private bool _isSummaryDirty;

        private double _summaryTop;

        private double _summaryBottom;

        private double _summaryLeft;

        private double _summaryWidth;

        private bool _isHeaderVisible;

        private double _headerTop;

        private double _headerHeight;

        private double _headerLeft;

        private double _headerWidth;

        private PriceRelationBarsRenderer _priceRelationBarsRenderer;

        private DateTime _lastRenderTime;

        private DateTime _lastDataTime;

        private DateTime _lastResetTime;

        private DateTime _lastSessionCheck;

        private bool _isFirstRender;

        private SuperDOMSeriesUtils.NeedToAddDelegate _needToAdd;

        private int _barsRequestCount;

        private string _barsRequestError;

        private bool _isBarsRequestPending;

        private int _ticksProcessed;

        private int _histTicksProcessed;

        private bool _isHistoryComplete;

        /// <summary>
        /// [Browsable(false)] hides these public fields from the property grid, and [XmlIgnore]
        /// keeps XmlSerializer from writing or reading them. They therefore stay false unless code
        /// sets them.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore()]
        public bool PaintAllBarForLastTradedVolume = false;

        [XmlIgnore()]
        [Browsable(false)]
        public bool OutputDebugStringsForHistTicks = false;

        [XmlIgnore()]
        [Browsable(false)]
        public bool OutputDebugStringsForRealTicks = false;

        /// <summary>
        /// One price row's ask, bid and total volume with its delta and delta percent, the same set
        /// as the _row* render fields.
        /// </summary>
        private class VolumeEntry
        {
            private double _price;

            private long _askVolume;

            private long _bidVolume;

            private long _totalVolume;

            private long _delta;

            private double _deltaPercent;
        }

        /// <summary>
        /// Pairs a dictionary with a linked list. The dictionary finds a key's node in O(1), and
        /// that node can be moved or unlinked in O(1), so recency order is kept without scanning.
        /// _onEvict takes a value of the cached type.
        /// </summary>
        private class LruCache<TKey, TValue>
        {
            private readonly Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>> _map;

            private readonly LinkedList<KeyValuePair<TKey, TValue>> _list;

            private readonly int _capacity;

            private readonly Action<TValue> _onEvict;
        }

        /// <summary>
        /// VolumeEntry's price and volume fields without the delta pair, plus a long timestamp.
        /// </summary>
        private class PendingVolume
        {
            private double _price;

            private long _askVolume;

            private long _bidVolume;

            private long _totalVolume;

            private long _timestamp;
        }

        /// <summary>
        /// _ratio starts at 1; every other field starts at its type's default.
        /// </summary>
        public class PriceRelationBarsContainer
        {
            private string _label;

            private double _price;

            private double _ratio = 1;

            private DateTime _startTime;

            private DateTime _endTime;

            private Brush _fillBrush;

            private Brush _strokeBrush;
        }

        public class PriceRelationBarsRenderer
        {
            private List<PriceRelationBarsContainer> _containers;
        }

        private string _columnName;

        private ColumnDisplayState _displayState;

        private JitterPanel _jitterPanel;

        private ItemsControl _itemsControl;

        private Grid _rootGrid;

        private ItemsPresenter _itemsPresenter;

        private Grid _ladderGrid;

        private Grid _overlayGrid;

        private Border _overlayBorder;

        /// <summary>
        /// A System.Windows.Shapes.Rectangle element, named through the Shapes using.
        /// </summary>
        private Rectangle _highlightRectangle;

        private SuperDomCustomColumnRender _customRender;

        private string _tooltipText;

        private double _tooltipPrice;

        private PositionState _positionState;

        private bool _hasPosition;

        private bool _isPositionChanged;

        private Window _ownerWindow;

        private TabControl _ownerTabControl;

        private TabItem _ownerTabItem;

        private bool _isWindowActive;

        private bool _isTabSelected;

        private bool _isVisible;

        private bool _isWindowHandlerAttached;

        private bool _isUnloaded;

        private bool _isDisposed;

        private DateTime _lastActivationTime;

        /// <summary>
        /// Six numbered areas, each with an enable flag and a left, top, width and height.
        /// </summary>
        private bool _area1Enabled;

        private double _area1Left;

        private double _area1Top;

        private double _area1Width;

        private double _area1Height;

        private bool _area2Enabled;

        private double _area2Left;

        private double _area2Top;

        private double _area2Width;

        private double _area2Height;

        private bool _area3Enabled;

        private double _area3Left;

        private double _area3Top;

        private double _area3Width;

        private double _area3Height;

        private bool _area4Enabled;

        private double _area4Left;

        private double _area4Top;

        private double _area4Width;

        private double _area4Height;

        private bool _area5Enabled;

        private double _area5Left;

        private double _area5Top;

        private double _area5Width;

        private double _area5Height;

        private bool _area6Enabled;

        private double _area6Left;

        private double _area6Top;

        private double _area6Width;

        private double _area6Height;

        private bool _isTickSizeSet;

        private double _tickSize;

        /// <summary>
        /// Double keys need bit-equal prices to match, as with _volumeSnapshot.
        /// </summary>
        private ConcurrentDictionary<double, double> _roundedPrices;

        /// <summary>
        /// Both the older System.TimeZone type and TimeZoneInfo are held.
        /// </summary>
        private System.TimeZone _localTimeZone;

        private System.TimeZoneInfo _timeZoneInfo;

        private DateTime _sessionEndTime;

        private double _sessionHigh;

        private double _sessionLow;

        private SuperDOMSeriesUtils.VolProfileType _volProfileType;

        private SuperDOMSeriesUtils.VolDataType _volDataType;

        private bool _includeHistorical;

        private bool _useSessionTemplate;

        private int _daysToLoad;

        private int _minutesToLoad;

        /// <summary>
        /// Until set, this holds Equals, the FilterArgsType member with value 0. The enum also
        /// offers five other comparisons and BuyColumns.
        /// </summary>
        private SuperDOMSeriesUtils.FilterArgsType _filterType;

        private int _filterValue;

        private bool _isFilterEnabled;

        private bool _showBackground;

        private double _opacity;

        private Brush _backgroundBrush;

        private Brush _textBrush;

        private bool _highlightLastTrade;

        private Brush _lastTradeBrush;

        private bool _showText;

        private int _textSize;

        private SuperDOMSeriesUtils.VolTextToDisplay _textToDisplay;

        private SuperDOMSeriesUtils.VisualType _visualType;

        private SuperDOMSeriesUtils.TextPosition _textPosition;

        /// <summary>
        /// Until set, this holds LeftToRight, the BarDirection member with value 0.
        /// </summary>
        private SuperDOMSeriesUtils.BarDirection _barDirection;

        private bool _useSideColors;

        private Brush _barBrush;

        private Brush _askBarBrush;

        private Brush _bidBarBrush;

        private bool _highlightPoc;

        private Brush _pocBrush;

        private Brush _pocTextBrush;

        private bool _highlightValueArea;

        private Brush _valueAreaBrush;

        private Brush _valueAreaTextBrush;

        private bool _highlightLargeVolume;

        /// <summary>
        /// An int threshold, while the volumes it can be set against are held as long.
        /// </summary>
        private int _largeVolumeThreshold;

        private Brush _largeVolumeBrush;

        private bool _fadeOldVolume;

        /// <summary>
        /// A TimeSpan field starts at zero until assigned.
        /// </summary>
        private TimeSpan _fadeDuration;

        private bool _showRecentVolume;

        private Brush _recentVolumeBrush;

        private int _recentVolumeSeconds;

        private Brush _askTextBrush;

        private Brush _bidTextBrush;

        private bool _showGridLines;

        private bool _showOutline;

        private Brush _outlineBrush;

        private int _outlineWidth;

        private bool _showCurrentPrice;

        private Brush _currentPriceBrush;

        private bool _showHeader;

        private Brush _headerBrush;

        private Brush _headerTextBrush;

        private Brush _headerBorderBrush;

        private bool _showSummary;

        private bool _showSummaryBackground;

        private Brush _summaryBrush;

        private Brush _summaryTextBrush;

        private int _summaryFontSize;

        private int _summaryRowCount;

        private bool _isSummaryConstant;

        private SuperDOMSeriesUtils.SummaryConstantPosition _summaryPosition;

        private bool _showPriceRelationBars;

        private bool _showVolumeRatio;

        /// <summary>
        /// A double ratio threshold, paired in type with the long minimum volume in
        /// _minVolumeForRatio.
        /// </summary>
        private double _ratioThreshold;

        private long _minVolumeForRatio;

        private Brush _ratioUpBrush;

        private Brush _ratioDownBrush;

        private bool _enableOrderEntry;

        private bool _enableResetKey;

        private bool _showVolume;

        private SuperDOMSeriesUtils.VolSide _volSide;

        private int _volPeriod;

        private bool _showVolDelta;

        private SuperDOMSeriesUtils.VolDeltaClearingType _volClearingType;

        private SuperDOMSeriesUtils.VolDeltaSide _volDeltaSide;

        private int _deltaPeriod;

        private bool _showDelta;

        private SuperDOMSeriesUtils.VolDeltaClearingType _deltaClearingType;

        /// <summary>
        /// Three separate double thresholds for delta, numbered 1 to 3.
        /// </summary>
        private double _deltaThreshold1;

        private double _deltaThreshold2;

        private double _deltaThreshold3;

        /// <summary>
        /// Minimum and maximum widths are ints, beside the _autoWidth flag.
        /// </summary>
        private int _columnMinWidth;

        private int _columnMaxWidth;

        private bool _autoWidth;

        private bool _isStateConfigured;

        private State _currentState;

        private SuperDOMSeriesUtils.RefreshRatePreset _refreshRatePreset;

        private SuperDOMSeriesUtils.PerformanceMode _performanceMode;

        private string _displayName;

        private string _templateName;

        private string _notesText;

        private int _fontSizeOverride;

        /// <summary>
        /// Separate brushes for positive and negative delta, so the two signs can be colored apart.
        /// </summary>
        private Brush _deltaPositiveBrush;

        private Brush _deltaNegativeBrush;
    }
}
