/*
 * Declares the option enums and the per-instance state of a SuperDOM column that shows market
 * depth. Ask, bid, trade and combined data are held in price-keyed buckets, most paired with a
 * Buffer twin and tracked by dirty flags and version counters. Alongside them sit depth
 * statistics, summary totals, and rendering, order-entry, mouse and timer state. Scratch
 * collections are static but held through ThreadLocal, so columns on one thread reuse the same
 * objects while separate threads never share one. DepthLevel is a poolable record whose Reset
 * zeroes every field, and two user32.dll imports read the double-click time and the foreground
 * window.
 */
#region Using declarations
using System;
using System.Collections.Generic;
using System.ComponentModel;                    // Provides classes and interfaces for implementing component behavior, including data binding and notifications.
using System.ComponentModel.DataAnnotations;    // Provides attributes that are used to define metadata for components, such as display names, descriptions, and validation rules.
using System.Diagnostics;
using System.Linq;                              // Provides classes and interfaces for querying data in memory using Language-Integrated Query (LINQ).
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;                     // Provides classes and structures for working with colors, brushes, pens, and other visual elements.
using System.Windows.Threading;
using System.Xml.Serialization;                 // Provides classes and interfaces for working with XML serialization, allowing you to convert XML data into objects and vice versa.
using NinjaTrader.Cbi;                          // Provides classes and interfaces for working with market data and trading instruments in NinjaTrader.
using NinjaTrader.Gui;                          // Provides classes and interfaces for creating graphical user interfaces (GUIs) in NinjaTrader.
using NinjaTrader.Gui.Tools;                    // Provides tools and classes for working with NinjaTrader's GUI components.
using NinjaTrader.Gui.NinjaScript;              // Provides classes and interfaces for working with NinjaScript, NinjaTrader's scripting language.
using NinjaTrader.Data;                         // Provides classes and interfaces for working with market data in NinjaTrader.
using NinjaTrader.NinjaScript;                  // Provides classes and interfaces for working with NinjaScript.
using NinjaTrader.NinjaScript.DrawingTools;     // Provides classes for drawing on charts using NinjaScript.
using NinjaTrader.NinjaScript.Indicators;       // Provides classes for creating and managing custom indicators in NinjaTrader.
using NinjaTrader.Gui.Chart;                    // Provides classes for working with charts in NinjaTrader's GUI.
using NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries;                         // Provides core utilities for SuperDomColumns functionality.
using static NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries.SuperDOMSeriesUtils;   // Provides utilities for SuperDomColumns functionality.
#endregion

namespace NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries
{
    /// <summary>
    /// Defines text elements designed for Volume/Depth cell column rendering. Only variables of a public type can be set 
    /// from columns GUI. Those of internal type cannot be changed in columns parameters GUI.
    /// </summary>
    public enum DepthDataMode { Depth, UpdatesSingleView, UpdatesDualView }
    /// <summary>
    /// Declared without explicit values, so members are numbered from 0 in order: AskSide 0,
    /// BidSide 1, AskAndBidSide 2. Inserting or reordering members changes those integers.
    /// </summary>
    public enum DepthDataType { AskSide, BidSide, AskAndBidSide }
    /// <summary>
    /// ProportionalImbalance is member 0, so a field of this type left without an initializer
    /// starts as ProportionalImbalance.
    /// </summary>
    public enum DepthImbalanceCalculationMode { ProportionalImbalance, VolumeOrderImbalance }
    /// <summary>
    /// Numbered 0 to 3 in declaration order; All is 0 and is therefore the starting value of an
    /// unset field such as viewMode.
    /// </summary>
    public enum DepthViewMode { All, Above_Average, Above_1_Std, Above_2_Std }
    /// <summary>
    /// Volume is 0, the starting value of textToDisplay, which has no initializer.
    /// </summary>
    public enum DepthTextToDisplay { Volume, PercentByBook, PercentBySide }

    /// <summary>
    /// DepthPro is NinjaTrader SuperDOM column. Displays market depth data.
    /// </summary>
    public class DepthPro : NinjaTrader.Gui.SuperDom.SuperDomColumn
    {
        #region Plot Colors and Style public variables
        
        private FilterArgsType subBackgroundModeColumn = FilterArgsType.BuyColumns;
        #endregion

        #region Input variables from GUI
        private int subLiquidityDepthLevel = 8;
        private bool skipFilteredZero = true; // Default: skip zero-filtered columns
        private DepthImbalanceCalculationMode selImbalanceCalculationMethod = DepthImbalanceCalculationMode.ProportionalImbalance;
        private double It = 0.33;	// Used in volumeOrderImbalance case
        /// <summary>
        /// It75 holds a brush, not a number. Brushes.DarkGreen and the other WPF Brushes members
        /// are shared frozen brushes, so they cannot be changed in place; a different colour means
        /// assigning a new brush.
        /// </summary>
        private Brush It75 = Brushes.DarkGreen;
        private Brush pastelDarkGreen = Brushes.DarkOliveGreen;
        private int iTemp = 200;			// Local temp for use in VolumeOrderImbalance calc
        private bool invertLevels = false;
        /// <summary>
        /// With no initializer this starts as ProportionalImbalance, the enum's 0 member, and
        /// secondaryImbalanceRatio below starts at 0.0.
        /// </summary>
        private DepthImbalanceCalculationMode secondaryImbalanceCalculationMethod;
        private double secondaryImbalanceRatio;
        /// <summary>
        /// Starts as null, unlike lastUsedImbalanceType, which is initialized to string.Empty; any
        /// comparison or formatting of it must allow for null.
        /// </summary>
        private string secondaryImbalanceType;
        private bool showSecondaryImbalance;
        /// <summary>
        /// Also defaults to ProportionalImbalance; of the three method fields, only
        /// selImbalanceCalculationMethod is given that value explicitly.
        /// </summary>
        private DepthImbalanceCalculationMode tertiaryImbalanceCalculationMethod;
        private double selValueForImbalanceComparison = 8.0;

        /// <summary>
        /// Track active Imbalance rendering mode
        /// </summary>
        private string lastUsedImbalanceType = string.Empty;
        /// <summary>
        /// These settings have no initializer, so imbalanceLevels and textFontSize start at 0,
        /// showImbalanceText at false and textToDisplay at Volume.
        /// </summary>
        private int imbalanceLevels;
        private bool showImbalanceText;
        private int textFontSize;
        private VisualType visualType;
        private DepthTextToDisplay textToDisplay;
        private TextPosition textPosition;
        private BarDirection barDirection;
        private BarRelation barRelation;
        #endregion

        #region Display colors and visibility variables
        /// <summary>
        /// None of the fields in this region has an initializer. The bool switches start false, the
        /// int sizes and opacities start at 0, and each Brush and string starts null until
        /// assigned.
        /// </summary>
        private bool showBarVolume;
        private Brush barUpBrush;
        private Brush barDownBrush;
        private bool showOutline;
        private Brush outlineBrush;
        private Brush askBrush;
        private Brush bidBrush;
        private bool showHighlight;
        private Brush highlightBrush;
        private int highlightOpacity;
        private bool showBackground;
        private Brush backgroundBrush;
        private int backgroundOpacity;
        private bool filterEnabled;
        /// <summary>
        /// Unset, so viewMode starts as DepthViewMode.All.
        /// </summary>
        private DepthViewMode viewMode;
        private Brush filterBrush;
        private bool showGradient;
        private Brush gradientStartBrush;
        private Brush gradientEndBrush;
        private Brush askTextBrush;
        private Brush bidTextBrush;
        private Brush combinedTextBrush;
        private Brush largestAskBrush;
        private Brush largestBidBrush;
        private bool showSummary;
        private SummaryConstantPosition summaryPosition;
        private bool showSummaryAsk;
        private bool showSummaryBid;
        private Brush summaryAskBrush;
        private Brush summaryBidBrush;
        private Brush summaryDeltaBrush;
        private Brush summaryBackgroundBrush;
        private int summaryOpacity;
        private Brush positiveDeltaBrush;
        private Brush negativeDeltaBrush;
        private string summaryFormat;
        private Brush headerTextBrush;
        private Brush headerBackgroundBrush;
        private int headerFontSize;
        private bool showHeader;
        private bool useCustomHeader;
        private string customHeaderText;
        private int decimals;
        private bool showOrderBar;
        private bool showQuantityControls;
        private bool showAccountSelector;
        private bool showTifSelector;
        private bool showAtmSelector;
        private Brush orderBarBackgroundBrush;
        private Brush orderBarForegroundBrush;
        private bool enableClickTrading;
        private bool confirmOrders;
        private bool enableKeyboardShortcuts;
        private bool enableLogging;
        private State lastState;
        private RefreshRatePreset refreshRatePreset;
        private PerformanceMode performanceMode;
        private string instrumentName;
        private string exchangeName;
        private string columnName;
        private int columnIndex;
        private Brush columnBackgroundBrush;
        /// <summary>
        /// Starts as DepthDataMode.Depth, member 0 of that enum.
        /// </summary>
        private DepthDataMode depthDataMode;

        /// <summary>
        /// Defines whether this Depth category should calculate indicators using MarketDepth.Asks, MarketDepth.Bids, or both combined into one depth category side.
        /// </summary>
        private DepthDataType depthDataType = DepthDataType.AskAndBidSide;
        /// <summary>
        /// Starts at 0. The static scratch arrays below are fixed at MAX_DEPTH_LEVELS whatever this
        /// holds.
        /// </summary>
        private int maxDepthLevels;
        /// <summary>
        /// isSubscribed, isInitialized and isTerminating all start false.
        /// </summary>
        private bool isSubscribed;
        private bool isInitialized;
        private bool isTerminating;
        #endregion

        #region Depth data buffers
        /// <summary>
        /// Update buckets come as live and Buffer pairs for the ask, bid and combined sides; all
        /// are null until assigned.
        /// </summary>
        private PriceKeyedBuckets<PooledMarketData> askUpdates;
        private PriceKeyedBuckets<PooledMarketData> bidUpdates;
        private PriceKeyedBuckets<PooledMarketData> askUpdatesBuffer;
        private PriceKeyedBuckets<PooledMarketData> bidUpdatesBuffer;

        /// <summary>
        /// Thread-local HashSet of unique prices, reused per thread across all column instances.
        /// </summary>
        private static readonly ThreadLocal<HashSet<double>> _threadLocalUniquePrices = new ThreadLocal<HashSet<double>>(() => new HashSet<double>());
        
        /// <summary>
        /// Thread-local List of filtered levels, reused per thread across all column instances.
        /// </summary>
        private static readonly ThreadLocal<List<double>> _threadLocalFilteredLevels = new ThreadLocal<List<double>>(() => new List<double>());
        
        /// <summary>
        /// Thread-local array of sorted prices, pre-sized to the maximum expected depth levels.
        /// </summary>
        private static readonly ThreadLocal<double[]> _threadLocalSortedPrices = new ThreadLocal<double[]>(() => new double[SuperDOMSeries.SuperDOMSeriesUtils.MAX_DEPTH_LEVELS]);
        
        /// <summary>
        /// Thread-local buffer for integer tick accumulation, pre-sized to MAX_DEPTH_LEVELS.
        /// </summary>
        private static readonly ThreadLocal<long[]> _threadLocalExactTickBuffer = new ThreadLocal<long[]>(() => new long[SuperDOMSeries.SuperDOMSeriesUtils.MAX_DEPTH_LEVELS]);
        
        /// <summary>
        /// Thread-local array of depth levels, pre-sized to MAX_DEPTH_LEVELS.
        /// </summary>
        private static readonly ThreadLocal<DepthLevel[]> _threadLocalCachedDepthData = new ThreadLocal<DepthLevel[]>(() => new DepthLevel[SuperDOMSeries.SuperDOMSeriesUtils.MAX_DEPTH_LEVELS]);

        /// <summary>
        /// tradeUpdates is the only update bucket without a Buffer twin.
        /// </summary>
        private PriceKeyedBuckets<PooledMarketData> tradeUpdates;
        private PriceKeyedBuckets<PooledMarketData> combinedUpdates;
        private PriceKeyedBuckets<PooledMarketData> combinedUpdatesBuffer;
        /// <summary>
        /// Level buckets hold DepthLevel objects and, like the update buckets, pair each live set
        /// with a Buffer set for ask, bid and combined.
        /// </summary>
        private PriceKeyedBuckets<DepthLevel> askLevels;
        private PriceKeyedBuckets<DepthLevel> bidLevels;
        private PriceKeyedBuckets<DepthLevel> askLevelsBuffer;
        private PriceKeyedBuckets<DepthLevel> bidLevelsBuffer;
        private PriceKeyedBuckets<DepthLevel> combinedLevels;
        private PriceKeyedBuckets<DepthLevel> combinedLevelsBuffer;
        /// <summary>
        /// Each side has a dirty flag and two version counters. The version and rendered-version
        /// counters both start at 0, so they read as equal until one of them changes; the same
        /// holds for bid and combined.
        /// </summary>
        private bool askDirty;
        private long askVersion;
        private long askRenderedVersion;
        private bool bidDirty;
        private long bidVersion;
        private long bidRenderedVersion;
        private bool combinedDirty;
        private long combinedVersion;
        private long combinedRenderedVersion;
        #endregion

        #region Depth statistics
        private double maxAskVolume;
        private double maxBidVolume;
        private double maxCombinedVolume;
        private int levelCount;
        private double totalAskVolume;
        private double totalBidVolume;
        private double averageAskVolume;
        private double averageBidVolume;
        private double askStdDev;
        private double bidStdDev;
        private double averageCombinedVolume;
        private double combinedStdDev;
        /// <summary>
        /// Each side (ask, bid, combined) has two threshold fields next to its average and
        /// standard-deviation fields; all start at 0.0.
        /// </summary>
        private double askThresholdOne;
        private double askThresholdTwo;
        private double bidThresholdOne;
        private double bidThresholdTwo;
        private double combinedThresholdOne;
        private double combinedThresholdTwo;
        private double bestAsk;
        private double bestBid;
        private double lastPrice;
        private double tickSize;
        private bool statsValid;
        private double imbalanceRatio;
        private double imbalanceValue;
        private int visibleRowCount;
        /// <summary>
        /// readonly with no initializer, so only a constructor can give it a list, and it is null
        /// until then.
        /// </summary>
        private readonly List<double> visiblePrices;
        /// <summary>
        /// HashSet&lt;double&gt; uses exact double equality. For example, 0.1 + 0.2 gives
        /// 0.30000000000000004, which is a different key from 0.3, so prices reached by repeated
        /// tick arithmetic can land as separate entries.
        /// </summary>
        private readonly HashSet<double> highlightedPrices;
        private int highlightedRow;
        #endregion

        #region Order entry controls
        private System.Windows.Documents.AdornerLayer adornerLayer;
        private OrderEntryBar orderEntryBar;
        /// <summary>
        /// Keeping the handler delegate in a field, as keyDownHandler and refreshTimerTickHandler
        /// also do, lets the same instance be removed later with -=. A freshly built lambda would
        /// not match and would leave the subscription in place.
        /// </summary>
        private EventHandler orderEntryBarLoadedHandler;
        private System.Windows.Input.KeyEventHandler keyDownHandler;
        private ClickState clickState;
        private QuantityUpDown quantitySelector;
        private TifSelector tifSelector;
        private AccountSelector accountSelector;
        private NinjaTrader.Gui.NinjaScript.AtmStrategy.AtmStrategySelector atmStrategySelector;
        private int orderQuantity;
        private TrivialTextBlock positionTextBlock;
        private string positionText;
        private bool isOrderEntryBarVisible;
        private bool isOrderEntryBarAttached;
        private DomLadderView ladderView;
        private bool isLadderAttached;
        private bool isMouseOver;
        private bool isDragging;
        private System.Windows.Controls.Grid buttonGrid;
        private System.Windows.Controls.Button upButton;
        private System.Windows.Controls.Button downButton;
        private System.Windows.Controls.Button modeButton;
        #endregion

        #region Summary variables
        /// <summary>
        /// Char constants are compiled into each use: up arrow, down arrow, sigma and delta.
        /// </summary>
        private const char ArrowUpSymbol = '↑';
        private const char ArrowDownSymbol = '↓';
        private const char SigmaSymbol = 'Σ';
        private const char DeltaSymbol = 'Δ';
        private bool showCumulative;
        private double cumulativeScale;
        private int cumulativeLevels;
        private int updateCount;
        private long lastUpdateTicks;
        private double askSum;
        private double bidSum;
        private double deltaSum;
        private string askSumText;
        private string bidSumText;
        private string deltaSumText;
        private double previousAskSum;
        private double previousBidSum;
        private double previousDeltaSum;
        private string previousAskSumText;
        private string previousBidSumText;
        private string previousDeltaSumText;
        private double summaryTextWidth;
        private bool summaryDirty;
        private bool isSummaryVisible;
        private bool isDeltaPositive;
        private double rowHeight;
        private double columnWidth;
        private DepthDataMode previousDepthDataMode;
        /// <summary>
        /// Not initialized here, so it starts null.
        /// </summary>
        private HashSet<int> dirtyRows;
        /// <summary>
        /// Allows many readers to hold the lock together but only one writer. Under the default
        /// NoRecursion policy, a thread that takes it again while already holding it gets a
        /// LockRecursionException. Being readonly, it can only be created in a constructor.
        /// </summary>
        private readonly ReaderWriterLockSlim dataLock;
        /// <summary>
        /// Both pools are readonly and uninitialized here. depthLevelPool holds DepthLevel objects,
        /// whose Reset clears every field.
        /// </summary>
        private readonly ObjectPool<PooledMarketData> marketDataPool;
        private readonly ObjectPool<DepthLevel> depthLevelPool;
        #endregion

        #region Instance and rendering variables
        /// <summary>
        /// Static, so one counter is shared by every DepthPro in the process, as is
        /// activeInstanceCount further down; instanceNumber, instanceName and instanceId belong to
        /// each column.
        /// </summary>
        private static int instanceCounter;
        private int instanceNumber;
        private string instanceName;
        private readonly string instanceId;
        private string registryKey;
        private readonly string logPrefix;
        private FileLogger logger;
        private string lastLogMessage;
        private string lastError;
        private string statusText;
        private NinjaTrader.Gui.SuperDom.SuperDomControl superDomControl;
        private SuperDomOrderManager orderManager;
        /// <summary>
        /// renderLock and updateLock are readonly and uninitialized here. A lock statement on a
        /// null object throws ArgumentNullException, so a constructor must assign them before use.
        /// </summary>
        private readonly object renderLock;
        private readonly object updateLock;
        private double fontSize;
        private FontFamily fontFamily;
        private FontStyle fontStyle;
        private FontWeight fontWeight;
        private Pen gridPen;
        private double gridPenThickness;
        private Typeface typeface;
        private Window ownerWindow;
        private bool isWindowActive;
        /// <summary>
        /// With TicksPerMillisecond at 10000, matching the 100 ns ticks of DateTime and TimeSpan,
        /// 10 ms is 100000 ticks. Stopwatch.ElapsedTicks counts at Stopwatch.Frequency instead, so
        /// its raw ticks are not in this unit, while Stopwatch.Elapsed.Ticks is.
        /// </summary>
        private const long MinRenderIntervalMs = 10L;
        private const long TicksPerMillisecond = 10000L;
        /// <summary>
        /// A DispatcherTimer raises Tick on the dispatcher thread it belongs to, so its handler can
        /// touch that thread's WPF objects without Invoke. It keeps ticking until Stop is called.
        /// </summary>
        private DispatcherTimer refreshTimer;
        private EventHandler refreshTimerTickHandler;
        private Stopwatch renderStopwatch;
        private bool isRefreshPending;
        private bool isRendering;
        private bool contextMenuAttached;
        private System.Windows.Controls.Separator menuSeparatorTop;
        private System.Windows.Controls.MenuItem depthModeMenuItem;
        private System.Windows.Controls.MenuItem updatesSingleMenuItem;
        private System.Windows.Controls.MenuItem updatesDualMenuItem;
        private System.Windows.Controls.MenuItem resetMenuItem;
        private System.Windows.Controls.Separator menuSeparatorBottom;
        private System.Windows.Controls.MenuItem showSummaryMenuItem;
        private System.Windows.Controls.MenuItem showOrderBarMenuItem;
        private System.Windows.Controls.MenuItem settingsMenuItem;
        private static int activeInstanceCount;
        private double lastRenderWidth;
        private double lastRenderHeight;
        private double lastRenderTop;
        private bool needsFullRedraw;
        private bool isFirstRender;
        private long renderCount;
        private long totalRenderTicks;
        private long maxRenderTicks;
        private long lastRenderTicks;
        private long updateEventCount;
        private long depthEventCount;
        private long marketDataEventCount;
        private long droppedEventCount;
        private long lastStatsTicks;
        private long statsIntervalTicks;
        private double averageRenderMs;
        private double peakRenderMs;
        private long lastAskUpdateTicks;
        private long lastBidUpdateTicks;
        private long lastTradeUpdateTicks;
        private long lastDepthUpdateTicks;
        private long lastRefreshTicks;
        private long lastClickTicks;
        #endregion

        #region Market values
        private double askFlashLevel;
        private double bidFlashLevel;
        private double askFlashPrice;
        private double bidFlashPrice;
        private double lastAskPrice;
        private double lastBidPrice;
        private double lastAskSize;
        private double lastBidSize;
        private double lastTradePrice;
        private double lastTradeSize;
        private double sessionHigh;
        private double sessionLow;
        private double sessionOpen;
        private double sessionVolume;
        private double sessionAskVolume;
        private double sessionBidVolume;
        private double sessionDelta;
        private double sessionDeltaMax;
        private double sessionDeltaMin;
        private bool sessionStatsValid;
        private double scrollOffset;
        private double centerPrice;
        private double anchorPrice;
        private bool isCentered;
        private bool isAutoCentering;
        private double autoCenterThreshold;
        private bool isScrolling;
        /// <summary>
        /// Delegate fields start null, and invoking a null delegate throws NullReferenceException,
        /// so calls through them need a null check or ?.Invoke.
        /// </summary>
        private NeedToAddDelegate needToAddAsk;
        private NeedToAddDelegate needToAddBid;
        private string callbackId;
        /// <summary>
        /// SortedList keeps its int keys in ascending order. Add with an existing key throws
        /// ArgumentException, while the indexer setter replaces the brush.
        /// </summary>
        private SortedList<int, Brush> askGradientBrushes;
        private SortedList<int, Brush> bidGradientBrushes;
        private int gradientSteps;
        private System.Windows.Input.Cursor previousCursor;
        private int hoverRow;
        private int pressedRow;
        private int selectedRow;
        private string tooltipText;
        private bool showTooltip;
        #endregion

        #region Value Area (Stat Anal) and Plot fields variables

        /// <summary>
        /// This variable will display choice selected on Value Area (Stat Anal).
        /// </summary>
        private BondsPriceType bondsPriceType = BondsPriceType.Daily30DayYieldReg;
        #endregion

        #region Layout and visual tree variables
        private int priceDecimals;
        private double priceMultiplier;
        private string[] priceFormatCache;
        private string priceFormat;
        private ColumnDisplayState displayState;
        private JitterPanel jitterPanel;
        private System.Windows.Controls.ItemsControl ladderItemsControl;
        private System.Windows.Controls.Grid ladderGrid;
        private System.Windows.Controls.ItemsPresenter ladderItemsPresenter;
        private System.Windows.Controls.Grid columnGrid;
        private System.Windows.Controls.Grid overlayGrid;
        private System.Windows.Controls.Border columnBorder;
        private System.Windows.Shapes.Rectangle highlightRectangle;
        private NinjaTrader.Gui.SuperDom.SuperDomCustomColumnRender customColumnRender;
        private PositionState positionState;
        private Brush positionBrush;
        private double positionPrice;
        private Window settingsWindow;
        private System.Windows.Controls.TabControl settingsTabControl;
        private System.Windows.Controls.TabItem settingsTabItem;
        private bool isSettingsOpen;
        #endregion

        #region Order action variables
        private bool isOrderPending;
        /// <summary>
        /// DateTime.MinValue is the earliest representable time, so any span measured from it to
        /// now is very large rather than zero.
        /// </summary>
        private DateTime lastOrderActionTime = DateTime.MinValue;
        private AtmStrategy atmStrategy;
        private long lastOrderId;
        private long pendingOrderId;
        private bool isQuantityChangeExternal = false; // Track external quantity changes
        private int quantitySliderValue = 10; // How many contracts to add when +1
        /// <summary>
        /// Equals quantitySliderValue's initial 10, but that initializer uses a literal, so
        /// changing one does not change the other.
        /// </summary>
        private const int DefaultQuantityStep = 10;
        #endregion

        #region Cell brushes
        private Brush askBackgroundBrush;
        private Brush bidBackgroundBrush;
        private Brush askForegroundBrush;
        private Brush bidForegroundBrush;
        private Brush askHighlightBrush;
        private Brush bidHighlightBrush;
        private Brush askFlashBrush;
        private Brush bidFlashBrush;
        private Brush positiveImbalanceBrush;
        private Brush negativeImbalanceBrush;
        private Brush neutralBrush;
        private Brush gridLineBrush;
        private Brush[] askHeatBrushes;
        private Brush[] bidHeatBrushes;
        private int heatLevels;
        private DispatcherTimer flashTimer;
        private DispatcherTimer clickTimer;
        private bool isFlashActive;
        private LicenseInfo2 licenseInfo;
        #endregion

        #region Mouse and click variables
        private double lastClickPrice;
        private bool isClickPending;
        /// <summary>
        /// default(DateTime) equals DateTime.MinValue, the same starting point that
        /// lastOrderActionTime is given explicitly.
        /// </summary>
        private DateTime lastClickTime;
        private bool isDoubleClick;
        private long mouseDownTicks;
        private string lastOrderAction;
        private bool isMouseDown;
        private bool isDragStarted;
        private Point mouseDownPoint;
        private Point lastMousePoint;
        /// <summary>
        /// A readonly Point without an initializer stays (0,0) unless a constructor assigns it.
        /// </summary>
        private readonly Point originPoint;
        private long lastMouseMoveTicks;
        private bool isHovering;
        private double hoverPrice;
        private double dragStartPrice;
        private double dragEndPrice;
        private int dragRowDelta;
        private long dragStartTicks;
        private bool isWheelScrolling;
        /// <summary>
        /// Both handles start as IntPtr.Zero. GetForegroundWindow can itself return zero, so a zero
        /// handle does not by itself mean the value was never read.
        /// </summary>
        private IntPtr ownerWindowHandle;
        private IntPtr foregroundWindowHandle;
        private double dpiScaleX;
        private double dpiScaleY;
        /// <summary>
        /// Declared as int while GetDoubleClickTime returns uint, so storing the result needs an
        /// explicit cast.
        /// </summary>
        private int doubleClickTimeMs;
        private double doubleClickDistance;
        private bool isKeyboardFocused;
        private bool isShiftPressed;
        private ConfirmOrderPlacement confirmOrderPlacement;
        private System.Windows.Input.Cursor ladderCursor;
        private System.Windows.Controls.Button centerButton;
        #endregion

        /// <summary>
        /// Returns the system double-click interval in milliseconds. ExactSpelling = true makes the
        /// runtime bind only this exact export name, without trying A or W suffixes.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetDoubleClickTime", ExactSpelling = true, CharSet = CharSet.Auto)]
        private static extern uint GetDoubleClickTime();

        /// <summary>
        /// Returns the handle of the window currently in the foreground; the result can be
        /// IntPtr.Zero, for example while activation is changing.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetForegroundWindow")]
        private static extern IntPtr GetForegroundWindow();

        /// <summary>
        /// Tracks the state of a mouse click on the column.
        /// </summary>
        private sealed class ClickState
        {
            /// <summary>
            /// ClickState is a class, so every holder of one reference sees the same fields.
            /// Timestamp is a double, unlike the long tick fields elsewhere in the column.
            /// </summary>
            public double Timestamp;
            public bool IsPending;
            public bool IsHandled;
            public int ClickCount;
            public double Distance;
        }

        /// <summary>
        /// Pooled record of one depth level.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal sealed class DepthLevel : IPoolable
        {
            /// <summary>
            /// Under the class's sequential Pack = 8 layout, the five 8-byte fields sit at offsets
            /// 0, 8, 16, 24 and 32. Price is the only double; the quantities and the timestamp are
            /// whole longs.
            /// </summary>
            internal double Price;
            internal long Quantity;
            internal long BidQuantity;
            internal long AskQuantity;
            internal long Timestamp;

            /// <summary>
            /// Reset writes zero to all five fields, so afterwards the object holds no price,
            /// quantity or timestamp from earlier use. Any field added to DepthLevel has to be
            /// cleared here too, or its old value carries over.
            /// </summary>
            public void Reset()
            {
                Price = 0.0;
                Quantity = 0L;
                BidQuantity = 0L;
                AskQuantity = 0L;
                Timestamp = 0L;
            }
        }
    }
}
