/*
 * Holds the state of a SuperDOM column class derived from NinjaTrader's SuperDomColumn. Its fields
 * cover bars requests, position and order tracking, WPF rendering objects, timers, mouse-click
 * handling, and many display brushes and thresholds. Two nested classes carry per-bar values and
 * the renderer's bar lists with their locks. The class implements ICustomTypeDescriptor by
 * forwarding each descriptor query to TypeDescriptor for this same instance and naming itself as
 * the property owner. It also imports the Windows GetDoubleClickTime function for click timing.
 */
#region Using declarations
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Windows.Threading;
using System.Windows.Interop;

using NinjaTrader.Cbi;
using NinjaTrader.Data;
#endregion

// This namespace holds Super Dom Columns in this folder and is required. Do not change it. 
namespace NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries {
public partial class PriceAction: NinjaTrader.Gui.SuperDom.SuperDomColumn, System.ComponentModel.ICustomTypeDescriptor {
    #region Variables

    private int controlsAdded;
    /// <summary>
    /// This field is static, so one count is shared by all instances of this column class rather
    /// than kept per object.
    /// </summary>
    private static int instances;
    private int debugLevel;
    private string debugValue;
    /// <summary>
    /// className and extensionClassName are readonly, so each can be set only at its declaration or
    /// in a constructor and stays fixed for the life of the object.
    /// </summary>
    private readonly string className;
    private string printStackTrace;
    private readonly string extensionClassName;

    /// <summary>
    /// The global:: prefix resolves FileLogger from the global namespace, so a type with the same
    /// name inside a NinjaTrader namespace cannot shadow it.
    /// </summary>
    private global::FileLogger extensionClass;
    private bool ready;
    private string theme;
    private bool locked;
    private bool unlocking;
    private NinjaTrader.Gui.SuperDom.SuperDomControl superDomControl;
    private System.Windows.Controls.Button lockButton;
    /// <summary>
    /// barsLock and getDataLock are readonly lock objects. Their references cannot be swapped after
    /// construction, so every thread that locks on one of them locks the same object.
    /// </summary>
    private readonly object barsLock;
    private readonly object getDataLock;
    private long ticksLoaded;
    private double currentPP;
    private bool resetMe;
    private System.Windows.Media.FontFamily theFontFamily;
    private System.Windows.FontStyle theFontStyle;
    private System.Windows.FontWeight theFontWeight;
    private System.Windows.Media.Pen linePen;
    private double lineYPos;
    private System.Windows.Point pricePt;
    private string currentTheme;
    private System.Diagnostics.Stopwatch sw3;
    /// <summary>
    /// A DispatcherTimer raises Tick on the dispatcher thread it was created on, so its handler can
    /// touch WPF elements directly. A running DispatcherTimer is also kept alive by its Dispatcher
    /// until it is stopped.
    /// </summary>
    private System.Windows.Threading.DispatcherTimer drawTimer;
    /// <summary>
    /// The handler delegate is kept in a field so the same instance can later be detached with -=.
    /// A new lambda would not compare equal to it and would not be removed.
    /// </summary>
    private System.EventHandler drawTimerTickHandler;
    private System.Windows.Threading.DispatcherTimer drawLimitTimer;
    private System.EventHandler drawLimitTimerTickHandler;
    private int sboDebugLevel;
    private int PARDebugLevel;
    /// <summary>
    /// System.Timers.Timer raises Elapsed on a thread-pool thread unless SynchronizingObject is
    /// set. Code in that handler must reach WPF objects through their Dispatcher. The type is fully
    /// qualified because both System.Threading and System.Timers define Timer, which would make an
    /// unqualified name ambiguous.
    /// </summary>
    private System.Timers.Timer barLoadDelayTimer;
    private bool firstTimeLoaded;
    /// <summary>
    /// DateTime and TimeSpan ticks are 100 ns each, so one microsecond is 10 ticks and one
    /// millisecond is 10000. For example, 25000 ticks divided by ticksPerMilisecond gives 2 under
    /// integer division, because 2.5 is truncated. These constants fit Stopwatch.Elapsed.Ticks, not
    /// Stopwatch.ElapsedTicks, which counts in Stopwatch.Frequency units.
    /// </summary>
    private const long ticksPerMicrosecond	= 10L;
    private const long ticksPerMilisecond		= 10000L;

    private System.Windows.Media.Typeface typeface;
    private double mondaySourcePriceFontSize;
    private double sequenceFontSize;
    private double verticalOffsetFromSetter;
    private double fontWidth;
    private double fontHeight;
    private double barXPos;
    private int lineDrawingTop;
    private System.Windows.Media.Brush sboCircleFill;
    private PriceRelationBarsRenderer priceRelationBarsRenderer;
    private string indexFormat;
    private bool useTradingHours;
    private SuperDOMSeriesUtils.BondsPriceType bondsPriceType;
    private int pendingHeight;
    private double MPP;
    private string[] dbString;
    private bool loadingSO;
    /// <summary>
    /// An AutoResetEvent lets exactly one waiting thread through for each Set call, then returns to
    /// nonsignaled on its own. A second waiter blocks until the next Set.
    /// </summary>
    private System.Threading.AutoResetEvent loadSOSynchronizer;
    private int superOrdersLoaded;
    private int ordersHandled;
    private System.Collections.Generic.List<NinjaTrader.Data.BarsRequest> TheBarsRequestList;
    private NinjaTrader.Data.BarsRequest dailyBarsRequest;
    private NinjaTrader.Data.BarsRequest lastBarsRequest;
    private NinjaTrader.Data.BarsRequest lastBarsRequest2;
    private NinjaTrader.Data.BarsRequest dailyMondayBarsRequest;
    private NinjaTrader.Data.BarsRequest overnightBarsRequest;
    private NinjaTrader.Data.BarsRequest ibRTHBarsRequest;
    private NinjaTrader.Data.BarsRequest ibETHBarsRequest;
    private NinjaTrader.Data.BarsRequest rthBarsRequest;
    private NinjaTrader.Data.BarsRequest initialBalanceRequest;
    private NinjaTrader.Data.BarsRequest initialBalanceETHRequest;
    private NinjaTrader.Data.BarsRequest yesterdayBarsRequest;
    private NinjaTrader.Data.BarsRequest tomorrowBarsRequest;
    private NinjaTrader.Data.BarsRequest auxBarsRequest1;
    private NinjaTrader.Data.BarsRequest auxBarsRequest2;
    private NinjaTrader.Data.BarsRequest auxBarsRequest3;
    private DateTime todayDate;
    private DateTime orderDate;
    private bool haveBarsToday;
    private double estLeftOverPositionProfitLoss;
    private long lastPrintTime;
    private string profitLossText;
    private bool oppPositionFound;
    private int positiveCounter;
    private string textToDisplayDebug;
    private int displayCounter;
    private string textToDisplay3;
    private string textToDisplay2;
    private global::ColumnDisplayState superDOMUtils2;
    private global::JitterPanel theSORenderer;
    private System.Windows.Controls.ItemsControl superDOMItemsControl;
    private System.Windows.Controls.Grid soPlusNO;
    private System.Windows.Controls.ItemsPresenter soPresenter;
    private System.Windows.Controls.Grid latencyGrid;
    private System.Windows.Controls.Grid directionGrid;
    private System.Windows.Controls.Border textBackground;
    private System.Windows.Shapes.Rectangle priceLine;
    private NinjaTrader.Gui.SuperDom.SuperDomCustomColumnRender customRenderObject;
    private global::PositionState expanderObject;
    private bool tbr;
    private bool loaded;
    private System.Windows.Window parentWindow;
    private System.Windows.Controls.TabControl thotpadTabControl;
    private System.Windows.Controls.TabItem prTabItem;
    private bool removed;
    private bool updateLineRequired;
    private bool tradedLast;
    private bool gapUp;
    private bool gapDown;
    private bool unfilledGapUp;
    private bool unfilledGapDown;
    private bool newDay;
    private bool refreshPending;
    private bool reloadPending;
    private double fColP;
    private double sloOpen;
    private DateTime mouseDownTime;
    private const int DOUBLE_CLICK_MAX_TIME_MS = 30;
    /// <summary>
    /// These three fields are static, so they are shared by every instance of the class. A lock
    /// taken on eventMutexLock serializes work across all columns of this type, not only within
    /// one.
    /// </summary>
    private static readonly object eventMutexLock;
    private static DateTime customMouseCurrentTime;
    private static Thread eventMutexThread;
    private SessionIterator sessionIterator;
    private int periodType;
    private int sboSerialNum;
    private int barsPeriodValue;
    private int minuteSerialNumber;
    private DateTime time31;
    private bool useZipper;
    private double deltaOffset;
    private bool useDelta;
    private DateTime lastBarsRequestBarTime;
    private bool useMouseDownBidAsk;
    private long posChangeQtyRow;
    private SuperDOMSeriesUtils.EnterOnMouse enterOnMouse;
    private string enterCustomStopType;
    private bool customMouseEnabled;
    private bool lastLeftButtonStatus;
    private System.Windows.Point thecpoint;
    private System.Windows.Point brekEvent;
    private bool mouseBreakStatus;
    private bool mouseStop;
    /// <summary>
    /// Point is a value type, so this readonly field holds a fixed coordinate pair set at
    /// construction rather than a reference that could be redirected.
    /// </summary>
    private readonly System.Windows.Point emptyPoint;
    private long barsPerSecond;
    private long currentGetCurrentMinutes;
    private long lastGetCurrentMinutes;
    private int accountNeg;
    private long lastCursorRender;
    private bool autoDisableByTM;
    private double lastPriceFound0;
    private double renderSkipPrice;
    private double averagePricePaid;
    private int safetyPositionQty;
    private bool tsBasedTM;
    private double lastPriceFound;
    private bool elegibleForSettingShortStop;
    private bool dragStarted;
    private DateTime lastClickTime;
    private System.Windows.Point lastClickPoint;
    /// <summary>
    /// 500 ms is the Windows default double-click interval. GetDoubleClickTime below returns the
    /// user's current setting in milliseconds.
    /// </summary>
    private const int DefaultDoubleClickTimeMs = 500;
    /// <summary>
    /// This tolerance is a double in the same units as the Point fields, such as lastClickPoint,
    /// that it is measured against.
    /// </summary>
    private const double ClickMoveTolerance = 5d;
    private bool clickPending;
    private bool doubleClickHandled;
    private global::DomLadderView domLadderView;
    private bool ladderAttached;
    private bool ladderVisible;
    private bool ladderNeedsUpdate;
    private System.Windows.Controls.Button toggleButton;
    private double nearestOrderToSetStop;
    private int lastPartialTradeQty;
    private int lastPositionQty;
    private double nearestOrderToSetStopPrice;
    private bool useUpDownVolume;
    private double previousBarHeight2;
    private double lastAccountPositionQty;
    private MarketPosition marketPosition;
    private MarketPosition lastMarketPosition;
    private int positionQty;
    private int lastQty;
    private double positionAvgPrice;
    private string accountName;
    private bool backgroundColorAlternate;
    private bool showPAWaitingForDataMessage;
    private bool accountConnected;
    private long lastUpdateTicks;
    private int updateCount;
    private bool hasPosition;
    private bool positionChanged;
    private double highPrice;
    private double lowPrice;
    private double openPrice;
    private double closePrice;
    private double midPrice;
    private bool pricesValid;
    private SuperDOMSeriesUtils.PriceActionType soReturnType;
    private int barUpCount;
    private int barUpVolume;
    private SuperDOMSeriesUtils.PriceActionType soReturnType2;
    private int barDownCount;
    private int barDownVolume;
    private SuperDOMSeriesUtils.PriceActionType soReturnType3;
    private int endingPriceMatch;
    private int endingVolumeMatch;
    private SuperDOMSeriesUtils.PriceActionType soReturnType4;
    private int endingDownPriceMatch;
    private int endingDownVolumeMatch;
    private SuperDOMSeriesUtils.PriceActionType soReturnType5;
    private int highestHighCount;
    private int highestHighVolumeMatch;
    private SuperDOMSeriesUtils.PriceActionType soReturnType6;
    private int lowestLowCount;
    private int lowestLowVolumeMatch;
    private SuperDOMSeriesUtils.PriceActionType soReturnType7;
    private int value20EMACount;
    private int value20EMAVolumeMatch;
    private bool showProfitLossText;
    private Brush priceLinePlusBrush;
    private Brush priceLineMinusBrush;
    private bool soBorderHints;
    private Brush weAreLongBrush;
    private Brush weAreShortBrush;
    private int safety;
    private bool showBorderForDPH;
    private PerformanceUnit profitUnit;
    private Brush pendingBidStreamColor;
    private Brush streamColor;
    private bool showLastPriceHints;
    private bool showInitialBalanceHints;
    private bool showRTHHints;
    private int priceAlignment;
    private bool initBalanceToBottom;
    private bool showCurrentPriceAsNearProfitHints;
    private bool showShadow;
    private int hoverCircleRadius;
    private int priceTextRightBuffer;
    private bool highestHighRuleApplied;
    private Brush signalTextColorBull;
    private int s2SShadowSize;
    private Brush signalTextColorBear;
    private Brush minus1PriceReachedBackground;
    private bool lowestLowRuleApplied;
    private Brush ordersClosedBackground;
    private bool ema20RuleApplied;
    private Brush plusOBackground;
    private int circleFillMSec;
    private Brush plus3Background;
    private Brush plus2DOTBackground;
    private bool rthHighRuleApplied;
    private Brush plusDOTValueebackground;
    private Brush priceTextProfitColor;
    private Brush priceTextAaccountBGColor;
    private Brush priceColorSL;
    private int plusOValue;
    private int plus2DOTValue;
    private Brush plusOForeground;
    private Brush plus2DOTForeground;
    private Brush plusDotForeground;
    private int minus1PriceForeground;
    private int minus1PriceTouchedForeground;
    private Brush priceTextOrderForeground;
    private Brush priceTextAccountForeground;
    private Brush priceForegroundSL;
    private int minus2PriceReachedForeground;
    private int priceTextValue;
    private Brush minus1PriceTouchedBackground;
    private Brush priceTextNextBackground;
    private Brush plusOInitialBackground;
    private int nextValue;
    private int initialValue;
    private Brush priceTextNextForeground;
    private Brush plusOInitialForeground;
    private Brush minusIBPriceReachedBackground;
    private int ibValue;
    private int ibETHValue;
    private Brush plus20EMABackground;
    private Brush priceVolumeBackground;
    private Brush priceVolumeForeground;
    private int ema20Value;
    private int volumeValue;
    private Brush priceVolumeUpForeground;
    private Brush priceVolumeDownForeground;
    private Brush SBPriceReachedBackground;
    private int sbValue;
    private int rthValue;
    private Brush rthLowBackground;
    private bool DisableDOMWhenLoading;
    private bool autoCloseAllPositions;
    private State lastState;
    private SuperDOMSeriesUtils.RefreshRatePreset refreshRatePreset;
    private SuperDOMSeriesUtils.PerformanceMode performanceMode;
    private string showLTXChar;
    private string showLTYChar;
    private string limit1;
    private int maximumBars;
    private Brush refreshRateColor;
    private Brush sboBackgroundBid;
    #endregion

    #region Methods
    #region D2
    /// <summary>
    /// Imports user32's GetDoubleClickTime, which takes no arguments and returns the system
    /// double-click interval in milliseconds as a uint. ExactSpelling = true stops the runtime from
    /// probing for A- or W-suffixed names, which this function does not have. CharSet has no effect
    /// here because no strings cross the call.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "GetDoubleClickTime", ExactSpelling = true, CharSet = CharSet.Auto)]
    private static extern uint GetDoubleClickTime();
    #endregion
    #endregion

    #region Nested classes
    /// <summary>
    /// Holds one bar's values: prices, start/open/close times, brushes, line thicknesses and the
    /// highestHigh/ema20/lowestLow/ohlc flags. Every field is private, so only code inside this
    /// nested class can read or set them.
    /// </summary>
    public class PriceRelationBarsContainer {
        private SuperDOMSeriesUtils.PriceActionType priceActionType;
        private int soSerialNum;
        private bool isFirstBar;
        private string theTime;
        private int theVolume;
        private double priceEndPrice;
        private double priceOpenPrice;
        private double fColPrice;
        private double sloPrice;
        private DateTime barStartTime;
        private DateTime openTime;
        private DateTime closeTime;
        private DateTime time31;
        private DateTime fColTime;
        private Brush barsColor;
        private Brush barsColor2;
        private Brush colorValueEndingUp;
        private Brush colorValueEndingDown;
        private Brush colorVolumeEndingDown;
        private bool highestHigh;
        private bool ema20;
        private bool lowestLow;
        private bool ohlc;
        private int thickness;
        private int thickness2;
    }

    /// <summary>
    /// Keeps two lists of PriceRelationBarsContainer, a map from int index to serial number, and
    /// several lists of serial numbers. msDateTimeFormat is protected, so classes deriving from
    /// this renderer can read it.
    /// </summary>
    public class PriceRelationBarsRenderer {
        private Brush defaultBrush;
        private System.Collections.Generic.List<PriceRelationBarsContainer> priceRelationBarList;
        private System.Collections.Generic.List<PriceRelationBarsContainer> initBarsList;
        /// <summary>
        /// With Dictionary, Add throws on a duplicate key, while the indexer setter silently
        /// overwrites the earlier entry.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, int> indexToSerialNumDic;
        private System.Collections.Generic.List<int> serialNumList;
        private System.Collections.Generic.List<int> colorBarSerialNumList2;
        private System.Collections.Generic.List<int> ohlcBarSerialNumList;
        private System.Collections.Generic.List<int> previousDayOhlcBarSerialNumList;
        /// <summary>
        /// List&lt;T&gt; and Dictionary are not safe for concurrent writes. Code that changes these
        /// collections from more than one thread needs all callers to hold a common lock, and these
        /// two objects are the locks this renderer declares.
        /// </summary>
        private object initBarsListlock;
        private object priceRelationListLock;
        private bool palCalcOnly10;
        private bool fixDoubleTransitioning;
        protected string msDateTimeFormat;
    }
    #endregion

    #region ICustomTypeDescriptor
    /// <summary>
    /// Each query passes noCustomTypeDesc = true. TypeDescriptor then reads the class's own
    /// reflected metadata instead of calling back into these ICustomTypeDescriptor methods, which
    /// would otherwise recurse without end.
    /// </summary>
    public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
    public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }
    public string GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
    public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }
    public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
    public PropertyDescriptor GetDefaultProperty() { return TypeDescriptor.GetDefaultProperty(this, true); }
    public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
    public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }
    public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
    public PropertyDescriptorCollection GetProperties() { return TypeDescriptor.GetProperties(this, true); }
    /// <summary>
    /// This overload filters the reflected properties by the given attributes. A null array applies
    /// no filter, the same as the parameterless overload.
    /// </summary>
    public PropertyDescriptorCollection GetProperties(Attribute[] attributes) { return TypeDescriptor.GetProperties(this, attributes, true); }
    /// <summary>
    /// Returning this makes each property descriptor's get and set act on this column object
    /// itself.
    /// </summary>
    public object GetPropertyOwner(PropertyDescriptor pd) { return this; }
    #endregion

    #region Delegates
    /// <summary>
    /// Any method taking one string and returning void can be assigned to this delegate type.
    /// </summary>
    public delegate void PrintDelegate(string message);
    #endregion
}
}
