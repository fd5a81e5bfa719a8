/*
 * Reports average speed, nominal PWM and PWM variation, each as a byte.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;
using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Modules
{
	internal interface IProductionStatus
	{
		byte AverageSpeed { get; }
		byte NominalPWM { get; }
		byte VariationPWM { get; }
	}
}
