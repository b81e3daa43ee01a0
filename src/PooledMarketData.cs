/*
 * A poolable market-data record of price, volume, timestamp, quantity, type and index, which Reset
 * returns to defaults for reuse.
 */
using System;
using System.Runtime.InteropServices;
using NinjaTrader.Data;
using NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries;

/// <summary>
/// Sequential with Pack = 8: fields stay in declaration order, each aligned to at most 8 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 8)]
internal sealed class PooledMarketData : SuperDOMSeriesUtils.IPoolable
{
  internal double Price;
  internal long Volume;
  internal long Timestamp;
  internal long Quantity;
  internal MarketDataType DataType;
  internal int Index;

  /// <summary>
  /// Clears every field, so a reused instance carries nothing from its last use.
  /// </summary>
  public void Reset()
  {
    Price = 0.0;
    Volume = 0L;
    Timestamp = 0L;
    Quantity = 0L;
    DataType = default(MarketDataType);
    Index = 0;
  }
}
