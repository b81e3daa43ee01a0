/*
 * Holds a named key-binding profile with a file path, version, selection and dirty flag, and four
 * int-keyed maps: two to WPF ModifierKeys and Key values, two to SuperDOMSeriesUtils' own keyboard
 * types.
 */
using System.Collections.Generic;
using System.Windows.Input;
using NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries;

internal class KeyBindingProfile
{
  private string name;
  private string filePath;
  private int version;
  private SuperDOMSeriesUtils.PrintDelegateType printDelegate;
  private int selectedIndex;
  private bool isDirty;
  private Dictionary<int, ModifierKeys> modifierBindings;
  private Dictionary<int, Key> keyBindings;
  private Dictionary<int, SuperDOMSeriesUtils.KeyboardModifierKeys> customModifierBindings;
  private Dictionary<int, SuperDOMSeriesUtils.KeyboardKeys> customKeyBindings;
}
