/*
 * Holds the state of a SuperDOM column that keeps user notes by price: appearance settings, note
 * storage, timers for refreshing and saving, and mouse, keyboard and layout tracking. Notes are
 * held in two collections keyed by price as a double, one for fast lookup of an exact price and
 * one for walking prices in order. A few fields are static, so every NotesPro column in the
 * process shares them. The one method declared here reads the Windows double-click time.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;

namespace NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries
{
	public partial class NotesPro : NinjaTrader.Gui.SuperDom.SuperDomColumn
	{
		private int noteTextSize;
		private Brush backgroundBrush;
		private Brush noteBrush;
		private Brush noteTextBrush;
		private Brush highlightBrush;
		private Brush borderBrush;
		private Brush selectionBrush;
		private bool showBorder;
		private Brush lastPriceBrush;
		private int borderThickness;
		private bool highlightLastPrice;
		private Brush separatorBrush;
		private int separatorThickness;
		private bool showSeparator;
		private Brush hoverBrush;
		private Brush editBrush;
		private Brush globalNoteBrush;
		private bool showGlobalNotes;
		private Brush globalNoteTextBrush;
		private Brush localNoteTextBrush;
		private bool showToolTips;
		private bool wrapText;
		private bool boldText;
		private bool italicText;
		private int refreshInterval;
		private SuperDOMSeriesUtils.PerformanceMode performanceMode;
		private string fontName;
		private string notesFolder;
		private string notesFileName;
		private int maxNoteLength;
		/// <summary>
		/// Static, so a single count is shared by every NotesPro column in the process, while
		/// instanceId belongs to each column.
		/// </summary>
		private static int instanceCount;
		private int instanceId;
		private string instrumentName;
		private readonly string versionText;
		/// <summary>
		/// Static readonly, so it can be assigned only in a static field initializer or a static
		/// constructor, and then stays fixed for all instances.
		/// </summary>
		private static readonly string productName;
		private string displayName;
		private readonly string columnTypeName;
		private FileLogger logger;
		private bool isInitialized;
		private bool isTerminated;
		private SuperDOMSeriesUtils.KeyboardModifierKeys addNoteModifier;
		private SuperDOMSeriesUtils.KeyboardKeys addNoteKey;
		private SuperDOMSeriesUtils.KeyboardModifierKeys deleteNoteModifier;
		private SuperDOMSeriesUtils.KeyboardKeys deleteNoteKey;
		private KeyBindingProfile keyBindings;
		private string accountName;
		private bool isMouseOver;
		private long lastRenderTicks;
		private double columnWidth;
		private NinjaTrader.Gui.SuperDom.SuperDomControl superDomControl;
		private TabControl parentTabControl;
		private bool isTabActive;
		private System.Diagnostics.Stopwatch renderStopwatch;
		/// <summary>
		/// Each DispatcherTimer raises Tick on the UI dispatcher thread and is paired with a stored
		/// handler field. The same delegate that was attached can then be detached with -=, which a
		/// newly created lambda would not do.
		/// </summary>
		private System.Windows.Threading.DispatcherTimer refreshTimer;
		private EventHandler refreshTimerHandler;
		private System.Windows.Threading.DispatcherTimer saveTimer;
		private EventHandler saveTimerHandler;
		private int renderCount;
		/// <summary>
		/// TicksPerMillisecond equals the 100-nanosecond tick unit of DateTime and TimeSpan, so the
		/// 10 ms minimum render interval is 10 × 10000 = 100000 such ticks.
		/// </summary>
		private const long MinRenderIntervalMs = 10L;
		private const long TicksPerMillisecond = 10000L;
		private Typeface noteTypeface;
		private Typeface boldTypeface;
		private FontFamily fontFamily;
		private FontStyle fontStyle;
		private FontWeight fontWeight;
		private Pen borderPen;
		private double pixelsPerDip;
		private double textHeight;
		/// <summary>
		/// Readonly, so every lock on it uses one monitor object for the column's whole lifetime.
		/// </summary>
		private readonly object syncLock;
		private string priceFormat;
		private bool isBondsInstrument;
		private SuperDOMSeriesUtils.BondsPriceType bondsPriceType;
		private int priceDecimals;
		private double tickSize;
		private string[] bondsFractions;
		private long lastSaveTicks;
		private string notesFilePath;
		private string globalNotesFilePath;
		private ColumnDisplayState displayState;
		private JitterPanel jitterPanel;
		private NinjaTrader.Gui.SuperDom.SuperDomCustomColumnRender columnRender;
		private PositionState positionState;
		private int lastRowCount;
		private Window parentWindow;
		private System.Windows.Controls.TabControl tabControl;
		private System.Windows.Controls.TabItem tabItem;
		private bool isWindowActive;
		private bool hasUnsavedChanges;
		private bool isLoading;
		/// <summary>
		/// Keys are prices as doubles, so a lookup succeeds only on exact binary equality, and a
		/// price reached by different arithmetic can land on a separate key.
		/// </summary>
		private Dictionary<double, SuperDOMSeriesUtils.UserNote> notes;
		/// <summary>
		/// Uses the same key type, but SortedDictionary keeps entries in ascending price order by
		/// the default double comparer. Each insert or lookup costs O(log n) instead of the hash
		/// table's average O(1).
		/// </summary>
		private SortedDictionary<double, SuperDOMSeriesUtils.UserNote> sortedNotes;
		private double editingPrice;
		private double hoverPrice;
		private bool isEditing;
		private bool isDragging;
		private long lastClickTicks;
		private string editingText;
		private bool useGlobalNotes;
		/// <summary>
		/// The global-notes folder, manager and loaded flag are static, so all NotesPro columns
		/// share one set instead of holding one each.
		/// </summary>
		private static string globalNotesFolder;
		private static SuperDOMSeriesUtils.GlobalNotesManager globalNotesManager;
		private static bool globalNotesLoaded;
		/// <summary>
		/// Static readonly, so only this reference is fixed once the type is initialized.
		/// </summary>
		private static readonly ColumnRegistry columnCache;
		private NinjaTrader.Gui.Tools.ConfirmOrderPlacement confirmOrderPlacement;
		private Cursor previousCursor;
		private System.Windows.Controls.Button settingsButton;
		private bool isMenuAdded;
		private Separator menuSeparator;
		private System.Windows.Controls.MenuItem addNoteMenuItem;
		private System.Windows.Controls.MenuItem editNoteMenuItem;
		private System.Windows.Controls.MenuItem deleteNoteMenuItem;
		private bool isContextMenuOpen;
		private DateTime lastFileWriteTime;
		private bool isReloading;
		private long lastReloadTicks;
		private System.Threading.Tasks.Task saveTask;
		private SuperDOMSeriesUtils.EnterOnMouse enterOnMouse;
		private string pendingNoteText;
		private bool isMouseDown;
		private bool isRightMouseDown;
		private System.Windows.Point mouseDownPoint;
		private System.Windows.Point lastMousePoint;
		private bool isDoubleClick;
		private bool isClickHandled;
		/// <summary>
		/// Readonly, so its value is fixed once the constructor finishes.
		/// </summary>
		private readonly System.Windows.Point emptyPoint;
		private long mouseDownTicks;
		private long mouseUpTicks;
		private long lastMoveTicks;
		private int clickCount;
		private long doubleClickTicks;
		private bool isScrolling;
		private double scrollOffset;
		private double rowHeight;
		private int firstVisibleRow;
		private bool isCentered;
		private double centerPrice;
		private System.Windows.Controls.ItemsControl rowsItemsControl;
		private System.Windows.Controls.Grid rowsGrid;
		private System.Windows.Controls.ItemsPresenter rowsPresenter;
		private System.Windows.Controls.Grid columnGrid;
		private System.Windows.Controls.Grid overlayGrid;
		private System.Windows.Controls.Border overlayBorder;
		private System.Windows.Shapes.Rectangle selectionRectangle;
		private bool isOverlayVisible;
		private bool isSelecting;
		private bool isResizing;
		private bool isFocused;
		private SuperDomRow hoverRow;
		private bool isRowHovered;
		private bool isKeyDown;
		private bool isTextBoxVisible;
		private System.Windows.Controls.Button closeButton;
		private double lastWidth;
		private int lastFirstRow;
		private int lastLastRow;
		private long lastUpdateTicks;
		private int updateCount;
		private bool needsRedraw;
		private double lastHeight;
		/// <summary>
		/// Held as an int while the native call below returns a uint, so storing the result needs a
		/// cast.
		/// </summary>
		private int doubleClickTime;

		/// <summary>
		/// Imports the user32 function that returns the system's maximum interval, in milliseconds,
		/// between two clicks that count as a double-click. ExactSpelling stops the runtime from
		/// trying an entry point with an A or W suffix.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetDoubleClickTime", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		private static extern uint GetDoubleClickTime();
	}
}
