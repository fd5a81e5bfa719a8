/*
 * Reports the horizontal and vertical FRHH adjustments, each as a signed byte.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;
using Torlafen.Print.Connection.Status;
using Torlafen.Print.Utils;
using Torlafen.Print.Utils.Status;

namespace Torlafen.Print.Modules
{
	internal interface IFrhhStatus
	{
		sbyte FrhhHorizontal { get; }
		sbyte FrhhVertical { get; }
	}
}
