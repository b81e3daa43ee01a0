/// <summary>
/// Immutable ticket pairing a LicenseRecord with a price and an active flag; the constructor
/// defaults price to -1.0 and isActive to true.
/// </summary>
internal class DomOrderTicket
{
  private readonly LicenseRecord record;
  private readonly bool isActive = true;
  private readonly double price;

  public DomOrderTicket(LicenseRecord record, double price = -1.0, bool isActive = true)
  {
    this.record = record;
    this.isActive = isActive;
    this.price = price;
  }
}
