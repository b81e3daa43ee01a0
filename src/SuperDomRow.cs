/*
 * Holds the state of a WPF UserControl tied to a SuperDomControl: its visual parts, brushes and
 * alignments, width limits and sizes, a visible-row range with scroll offset, an inline edit
 * TextBox, int-keyed PriceLabelRenderer objects plus an active one, and text, header and notes
 * change callbacks.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using NinjaTrader.Gui.SuperDom;
using NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries;

internal class SuperDomRow : UserControl
{
  private int rowId;
  private int columnIndex;
  private string instrumentName;
  private bool isInitialized;
  protected string Header;
  private StackPanel headerPanel;
  /// <summary>
  /// Keyed by int, so each key holds at most one renderer.
  /// </summary>
  private Dictionary<int, PriceLabelRenderer> renderers;
  protected string DisplayText;
  private Panel hostPanel;
  private bool isAttached;
  private object syncRoot;
  private bool isLoaded;
  private Button settingsButton;
  private bool settingsOpen;
  private Grid layoutGrid;
  private Button clearButton;
  private Button resetButton;
  private bool isResizing;
  private double rowHeight;
  private double columnWidth;
  private double minWidth;
  private double maxWidth;
  private SuperDomControl superDom;
  private ItemsControl itemsControl;
  private Grid rootGrid;
  private ItemsPresenter itemsPresenter;
  private Grid headerGrid;
  private Grid bodyGrid;
  private Border border;
  private Rectangle resizeHandle;
  private bool isDragging;
  /// <summary>
  /// Starts true, while every other bool field here starts false.
  /// </summary>
  private bool isVisible = true;
  /// <summary>
  /// Readonly and set to (0, 0); only a constructor could assign it another value.
  /// </summary>
  private readonly System.Windows.Point dragStart = new System.Windows.Point(0.0, 0.0);
  private bool isMouseOver;
  private bool isFocused;
  private Action<string> onTextChanged;
  private Action<string> onHeaderChanged;
  private Brush backgroundBrush;
  private Brush foregroundBrush;
  private Brush headerBackgroundBrush;
  private Brush headerForegroundBrush;
  private Brush borderBrush;
  private Brush highlightBrush;
  private HorizontalAlignment textAlignment;
  private HorizontalAlignment headerAlignment;
  private Brush editBackgroundBrush;
  private Brush editForegroundBrush;
  private bool isEditing;
  private bool isReadOnly;
  private double fontSize;
  /// <summary>
  /// A plain delegate field rather than an event, so it is null until a handler is assigned and can
  /// be invoked or replaced directly.
  /// </summary>
  private EventHandler<SuperDOMSeriesUtils.NotesProChangedEventArgs> notesChanged;
  private double headerFontSize;
  private double opacity;
  private int visibleRowCount;
  private double scrollOffset;
  private double lastWidth;
  private double lastHeight;
  private double textMargin;
  private int firstVisibleRow;
  private int lastVisibleRow;
  private double tickSize;
  private bool needsRefresh;
  private bool isUpdating;
  private bool isSubscribed;
  private int updateCount;
  private PriceLabelRenderer activeRenderer;
  private TextBox editBox;
  private double editBoxWidth;
  private bool editBoxOpen;
}
