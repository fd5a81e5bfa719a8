/*
 * Caches one value and marks it stale whenever the printer reports going offline. Coming back
 * online does not restore validity; only UpdateCache does.
 */
using Torlafen.Print.Cache;

namespace Torlafen.Print.Modules.Autoloader;

public class PrinterOnlineCacheValidation<T>
{
	public PrinterOnlineCacheValidation(ITorlafenPrinter printer)
	{
		printer.ReadInterface.OnlineStatusChanged += Printer_OnlineStatusChanged;
	}

	/// <summary>
	/// Holds default(T) until the first call to UpdateCache.
	/// </summary>
	public T CachedValue { get; private set; }

	public bool IsCacheValid { get; private set; }

	public void InvalidateCache()
	{
		IsCacheValid = false;
	}

	public void UpdateCache(T newValue)
	{
		CachedValue = newValue;
		IsCacheValid = true;
	}

	void Printer_OnlineStatusChanged(object sender, bool e)
	{
		if (!e)
			InvalidateCache();
	}
}
