namespace Torlafen.Print.Modules
{
	/// <summary>
	/// Operational and communications modules to printers.
	/// </summary>
	internal class NamespaceDoc
	{
	}
}
