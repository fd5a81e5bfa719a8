/*
 * Two parallel lookup tables describe the same set of device models, one property per model, with
 * matching names in both classes under the shared ITorlafenModelSwitch contract.
 * TorlafenConcreteTypes answers with the class that implements a model, and TorlafenCodeNames
 * answers with the model's string name. A model's entry in one table thus pairs with the
 * same-named entry in the other, so names must stay aligned when models are added.
 */
using Torlafen.Print.OEM;
using Torlafen.Print.Printers.Cassette;
using Torlafen.Print.Printers.Freddie;
using Torlafen.Print.Printers.LX520;

namespace Torlafen.Print
{
    /// <summary>
    /// Represents the mapping between the CodeName of a device and the Type
    /// of its instance
    /// </summary>
    /// <Added>3.0.6.2</Added>
    /// <see cref="TorlafenCodeNames"/>
    /// <see cref="TorlafenConcreteTypes"/>
    public class TorlafenConcreteTypes : ReflectionSwitcher<TorlafenDevices, System.Type>, ITorlafenModelSwitch<System.Type>
    {
        /// <summary>
        /// Most entries are getter bodies returning a typeof result, so each read yields the same
        /// Type object.
        /// </summary>
        public System.Type Catalyst
        {
            get => typeof(Catalyst);
        }

        public System.Type DateCoder
        {
            get => typeof(DateCoderDevice);
        }

        public System.Type Eddie
        {
            get => typeof(Eddie);
        }

        public System.Type Freddie
        {
            get => typeof(FreddieDevice);
        }

        public System.Type FreddieDebug
        {
            get => typeof(FreddieDebugDevice);
        }

        public System.Type IP60
        {
            get => typeof(IP60);
        }

        public System.Type LX3000
        {
            get => typeof(LX3000);
        }

        public System.Type LX500
        {
            get => typeof(LX500Printer);
        }

        public System.Type LX600
        {
            get => typeof(LX600);
        }

        public System.Type LX610
        {
            get => typeof(LX610);
        }

        public System.Type LX910
        {
            get => typeof(LX910);
        }

        public System.Type RX500
        {
            get => typeof(RX500Printer);
        }

        /// <summary>
        /// SignatureAutoloader and SignatureAutoloaderEVO have no initializer, and the class has no
        /// constructor to set them. They therefore read as null, and these two models map to no
        /// concrete type.
        /// </summary>
        public System.Type SignatureAutoloader { get; }

        public System.Type SignatureAutoloaderEVO { get; }

        public System.Type SignatureCassette
        {
            get => typeof(CassettePrinter);
        }

        public System.Type SignatureCassetteEVO
        {
            get => typeof(CassetteEvo);
        }

        public System.Type SignatureSlide
        {
            get => typeof(SlidePrinter);
        }

        public System.Type SignatureSlideEVO
        {
            get => typeof(SlideEvoPrinter);
        }

        /// <summary>
        /// LX520 keeps its Type in an initialized auto-property rather than a getter body; reads
        /// return the same value either way.
        /// </summary>
        public System.Type LX520 { get; } = typeof(LX520Printer);
    }

    /// <summary>
    /// Represents the mapping between a device and its CodeName
    /// </summary>
    /// <Added>3.0.6.2</Added>
    /// <see cref="TorlafenCodeNames"/>
    /// <see cref="TorlafenConcreteTypes"/>
    public class TorlafenCodeNames : ReflectionSwitcher<TorlafenDevices, string>, ITorlafenModelSwitch<string>
    {
        /// <summary>
        /// A single shared instance. Its strings are fixed at construction, so callers can reuse it
        /// instead of building new tables; the concrete-types class offers no such instance.
        /// </summary>
        public static TorlafenCodeNames Instance { get; } = new TorlafenCodeNames();

        /// <summary>
        /// Entries set with nameof read back as the property's own name, so LX500 yields "LX500".
        /// Others hold display strings, such as "Color Label 520" for LX520 and "AP-CODE" for
        /// DateCoder, so a code name does not always equal its property name.
        /// </summary>
        public string Catalyst { get; } = nameof(Catalyst);
        public string DateCoder { get; } = "AP-CODE";
        public string Eddie { get; } = nameof(Eddie);
        public string Freddie { get; } = nameof(Freddie);
        public string FreddieDebug { get; } = "Freddie (Debug)";
        public string IP60 { get; } = nameof(IP60);
        public string LX3000 { get; } = nameof(LX3000);
        public string LX500 { get; } = nameof(LX500);
        public string LX520 { get; } = "Color Label 520";
        public string LX600 { get; } = nameof(LX600);
        public string LX610 { get; } = nameof(LX610);
        public string LX910 { get; } = nameof(LX910);
        public string RX500 { get; } = nameof(RX500);
        public string SignatureAutoloader { get; } = "Signature Autoloader";
        public string SignatureAutoloaderEVO { get; } = "Signature Autoloader EVO";
        public string SignatureCassette { get; } = "Signature Cassette Printer";
        public string SignatureCassetteEVO { get; } = "Signature Cassette EVO";
        public string SignatureSlide { get; } = "Signature Slide Printer";
        public string SignatureSlideEVO { get; } = "Signature Slide EVO";
    }
}
