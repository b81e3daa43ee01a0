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
}
