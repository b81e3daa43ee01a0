/*
 * Five bond price formats: four fractional denominators, doubling from 32 to 256, and one
 * yield-based option.
 */
namespace NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries
{
public static partial class SuperDOMSeriesUtils
{
    public enum BondsPriceType
    {
        ThirtyTwos,
        SixtyFours,
        OneHundredTwentyEights,
        TwoHundredsFiftySixths,
        Daily30DayYieldReg
    }
}
}
