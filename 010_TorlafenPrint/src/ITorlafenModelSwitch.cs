/*
 * A model switch keyed by TorlafenDevices that holds one value of T per device model.
 */
using Torlafen.Print.OEM;

namespace Torlafen.Print {
    public interface ITorlafenModelSwitch<T> : IModelSwitch<TorlafenDevices, T> {
        /// <summary>
        /// There is one property for each TorlafenDevices member, in the same order, so adding a
        /// model means adding it in both places.
        /// </summary>
        T Catalyst { get; }
        T DateCoder { get; }
        T Eddie { get; }
        T Freddie { get; }
        T FreddieDebug { get; }
        T IP60 { get; }
        T LX3000 { get; }
        T LX500 { get; }
        T LX520 { get; }
        T LX600 { get; }
        T LX610 { get; }
        T LX910 { get; }
        T RX500 { get; }
        T SignatureAutoloader { get; }
        T SignatureAutoloaderEVO { get; }
        T SignatureCassette { get; }
        T SignatureCassetteEVO { get; }
        T SignatureSlide { get; }
        T SignatureSlideEVO { get; }
    }
}
