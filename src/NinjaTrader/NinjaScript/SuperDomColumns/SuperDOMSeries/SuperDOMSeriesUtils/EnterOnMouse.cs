/*
 * Chooses whether a single or a double mouse click triggers entry.
 */
namespace NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries
{
public static partial class SuperDOMSeriesUtils
{
    public enum EnterOnMouse
    {
        SingleClick,
        DoubleClick
    }
}
}
