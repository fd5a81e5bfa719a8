/*
 * Empty internal class in the Connection namespace, with no members or behavior.
 */
namespace Torlafen.Print.Connection
{
    internal class NamespaceDoc
    {
    }
}
