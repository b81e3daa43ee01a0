/*
 * Stores class values under double price keys in an array of Node objects, each also carrying a
 * Next index. Enumeration walks slots 0 to count-1 in array order, skipping null slots;
 * KeyEnumerable does the same walk for keys only.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal class PriceKeyedBuckets<T> : IEnumerable<KeyValuePair<double, T>>, IEnumerable where T : class
{
  private const int SlotEmpty = 0;
  private const int SlotOccupied = 1;
  private const int SlotRemoved = 2;
  private PriceKeyedBuckets<T>.Node[] nodes;
  private int count;
  private int freeList;
  private int version;

  public IEnumerator<KeyValuePair<double, T>> GetEnumerator()
  {
    for (int i = 0; i < count; i++)
    {
      if (nodes[i] != null)
        yield return new KeyValuePair<double, T>(nodes[i].Key, nodes[i].Value);
    }
  }

  IEnumerator IEnumerable.GetEnumerator()
  {
    return GetEnumerator();
  }

  private class Node
  {
    public double Key;
    public T Value;
    public int Next;
  }

  private struct KeyEnumerable : IEnumerable<double>, IEnumerable
  {
    private readonly PriceKeyedBuckets<T> owner;

    public KeyEnumerable(PriceKeyedBuckets<T> owner)
    {
      this.owner = owner;
    }

    public KeyEnumerator GetEnumerator()
    {
      // A null owner gives a null array with count 0, so MoveNext returns false without indexing.
      return owner == null ? new KeyEnumerator(null, 0) : new KeyEnumerator(owner.nodes, owner.count);
    }

    IEnumerator<double> IEnumerable<double>.GetEnumerator()
    {
      return GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    public struct KeyEnumerator : IEnumerator<double>, IEnumerator, IDisposable
    {
      private readonly PriceKeyedBuckets<T>.Node[] nodes;
      private readonly int count;
      private int index;
      private double current;

      /// <summary>
      /// Keeps the array reference, not a copy, and a fixed count: later writes into slots are
      /// seen, but a replaced array or new count is not.
      /// </summary>
      public KeyEnumerator(PriceKeyedBuckets<T>.Node[] nodes, int count)
      {
        this.nodes = nodes;
        this.count = count;
        index = 0;
        current = 0.0;
      }

      public double Current => current;

      object IEnumerator.Current => current;

      /// <summary>
      /// Skips null slots. With nodes [A, null, B] and count 3, calls return A's key (index 1),
      /// then B's key (index 3), then false.
      /// </summary>
      public bool MoveNext()
      {
        while (index < count)
        {
          PriceKeyedBuckets<T>.Node node = nodes[index++];
          if (node != null)
          {
            current = node.Key;
            return true;
          }
        }
        return false;
      }

      /// <summary>
      /// Rewinds to slot 0; Current reads 0.0 until the next MoveNext.
      /// </summary>
      public void Reset()
      {
        index = 0;
        current = 0.0;
      }

      public void Dispose()
      {
      }
    }
  }
}
