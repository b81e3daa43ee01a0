namespace NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries.SuperDOMSeriesUtils
{
    public enum EnterOnMouse
    {
        SingleClick,
        DoubleClick
    }
}
