/*
 * A WPF Label subclass that holds the state for drawing price text: pens, brushes, alignments,
 * layout metrics, guideline sets, writeable bitmaps, two GlyphRunCache instances and many boolean
 * switches. GlyphRunCache holds one glyph run built on a glyph typeface. It shares arrays of glyph
 * offsets through a static, thread-safe cache keyed by glyph index and scale, and each entry
 * carries a timestamp. PaintEntry bundles a glyph run with its fill brush and origin for one
 * drawing step.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using NinjaTrader.Gui;

internal sealed partial class PriceLabelRenderer : System.Windows.Controls.Label
{
	/// <summary>
	/// Static, so one counter is shared by every renderer in the process, while instanceId is a
	/// separate per-object value.
	/// </summary>
	private static int instanceCount;

	private int instanceId;

	/// <summary>
	/// Keys are value tuples, so a lookup matches only when the string, the brush and the double
	/// each compare equal component by component. Being readonly fixes the dictionary reference,
	/// not its contents.
	/// </summary>
	private readonly Dictionary<ValueTuple<string, Brush, double>, Pen> penCache;

	private Pen pen1;

	private Pen pen2;

	private Pen pen3;

	private Pen pen4;

	private Pen pen5;

	private Pen pen6;

	private Pen pen7;

	private Pen pen8;

	private Pen pen9;

	private string text1;

	private int number1;

	private string text2;

	private int number2;

	private System.Windows.Media.Typeface typeface;

	private double metric1;

	private double metric2;

	private double metric3;

	private double metric4;

	private double metric5;

	private double metric6;

	protected string displayText;

	private System.Windows.Media.GlyphTypeface glyphTypeface;

	private readonly bool flag1;

	private double metric7;

	private double metric8;

	private double metric9;

	private double metric10;

	private GuidelineSet guidelines1;

	private GuidelineSet guidelines2;

	private GuidelineSet guidelines3;

	private PaintEntry paintEntry1;

	private PaintEntry paintEntry2;

	private bool flag2;

	private Rect rect1;

	private Rect rect2;

	private Rect rect3;

	private Point point1;

	private Point point2;

	private Point point3;

	private WriteableBitmap bitmap1;

	private WriteableBitmap bitmap2;

	private bool flag3;

	/// <summary>
	/// Int32Rect holds whole-pixel integer coordinates, the form WriteableBitmap region operations
	/// take.
	/// </summary>
	private Int32Rect bitmapRect;

	/// <summary>
	/// Readonly, so the object used for locking cannot be replaced while another thread holds it.
	/// </summary>
	private readonly object syncRoot;

	private GlyphRunCache glyphCache1;

	private GlyphRunCache glyphCache2;

	private bool flag4;

	private bool flag5;

	private bool flag6;

	private bool flag7;

	private bool flag8;

	private double value1;

	private double value2;

	private HorizontalAlignment alignment1;

	private System.Windows.Media.Brush brush1;

	private System.Windows.Media.Brush brush2;

	private double value3;

	private double value4;

	private System.Windows.Media.Brush brush3;

	private HorizontalAlignment alignment2;

	private bool flag9;

	private HorizontalAlignment alignment3;

	private System.Windows.Media.Brush brush4;

	private System.Windows.Media.Brush brush5;

	private double value5;

	private double value6;

	private System.Windows.Media.Brush brush6;

	private HorizontalAlignment alignment4;

	private System.Windows.Media.Brush brush7;

	private System.Windows.Media.Brush brush8;

	private System.Windows.Media.Brush brush9;

	private System.Windows.Media.Brush brush10;

	private System.Windows.Media.Brush brush11;

	private System.Windows.Media.Brush brush12;

	private System.Windows.Media.Brush brush13;

	private double value7;

	private double value8;

	private string text3;

	private string text4;

	private long long1;

	private long long2;

	private double value9;

	private bool flag10;

	private bool flag11;

	private bool flag12;

	private bool flag13;

	private bool flag14;

	private bool flag15;

	private bool flag16;

	private bool flag17;

	private bool flag18;

	private bool flag19;

	private bool flag20;

	private int number3;

	private bool flag21;

	private bool flag22;

	private HorizontalAlignment alignment5;

	private bool flag23;

	private bool flag24;

	private bool flag25;

	private bool flag26;

	private NinjaTrader.Cbi.MarketPosition marketPosition1;

	private NinjaTrader.Cbi.MarketPosition marketPosition2;

	private bool flag27;

	private bool flag28;

	private bool flag29;

	private int number4;

	/// <summary>
	/// Maps an integer key to a brush; a lookup of a missing key through the indexer throws
	/// KeyNotFoundException.
	/// </summary>
	private Dictionary<int, System.Windows.Media.Brush> brushMap;

	private bool flag30;

	private bool flag31;

	private bool flag32;

	private string text5;

	private bool flag33;

	private System.Windows.Media.Brush brush14;

	private bool flag34;

	private bool flag35;

	private bool flag36;

	private string text6;

	private bool flag37;

	private System.Windows.Media.Brush brush15;

	private bool flag38;

	private bool flag39;

	private bool flag40;

	private bool flag41;

	private bool flag42;

	private bool flag43;

	private partial class GlyphRunCache
	{
		private static int instanceCount;

		private int instanceId;

		private char[] characters;

		private HashSet<char> characterSet;

		/// <summary>
		/// WPF measures in device-independent pixels of 1/96 inch, so 96 DPI is the scale where one
		/// pixel equals one unit. At 144 DPI the ratio is 144 / 96 = 1.5.
		/// </summary>
		private const float BaseDpi = 96f;

		private const int DefaultCapacity = 20;

		/// <summary>
		/// Reflection handles are static, so every cache shares them. The Action&lt;GlyphRun,
		/// bool&gt; setters are per-instance fields fixed at construction.
		/// </summary>
		private static readonly System.Reflection.PropertyInfo property1;

		private static readonly System.Reflection.MethodInfo method1;

		private readonly Action<GlyphRun, bool> setter1;

		private static readonly System.Reflection.PropertyInfo property2;

		private static readonly System.Reflection.MethodInfo method2;

		private readonly Action<GlyphRun, bool> setter2;

		private readonly GlyphRun glyphRun;

		private readonly GlyphTypeface glyphTypeface;

		private readonly GlyphOffset[] offsets;

		private readonly double size1;

		private readonly double size2;

		private ushort[] glyphIndices;

		private double[] advanceWidths;

		private readonly ItemBuffer<ushort> indexBuffer;

		private readonly ItemBuffer<double> widthBuffer;

		/// <summary>
		/// Readonly, so the pixel-per-unit ratio used by this cache is fixed once the instance is
		/// built.
		/// </summary>
		private readonly float pixelsPerDip;

		private readonly string text1;

		private readonly string text2;

		/// <summary>
		/// Static and concurrent, so every cache in every renderer shares one table and threads may
		/// read or add entries at the same time. Each value pairs an offset array with a timestamp.
		/// </summary>
		private static readonly ConcurrentDictionary<GlyphKey, TimedEntry<GlyphOffset[]>> offsetCache;

		internal sealed partial class ItemBuffer<T> : ReadOnlyArrayList<T>, System.Collections.Generic.IList<T>, ICollection<T>, System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable
		{
			private T[] items;

			private int count;

			/// <summary>
			/// Returns the backing array itself, not a copy, so a caller can see later writes into
			/// it.
			/// </summary>
			protected override T[] Items => items;

			/// <summary>
			/// Count comes from the count field rather than items.Length, so the logical size and
			/// the array size are tracked separately.
			/// </summary>
			public override int Count => count;
		}

		internal readonly partial struct GlyphKey : System.IEquatable<PriceLabelRenderer.GlyphRunCache.GlyphKey>
		{
			public readonly int Index;

			public readonly double Scale;

			/// <summary>
			/// Scale uses double.Equals rather than ==, so two keys whose Scale is NaN compare
			/// equal. Keys with 0.0 and -0.0 also match.
			/// </summary>
			public bool Equals(PriceLabelRenderer.GlyphRunCache.GlyphKey other)
			{
				return Index == other.Index && Scale.Equals(other.Scale);
			}
		}

		internal class TimedEntry<T>
		{
			private readonly T value;

			/// <summary>
			/// Not readonly, unlike the stored value, so the time can change while the value stays
			/// the same.
			/// </summary>
			private DateTime timestamp;
		}

		private struct GlyphOffset
		{
			public readonly ushort GlyphIndex;

			/// <summary>
			/// Pairs a glyph index with its offset; both fields are readonly, so an instance is
			/// fixed once created.
			/// </summary>
			public readonly double Offset;
		}
	}

	private class PaintEntry
	{
		public System.Windows.Media.GlyphRun Run;

		public System.Windows.Media.Brush Fill;

		/// <summary>
		/// Private, unlike Run and Fill, so only PaintEntry's own code can change the origin.
		/// </summary>
		private Point origin;
	}
}
