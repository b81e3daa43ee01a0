using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A read-only list over the first Count items of an array. The glyph caches' read-only views
/// derive from it and say where their array and count are; every member that would change the
/// list throws NotSupportedException.
/// </summary>
internal abstract class ReadOnlyArrayList<T> : IList<T>
{
  protected abstract T[] Items { get; }

  public abstract int Count { get; }

  public T this[int index]
  {
    get
    {
      if ((uint)index >= (uint)Count)
        throw new ArgumentOutOfRangeException(nameof(index));
      return Items[index];
    }
    set { throw new NotSupportedException(); }
  }

  public bool IsReadOnly => true;

  public int IndexOf(T item) => Count == 0 ? -1 : Array.IndexOf(Items, item, 0, Count);

  public bool Contains(T item) => IndexOf(item) >= 0;

  public void CopyTo(T[] array, int arrayIndex)
  {
    if (Count > 0)
      Array.Copy(Items, 0, array, arrayIndex, Count);
  }

  public IEnumerator<T> GetEnumerator()
  {
    for (int i = 0; i < Count; i++)
      yield return Items[i];
  }

  IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

  void ICollection<T>.Add(T item) => throw new NotSupportedException();

  void ICollection<T>.Clear() => throw new NotSupportedException();

  bool ICollection<T>.Remove(T item) => throw new NotSupportedException();

  void IList<T>.Insert(int index, T item) => throw new NotSupportedException();

  void IList<T>.RemoveAt(int index) => throw new NotSupportedException();
}
