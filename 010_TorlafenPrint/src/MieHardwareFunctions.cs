/*
 * Supplies fixed resolutions, as counts per unit, for use as type arguments to the length and time
 * resolution types. Each class exposes only one constant, so the class chosen fixes the scale at
 * compile time, and the conversions create an instance of it each time they need that number.
 */
using System;

namespace Torlafen.Print
{
    /// <remarks>
    /// It is important to mirror changes made here to CorePrint's MieHardwareFunctions as well.
    /// </remarks>
    [Serializable]
    public sealed class Count1 : IResolutionProvider
    {
        public int CountsPerUnit { get; } = 1;
    }

    [Serializable]
    public sealed class Count10 : IResolutionProvider
    {
        public int CountsPerUnit { get; } = 10;
    }

    [Serializable]
    public sealed class Count100 : IResolutionProvider
    {
        public int CountsPerUnit { get; } = 100;
    }

    [Serializable]
    public sealed class Count1000 : IResolutionProvider
    {
        public int CountsPerUnit { get; } = 1000;
    }

    [Serializable]
    public sealed class Count1200 : IResolutionProvider
    {
        /// <summary>
        /// At 1200 per unit, one count is 1/1200 of an inch when used with lengths.
        /// </summary>
        public int CountsPerUnit { get; } = 1200;
    }

    [Serializable]
    public sealed class Count2 : IResolutionProvider
    {
        public int CountsPerUnit { get; } = 2;
    }

    [Serializable]
    public sealed class Count2400 : IResolutionProvider
    {
        public int CountsPerUnit { get; } = 2400;
    }

    [Serializable]
    public sealed class Count300 : IResolutionProvider
    {
        public int CountsPerUnit { get; } = 300;
    }

    [Serializable]
    public sealed class Count4 : IResolutionProvider
    {
        public int CountsPerUnit { get; } = 4;
    }

    [Serializable]
    public sealed class Count600 : IResolutionProvider
    {
        public int CountsPerUnit { get; } = 600;
    }

    [Serializable]
    public sealed class Count76300 : IResolutionProvider
    {
        /// <summary>
        /// The finest scale here: the int count used by the conversions overflows past about 28,145
        /// units.
        /// </summary>
        public int CountsPerUnit { get; } = 76300;
    }
}
