namespace NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries.SuperDOMSeriesUtils
{
    public enum BarDirection
    {
        LeftToRight,
        RightToLeft
    }
}
