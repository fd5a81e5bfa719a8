/*
 * Horizontal and vertical Frhh values from status, as signed bytes.
 */
namespace Torlafen.Print.Connection.Status
{
    internal interface IFrhhStatus
    {
        sbyte FrhhHorizontal { get; }

        sbyte FrhhVertical { get; }
    }
}
