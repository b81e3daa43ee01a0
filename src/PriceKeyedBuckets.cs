using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// An open-addressed map from price to value. Slots are marked Empty, Occupied or Removed, and
/// freeList chains removed slots for reuse.
/// </summary>
internal class PriceKeyedBuckets<T> : IEnumerable<KeyValuePair<double, T>>, IEnumerable where T : class
{
  private const int SlotEmpty = 0;
  private const int SlotOccupied = 1;
  /// <summary>
  /// Removed slots keep a probe chain unbroken. Treating them as Empty would lose later keys.
  /// </summary>
  private const int SlotRemoved = 2;
  private PriceKeyedBuckets<T>.Node[] nodes;
  private int count;
  private int freeList;
  /// <summary>
  /// Bumped on change, so enumerators can detect that the map was modified.
  /// </summary>
  private int version;

  private class Node
  {
    public double Key;
    public T Value;
    public int Next;
  }

  private struct KeyEnumerable : IEnumerable<double>, IEnumerable
  {
    private readonly PriceKeyedBuckets<T> owner;

    public struct KeyEnumerator : IEnumerator<double>, IEnumerator, IDisposable
    {
      /// <summary>
      /// Captures the node array and count, so later changes to the map are not seen by this
      /// enumerator.
      /// </summary>
      private readonly PriceKeyedBuckets<T>.Node[] nodes;
      private readonly int count;
      private int index;
      private double current;
    }
  }
}
