namespace Torlafen.Print.Connection.Status
{
  /// <summary>
  /// IStatus interface.
  /// </summary>
  internal interface IStatus
  {
    int Size { get; }

    bool ParseBytes(byte[] bytes);
  }
}
