/*
 * Declares a class with no members, internal by default.
 */
namespace Torlafen.Print.Registration
{
	class RegistrationBuilder
	{

	}
}
