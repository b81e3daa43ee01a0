/*
 * Serializable license record: user name, e-mail, user data bytes, expiry and max-build dates,
 * running time, state.
 */
using System;

[Serializable]
public class LicenseInfo
{
  public int RunningTime;
  public string EMail;
  public byte[] UserData;
  public DateTime Expires;
  public string UserName;
  public DateTime MaxBuild;
  public ActivationResult State;
}
