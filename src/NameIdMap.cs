/*
 * Maps string names to unsigned integer ids through a dictionary whose reference is readonly.
 */
using System.Collections.Generic;

public class NameIdMap
{
  private readonly Dictionary<string, uint> ids;
}
