/*
 * Device models in alphabetical order with implicit values from zero; ITorlafenModelSwitch mirrors
 * each member as a property, so changes here need matching changes there.
 */
namespace Torlafen.Print {
    public enum TorlafenDevices {
        Catalyst,
        DateCoder,
        Eddie,
        Freddie,
        FreddieDebug,
        IP60,
        LX3000,
        LX500,
        LX520,
        LX600,
        LX610,
        LX910,
        RX500,
        SignatureAutoloader,
        SignatureAutoloaderEVO,
        SignatureCassette,
        SignatureCassetteEVO,
        SignatureSlide,
        SignatureSlideEVO,
    }
}
