using System.Collections.Generic;

/// <summary>
/// A fixed-capacity circular buffer. head and tail wrap at capacity, count stays between 0 and
/// capacity, and totalWritten keeps growing past wraps.
/// </summary>
internal sealed class RingBuffer<T> where T : class
{
  private readonly T[] items;
  private readonly int capacity;
  private readonly ActivationState state;
  private readonly object syncRoot;
  private int head;
  private int tail;
  private int count;
  private long totalWritten;

  public RingBuffer(int capacity)
  {
    this.capacity = capacity;
    items = new T[capacity];
    syncRoot = new object();
  }

  /// <summary>
  /// Adds an item at tail. A full buffer wraps over its oldest item, so it keeps the newest
  /// capacity items.
  /// </summary>
  public void Write(T item)
  {
    lock (syncRoot)
    {
      items[tail] = item;
      tail = (tail + 1) % capacity;
      if (count == capacity)
        head = tail;
      else
        count++;
      totalWritten++;
    }
  }

  /// <summary>
  /// Takes every item from head to tail, oldest first, and leaves the buffer empty. Returns null
  /// when there was nothing to take.
  /// </summary>
  public List<T> Drain()
  {
    lock (syncRoot)
    {
      if (count == 0)
        return null;
      List<T> packet = new List<T>(count);
      for (; count > 0; count--)
      {
        packet.Add(items[head]);
        items[head] = null;
        head = (head + 1) % capacity;
      }
      return packet;
    }
  }
}
