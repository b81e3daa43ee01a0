/*
 * Holds a map from string keys to sets of prices, with a lock object and a long version counter;
 * each HashSet keeps a price once per key.
 */
using System.Collections.Generic;

internal sealed class PriceLevelIndex
{
  private readonly object syncRoot;
  private long version;
  private Dictionary<string, HashSet<double>> pricesByKey;
}
