/// <summary>
/// Keeps client session state: the last ActivationResult, a 64-bit session id, a request counter,
/// timeout and retry values and two SignatureBuffers, plus a nested ServerInfo holding address and
/// path that ServerRequest extends with a command and byte payload.
/// </summary>
public class NetworkClient
{
  private ActivationResult lastResult;
  private ulong sessionId;
  private readonly object syncRoot;
  private uint requestCounter;
  private readonly int timeoutMs;
  private int retryCount;
  private SignatureBuffer signature;
  private readonly SignatureBuffer serverKey;

  public class ServerInfo
  {
    private string address;
    private string path;
  }

  public class ServerRequest : NetworkClient.ServerInfo
  {
    private string command;
    private byte[] payload;
  }
}
