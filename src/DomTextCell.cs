/*
 * Holds the state of a disposable WPF Label for one DOM price cell: pens, brushes and typeface
 * metrics for its text and caption, padding, bar and order-marker settings, order types for left,
 * middle and right clicks, price, volume, order and position figures, and input, flash and dirty
 * flags. Dispose drops the glyph and typeface references once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using NinjaTrader.Cbi;

internal class DomTextCell : Label, IDisposable
{
  private static int instanceCounter;
  private int instanceId;
  private bool isDisposed;
  private Pen borderPen;
  private Pen gridLinePen;
  private Pen highlightPen;
  private Pen selectionPen;
  private Pen separatorPen;
  private Pen focusPen;
  private Pen bidPen;
  private Pen askPen;
  private Pen markerPen;
  private string fontFamilyName;
  private int fontSizeSetting;
  private string numberFormat;
  private int decimalPlaces;
  private Typeface typeface;
  private double fontSize;
  private double textWidth;
  private double textHeight;
  private double baseline;
  private double paddingLeft;
  private double paddingRight;
  private double paddingTop;
  private double paddingBottom;
  private double pixelsPerDip;
  private double renderScale;
  protected string Caption;
  private GlyphTypeface glyphTypeface;
  private bool glyphTypefaceLoaded;
  private double lastWidth;
  private double lastHeight;
  private double captionWidth;
  private double captionHeight;
  private GuidelineSet horizontalGuidelines;
  private GuidelineSet verticalGuidelines;
  /// <summary>
  /// Text and caption each get their own GlyphRunEntry and GlyphRunCache.
  /// </summary>
  private DomTextCell.GlyphRunEntry textRun;
  private DomTextCell.GlyphRunEntry captionRun;
  private DomTextCell.GlyphRunCache textGlyphCache;
  private DomTextCell.GlyphRunCache captionGlyphCache;
  private bool needsLayout;
  private bool needsRender;
  private bool isHovered;
  private bool isSelected;
  private double barWidth;
  private double barMaxWidth;
  private HorizontalAlignment textAlignment;
  private Brush backgroundBrush;
  private Brush foregroundBrush;
  private double barOpacity;
  private double barHeight;
  private Brush bidBrush;
  private Brush askBrush;
  private Brush barBrush;
  private HorizontalAlignment barAlignment;
  private bool showBar;
  private HorizontalAlignment captionAlignment;
  private Brush captionBrush;
  private Brush captionBackgroundBrush;
  private double captionFontSize;
  private double captionOpacity;
  private Brush highlightBrush;
  private Brush selectionBrush;
  private Brush hoverBrush;
  private HorizontalAlignment orderAlignment;
  private Brush buyOrderBrush;
  private Brush sellOrderBrush;
  private Brush stopOrderBrush;
  private Brush limitOrderBrush;
  private Brush marketOrderBrush;
  private double orderMarkerWidth;
  private double orderMarkerHeight;
  private bool showOrders;
  private bool showStops;
  private bool showLimits;
  /// <summary>
  /// Three independent OrderType values, one for each mouse button named.
  /// </summary>
  private OrderType leftClickOrderType;
  private OrderType middleClickOrderType;
  private OrderType rightClickOrderType;
  private int defaultQuantity;
  private int leftClickQuantity;
  private int rightClickQuantity;
  /// <summary>
  /// A double has no null state, so hasPrice beside it records whether price holds a value.
  /// </summary>
  private double price;
  private bool hasPrice;
  private int rowIndex;
  private int columnIndex;
  /// <summary>
  /// Declared int, unlike DomHeaderCell's long volumes, so they top out at 2,147,483,647.
  /// </summary>
  private int bidVolume;
  private int askVolume;
  private bool isLastTrade;
  private int buyOrderCount;
  private int sellOrderCount;
  private int buyOrderQuantity;
  private int sellOrderQuantity;
  private bool hasPosition;
  private int positionQuantity;
  private int stopQuantity;
  private int targetQuantity;
  private int pendingQuantity;
  private bool isAtBid;
  private bool isAtAsk;
  private bool isInsideSpread;
  private int clickCount;
  private int lastClickTime;
  private int doubleClickInterval;
  private double tickSize;
  private string accountName;
  private string instrumentName;
  private bool useDoubleClick;
  private bool confirmOrders;
  private bool isActive;
  private bool isDragging;
  private bool isMouseDown;
  private bool isCtrlDown;
  private bool isShiftDown;
  private bool isAltDown;
  private bool showTooltip;
  private bool tooltipShown;
  private bool flashEnabled;
  private bool isFlashing;
  private bool textChanged;
  private bool captionChanged;
  private int flashCount;
  private bool brushesFrozen;
  private bool fontChanged;
  private bool sizeChanged;
  private bool renderPending;

  /// <summary>
  /// Runs once: isDisposed turns later calls into no-ops. It only drops the references to the two
  /// glyph run entries, the two glyph caches, the glyph typeface and the typeface, so they can be
  /// collected when nothing else holds them; pens, brushes, settings and the Label's place in the
  /// visual tree stay as they were.
  /// </summary>
  public void Dispose()
  {
    if (isDisposed)
      return;
    isDisposed = true;
    textRun = null;
    captionRun = null;
    textGlyphCache = null;
    captionGlyphCache = null;
    glyphTypeface = null;
    typeface = null;
  }

  private class GlyphRunEntry
  {
    public GlyphRun Run;
    public Brush Brush;
    private Point origin;
  }

  /// <summary>
  /// Same layout as DomHeaderCell's glyph classes plus a CacheLimit constant; its static counter
  /// and glyph tables belong to this class alone.
  /// </summary>
  private class GlyphRunCache
  {
    private static int instanceCounter;
    private int length;
    private char[] characters;
    /// <summary>
    /// 96 matches WPF's device-independent unit of 1/96 inch.
    /// </summary>
    private const float Dpi = 96f;
    private const int CacheLimit = 1000;
    /// <summary>
    /// Static readonly, so set at most once for the class; the readonly Action&lt;GlyphRun,
    /// bool&gt; fields are per-cache delegates taking a run and a flag.
    /// </summary>
    private static readonly PropertyInfo initializedProperty;
    private static readonly MethodInfo initializedSetter;
    private readonly Action<GlyphRun, bool> setInitialized;
    private static readonly PropertyInfo frozenProperty;
    private static readonly MethodInfo frozenSetter;
    private readonly Action<GlyphRun, bool> setFrozen;
    private readonly GlyphRun glyphRun;
    private readonly GlyphTypeface glyphTypeface;
    private readonly DomTextCell.GlyphRunCache.CachedGlyph[] glyphs;
    private readonly double fontSize;
    private readonly double baselineOffset;
    private ushort[] glyphIndices;
    private double[] advanceWidths;
    /// <summary>
    /// Typed to match the IList&lt;ushort&gt; and IList&lt;double&gt; parameters of WPF's GlyphRun
    /// constructor.
    /// </summary>
    private readonly DomTextCell.GlyphRunCache.ReadOnlyList<ushort> glyphIndexList;
    private readonly DomTextCell.GlyphRunCache.ReadOnlyList<double> advanceWidthList;
    private readonly float pixelsPerDip;
    private readonly string text;
    private readonly string fontKey;
    /// <summary>
    /// One dictionary shared by every cache; Dictionary is not safe for concurrent writes, so all
    /// threads must share a lock such as glyphTablesLock.
    /// </summary>
    private static Dictionary<int, DomTextCell.GlyphRunCache.CachedGlyph[]> glyphTables;
    private static object glyphTablesLock;

    /// <summary>
    /// Glyph index and advance width for one glyph; both readonly once built.
    /// </summary>
    internal struct CachedGlyph
    {
      public readonly ushort Index;
      public readonly double Advance;
    }

    private sealed class ReadOnlyList<T> : ReadOnlyArrayList<T>, IList<T>, ICollection<T>, IEnumerable<T>, IEnumerable
    {
      private T[] items;
      private int count;

      protected override T[] Items => items;

      /// <summary>
      /// Reports the count field rather than items.Length, so the array may be longer than the
      /// list.
      /// </summary>
      public override int Count => count;
    }
  }
}
