namespace NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries.SuperDOMSeriesUtils
{
    public enum BondsPriceType
    {
        ThirtyTwos,
        SixtyFours,
        OneHundredTwentyEights,
        TwoHundredsFiftySixths
    }
}
