namespace Torlafen.Print
{
	/// <summary>
	/// Resolution power for the device
	/// </summary>
	public interface IResolutionProvider
    {
        int CountsPerUnit { get; }
    }
}
