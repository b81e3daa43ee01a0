/*
 * Event data with a refresh flag that defaults to true and a nullable row index, both readonly.
 */
using System;

internal sealed class RowEventArgs : EventArgs
{
  private readonly bool refresh = true;
  private readonly int? rowIndex;
}
