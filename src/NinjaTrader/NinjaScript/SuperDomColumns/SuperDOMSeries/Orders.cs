/*
 * Holds the state of an order-entry SuperDOM column: order actions and types, pending submit,
 * cancel and modify flags with their timestamps, working quantities and position figures, and
 * brushes for each order kind, line and highlight. It also keeps references to UI parts, namely
 * the cancel and flatten/reverse buttons, context menus, and the quantity, TIF, account and ATM
 * strategy selectors. Four DispatcherTimers and one System.Timers.Timer drive the timed work. Two
 * public brush fields are hidden from the property grid and from XML serialization. Three user32
 * imports give the foreground window handle, the double-click interval and synthetic mouse input.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Xml.Serialization;
using NinjaTrader.Cbi;
using NinjaTrader.Gui.Tools;
using NinjaTrader.Gui.NinjaScript.AtmStrategy;

namespace NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries
{
	public class Orders : NinjaTrader.Gui.SuperDom.SuperDomColumn
	{
		private string statusText;
		private bool isMouseDown;
		private Point mouseDownPoint;
		private Point lastMousePoint;
		private readonly Point emptyPoint;
		private bool isDragging;
		private bool isDragStarted;
		private long mouseDownTicks;
		private bool isDoubleClick;
		private int clickCount;
		private OrderAction dragOrderAction;
		private OrderAction buyAction;
		private OrderAction sellAction;
		private OrderAction lastOrderAction;
		private double dragPrice;
		private int dragQuantity;
		private bool isOrderSelected;
		private bool isStopOrder;
		private SuperDOMSeriesUtils.OrdersColumnOrderState orderState;
		private double selectedPrice;
		private double targetPrice;
		private OrderAction pendingAction;
		private OrderType pendingOrderType;
		private int pendingQuantity;
		private bool hasPendingOrder;
		private bool isSubmitting;
		private double pendingStopPrice;
		private int pendingOrderCount;
		private double pendingLimitPrice;
		private OrderAction clickAction;
		private OrderType clickOrderType;
		private bool isClickPending;
		private bool isOcoPending;
		private double clickPrice;
		private double hoverPrice;
		private double lastPrice;
		private double averagePrice;
		private bool isHovering;
		/// <summary>
		/// nint is pointer-sized, so these window handles match the native HWND width in both
		/// 32-bit and 64-bit processes.
		/// </summary>
		private nint windowHandle;
		private nint foregroundHandle;
		private double rowHeight;
		private bool isShiftDown;
		private bool isCtrlDown;
		private bool isAltDown;
		private bool isLeftButtonDown;
		private bool isRightButtonDown;
		private bool isMiddleButtonDown;
		private double scrollOffset;
		private bool isScrolling;
		private bool isCentered;
		private int centerRowIndex;
		private bool autoCenter;
		private bool showCancelButtons;
		private bool showQuantity;
		private bool showOrderType;
		private bool singleClickOrders;
		private NinjaTrader.Gui.Tools.ConfirmOrderPlacement confirmOrderPlacement;
		private System.Windows.Input.Cursor previousCursor;
		private System.Windows.Controls.Button settingsButton;
		private bool isMenuAdded;
		private bool isContextMenuOpen;
		private SuperDOMSeriesUtils.OrdersColumnViewMode viewMode;
		private bool showPnl;
		private bool showPosition;
		private bool showStopTarget;
		private bool showAtmBrackets;
		private int textSize;
		private bool boldText;
		private int borderThickness;
		private Brush backgroundBrush;
		private Brush buyOrderBrush;
		private Brush sellOrderBrush;
		private Brush buyStopBrush;
		private Brush sellStopBrush;
		private Brush buyLimitBrush;
		private Brush sellLimitBrush;
		private Brush buyTextBrush;
		private Brush sellTextBrush;
		private Brush stopTextBrush;
		private Brush limitTextBrush;
		private Brush hoverBrush;
		private Brush selectionBrush;
		private Brush dragBrush;
		private Brush borderBrush;
		private Brush profitBrush;
		private Brush lossBrush;
		private Brush breakEvenBrush;
		private Brush positionBrush;
		private SuperDOMSeriesUtils.TextPosition textPosition;
		private Brush entryLineBrush;
		private Brush entryTextBrush;
		private bool showEntryLine;
		private Brush stopLineBrush;
		private int stopLineWidth;
		private bool showStopLine;
		private Brush targetLineBrush;
		private bool showTargetLine;
		private Brush lastPriceBrush;
		private int lastPriceWidth;
		private Brush askBrush;
		private Brush bidBrush;
		private bool highlightAsk;
		private bool highlightBid;
		private Brush workingOrderBrush;
		private Brush filledOrderBrush;
		private Brush cancelledOrderBrush;
		private bool showWorkingOrders;
		private bool showFilledOrders;
		private bool showCancelledOrders;
		private bool flashOnFill;
		private State lastState;
		private SuperDOMSeriesUtils.RefreshRatePreset refreshRatePreset;
		private SuperDOMSeriesUtils.PerformanceMode performanceMode;
		private string fontName;
		private string settingsFolder;
		private string settingsFileName;
		private int refreshIntervalMs;
		private int flashDurationMs;
		private Brush flashBrush;
		private Brush flashTextBrush;
		/// <summary>
		/// Static, so one count is shared by every Orders column in the process, while instanceId
		/// belongs to each column.
		/// </summary>
		private static int instanceCount;
		private int instanceId;
		private string instrumentName;
		private readonly string versionText;
		private string displayName;
		private readonly string columnTypeName;
		private FileLogger logger;
		private string accountName;
		private string atmTemplateName;
		private double columnWidth;
		private bool isInitialized;
		private bool isTerminated;
		private bool isConnected;
		/// <summary>
		/// Readonly, so every lock on it uses one monitor object for the column's whole lifetime.
		/// </summary>
		private readonly object syncLock;
		private long lastRenderTicks;
		private SuperDomOrderManager orderManager;
		private double pixelsPerDip;
		private Brush dimBrush;
		private System.Windows.Window ownerWindow;
		private FontFamily fontFamily;
		private FontStyle fontStyle;
		private FontWeight fontWeight;
		private Pen borderPen;
		private double textHeight;
		/// <summary>
		/// Each of the four DispatcherTimers (refresh, flash, click, hover) keeps its Tick handler
		/// in a paired field, so that exact delegate can be removed later. Their Tick events run on
		/// the UI dispatcher thread.
		/// </summary>
		private DispatcherTimer refreshTimer;
		private EventHandler refreshTimerHandler;
		private DispatcherTimer flashTimer;
		private EventHandler flashTimerHandler;
		private DispatcherTimer clickTimer;
		private EventHandler clickTimerHandler;
		private int flashCount;
		private int renderCount;
		private int lastRowCount;
		private int firstVisibleRow;
		/// <summary>
		/// Unlike the DispatcherTimers, a System.Timers.Timer raises Elapsed on a thread-pool
		/// thread, so any WPF element touched from it must be reached through its Dispatcher.
		/// </summary>
		private System.Timers.Timer backgroundTimer;
		/// <summary>
		/// Stopwatch.ElapsedTicks are counted in Stopwatch.Frequency units, not the
		/// 10000-per-millisecond unit below. Only Elapsed or ElapsedMilliseconds convert directly.
		/// </summary>
		private Stopwatch renderStopwatch;
		private DispatcherTimer hoverTimer;
		private EventHandler hoverTimerHandler;
		/// <summary>
		/// Expressed in DateTime and TimeSpan ticks, 10 ms is 10 × 10000 = 100000.
		/// </summary>
		private const long MinRenderIntervalMs = 10L;
		private const long TicksPerMillisecond = 10000L;
		private Typeface textTypeface;
		private double textWidth;
		private double cellPadding;
		private double lastWidth;
		private double lastHeight;
		private int lastRowIndex;
		private string lastInstrumentName;
		private NinjaTrader.Gui.SuperDom.SuperDomControl superDomControl;
		private Cursor dragCursor;
		private bool isCursorChanged;
		private bool isMouseOver;
		private int hoverRowIndex;

		/// <summary>
		/// A public field that Browsable(false) hides from the property grid and XmlIgnore keeps
		/// out of XmlSerializer output. Its brush is therefore neither shown to the user nor
		/// written to saved XML.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[XmlIgnore]
		public Brush CancelBuyButtonBackColor;
		/// <summary>
		/// Gets the same treatment as the buy brush above: not browsable and not serialized.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[XmlIgnore]
		public Brush CancelSellButtonBackColor;

		private string priceFormat;
		private bool isBondsInstrument;
		private SuperDOMSeriesUtils.BondsPriceType bondsPriceType;
		private int priceDecimals;
		private double tickSize;
		private string[] bondsFractions;
		private int buyWorkingQuantity;
		private int sellWorkingQuantity;
		private int positionQuantity;
		private string positionText;
		private ColumnDisplayState displayState;
		private JitterPanel jitterPanel;
		private ItemsControl rowsItemsControl;
		private Grid rowsGrid;
		private ItemsPresenter rowsPresenter;
		private Grid columnGrid;
		private Grid overlayGrid;
		private Border overlayBorder;
		private Rectangle dragRectangle;
		private NinjaTrader.Gui.SuperDom.SuperDomCustomColumnRender columnRender;
		private OrderTracker orderTracker;
		private PositionState positionState;
		private Window parentWindow;
		private TabControl tabControl;
		private TabItem tabItem;
		private bool isWindowActive;
		private bool isTabActive;
		/// <summary>
		/// A DateTime, while the other click and action timestamps here are long tick counts, so
		/// comparing them needs DateTime.Ticks or a TimeSpan.
		/// </summary>
		private DateTime lastClickTime;
		private bool isOrderEntryEnabled;
		private ContextMenu contextMenu;
		private ContextMenu orderContextMenu;
		private NinjaTrader.Gui.Tools.QuantityUpDown quantitySelector;
		private NinjaTrader.Gui.Tools.TifSelector tifSelector;
		private AccountSelector accountSelector;
		private AtmStrategySelector atmStrategySelector;
		/// <summary>
		/// There is one hooked flag per selector (quantity, TIF, account, ATM strategy), in the
		/// same order as the selector fields above.
		/// </summary>
		private bool isQuantityHooked;
		private bool isTifHooked;
		private bool isAccountHooked;
		private bool isAtmHooked;
		private OrderAction quickOrderAction;
		private int quickOrderQuantity;
		private bool isQuickOrderPending;
		/// <summary>
		/// Separate timestamps for the last order, cancel and modify actions, next to the pending
		/// flags for cancel and modify below.
		/// </summary>
		private long lastOrderTicks;
		private long lastCancelTicks;
		private long lastModifyTicks;
		private bool isCancelPending;
		private bool isModifyPending;
		private long lastFlashTicks;
		private long lastHoverTicks;
		private long lastUpdateTicks;
		private bool needsRedraw;
		private bool isRedrawQueued;
		private SuperDomRowView hoverRowView;
		private bool isRowHovered;
		private bool isButtonsVisible;
		private bool isFlattenVisible;
		private Grid cancelButtonsGrid;
		private System.Windows.Controls.Button cancelBuyButton;
		private System.Windows.Controls.Button cancelSellButton;
		private bool isCancelButtonsAdded;
		private Grid flattenButtonsGrid;
		private System.Windows.Controls.Button flattenButton;
		private System.Windows.Controls.Button reverseButton;
		private double buttonHeight;
		private double buttonWidth;
		private int lastFirstRow;
		private int lastLastRow;
		private long lastScrollTicks;
		private bool isScrollPending;
		private bool isResizing;
		private bool isKeyDown;
		/// <summary>
		/// Held as an int while the native call below returns a uint, so storing the result needs a
		/// cast.
		/// </summary>
		private int doubleClickTime;

		/// <summary>
		/// Returns the handle of the window now in the foreground. Windows can return zero, for
		/// instance while activation is changing.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetForegroundWindow")]
		private static extern nint GetForegroundWindow();

		/// <summary>
		/// Imports the user32 function that returns the system's maximum interval, in milliseconds,
		/// between two clicks that count as a double-click. ExactSpelling stops the runtime from
		/// trying an entry point with an A or W suffix.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetDoubleClickTime", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		private static extern uint GetDoubleClickTime();

		/// <summary>
		/// Sends synthetic mouse motion and button input through user32. dwFlags picks the actions,
		/// and dx and dy are relative movement or, with the absolute flag, normalized 0–65535
		/// screen coordinates. dwData carries wheel delta or X-button data. It is declared public,
		/// so code outside this class can call it.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "mouse_event", CharSet = System.Runtime.InteropServices.CharSet.Auto, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint dwData, nuint dwExtraInfo);
	}
}
