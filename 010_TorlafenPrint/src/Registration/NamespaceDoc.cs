/*
 * Declares a class with no members in the Registration namespace.
 */
namespace Torlafen.Print.Registration 
{
	class NamespaceDoc
	{

	}
}
