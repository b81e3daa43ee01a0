/*
 * Holds the drawing state of a sealed WPF Label used as a DOM header cell: pens, brushes, typeface
 * metrics, guideline sets, and bid, ask and total volume figures. Text and caption are kept in
 * parallel, each with its own GlyphLine, GlyphRunStore, GlyphLayoutCache, size fields and changed
 * flag. Flags such as needsLayout, needsRender and sizeChanged sit beside them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries;

internal sealed class DomHeaderCell : Label
{
  /// <summary>
  /// Static, so one counter is shared by all DomHeaderCell objects, while instanceId belongs to
  /// each object.
  /// </summary>
  private static int instanceCounter;
  private int instanceId;
  private Pen borderPen;
  private Pen gridLinePen;
  private Pen separatorPen;
  private Pen highlightPen;
  private Pen bidPen;
  private Pen askPen;
  private Pen markerPen;
  private Typeface typeface;
  private double fontSize;
  private double textWidth;
  private double textHeight;
  private double baseline;
  private double pixelsPerDip;
  private double renderScale;
  protected string Caption;
  private GlyphTypeface glyphTypeface;
  private bool glyphTypefaceLoaded;
  /// <summary>
  /// One GuidelineSet per axis; in WPF, guidelines pushed onto a DrawingContext snap drawn edges to
  /// device pixels.
  /// </summary>
  private GuidelineSet horizontalGuidelines;
  private GuidelineSet verticalGuidelines;
  private DomHeaderCell.GlyphLine textLine;
  private DomHeaderCell.GlyphLine captionLine;
  private DomHeaderCell.GlyphRunStore textRunStore;
  private DomHeaderCell.GlyphRunStore captionRunStore;
  private DomHeaderCell.GlyphLayoutCache textLayoutCache;
  private DomHeaderCell.GlyphLayoutCache captionLayoutCache;
  private double gradientOffset;
  private LinearGradientBrush bidGradient;
  private LinearGradientBrush askGradient;
  /// <summary>
  /// Declared long, so volumes above int.MaxValue (2,147,483,647) still fit.
  /// </summary>
  private long bidVolume;
  private long askVolume;
  private bool showBidGradient;
  private bool showAskGradient;
  private double barWidth;
  private double barHeight;
  private Brush backgroundBrush;
  private Brush foregroundBrush;
  private Brush bidBrush;
  private Brush askBrush;
  private Brush barBrush;
  private double barOpacity;
  private double captionFontSize;
  private Brush captionBrush;
  private HorizontalAlignment textAlignment;
  private SuperDOMSeriesUtils.TextDirection textDirection;
  private double captionOpacity;
  private Brush highlightBrush;
  private bool isHighlighted;
  private long totalVolume;
  private long maxVolume;
  private bool needsLayout;
  private bool needsRender;
  private bool isHovered;
  private bool isSelected;
  private bool showText;
  private bool showCaption;
  private bool showBar;
  private bool brushesFrozen;
  private bool sizeChanged;
  private double lastWidth;
  private double lastHeight;
  private double captionWidth;
  private double captionHeight;
  private bool textChanged;
  private bool captionChanged;
  private Pen focusPen;

  /// <summary>
  /// Holds one GlyphRun with its GlyphTypeface, font size, baseline offset and pixels-per-dip, a
  /// readonly GlyphEntry array, and glyph index and advance width arrays with read-only list views
  /// over them.
  /// </summary>
  private class GlyphRunStore
  {
    /// <summary>
    /// Static and separate from DomHeaderCell's own counter, since each class declares its own.
    /// </summary>
    private static int instanceCounter;
    private int length;
    private char[] characters;
    /// <summary>
    /// WPF's device-independent unit is 1/96 inch, the source of the 96.
    /// </summary>
    private const float Dpi = 96f;
    /// <summary>
    /// Static readonly, so each is assigned at most once for the class; the readonly
    /// Action&lt;GlyphRun, bool&gt; fields beside them are per-store delegates taking a run and a
    /// flag.
    /// </summary>
    private static readonly PropertyInfo initializedProperty;
    private static readonly MethodInfo initializedSetter;
    private readonly Action<GlyphRun, bool> setInitialized;
    private static readonly PropertyInfo frozenProperty;
    private static readonly MethodInfo frozenSetter;
    private readonly Action<GlyphRun, bool> setFrozen;
    private readonly GlyphRun glyphRun;
    private readonly GlyphTypeface glyphTypeface;
    private readonly DomHeaderCell.GlyphRunStore.GlyphEntry[] glyphs;
    private readonly double fontSize;
    private readonly double baselineOffset;
    private ushort[] glyphIndices;
    private double[] advanceWidths;
    /// <summary>
    /// IList&lt;ushort&gt; and IList&lt;double&gt; match the glyph index and advance width
    /// parameter types of WPF's GlyphRun constructor.
    /// </summary>
    private readonly DomHeaderCell.GlyphRunStore.ReadOnlyBuffer<ushort> glyphIndexList;
    private readonly DomHeaderCell.GlyphRunStore.ReadOnlyBuffer<double> advanceWidthList;
    private readonly float pixelsPerDip;
    private readonly string text;
    private readonly string fontKey;
    /// <summary>
    /// Static, so one dictionary is shared by every store; Dictionary is not safe for concurrent
    /// writes, so threads touching it must share a lock such as glyphTablesLock.
    /// </summary>
    private static Dictionary<int, DomHeaderCell.GlyphRunStore.GlyphEntry[]> glyphTables;
    private static object glyphTablesLock;

    internal sealed class ReadOnlyBuffer<T> : ReadOnlyArrayList<T>, IList<T>, ICollection<T>, IEnumerable<T>, IEnumerable
    {
      private T[] items;
      private int count;

      protected override T[] Items => items;

      /// <summary>
      /// Count comes from the count field, not items.Length, so the backing array may be longer
      /// than the list reports.
      /// </summary>
      public override int Count => count;
    }

    private struct GlyphEntry
    {
      public readonly ushort GlyphIndex;
      public readonly double Advance;
    }
  }

  private class GlyphLine
  {
    public GlyphRun Run;
    public Brush Background;
    private Point origin;
  }

  /// <summary>
  /// Same fields and nested types as GlyphRunStore under other names; its static counter and glyph
  /// tables are separate from GlyphRunStore's.
  /// </summary>
  private class GlyphLayoutCache
  {
    private static int instanceCounter;
    private int length;
    private char[] characters;
    private const float Dpi = 96f;
    private static readonly PropertyInfo initializedProperty;
    private static readonly MethodInfo initializedSetter;
    private readonly Action<GlyphRun, bool> setInitialized;
    private static readonly PropertyInfo frozenProperty;
    private static readonly MethodInfo frozenSetter;
    private readonly Action<GlyphRun, bool> setFrozen;
    private readonly GlyphRun glyphRun;
    private readonly GlyphTypeface glyphTypeface;
    private readonly DomHeaderCell.GlyphLayoutCache.GlyphCell[] glyphs;
    private readonly double fontSize;
    private readonly double baselineOffset;
    private ushort[] glyphIndices;
    private double[] advanceWidths;
    private readonly DomHeaderCell.GlyphLayoutCache.ReadOnlyArray<ushort> glyphIndexList;
    private readonly DomHeaderCell.GlyphLayoutCache.ReadOnlyArray<double> advanceWidthList;
    private readonly float pixelsPerDip;
    private readonly string text;
    private readonly string fontKey;
    private static Dictionary<int, DomHeaderCell.GlyphLayoutCache.GlyphCell[]> glyphTables;
    private static object glyphTablesLock;

    internal sealed class ReadOnlyArray<T> : ReadOnlyArrayList<T>, IList<T>, ICollection<T>, IEnumerable<T>, IEnumerable
    {
      private T[] items;
      private int count;

      protected override T[] Items => items;

      public override int Count => count;
    }

    private struct GlyphCell
    {
      public readonly ushort GlyphIndex;
      public readonly double Advance;
    }
  }
}
