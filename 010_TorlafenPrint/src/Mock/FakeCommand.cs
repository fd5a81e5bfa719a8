/*
 * Implements IMatchedCommand as a no-op: both send methods complete with true, and the byte
 * payload is empty.
 */
using System.Threading.Tasks;

namespace Torlafen.Print.Mock
{
	public class FakeCommand : IMatchedCommand
	{
		public Task<bool> ForceSendAsync()
		{
			return Task.FromResult(true);
		}

		public Task<bool> SendAsync()
		{
			return Task.FromResult(true);
		}

		public byte[] GetBytes()
		{
			return new byte[0];
		}
	}
}
