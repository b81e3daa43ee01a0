/*
 * Declares the state of a second SuperDOM column class derived from SuperDomColumn. It has static
 * keyboard bindings and a static registry shared by all instances, plus a logger. It also holds
 * references to many WPF elements of the hosting window: toolbar, tab controls, grids, borders,
 * presenters and menu items. The remaining fields are render/layout/click tick counts, three
 * dispatcher timers, and show/hide flags, sizes, names and margins kept per column. The class
 * declares no methods of its own.
 */
#region Using declarations
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

using NinjaTrader.Cbi;
using NinjaTrader.Data;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;
#endregion

#region Utilities
// This namespace holds Super Dom Columns in this folder and is required. Do not change it. 
namespace NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries
{
	public class SuperDOMUtilities :  NinjaTrader.Gui.SuperDom.SuperDomColumn
	{
		#region Variables

		private bool 	addedCloseOrderEventHandler;
		private bool 	addedPSDataner;
		/// <summary>
		/// instances and instanceCounter are static, so one value is shared by every object of this
		/// class. Changes made from more than one thread need Interlocked or a lock to keep the
		/// count exact.
		/// </summary>
		private static int	instances;
		private int		debugLevel;
		private string	debugValue;
		private static int	instanceCounter;
		private string	printStackTrace;
		private readonly string	className;
		private string	theme;
		private readonly string	extensionClassName;
		/// <summary>
		/// global:: resolves FileLogger from the global namespace, so a same-named type in a
		/// NinjaTrader namespace cannot take its place.
		/// </summary>
		private global::FileLogger	logger;
		private double	pixelsPerDip;
		private bool 	dailyOHLCVisible;
		private bool 	ondemandOHLCVisible;
		/// <summary>
		/// columnRegistry and registryKey are static, so every column of this class sees the same
		/// registry and key.
		/// </summary>
		private static global::ColumnRegistry	columnRegistry;
		private static string	registryKey;
		private int		selectedRow;
		private int		selectedColumn;

		private static bool shiftKeyIt;
		/// <summary>
		/// These key fields are static with initializers. They are assigned once, before the type
		/// is first used, and a later reassignment through any instance is seen by all instances.
		/// </summary>
		private static 	SuperDOMSeriesUtils.KeyboardModifierKeys 	mKeyShiftKey 	= 	SuperDOMSeriesUtils.KeyboardModifierKeys.Shift;
		private		static	SuperDOMSeriesUtils.KeyboardKeys		mKeyKeyShift 	= 	SuperDOMSeriesUtils.KeyboardKeys.A38;

		private static 	SuperDOMSeriesUtils.KeyboardModifierKeys 	mShiftKeyShift 	= 	SuperDOMSeriesUtils.KeyboardModifierKeys.Shift;
		private		static	SuperDOMSeriesUtils.KeyboardKeys		mShiftKeyKey 	= 	SuperDOMSeriesUtils.KeyboardKeys.D3;

		private static 	SuperDOMSeriesUtils.KeyboardModifierKeys 	mKeyUpKey		= 	SuperDOMSeriesUtils.KeyboardModifierKeys.None;
		private		static	SuperDOMSeriesUtils.KeyboardKeys		mKeyKeyUp		= 	SuperDOMSeriesUtils.KeyboardKeys.Up;

		private static 	SuperDOMSeriesUtils.KeyboardModifierKeys 	mKeyDownKey		= 	SuperDOMSeriesUtils.KeyboardModifierKeys.None;
		private		static	SuperDOMSeriesUtils.KeyboardKeys		mKeyKeyDown		= 	SuperDOMSeriesUtils.KeyboardKeys.Down;
			
		private static 	SuperDOMSeriesUtils.KeyboardModifierKeys 	mAltKeyKey		= 	SuperDOMSeriesUtils.KeyboardModifierKeys.Alt;	
		private		static 	SuperDOMSeriesUtils.KeyboardKeys		mAltKeyKeys		= 	SuperDOMSeriesUtils.KeyboardKeys.A23;

		private global::KeyBindingProfile	keyBindingProfile;
		/// <summary>
		/// syncLock is readonly, so every thread that locks on it locks the one object created with
		/// this instance.
		/// </summary>
		private readonly object	syncLock;
		private double	dpiScale;
		private string	windowTitle;
		private System.Windows.Window	parentWindow;
		/// <summary>
		/// Keeping the handler in a readonly field lets the exact same delegate be detached from
		/// LayoutUpdated with -= later on.
		/// </summary>
		private readonly System.EventHandler	layoutUpdatedHandler;
		private NinjaTrader.Gui.SuperDom.SuperDom	superDom;
		private System.Windows.Controls.ToolBar	toolBar;
		private System.Windows.Controls.Border	toolBarBorder;
		private System.Windows.Shapes.Rectangle	separatorRect;
		private System.Windows.Controls.Grid	mainGrid;
		private System.Windows.Controls.ContentControl	contentControl;
		private System.Windows.Controls.Grid	headerGrid;
		private System.Windows.Shapes.Rectangle	headerRect;
		private System.Windows.Controls.DockPanel	dockPanel;
		private System.Windows.Controls.Border	outerBorder;
		private System.Windows.Controls.Border	innerBorder;
		private System.Windows.Controls.ContentPresenter	contentPresenter;
		private System.Windows.Controls.TabControl	tabControl;
		private System.Windows.Controls.TabControl	innerTabControl;
		private System.Windows.Controls.Border	tabBorder;
		private System.Windows.Controls.Border	ladderBorder;
		private System.Windows.Shapes.Rectangle	ladderRect;
		private System.Windows.Controls.Border	columnBorder;
		private System.Windows.Controls.ContentPresenter	columnPresenter;
		private System.Windows.Controls.Grid	columnsGrid;
		private System.Windows.Controls.ColumnDefinition	leftColumn;
		private System.Windows.Controls.ColumnDefinition	rightColumn;
		private System.Windows.Controls.Grid	ladderGrid;
		private System.Windows.Controls.Grid	ordersGrid;
		private System.Windows.Controls.Grid	positionGrid;
		private NinjaTrader.Gui.SuperDom.SuperDomCustomColumnRender	customColumnRender;
		private System.Windows.Controls.RowDefinition	headerRow;
		private System.Windows.Controls.ItemsControl	itemsControl;
		private System.Windows.Controls.Border	buttonBorder;
		private System.Windows.Controls.Button	actionButton;
		private System.Windows.Controls.TextBlock	statusText;
		private System.Windows.Controls.Grid	quantityGrid;
		private System.Windows.Controls.Grid	accountGrid;
		private System.Windows.Controls.Grid	instrumentGrid;
		/// <summary>
		/// Being readonly fixes only the reference to the control. The control's own properties,
		/// such as its value, can still change.
		/// </summary>
		private readonly NinjaTrader.Gui.Tools.QuantityUpDown	quantitySelector;
		private System.Windows.Controls.Grid	selectorGrid;
		private System.Windows.Controls.ColumnDefinition	selectorLeftColumn;
		private System.Windows.Controls.ColumnDefinition	selectorRightColumn;
		private System.Windows.Controls.Grid	bottomGrid;
		private System.Windows.Controls.Grid	topGrid;
		private readonly System.Windows.Documents.AdornerDecorator	adornerDecorator;
		private System.Windows.Thickness	defaultMargin;
		private System.Windows.Thickness	compactMargin;
		private NinjaTrader.Gui.SuperDom.SuperDomControl	superDomControl;
		private System.Windows.Controls.TabControl	ownerTabControl;
		private bool	menuAdded;
		private System.Windows.Controls.Separator	menuSeparator;
		private System.Windows.Controls.MenuItem	rootMenuItem;
		private System.Windows.Controls.MenuItem	menuItem1;
		private System.Windows.Controls.MenuItem	menuItem2;
		private System.Windows.Controls.MenuItem	menuItem3;
		private System.Windows.Controls.MenuItem	menuItem4;
		private System.Windows.Controls.MenuItem	menuItem5;
		private System.Windows.Controls.MenuItem	menuItem6;
		private System.Windows.Controls.MenuItem	menuItem7;
		private System.Windows.Controls.MenuItem	menuItem8;
		private long	lastRenderTicks;
		private long	lastLayoutTicks;
		private long	lastResizeTicks;
		private long	lastClickTicks;
		private long	lastKeyTicks;
		private long	lastUpdateTicks;
		private string	lastMessage;
		private bool	isRendering;
		/// <summary>
		/// renderLock is not readonly. It must keep referring to one object for its whole life, or
		/// two threads could lock different objects and both enter.
		/// </summary>
		private object	renderLock;
		private bool	isDisposed;
		private double	lastRenderWidth;
		private System.IntPtr	windowHandle;
		private System.Windows.Controls.TabItem	tabItem;
		private string	tabHeader;
		private string	tabName;
		private double	scrollOffset;
		private bool	scrollPending;
		private double	rowHeight;
		/// <summary>
		/// All three timers raise Tick on the dispatcher thread that created them, so their
		/// handlers can use the WPF fields above directly. A running DispatcherTimer is kept alive
		/// by its Dispatcher until it is stopped.
		/// </summary>
		private System.Windows.Threading.DispatcherTimer	refreshTimer;
		private System.Windows.Threading.DispatcherTimer	layoutTimer;
		private System.Windows.Threading.DispatcherTimer	resizeTimer;
		private bool	timersStarted;
		private int		refreshInterval;
		private bool	windowLoaded;
		private bool	windowClosing;
		private bool	layoutApplied;
		private bool	toolBarHidden;
		private bool	tabsHidden;
		private bool	headerHidden;
		private bool	compactMode;
		private bool	darkMode;
		private int		visibleRowCount;
		/// <summary>
		/// A Dictionary keyed by Type matches only the exact Type object. A derived type does not
		/// find the entry stored under its base type.
		/// </summary>
		private System.Collections.Generic.Dictionary<System.Type, string>	typeNames;
		private bool	showToolBar;
		private bool	showTabs;
		private bool	showHeader;
		private bool	showStatus;
		private bool	showQuantity;
		private bool	showAccount;
		private int		headerHeight;
		private bool	showInstrument;
		private bool	showPosition;
		private bool	showOrders;
		private bool	lockLayout;
		private bool	autoCenter;
		private int		centerOffset;
		private bool	autoScroll;
		private bool	keyboardEnabled;
		private double	zoomLevel;
		private string	layoutName;
		private string	workspaceName;
		private string	instrumentName;
		/// <summary>
		/// Thickness is a struct, so assigning one of these fields copies the four edge values.
		/// Changing a copy does not alter an element's margin until it is assigned back to that
		/// element.
		/// </summary>
		private System.Windows.Thickness	toolBarMargin;
		private System.Windows.Thickness	tabMargin;
		private System.Windows.Thickness	headerMargin;
		private System.Windows.Thickness	ladderMargin;
		private System.Windows.Thickness	columnMargin;
		private System.Windows.Thickness	bottomMargin;
		#endregion
	}
}
#endregion
