/*
 * Attaches a TagHolder with a Ticks value to objects through a ConditionalWeakTable, which does
 * not keep its keys alive; nextTicks starts at 1.
 */
using System.Runtime.CompilerServices;

internal static class WeakTagStore
{
  private static readonly ConditionalWeakTable<object, TagHolder> tags = new ConditionalWeakTable<object, TagHolder>();
  private static long nextTicks = 1;

  private sealed class TagHolder
  {
    internal long Ticks;
  }
}
