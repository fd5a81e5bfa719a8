/*
 * Puffer settings as printer properties, plus two async actions. CurrentAirPressure is a plain
 * read-only byte. The two offsets carry length types of different granularity: Count300
 * horizontally and Count600 for top of form.
 */
using Torlafen.Print.Primitives.IntegerResolution;
using Torlafen.Print.Primitives.IntegerResolution.Granularity;
using Torlafen.Print.PrinterDefinitions;
using System;
using System.Threading.Tasks;
using UnitsNet;

namespace Torlafen.Print.Modules.Puffer
{
    public interface IPufferModule
    {
        IPrinterProperty<bool> AirBurstEnabled { get; }
        IPrinterProperty<bool> AirBurstOnFirstSlideEnabled { get; }

        /// <summary>
        /// Valid Data Range: 050-100 
        /// </summary>
        IPrinterProperty<byte> AirBurstPressureTarget { get; }

        byte CurrentAirPressure { get; }

        IPrinterProperty<LengthResolution<sbyte, Count300>> HighHeadPressureHorizontalOffset { get; }

        IPrinterProperty<LengthResolution<sbyte, Count600>> HighHeadPressureTopOfFormOffset { get; }

        /// <summary>
        /// Valid Data Range: 000-999 (0.00=99)
        /// </summary>
        IPrinterProperty<byte> PufferDelay { get; }
        /// <summary>
        /// Both actions are asynchronous and return a bool result.
        /// </summary>
        Task<bool> PressurizeAsync();
        Task<bool> ReleasePressureAsync();
    }
}
