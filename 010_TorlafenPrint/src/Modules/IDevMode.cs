/*
 * Contract for editing printer DEVMODE options over a native handle; edits reach that memory only
 * after SecureEdits returns true.
 */
using System;

namespace Torlafen.Print.Modules
{
    public interface IDevMode : IDisposable
    {
        IntPtr DevModeHandle { get; }

        bool BidirectionalPrinting { get; set; }
        bool RotateImage180 { get; set; }
        bool MirrorImage { get; set; }
        int ColorMatch { get; set; }

        int Quality { get; set; }
        int Saturation { get; set; }

        bool SecureEdits();
    }
}
