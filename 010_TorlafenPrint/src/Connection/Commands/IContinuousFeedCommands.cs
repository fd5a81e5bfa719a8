namespace Torlafen.Print.Connection.Commands
{
	internal interface IContinuousFeedCommands
	{
		IPrinterCommand StripSize(byte counts);
	}
}
