/*
 * An empty class that declares no members and no base type.
 */
namespace Torlafen.Common.Logging
{
    internal class TestContextListener
    {
    }
}
