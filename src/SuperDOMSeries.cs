/*
 * Declares the state of a set of SuperDOM column types for NinjaTrader's WPF trading interface.
 * These include WPF user controls for a price ladder, DOM rows, order rows and an order-entry bar,
 * plain holders for activation, license and connection data, and enums for display state, price
 * zone, activation result and license status. Types link through fields: ServiceHost holds an
 * IdentifierMap, ProtectedSession and related handlers, and ProtectedSession in turn holds a
 * SignatureBuffer and a CipherState. Static classes such as DispatcherRegistry, MarketDataCache,
 * SessionRegistry and BrushCache keep one copy of their state per process, seen by every instance
 * and thread. Enum-typed fields read as their zero member until assigned.
 */
#region Using declarations
using NinjaTrader.Gui.SuperDom;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
#endregion

#region SuperDomView
/// <summary>
/// A WPF user control whose Button, Grid, Border and Brush fields belong to the dispatcher thread
/// that created them, so code running on another thread has to reach them through that thread's
/// Dispatcher. The class is not sealed, so StatusText and TitleText, being protected, can be read
/// and set by derived controls.
/// </summary>
internal class SuperDomView : System.Windows.Controls.UserControl
{
    private int posMin;
    private int posMax;
    private string posStrFormat;
    private bool posOffsetAtTick;
    protected string StatusText;
    private System.Windows.Controls.StackPanel mainPanel;
    private DomHeaderCell headerCell;
    private int fixedTicks;
    /// <summary>
    /// Keyed by int, so each key holds at most one PriceLabelRenderer. Dictionary.Add on an
    /// existing key throws ArgumentException, while assigning through the indexer replaces the
    /// entry.
    /// </summary>
    private Dictionary<int, PriceLabelRenderer> tickBrushList;
    protected string TitleText;
    private Panel buttonPanel;
    private bool mouseDown;
    private object locker;
    private bool checkLastPrice;
    private Button setPriceButton;
    private bool isBorderTransparent;
    private Grid buttonGrid;
    private Button upButton;
    private Button oneTickButton;
    private bool isCurrentPositionLowerThanAsk;
    private double yOffset;
    private double scrollOffset;
    private double rowOffset;
    private SuperDomControl SuperDomControlInstance;
    private ItemsControl itemControl;
    private Grid rootGrid;
    private ItemsPresenter itemsPresenter;
    private Grid buttonGridInner;
    private Grid innerGrid;
    private Border outerBorder;
    private System.Windows.Shapes.Rectangle interactableAreaReserved;
    private bool transformTextVertically;
    private bool transformTextHorizontally;
    private Brush textColor;
    private double lastTouchScrollingY;
    private Brush backgroundColor;
    private Brush negativeColor;
    private Brush positionMarkColor;
    private Brush pennyAskMarkColor;
    private Brush pennyBidMarkColor;
    private double currentYOffset;
    private double touchStartY;
    private Brush setPriceButtonBackColor;
    private HorizontalAlignment transformedStackPanelAlignment;
    private NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries.SuperDOMSeriesUtils.TextDirection textDirection;
    private Brush highlightColor;
    private HorizontalAlignment horizontalAlignment;
    private HorizontalAlignment buttonAlignment;
    private double lastDraggedControlValue;
    private double mousewheelScrollingCounter;
    private double oldPositionAtYOffset;
    private double oldControlRangeY;
    private double oldRowHeight;
    private double oldScrollOffset;
    private int oldPositionModulo;
    private int oldTicksInPosition;
    private double oldMarkerYOffset;
    private bool isMouseDowned;
    private bool touchActivity;
}
#endregion SuperDomView

#region NotifyingModel
internal partial class NotifyingModel : System.ComponentModel.INotifyPropertyChanged
{
    /// <summary>
    /// Backing store for PropertyChanged. The explicit add and remove accessors route every
    /// subscription into this field, and an event with custom accessors cannot be invoked by its
    /// own name, so raising it inside the class means invoking this field.
    /// </summary>
    private System.ComponentModel.PropertyChangedEventHandler propertyChanged;

    /// <summary>
    /// += goes through Delegate.Combine, so subscribing one handler twice makes it run twice per
    /// raise. -= removes the last matching occurrence and does nothing if the handler was never
    /// added.
    /// </summary>
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
    {
        add { propertyChanged += value; }
        remove { propertyChanged -= value; }
    }
}
#endregion NotifyingModel

#region IdentifierMap
/// <summary>
/// Both fields are readonly, which fixes the dictionary reference once construction ends but still
/// lets entries be added, changed or removed.
/// </summary>
public class IdentifierMap
{
    private readonly uint initialValue;
    private readonly System.Collections.Generic.Dictionary<uint, uint> transformationLookup;
}
#endregion IdentifierMap

#region ConnectionSettings
/// <summary>
/// Nine string fields, dates included, kept as text rather than DateTime. Each reads null until
/// assigned, so any parsing of the date strings has to handle null.
/// </summary>
internal class ConnectionSettings
{
    private string creationDate;
    private string expirationDate;
    private string hwid;
    private string userType;
    private string machineName;
    private string licenseCondition;
    private string productId;
    private string productVersion;
    private string userEmail;
}
#endregion ConnectionSettings

#region ServiceHost
/// <summary>
/// None of these fields is readonly, so a host's collaborators can be replaced after construction.
/// </summary>
public class ServiceHost
{
    private NetworkClient licenseChecker;
    private ConfigManager configManager;
    private IdentifierMap rValueTracker;
    private ProtectedSession dllImportHandler;
    private RuntimeFunctionHandler cRuntimeFunctionHandler;
    /// <summary>
    /// One static reference for the whole process that cannot be reassigned after type
    /// initialization. Readonly does not make the referenced ServiceHost itself unchangeable.
    /// </summary>
    public static readonly ServiceHost Empty;
}
#endregion ServiceHost

#region ConfigManager
public class ConfigManager
{
}
#endregion ConfigManager

#region RuntimeFunctionHandler
public class RuntimeFunctionHandler
{
}
#endregion RuntimeFunctionHandler

#region SuperDomRowView
/// <summary>
/// Sealed, so the protected StatusText and TitleText fields act as private: no class can derive
/// from this one to reach them.
/// </summary>
internal sealed class SuperDomRowView : System.Windows.Controls.UserControl
{
    private int linesMax;
    private int maxLineWithToolTip;
    private string DdeStat1LineWithConfig;
    private bool useLevel1Subscriptions;
    protected string StatusText;
    private System.Windows.Controls.StackPanel instructionPanel;
    private Dictionary<int, DomTextCell> tickBrushConfigList;
    protected string TitleText;
    private Panel mainPanelContainer;
    private bool isApplicationExiting;
    private object lockerEXC;
    private bool mouseDowned;
    private bool isCrossHairOnScreen;
    private Grid areeInnen51;
    private Button clickTradeSellButton;
    private Button clickTradeBuyButton;
    private bool dragExecuteModifyOnMouseUp;
    private Grid areeInnen;
    private Button teskOper2u;
    private Button clickTradeDevelopButton;
    private bool hotkeyCancelsTrades;
    private double lastRangeTimestampMs;
    private HorizontalAlignment textAlignment;
    private HorizontalAlignment buttonAlignment;
    private double wtfIsThisGrid;
    private double minDeltaEpsilon;
    private NinjaTrader.Gui.SuperDom.SuperDomControl testSuperControl;
    private System.Windows.Controls.ItemsControl tyXmlItemsControl;
    private System.Windows.Controls.Grid gridSpecial;
    private System.Windows.Controls.ItemsPresenter itemsPresenter;
    private System.Windows.Controls.Grid fullGrid;
    private System.Windows.Controls.Grid totalNumFormattedGrid;
    private System.Windows.Controls.Border borderForTouch;
    private System.Windows.Shapes.Rectangle rectiForCrosHair;
    private bool incomingModificationTracker;
    private bool incomingCancelTracker;
    private Brush newRedBrush;
    private Brush fromClipbrush;
    private Brush generalGreyBrush;
    private Brush transBlueBrush;
    private Brush fromSuperDomControl68;
    private bool notificationPanelOnScreen;
    private bool quitButtonToggled;
    /// <summary>
    /// A DateTime field reads DateTime.MinValue until assigned, so a time span measured from it
    /// before the first assignment comes out very large.
    /// </summary>
    private DateTime lastRenderHappened;
    private bool checkMDHappend;
    private double specialTotalNumber;
    private double estimatedRealAskSize;
    private double margarinErrorDeadCharacter;
    private double breadthEndlessPMwithTiyy;
    private double secondEndlessPMwithTiyy;
    private double depthEndlessPMwithTiyy;
    private int arrayWalkerModuloPMwithTiyy;
    private int walkerModuloPMwithTiyy;
    private double startpreventivitPMwithTiyy;
    private bool PreventivityTouchLineModValue;
    private bool folgendesKetztTestMonk;
    private bool needHMBOTaMasyaPMwithTiyy;
    private int askValueToFixItMin;
    private DomTextCell currentCell;
    private SuperDomOrderRow currentColumnAppearance;
    private NinjaTrader.Gui.SuperDom.SuperDomColumn columnReference;
    private System.Windows.Controls.Label monkEyIndex;
    /// <summary>
    /// DispatcherTimer raises Tick on the dispatcher thread it belongs to, so Tick handlers can
    /// touch this control's elements directly. It keeps ticking until Stop is called or IsEnabled
    /// is set to false.
    /// </summary>
    private System.Windows.Threading.DispatcherTimer renderTimer;
    private bool newCheckHappend;
}
#endregion SuperDomRowView

#region ProductNameHolder
internal class ProductNameHolder
{
    private string initData;
}
#endregion ProductNameHolder

#region SignatureBuffer
public class SignatureBuffer
{
    private byte[] byteArray;
}
#endregion SignatureBuffer

#region OrderTracker
internal class OrderTracker
{
    private int fromCentering;
    private int toCentering;
    private string customizedLocation;
    private object backBufferAttributes;
    private bool idkWhatThisIs;
    private bool doubleQueckMartel;
    /// <summary>
    /// Keys are doubles matched by exact value. 0.1 + 0.2 evaluates to 0.30000000000000004, which
    /// is a different key from 0.3, so a price reached by different arithmetic can miss an existing
    /// entry.
    /// </summary>
    private Dictionary<double, long> BuySiteTicksImNeed;
    /// <summary>
    /// Two-level map. The outer price key selects an inner Dictionary&lt;long,long&gt;, and reading
    /// a missing outer key through the indexer throws KeyNotFoundException, so the inner dictionary
    /// has to exist before its entries are written.
    /// </summary>
    private Dictionary<double, Dictionary<long, long>> orderBeideSideDick;
    private Dictionary<long, NinjaTrader.Cbi.Order> OrderInitStatusInfo;
    private NinjaTrader.Gui.SuperDom.SuperDomColumn latestColAppeare;
    private string CurrentTradepadName;
}
#endregion OrderTracker

#region ColumnDisplayState
/// <summary>
/// Five consecutive states numbered 0 to 4. Because the underlying type is int, a cast can still
/// produce numbers outside this range that match no named member.
/// </summary>
internal enum ColumnDisplayState
{
    /// <summary>
    /// Zero is the default, so an unset ColumnDisplayState reads as Hidden.
    /// </summary>
    Hidden = 0,
    Loading = 1,
    Visible = 2,
    Refreshing = 3,
    Closed = 4
}
#endregion ColumnDisplayState

#region LicenseInfo2
internal class LicenseInfo2
{
    private int syncDelayBetweenEachTimelockChecking;
    private bool inAutomatedTraderMode;
    private int delayStartup;
    private bool certExpire;
    private int endlessDatesJustCeilSerialsTicks;
    /// <summary>
    /// Nullable, so null means no date at all, which is distinct from DateTimeOffset.MinValue.
    /// </summary>
    private System.Nullable<System.DateTimeOffset> lifetimeExpir;
    private System.Nullable<System.DateTimeOffset> gutsOnlyCurrentQuarter;
    /// <summary>
    /// A LicenseStatus field reads as Pending, the zero member, until it is assigned.
    /// </summary>
    private LicenseStatus badGuyType1234;
}
#endregion LicenseInfo2

#region StoreLinkWindow
internal partial class StoreLinkWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
{
    private const string AppUrlLaunch = "https://store.example/product/superdom-series/";
    private const string CertUrlOrderWindow = "https://store.example/my-account/orders/";
    /// <summary>
    /// Static, so one DependencyProperty identifier serves every StoreLinkWindow instance.
    /// </summary>
    public static System.Windows.DependencyProperty ProductProperty;
    private string launchUrl;
    private bool certFileIsAlright;
}
#endregion StoreLinkWindow

#region ActivationState
/// <summary>
/// Disabled is zero, so a default-initialized ActivationState reads as Disabled.
/// </summary>
internal enum ActivationState
{
    Disabled = 0,
    Enabled = 1
}
#endregion ActivationState

#region LicenseKeys
internal static class LicenseKeys
{
    /// <summary>
    /// An RSA key in the .NET XML key format holding only Modulus and Exponent elements and no
    /// private parameters. It can therefore verify signatures but not create them. The pieces
    /// joined with + are constants, so the compiler folds them into one string.
    /// </summary>
    private const string appPubKey = "<RSAKeyValue><Modulus>wiNnZSPEG5SJr2k0SplVfL9m+yaRr4" +
        "z3HiDDfyBpo9yTAj6jJHn2SsBv5EAOxNmnIXqLie5SQbT8PEZw4b3Cb3OvLccNXOfAhqOI" +
        "ajLsTi76X8HXJPhV7VRu7hV0UIh57YE4bCTLD16OMHGC4TqfXJdbofShF1twkUV2u6ok5k" +
        "huCkDjwat5ua9cM6mLqrAa0nnvDMBYG6SQkWkCGbwsietIWrlooII8xB0fnkb46tXw4HVI" +
        "OOKjnVHPutimTvf5f58YNXE7ivbgpCPchtxgqQV/g/XxJ2MMDpEGG2AqwTeE8ddDeNMljZ" +
        "nnMZgsbsyQ5m5YhhqzJEFgoN+GmDz6WQ==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
    /// <summary>
    /// A const bool is substituted at compile time wherever it is read, so an if on it has its
    /// branch settled at build time, and changing it needs a rebuild of every reader.
    /// </summary>
    internal const bool UseStrongValidation = true;
}
#endregion LicenseKeys

#region ActivationWindow
internal partial class ActivationWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
{
    private WorkerContext workerContext;
    /// <summary>
    /// Awaiting this Task rethrows any exception from the work it wraps. Reading Result blocks the
    /// calling thread, which on the window's UI thread freezes the window until the task completes.
    /// </summary>
    private System.Threading.Tasks.Task<WorkerContext> pleaseWaitTask;
    private bool isInit;
    private string tSub;
    /// <summary>
    /// Readonly, so it is set only by an initializer or constructor and stays the same token for
    /// the window's lifetime.
    /// </summary>
    private readonly ActivationToken initialLicensingInfo;
    private bool LFSinChina;
}
#endregion ActivationWindow

#region PriceLevelSnapshot
internal sealed class PriceLevelSnapshot
{
    private string sourceReference;
    /// <summary>
    /// Reads PriceZone.Unknown, the zero member, until assigned.
    /// </summary>
    private PriceZone gasArcRedux;
    private bool shouldCountThisTheClicks;
    private int mouseClicksloop;
    public System.DateTime timestamp;
    public double openPrice;
    public double closePrice;
    public double highPrice;
    public double lowPrice;
    /// <summary>
    /// An int, so stored volumes are limited to 2,147,483,647.
    /// </summary>
    public int volume;
    /// <summary>
    /// A single static value shared by every snapshot. By contrast, Id is readonly and becomes
    /// fixed per instance once its constructor completes.
    /// </summary>
    private static long someStupidUniqueID;
    public readonly long Id;
}
#endregion PriceLevelSnapshot

#region DomLadderView
/// <summary>
/// Sealed, so its protected StatusText and TitleText fields behave as private.
/// </summary>
internal sealed class DomLadderView : System.Windows.Controls.UserControl
{
    private int fMin;
    private int fMax;
    private string strFormat;
    private bool logAtBids;
    protected string StatusText;
    private System.Windows.Controls.StackPanel mainPanel;
    private Dictionary<int, PriceLabelRenderer> sessionInitialization;
    /// <summary>
    /// The outer key is a double matched by exact value. The inner dictionary uses SolidColorBrush
    /// keys, and Brush does not override Equals, so two separate brushes of the same color are
    /// different keys.
    /// </summary>
    private Dictionary<double, Dictionary<System.Windows.Media.SolidColorBrush, System.Windows.Media.SolidColorBrush>> noNamesKbee;
    private double[] atThisPriceTheBrushBloom;
    private double[] reflectedValueOfBrushBloom;
    private bool needRefresh;
    /// <summary>
    /// HashSet ignores duplicates: Add returns false and leaves the set unchanged. Readonly fixes
    /// only the reference, not the contents.
    /// </summary>
    private readonly System.Collections.Generic.HashSet<int> setOfBrushBoom;
    private bool useBrushBloom;
    /// <summary>
    /// Readonly, so any lock taken on it always uses the same object for the life of the instance.
    /// </summary>
    private readonly object popEmBrushBooms;
    protected string TitleText;
    private System.Windows.Controls.Panel stackPanel;
    private bool zeroIsVisible;
    private object oldLockerEXC;
    private bool HappyHappyWithInTime;
    private System.Windows.Controls.Button downInForTick;
    private bool WouldBeNeverVisibleAmIRight;
    private System.Windows.Controls.Grid gridToShow;
    private System.Windows.Controls.Button buttonUp;
    private System.Windows.Controls.Button buttonDown;
    private bool isHighlightingPrice;
    private double detailsPrice;
    private double instructionPrice;
    private double infoPrice;
    private NinjaTrader.Gui.SuperDom.SuperDomControl parentStatus;
    private System.Windows.Controls.ItemsControl itemsControl;
    private System.Windows.Controls.Grid fullGrid;
    private System.Windows.Controls.ItemsPresenter presenter;
    private System.Windows.Controls.Grid wideGrid;
    private System.Windows.Controls.Grid innerGrid;
    private System.Windows.Controls.Border border;
    private System.Windows.Shapes.Rectangle rectForMarking;
    private bool textReversed;
    private bool haveThemAllFlipped;
    private Brush foreColor;
    private Brush ultraPremiumXpDaoBrush;
    private Brush blueBlaBlaBrush;
    private Brush purpleBruhBrush;
    private Brush pricaAclickBrushExpensive;
    private Brush pricaAclickBrushCheap;
    private HorizontalAlignment rhoter;
    private HorizontalAlignment decimator;
    private bool onlyOnceMustContinue;
    private int screenHightWithScrollMenhir;
    private double bolderInformation;
    private double spanishSpeakingPhysicianQuality;
    private int priceWindowHighlightingReferenceMin;
    private double bufferValueForMsg;
    private double bufferValueForConfig;
    private double bufferValueForCode;
    private double bufferValueForData;
    private int workerMarkerFromStackMenu;
    private int workerY;
    private double priceCreatedOriginIsTick;
    private bool needMsgToBeDisplayed;
    private bool messageAlreadyPrinted;
}
#endregion DomLadderView

#region OrderEntryBar
internal sealed class OrderEntryBar : System.Windows.Controls.UserControl
{
    private System.Windows.Controls.Border wideBorder;
    private System.Windows.Controls.Grid gridAtTheBottom;
    private NinjaTrader.Gui.Tools.QuantityUpDown quantityUpDown;
    private System.Windows.Controls.Button trustWorthyButton;
    private System.Windows.Controls.Button determinationButton;
    /// <summary>
    /// Static readonly brushes are shared by every OrderEntryBar. An unfrozen WPF brush belongs to
    /// the thread that created it, so using one of these from several UI threads requires it to be
    /// frozen.
    /// </summary>
    private static readonly System.Windows.Media.Brush blue;
    private static readonly System.Windows.Media.Brush red;
    private static readonly System.Windows.Media.Brush green;
    private static readonly System.Windows.Media.Brush disabledLight;
    private int flagtoCheck;
    private int cntForWoof;
    /// <summary>
    /// A plain delegate field rather than an event, so code in this class invokes it directly. It
    /// is null until a handler is assigned, and invoking it while null throws
    /// NullReferenceException.
    /// </summary>
    private System.EventHandler<RowEventArgs> sellClick;
}
#endregion OrderEntryBar

#region Counters
/// <summary>
/// All six fields are static, so one copy exists per process and is shared by all threads. A plain
/// ++ on them is not atomic, whereas Interlocked.Increment is.
/// </summary>
internal class Counters
{
    private static int portBrickworth;
    private static int ForHandymen;
    private static int TomCatIncorporation;
    private static int pendingCount;
    private static int AnalysisOfCode;
    private static int ConcentrateJustPulled;
}
#endregion Counters

#region DispatcherRegistry
internal static class DispatcherRegistry
{
    private static readonly System.Collections.Concurrent.ConcurrentDictionary<int, NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries.SuperDOMSeriesUtils.DispatcherGroup> syncLockList;
    /// <summary>
    /// Keyed by Dispatcher instance. Each UI thread has its own Dispatcher, so each thread gets its
    /// own entry here.
    /// </summary>
    private static readonly System.Collections.Concurrent.ConcurrentDictionary<System.Windows.Threading.Dispatcher, NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries.SuperDOMSeriesUtils.DispatcherGroup> seqBallTa;
    /// <summary>
    /// Lets many readers hold the read lock at once but only one writer. Every Enter needs a
    /// matching Exit on the same thread, usually in a finally block, or later callers block
    /// indefinitely.
    /// </summary>
    private static readonly System.Threading.ReaderWriterLockSlim trlLenAnaz;
    /// <summary>
    /// ConcurrentDictionary synchronizes its own entries, but the List values are ordinary lists
    /// that the dictionary does not lock while they are being changed.
    /// </summary>
    private static readonly System.Collections.Concurrent.ConcurrentDictionary<string, System.Collections.Generic.List<NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries.SuperDOMSeriesUtils.DispatcherGroup>> taNasLus;
    private static readonly System.Collections.Concurrent.ConcurrentDictionary<string, int> aesishlja;
    private static System.Action<string> onTimeRegisterIsALie;
    private static readonly string nagazHashkara;
    private const bool UiReadyDefault = false;
    private static bool guardedPrintingByPress;
    /// <summary>
    /// Both are private compile-time millisecond constants, so only this class reads them and their
    /// values are fixed at build time.
    /// </summary>
    private const int IntervalMs = 50;
    private const int ExitGraceMs = 25;
    private static readonly System.Collections.Concurrent.ConcurrentDictionary<int, DispatcherRegistry.PendingEntry> pendingEntries;
    /// <summary>
    /// A static delegate field that is null until a handler is assigned.
    /// </summary>
    private static DispatcherRegistry.PriceChangedHandler priceChangedHandler;
    internal static LicenseSession current;
    private static LicenseInfo2 licenseInfo;
    private static readonly object syncRoot;
    /// <summary>
    /// Once Cancel is called, every token taken from this source reports cancellation, and the
    /// source cannot be un-cancelled, so later work needs a fresh source. The source is
    /// IDisposable.
    /// </summary>
    private static System.Threading.CancellationTokenSource cancellation;
    private static System.Threading.Tasks.Task backgroundTask;
    private static System.Threading.Tasks.Task<LicenseSession> sessionTask;
    /// <summary>
    /// System.Threading.Timer runs its callback on a thread-pool thread, not the UI thread.
    /// Callbacks can overlap when one runs longer than the period. The static field keeps the timer
    /// reachable so it is not collected while running.
    /// </summary>
    private static System.Threading.Timer timer;
    private static int DeRecordsistance;
    private static int attemptCount;
    private static bool betterSleepThanNotbeingPretty;
    private static int failureCount;
    private static bool isShuttingDown;
    /// <summary>
    /// A WPF Window is tied to the thread that created it, even when it is held in a static field.
    /// </summary>
    private static System.Windows.Window AProcessMonitorThatIsNot;
    private static LicenseSession pendingSession;
    private static int sessionVersion;
    private static System.Threading.Tasks.Task toGetHisMojo;
    private static System.Threading.Tasks.Task someBlueAndZet;
    /// <summary>
    /// Readonly fixes only the array reference; its TimeSpan elements can still be overwritten.
    /// </summary>
    private static readonly System.TimeSpan[] retryDelays;
    private static readonly System.TimeSpan settleDelay;
    private static readonly System.Collections.Generic.List<NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries.SuperDOMSeriesUtils.DispatcherGroup> staleGroups;

    /// <summary>
    /// Private nested class reachable only inside DispatcherRegistry. Its fields are private too,
    /// so even DispatcherRegistry cannot read them except through PendingEntry's own members.
    /// </summary>
    private class PendingEntry
    {
        private int type;
        private System.DateTime time;
        private string source;
    }

    /// <summary>
    /// Public inside an internal class, so it is usable only within this assembly. It takes the
    /// previous and current values as ints.
    /// </summary>
    public delegate void PriceChangedHandler(int previous, int current);
}
#endregion DispatcherRegistry

#region TimeUtils
internal static class TimeUtils
{
    private static readonly long superBeautifulVarName;
    private sealed class FilterState
    {
        /// <summary>
        /// Nullable, so null means no state at all. That is distinct from Hidden, which is what a
        /// non-null zero would read as.
        /// </summary>
        public System.Nullable<ColumnDisplayState> side;
        public long tickValue;
    }
}
#endregion TimeUtils

#region SubscriptionRequest
/// <summary>
/// Every field is readonly and of an immutable type: string, DateTimeOffset, or a nullable int or
/// DateTimeOffset. An instance therefore cannot change after its constructor returns.
/// </summary>
internal sealed class SubscriptionRequest
{
    private readonly string nadelForPeopleThatAreGotFile;
    private readonly string requestKey;
    private readonly string hoopForSquadWin;
    private readonly System.DateTimeOffset WildNowEngineDayNy;
    private readonly System.DateTimeOffset FromOne;
    private readonly string RainyGardensSrceam;
    private readonly System.Nullable<int> Deep;
    private readonly string ThePeopleHaveSilk;
    private readonly System.Nullable<System.DateTimeOffset> LargeDolgHoldsTheNod;
    private readonly string Ganges;
    private readonly System.Nullable<int> Tatt;
    private readonly string Gotta;
    private readonly System.Nullable<System.DateTimeOffset> catchOrNot;
}
#endregion SubscriptionRequest

#region ValidationCallback
/// <summary>
/// Any method with a matching signature converts to this delegate, and a multicast instance calls
/// its targets in the order they were added.
/// </summary>
internal delegate void ValidationCallback(bool isValid);
#endregion ValidationCallback

#region LicenseRecord
/// <summary>
/// All fields are readonly strings, bools or an enum, so a record is fixed once constructed.
/// </summary>
internal class LicenseRecord
{
    private readonly string licenseKey;
    /// <summary>
    /// Reads FeatureTier.Basic, the zero member, if the constructor leaves it unassigned.
    /// </summary>
    private readonly LicenseRecord.FeatureTier NopeNA;
    private readonly bool isNewCode;
    private readonly bool isActivated;
    private readonly string productCode;
    private readonly string machineId;
    private readonly bool isOffline;
    private readonly string signature;
    /// <summary>
    /// Nine consecutive tiers numbered 0 to 8.
    /// </summary>
    internal enum FeatureTier
    {
        Basic = 0,
        Standard = 1,
        Professional = 2,
        Enterprise = 3,
        Trial = 4,
        Academic = 5,
        Internal = 6,
        Partner = 7,
        Legacy = 8
    }
}
#endregion LicenseRecord

#region HashBuffers
internal class HashBuffers
{
    private uint[] watchStat;
    private uint[] nowForMagic;
}
#endregion HashBuffers

#region MessageWindow
internal partial class MessageWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
{
    private bool mouseUpSkip;
}
#endregion MessageWindow

#region ConfigDefaults
internal static class ConfigDefaults
{
    private static readonly string basePath;
    /// <summary>
    /// An internal const, so the value 240 is copied into every use site in this assembly at build
    /// time.
    /// </summary>
    internal const int DefaultTimeoutMs = 240;
}
#endregion ConfigDefaults

#region ActivationResult
/// <summary>
/// Success is zero and every other member is a distinct power of two from 1 to 64, so results can
/// be OR-ed together and tested with a mask. For example, Invalid | DateExpired is 10, and (10
/// &amp; 8) != 0 detects DateExpired. Without [Flags], ToString on such a combined value prints
/// "10" instead of member names. Declaration order does not affect the values.
/// </summary>
[System.Serializable]
public enum ActivationResult
{
    MaxBuildExpired = 64,
    BadHwid = 32,
    Invalid = 2,
    DateExpired = 8,
    Success = 0,
    Blacklisted = 4,
    RunningTimeOver = 16,
    Corrupted = 1,
}
#endregion ActivationResult

#region LicenseChecker2
internal sealed class LicenseChecker2
{
    private readonly object syncRoot;
    private readonly string name;
    private readonly System.Action<string> log;
    private long lastCheckTicks;
    private bool isChecking;
    private bool isValid;
    /// <summary>
    /// Readonly, so the PriceLevelIndex reference is fixed once the checker is constructed.
    /// </summary>
    private readonly PriceLevelIndex flowledsInDetailElan;
}
#endregion LicenseChecker2

#region LicenseSession
internal sealed class LicenseSession
{
    private static readonly System.TimeSpan TenMinEZ;
    private static readonly System.TimeSpan gaertner;
    private static int dereMarkedKingShams;
    private ActivationToken pOsterCitt;
    private LicenseInfo2 nddcityAreYouHere;
    private int adsAdsAdsAds;
    /// <summary>
    /// Null means no date, which is distinct from any DateTimeOffset value.
    /// </summary>
    private System.Nullable<System.DateTimeOffset> GrandBoogaloo;
    private bool AppTokenHere;
    private string machineId;
    private string licenseKey;
    private string[] ukraineHasBattleFire;
    private string ApicalCompression;
    private string ColoradoRiver;
    private string Mymy;
    private string Nynof;
    private string licenseIsItDisabled;
    private bool stringNotation;
    private bool numberQuest;
}
#endregion LicenseSession

#region MarketDataCache
internal static class MarketDataCache
{
    private const int MarketDataPoolSize = 64;
    private const int MarketDataListCapacity = 128;
    private const int DepthPoolSize = 32;
    private const int DepthListCapacity = 32;
    private const int BarsPoolSize = 64;
    private const int BarsListCapacity = 16;
    /// <summary>
    /// Each event kind has a pool dictionary of bags of lists keyed by int, plus a matching count
    /// dictionary with the same key type. ConcurrentBag hands items back in no fixed order, so a
    /// taken list may be any one that was returned. List.Clear keeps Capacity, so a cleared list
    /// keeps its original capacity through reuse.
    /// </summary>
    private static readonly System.Collections.Concurrent.ConcurrentDictionary<int, System.Collections.Concurrent.ConcurrentBag<System.Collections.Generic.List<NinjaTrader.Data.MarketDataEventArgs>>> marketDataPools;
    private static readonly System.Collections.Concurrent.ConcurrentDictionary<int, System.Collections.Concurrent.ConcurrentBag<System.Collections.Generic.List<NinjaTrader.Data.MarketDepthEventArgs>>> marketDepthPools;
    private static readonly System.Collections.Concurrent.ConcurrentDictionary<int, System.Collections.Concurrent.ConcurrentBag<System.Collections.Generic.List<NinjaTrader.Data.BarsUpdateEventArgs>>> barsUpdatePools;
    private static readonly System.Collections.Concurrent.ConcurrentDictionary<int, int> marketDataCounts;
    private static readonly System.Collections.Concurrent.ConcurrentDictionary<int, int> marketDepthCounts;
    private static readonly System.Collections.Concurrent.ConcurrentDictionary<int, int> barsUpdateCounts;
}
#endregion MarketDataCache

#region ServerConfig
/// <summary>
/// Major versions are ints while minor versions are strings, so compared directly the minor values
/// order as text: ordinally "10" sorts before "9".
/// </summary>
internal class ServerConfig
{
    private readonly string subBuildDate;
    private readonly int majVer;
    private readonly string minVer;
    private readonly int ntMajVer;
    private readonly string ntMinVer;
}
#endregion ServerConfig

#region ProtocolVersion
internal class ProtocolVersion
{
    private readonly int BuildGardenCity;
    /// <summary>
    /// Static readonly rather than const, so Major and Minor are read at run time and are not
    /// copied into other assemblies' compiled code.
    /// </summary>
    internal static readonly int Major;
    internal static readonly int Minor;
}
#endregion ProtocolVersion

#region LicenseFileExtensions
/// <summary>
/// Each extension includes its leading dot, matching what Path.GetExtension returns: for "a.lic" it
/// gives ".lic". GetExtension keeps case, so "A.LIC" yields ".LIC", which matches only under a
/// case-insensitive comparison.
/// </summary>
internal static class LicenseFileExtensions
{
    private const string LicenseExtension = ".lic";
    private const string PendingExtension = ".lix";
    private const string RejectedExtension = ".rejected";
}
#endregion LicenseFileExtensions

#region Checksum
public static class Checksum
{
    private static uint[] crcTable;
}
#endregion Checksum

#region ResourceStrings
internal static class ResourceStrings
{
    private static string text01;
    private static string text02;
    private static string text03;
    private static string text04;
    private static string text05;
    private static string text06;
    private static string text07;
    private static string text08;
    private static string text09;
    private static string text10;
    private static string text11;
    private static string text12;
    private static string text13;
    private static string text14;
    private static string text15;
    private static readonly byte[] data;
    private static readonly object syncRoot;
}
#endregion ResourceStrings

#region PathSettings
internal static class PathSettings
{
    private static string superAwesomeStrati;
    private static string dataPath;
    private static string glyphtColShalinur;
}
#endregion PathSettings

#region PositionState
internal class PositionState
{
    private int replaceToxcoInseption;
    private int andWindowsMatters;
    private double skalertruptionA1;
    private double prDraw1;
    private double ReshlurDS3;
    private double ExecForMoney11;
    private NinjaTrader.Cbi.Instrument ControledByOthers;
    private double InstructionsToBleed;
    private bool ftSuperEngine;
    private bool Dryergontecnik;
    private bool cacheLastOverflow;
}
#endregion PositionState

#region ColumnRegistry
internal class ColumnRegistry
{
    private string someRonaldPlusCatechetical;
    /// <summary>
    /// Static, so one count is shared by every ColumnRegistry, unlike the instance ints that
    /// follow.
    /// </summary>
    private static int instanceCounter;
    private int SinkingHere1;
    private int Lininglo;
    private int WasCenterDAy;
    private static int GenomeKite;
    private object Container1;
    private Dictionary<int, NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries.SuperDOMUtilities> dictionarySoyObject;
    private bool AcceptingTaps;
}
#endregion ColumnRegistry

#region ConnectionProfile
internal class ConnectionProfile
{
    private string baneOfPretzelSettlement;
    private ConnectionSettings panys;
    private string licenseDurationOfStatins;
    /// <summary>
    /// Nullable, so null is distinct from zero. The same holds for retryLimit.
    /// </summary>
    private System.Nullable<int> securityOFState;
    private string lookOutFountainOfPennysReno;
    private string hydrantCollevnor;
    private string FreskiTheDragon;
    private System.Nullable<int> retryLimit;
    private string GunOfBoom;
}
#endregion ConnectionProfile

#region BrushCache
internal static class BrushCache
{
    /// <summary>
    /// Keyed by Color value, so equal colors map to one cached brush. If GetOrAdd is used, its
    /// factory can run more than once under contention, though only one result is stored. A brush
    /// shared across UI threads has to be frozen.
    /// </summary>
    private static readonly System.Collections.Concurrent.ConcurrentDictionary<System.Windows.Media.Color, System.Windows.Media.SolidColorBrush> mcColor;
}
#endregion BrushCache

#region TimeRange
/// <summary>
/// DateTime fields read DateTime.MinValue and the bools read false until assigned. DateTime
/// comparisons use ticks only and ignore Kind, so a Local and a Utc value with equal ticks compare
/// equal.
/// </summary>
internal class TimeRange
{
    public System.DateTime start;
    public System.DateTime end;
    public bool includeStart;
    public bool includeEnd;
}
#endregion TimeRange

#region PriceZone
/// <summary>
/// Unknown is zero, so an unassigned PriceZone field reads as Unknown.
/// </summary>
internal enum PriceZone
{
    Unknown = 0,
    AtBid = 1,
    AtAsk = 2,
    AboveAsk = 3,
    BelowBid = 4,
    Between = 5
}
#endregion PriceZone

#region ObjectPool
/// <summary>
/// The new() constraint lets the pool create items with new T(), class limits T to reference types,
/// and every item has to implement IPoolable. ConcurrentQueue hands items out first in, first out.
/// </summary>
internal class ObjectPool<T> where T : class, NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries.SuperDOMSeriesUtils.IPoolable, new()
{
    private readonly System.Collections.Concurrent.ConcurrentQueue<T> items;
    private int bofTypenTvEinste;
    private int abSobraldalst;
    private int btwDauer;
    /// <summary>
    /// Readonly, so the size limit is fixed once the constructor finishes, whereas the constants
    /// below are the same for every closed ObjectPool&lt;T&gt;.
    /// </summary>
    private readonly int maxSize;
    private readonly object syncRoot;
    private const int MaxCapacity = 2048;
    private const double HighWaterMark = 0.95;
    private const double LowWaterMark = 0.4;
    private const double GrowthFactor = 1.5;
    private const double ShrinkFactor = 0.7;
    private const int TrimIntervalMs = 10000;
}
#endregion ObjectPool

#region CipherState
public class CipherState
{
    private long GigaLowHillOfBeans;
    private uint[] sharedArray;
    private byte[] arrayCountering;
    private uint[] NintendoState;
    private int reverseIntArray;
}
#endregion CipherState

#region ReflectionCache
internal class ReflectionCache
{
    /// <summary>
    /// One Random shared by all callers. System.Random does not synchronize itself, so calls from
    /// several threads at once need outside locking.
    /// </summary>
    private static readonly System.Random ingres;
    private static readonly System.Type targetType;
    private static readonly System.Reflection.MethodInfo getMethod;
    private static readonly System.Reflection.MethodInfo burnCompiler;
    private static readonly System.Reflection.MethodInfo undelayerWritableRand;
    private static readonly System.Reflection.MethodInfo invokeMethod;
    private static readonly System.Reflection.MethodInfo hUgeATahokasYugehyo;
}
#endregion ReflectionCache

#region NativeBridge
public static class NativeBridge
{
    private static NativeBridge.NativeCallbackHandler callback;
    /// <summary>
    /// Cdecl means the caller removes the arguments after the call. A native function pointer made
    /// from this delegate stays valid only while the delegate object is reachable, which a static
    /// field such as callback can ensure.
    /// </summary>
    [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
    private delegate void NativeCallbackHandler(int count, int[] values);
}
#endregion NativeBridge

#region ProtectedSession
public class ProtectedSession
{
    private int DefaultOY;
    private readonly int nextHop;
    private readonly SignatureBuffer sequenceSix;
    /// <summary>
    /// Both collaborators are readonly, so each session keeps the same SignatureBuffer and
    /// CipherState for its lifetime.
    /// </summary>
    private readonly CipherState dataResource;
}
#endregion ProtectedSession

#region ActivationToken
/// <summary>
/// The two strings are readonly and immutable, but compareTarget is an object whose contents can
/// change even though the reference cannot.
/// </summary>
internal class ActivationToken
{
    private readonly string toCompare;
    private readonly string fairValue;
    private readonly object compareTarget;
}
#endregion ActivationToken

#region RecentMessageFilter
internal sealed class RecentMessageFilter
{
    private bool ignoredLastIterX;
    private System.DateTime cursorTime;
    /// <summary>
    /// Neither HashSet nor Queue synchronizes itself, so use from more than one thread needs
    /// outside locking.
    /// </summary>
    private readonly System.Collections.Generic.HashSet<string> anOlsenEngine;
    private readonly System.Collections.Generic.Queue<System.Collections.Generic.KeyValuePair<string, System.DateTime>> hefColDeed;
}
#endregion RecentMessageFilter

#region SessionRegistry
internal static class SessionRegistry
{
    /// <summary>
    /// The default string comparer is case-sensitive and ordinal, and Dictionary does not
    /// synchronize itself, so access from several threads needs a lock around every read and write.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, LicenseSession> sessions;
    private static readonly object deLaZarza;
    /// <summary>
    /// A foreground Thread keeps the process alive until it ends, while a thread with IsBackground
    /// set does not.
    /// </summary>
    private static System.Threading.Thread Sir;
}
#endregion SessionRegistry

#region SuperDomOrderRow
internal class SuperDomOrderRow : System.Windows.Controls.UserControl
{
    private NinjaTrader.Gui.SuperDom.SuperDomColumn column;
    private System.Windows.Controls.Panel panel;
    private SuperDomOrderManager orderManager;
    private string text1OpAselect;
    private string text1PrettyMuchFlossing;
    private string text2OrOx;
    private string finest2allText;
    private int zlatna;
    private double quantitatPozrCorn;
    private double secondaryCornOutput;
    private int gingheadLIne;
    private NinjaTrader.Gui.Tools.QuantityUpDown quantityUpDownPle;
    private System.Windows.Controls.Button addCorm;
    private System.Windows.Controls.Button subikalirCorm;
    private System.Windows.Controls.Grid gridStackerFlow;
    private System.Windows.Controls.TextBox chareacterTextFlow;
    /// <summary>
    /// RepeatButton raises Click repeatedly while held down, first after Delay and then every
    /// Interval milliseconds.
    /// </summary>
    private System.Windows.Controls.Primitives.RepeatButton reversotteHorse;
    private System.Windows.Controls.Primitives.RepeatButton plebertHome;
    private System.Windows.Controls.Button trustWorthyBudget;
    private NinjaTrader.Cbi.OrderAction moveAction;
    private NinjaTrader.Cbi.OrderType newOrder;
    private double flockOFSheerNullNull;
    private double secondFlockButhim;
    private double seenIgnoresTrollmobile;
    private double seventyTwo;
    private bool equalityTestIs;
    private bool callMeBadness;
    private System.Windows.Media.Brush brushesSolowBrush;
    private System.Windows.Media.Brush whitAxisPebeleRAy;
    private System.Windows.Media.Brush pineConesBrowSuper;
    private System.Windows.Media.Brush brownerCCsolidBrush;
    private bool TrueAssesment;
    private bool PayThePressure;
    private double fontSizeComparison;
    private double ARassleHattle;
    private int notesNotSupposedToBeSaved;
    private bool boolCentImportante;
    private bool uhDunno;
    private bool ifyIfIntCompareInt;
    private bool AnyMachineIsRiggedWithTheFunk;
    private bool reallyReallyBadIdea;
    /// <summary>
    /// A plain delegate field that is null until assigned, so invoking it before then throws
    /// NullReferenceException.
    /// </summary>
    private System.EventHandler<System.EventArgs> whateverHandlerBelhiem;
    private bool ZarviszTarnautovich;
    private bool TellTheSyneoMileMadness;
    private double deathRatePMWhenAllIsDeceased;
    private double SomeveryBasicNumberIsVariabling;
}
#endregion SuperDomOrderRow

#region LicenseStatus
/// <summary>
/// Pending is zero, so LicenseStatus fields such as LicenseInfo2's read Pending until assigned.
/// </summary>
internal enum LicenseStatus
{
    Pending = 0,
    Active = 1,
    Expired = 2,
    Revoked = 3,
    Suspended = 4
}
#endregion LicenseStatus

#region EncryptedPayload
public class EncryptedPayload
{
    private byte[] byteArrayCount;
}
#endregion EncryptedPayload
