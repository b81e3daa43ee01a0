/// <summary>
/// Process-wide static state: isFirstRun starts true, and syncRoot is one object shared by all
/// callers.
/// </summary>
internal static class DomStaticState
{
  private static bool isFirstRun = true;
  private static object syncRoot = new object();
}
