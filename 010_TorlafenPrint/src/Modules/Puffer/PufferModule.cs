/*
 * Wraps a printer's air burst puffer settings and pressure commands. Settings are exposed as named
 * printer properties built by CreateProperty from a contract getter that takes status and a
 * setter. CreateProperty runs again on every property access. Head pressure offsets are wrapped in
 * LengthResolution types on reads and unwrapped to their Count on writes. Pressurize and release
 * send the contract's commands through SafeSendByteCommandAsync and pass its bool result back.
 */
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Modules.Puffer
{
    public class PufferModule<TStatus, TCommand> : CachedStateModule<TStatus, TCommand>, IPufferModule
        where TStatus : struct
    {
        public PufferModule(IPufferContract<TStatus, TCommand> contract, IManagedInterface<TStatus, TCommand> printer, ITrace trace) : base(printer, trace)
        {
            this.Contract = contract;
        }

        public IPufferContract<TStatus, TCommand> Contract { get; }

        /// <summary>
        /// The flag setters need the status as well as the value. The lambda calls GetStatus when
        /// the setter runs, not when the property object is built.
        /// </summary>
        public IPrinterProperty<bool> AirBurstEnabled              => this.CreateProperty("Air Burst Flag",                           this.Contract.GetAirBurstFlag,              (value) => this.Contract.SetAirBurstFlag(this.GetStatus(), value));
        public IPrinterProperty<bool> AirBurstOnFirstSlideEnabled  => this.CreateProperty("Air Burst On First Slide Flag",             this.Contract.GetAirBurstOnFirstSlideFlag,  (value) => this.Contract.SetAirBurstOnFirstSlideFlag(this.GetStatus(), value));
        public IPrinterProperty<byte> AirBurstPressureTarget       => this.CreateProperty("Air Burst Pressure Target",                this.Contract.GetAirBurstPressureTarget,    this.Contract.SetAirBurstPressureTarget);
        /// <summary>
        /// Unlike the other reads, this reads the printer's cached status directly rather than
        /// going through the module's GetStatus.
        /// </summary>
        public byte CurrentAirPressure                             => this.Contract.GetCurrentAirPressure(this.Printer.GetCachedStatus());
        /// <summary>
        /// Reads wrap the contract's sbyte in a Count300-tagged type. Writes send back only its
        /// Count, so the raw number round-trips unchanged.
        /// </summary>
        public IPrinterProperty<LengthResolution<sbyte, Count300>> HighHeadPressureHorizontalOffset => this.CreateProperty(
                                                                        "High Pressure Horizontal Offset",
                                                                        status => new LengthResolution<sbyte, Count300>(this.Contract.GetHighPressureHorizontalOffset(status)),
                                                                        value  => this.Contract.SetHighPressureHorizontalOffset(value.Count));
        /// <summary>
        /// Same pattern with a Count600 tag. Like the 300 offset, the setter takes no status,
        /// unlike the air burst flags.
        /// </summary>
        public IPrinterProperty<LengthResolution<sbyte, Count600>> HighHeadPressureTopOfFormOffset => this.CreateProperty(
                                                                       "High Pressure TOF Offset",
                                                                       status => new LengthResolution<sbyte, Count600>(this.Contract.GetHighPressureTopOfFormOffset(status)),
                                                                       value  => this.Contract.SetHighPressureTopOfFormOffset(value.Count));
        /// <summary>
        /// Getter and setter are passed as method groups, so the setter receives only the new byte.
        /// </summary>
        public IPrinterProperty<byte> PufferDelay                              => this.CreateProperty("Puffer Delay",       this.Contract.GetPufferDelay,   this.Contract.SetPufferDelay);

        /// <summary>
        /// Completes with whatever SafeSendByteCommandAsync reports for the contract's pressurize
        /// command bytes.
        /// </summary>
        public Task<bool> PressurizeAsync()
        {
            return this.Printer.SafeSendByteCommandAsync(this.Contract.Pressurize());
        }

        public Task<bool> ReleasePressureAsync()
        {
            return this.Printer.SafeSendByteCommandAsync(this.Contract.ReleasePressure());
        }
    }
}
