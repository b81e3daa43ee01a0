namespace NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries.SuperDOMSeriesUtils
{
    public enum BarRelation
    {
        WidthBySide,
        WidthByBook
    }
}
