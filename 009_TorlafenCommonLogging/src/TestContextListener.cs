/*
 * Internal class with no members beyond an empty constructor.
 */
namespace Torlafen.Common.Logging
{
	class TestContextListener
	{
		public TestContextListener()
		{
		}
	}
}
