/*
 * Six comparison operators plus a BuyColumns choice, used as filter kinds.
 */
namespace NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries
{
public static partial class SuperDOMSeriesUtils
{
    public enum FilterArgsType
    {
        Equals,
        DoesNotEqual,
        LessThan,
        LessThanOrEqual,
        GreaterThan,
        GreaterThanOrEqual,
        BuyColumns
    }
}
}
