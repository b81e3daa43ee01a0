/// <summary>
/// Holds readonly references to a LicenseStatus and a LicenseInfo2, assignable only during
/// construction.
/// </summary>
internal sealed class MessageRouter
{
  private readonly LicenseStatus licenseStatus;
  private readonly LicenseInfo2 licenseInfo;
}
