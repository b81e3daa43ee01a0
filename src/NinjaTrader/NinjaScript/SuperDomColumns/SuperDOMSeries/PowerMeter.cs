/*
 * Declares a SuperDOM column type derived from SuperDomColumn, along with the state it carries.
 * That state includes counters shared by every instance, per-instance timers, brushes, layout and
 * mouse flags, and a nested collector class whose fields hold bid, ask, buy and sell volumes. Two
 * user32 functions are imported to read the system double-click interval and the foreground window
 * handle. Apart from those imports the type consists of fields, so its fixed values are the two
 * constants and the explicit field initializers.
 */
#region Using declarations
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using NinjaTrader.Gui.SuperDom;
using NinjaTrader.Gui.Tools;
using static NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries.SuperDOMSeriesUtils;
#endregion

namespace NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries {

	public class PowerMeter : SuperDomColumn
	{
		#region Power Meter Variables
		/// <summary>
		/// Static, so one counter is shared by every PowerMeter in the process rather than kept per
		/// column; activeColumnCount and loadedCount are static in the same way.
		/// </summary>
		private static int instanceCount;
		#region Variable Declaration
		private int startCellIndex;
		private string statCode;
		/// <summary>
		/// Readonly, so it can be assigned only in a field initializer or a constructor; _userId,
		/// _syncRoot, _renderLock and _prevMainTextPositionStatic carry the same restriction.
		/// </summary>
		private readonly string tickCode;
		private string username;
		private readonly string _userId;
		private FileLogger _logger;
		private string hash;
		private SuperDomControl _superDom;
		/// <summary>
		/// Being readonly, this lock object and _renderLock keep one identity for the life of the
		/// column, so every lock statement on either field always refers to the same monitor.
		/// </summary>
		private readonly object _syncRoot;
		private readonly object _renderLock;
		private long _prevTicks;
		private double _horizontalCenterPosition;

		FontFamily _font;
		FontStyle _fontStyle;
		FontWeight _fontWeight;
		Pen _borderPen;
		double _borderOffset;
		Typeface _typeface;

		private System.Windows.Window errorWindow;
		/// <summary>
		/// Unlike the bool fields left at their default of false, this one starts true for each new
		/// instance.
		/// </summary>
		bool firstUpdate = true;
		bool validCredentials = false;

		/// <summary>
		/// DispatcherTimer raises Tick on the dispatcher thread it belongs to, so its handler may
		/// touch WPF elements directly, unlike the System.Timers.Timer held in _timer.
		/// </summary>
		private System.Windows.Threading.DispatcherTimer _updateDegradationTimer;
		/// <summary>
		/// Keeping the handler in a field lets the same delegate instance be passed to -= later; a
		/// re-created lambda would be a different delegate and would not be removed.
		/// </summary>
		private EventHandler _updateDegradationEvent;

		/// <summary>
		/// Both thresholds are long constants, so they compare with the long tick and timer fields
		/// without a cast, and being const they are fixed at compile time for every instance.
		/// </summary>
		private const long UPDATE_DEGRADATION_TIMER_THRESHOLD = 10L;
		private const long TEXT_CENTERING_TIMER_THRESHOLD = 10000L;

		private System.Windows.Threading.DispatcherTimer _centeringTimer;
		private EventHandler _centeringEvent;

		private int _historicalFirstBarCount;
		private int _historicalLastBarCount;
		/// <summary>
		/// System.Timers.Timer raises Elapsed on a thread-pool thread unless a SynchronizingObject
		/// is set, so its handler runs concurrently with the UI thread.
		/// </summary>
		private System.Timers.Timer _timer;
		private Stopwatch _stopwatch;
		private bool _isStopwatchRunning;
		private bool isPerformanceDegradedNotificationShown = false;
		private TabControl tabControl;
		private bool ReceivedFocus;
		private Separator separator;
		private MenuItem settingsMenuItem;
		private static int activeColumnCount;
		private bool _isInitialized = false;

		private KeyboardModifierKeys PressModifierKeysToMove;
		private KeyboardKeys PressKeyToMoveAndCopy;
		#region our implementation
		private KeyBindingProfile keyBindingProfile;
		private int startIndex;
		private int strCellIndx;
		private int endCellIndex;
		private int endIndex;
		private StrengthMeterCollector calcBidAskStr;
		private long volMeterUpdateTimer;
		private long volMeterTimer;
		private long barMeterValTimer;
		private long prevBarMeterValTimer;
		private long barMeterTimer;
		private long barNTTicksTimer;
		private TimeAndSalesSide priceType;

		private bool _isLaserIndicator;
		private List<PriceLevelSnapshot> taList;
		private long tmp;
		private long volMeterTicksTimer;

		#endregion
		private static int loadedCount;
		private bool _isSuperDOM;
		private NeedToAddDelegate markersNeedToAdd;
		private NeedToAddDelegate laststrmktordsNeedToAdd;
		private string requestMessage;
		private Cursor handPoint;
		private string limitedUntilDate;
		private bool isLimited;
		private BondsPriceType tbondsPriceType;
		private int refreshSeconds;
		private double lineWidth;
		private string[] bars;
		private string lastTipDate;
		private ColumnDisplayState displayState;
		private JitterPanel jitterPanel;
		#endregion
		#endregion

		#region Interactive Element
		private ItemsControl _viewItemsControl;
		private Grid _viewGrid;
		private ItemsPresenter _scrollerItemsPresenter;
		private Grid _sdLayout;
		private Grid _toolbarContainer;
		private System.Windows.Controls.Border bd;
		private Rectangle _ntTransRect;
		private SuperDomCustomColumnRender _parentMeter;
		private System.Windows.Window _toolbarWindow;
		private TabControl _superDomTabControl;
		private TabItem _superDomTabItem;

		private bool _showingModProfit;
		private bool _mouseOverMessage;
		private DateTime _stopwatchMessageStarted;
		private long _stopwatchMessageTime;
		private long DomUpdateTimer;
		private bool _isDragging;
		private bool _mouseOverSTR;
		private double _mainTextWidth;
		private bool _isDraggingSTR;
		#endregion

		private DateTime lastMAUpdateTime;
		private bool isMAEnable;
		private long prevMATicks;
		private long priceFTWCounter;
		private string maValuePrev;
		private bool isSTRLabelDrawingPrev;
		private bool _isLD;
		/// <summary>
		/// Point is a value type, so assigning it to _prevMainTextPosition copies the coordinates
		/// rather than sharing them; both start at (0, 0) until assigned.
		/// </summary>
		private Point _mainTextPosition;
		private Point _prevMainTextPosition;
		private readonly Point _prevMainTextPositionStatic;
		private long _prevStrTimer;
		private bool _wasZeroDdown;
		private double _prevStrValue;
		private double _maValue;
		private double _verticalCenterPosition;
		private int _barSTRValue;
		private long _prevBarStrVal;
		private bool _isVisibleMessageToolbar;
		/// <summary>
		/// nint is a native-sized integer, the same type GetForegroundWindow returns, so these
		/// handles can be compared with its result directly.
		/// </summary>
		private nint mainWindowPtr;
		private nint _ntWindowPtr;
		private double _symbolFontSize;
		private double _strFontSize;
		private int gridsCounter;
		private bool isIniGrids;
		private bool _gridsBinded;
		private ConfirmOrderPlacement _confirmOrderPlacement;
		private Cursor mouseCursor;
		private Button togglePanelbutton;
		private bool dragging;
		private bool notificationEvent;
		private bool isLeftMouseDown;
		private bool control_key;

		/// <summary>
		/// Per-instance defaults assigned before any constructor body runs; _alertTicks starts
		/// above _flashTicks, 250 against 185.
		/// </summary>
		private int _flashTicks = 185;
		private int _alertTicks = 250;
		private int _alertExpireCount;
		private long enterPressedCounter;
		private long oldIndex;
		private long iniNTTicks;

		private double threshold;
		private double _strTrans;
		private double _currentSREB;
		private double _bottomTextWidth;
		private double _maxStrType;
		private PriceLevelSnapshot _lastSnapshot;
		private int sameCounter;
		private double _strValue;
		private long _prevStarTimer;
		private int modCounter;
		private bool isFirstCalc;
		private bool _isZero;
		private bool _nearStop;
		private int strengthASB;
		private int strengthSBA;
		private int strengthPAirValues;
		private double _strengthRatio;
		private bool _nearTarget;
		private bool _nearStopFlash;
		private bool _nearTargetFlash;
		private int strengthNAirValues;
		private bool _nearStopAlarm;
		private bool _nearTargetAlarm;
		private SuperDomView _superDomView;
		private bool needShowToolbar;
		private bool noIndent;
		private Grid _messageGrid;
		private bool sdHidden;
		private Button interfaceButton;
		private double _dragOffset;
		private int textCounter;
		private bool FIRST_CENTERING;
		private bool _isFitToWindow;
		private bool _doFitToWindow;
		private long volFlashTimer;
		private long volExecTimer;
		private long lastDOMPriceTimer;
		private long volMeterValTimer;
		private long _weightSum;
		private long _lastRenderTicks;
		private bool profitFeedbackEnable;
		private bool OrderFlowDisabled = false;
		private StrengthMeterType _strMeterType;
		private bool _showMA;
		private int _strMeterLength;
		private FilterArgsType _filterArgsType;
		private bool _showPOC;
		private int _maPeriod;
		private int _strPeriod;
		private string strengthASBStr;
		private string strengthSBAStr;
		private Brush firstColor;
		private Brush secondColor;
		private Brush firstSubColor;
		private Brush secondSubColor;
		private bool _strDrawingDisabled;
		private int _colorStep;
		private Brush validStrLightGreen;
		private Brush validStrLightRed;
		private Brush neutralWhite;
		private Brush firstLightColor;
		private Brush mlBuyColor;
		private Brush mlSellColor;
		private Brush mlBuyColorLight;
		private Brush mlSellColorLight;
		private HorizontalAlignment _textAlign;
		private TextDirection _textDirection;
		private bool colorBlack;
		private Brush _borderColor;
		private Brush backgroundColor;
		private bool _isZeroSTR;
		private Brush greenSTR;
		private Brush redSTR;
		private bool _isFootprint;
		private TimeAndSalesSide activeSide;
		private int strAlertValue;
		private bool _isDOMQuant;
		private bool _showLabels;
		private State stateVersion;
		private RefreshRatePreset _refreshRatePreset;
		private PerformanceMode _performanceMode;
		private string padAfterStr;
		private string padBeforeStr;
		private string maStr;
		private int _labelCounter;
		private Brush neutralDefault;

		/// <summary>
		/// CharSet.Auto with ExactSpelling set to true binds to the export named exactly
		/// GetDoubleClickTime, without trying A or W suffixes; the function returns the system
		/// double-click interval in milliseconds.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
		private static extern uint GetDoubleClickTime();
		/// <summary>
		/// Returns the handle of the current foreground window, which can be zero when no window
		/// has the foreground.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern nint GetForegroundWindow();

		/// <summary>
		/// Nested inside PowerMeter, so through its _owner reference it can reach PowerMeter's
		/// private members; none of its arrays, dictionaries or lock objects has an initializer, so
		/// each stays null until assigned.
		/// </summary>
		public class StrengthMeterCollector
		{
			private PowerMeter _owner;
			private int _length;
			private int _startIndex;
			private int _endIndex;
			private int _count;
			private StrengthSide _side;
			private StrengthMeterType _meterType;
			private long[] _bidVolumes;
			private long[] _askVolumes;
			private int _bufferIndex;
			private int _bufferSize;
			private long[] _bidHistory;
			private long[] _askHistory;
			private bool _isFilled;
			private long[] _buyTrades;
			private long[] _sellTrades;
			private long _bidSum;
			private long _askSum;
			private long _buySum;
			private long _sellSum;
			private long _lastUpdateTicks;
			private long _resetTicks;
			private double[] _strengthValues;
			private double[] _averageValues;
			/// <summary>
			/// Separate lock objects for the bid and ask sides, so holding one does not block code
			/// that locks only the other.
			/// </summary>
			private object _bidLock;
			private object _askLock;
			private string _name;
			private bool _enabled;
			private double _strength;
			private double _average;
			private double _previousStrength;
			private FileLogger _logger;
			private bool _logEnabled;
			private string _instrumentName;
			private int _period;
			private int _smoothing;
			private int _threshold;
			private bool _isReady;
			private long _totalBuy;
			private long _totalSell;
			private double _ratio;
			private int _tickCount;
			private bool _isReset;
			private long _lastBid;
			private long _lastAsk;
			private long _lastBuy;
			private long _lastSell;
			private double _bidPrice;
			private double _askPrice;
			/// <summary>
			/// Keyed by double price and compared by exact equality, so a price computed two
			/// different ways, such as 0.1 + 0.2 and 0.3, lands in two different entries.
			/// </summary>
			private Dictionary<double, long> _bidVolumeByPrice;
			private Dictionary<double, long> _askVolumeByPrice;
			private Dictionary<double, long> _buyVolumeByPrice;
			private Dictionary<double, long> _sellVolumeByPrice;
			private Dictionary<double, long> _previousBidByPrice;
			private Dictionary<double, long> _previousAskByPrice;
			/// <summary>
			/// DateTime is a value type, so until assigned this holds DateTime.MinValue rather than
			/// null.
			/// </summary>
			private DateTime _sessionStart;
			private TimeSpan _interval;
			private bool _isSessionReset;
		}
	}
}
