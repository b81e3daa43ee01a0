/*
 * Two ways of scaling a bar's width: by side or by book.
 */
namespace NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries
{
public static partial class SuperDOMSeriesUtils
{
    public enum BarRelation
    {
        WidthBySide,
        WidthByBook
    }
}
}
