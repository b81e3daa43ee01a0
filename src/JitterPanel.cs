/*
 * A DomLayoutBase that adds only a System.Random field to the inherited grid, viewport and scale
 * state.
 */
using System;

internal class JitterPanel : DomLayoutBase
{
  private Random random;
}
